using UnityEngine;

/// <summary>
/// Holds where the player and camera begin on the start road.
/// </summary>
public class StartRoadInFo : MonoBehaviour {
	public Transform PlayerStartP;
	public Transform CamStartP;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called onceper frame
	void Update () {
		
	}
}
