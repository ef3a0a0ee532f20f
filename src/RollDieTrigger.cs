using UnityEngine;

/// <summary>
/// Empty component. It has no trigger handling.
/// </summary>
public class RollDieTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
