/*
 * Empty component: Start and Update contain no code.
 */
using UnityEngine;

public class KilledByZombie : MonoBehaviour
{

	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
}
