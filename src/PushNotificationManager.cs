/*
 * MonoBehaviour whose OnEnable is empty, so enabling it does nothing.
 */
using UnityEngine;

public class PushNotificationManager: MonoBehaviour
{

	void OnEnable()
	{
	
	}
}
