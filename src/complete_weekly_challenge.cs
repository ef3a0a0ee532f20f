using UnityEngine;

/// <summary>
/// Has no quest handlers, so it never reports progress and its slot reads 0.
/// </summary>
public class complete_weekly_challenge : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
