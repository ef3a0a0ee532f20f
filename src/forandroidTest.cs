using UnityEngine;

public class forandroidTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void Awake(){
	// Logs every activation of this object at error level.
	Debug.LogError("Enable this Game Obj :"+gameObject.name);
	}
}
