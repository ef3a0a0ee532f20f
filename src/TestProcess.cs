/*
 * Debug button that wipes every SPPrefs key, then logs UserId.
 */
using UnityEngine;

public class TestProcess : MonoBehaviour {

	void OnGUI()
	{
		if (GUILayout.Button("Add Box")) {
			SPPrefs.DeleteAll();

			Debug.LogError(SPPrefs.GetString("UserId"));
		}
	}

}
