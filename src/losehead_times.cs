using UnityEngine;

/// <summary>
/// Has no quest handlers, so it never reports progress and its slot reads 0.
/// </summary>
public class losehead_times : MonoBehaviour {
	
	void Start () {
	
	}

	void Update () {
	
	}
}
