/*
 * Places the shared random item on PowerUpPoint while this road piece is enabled. It removes the
 * item on disable, but only if this instance attached it.
 */
using UnityEngine;

public class PlaceRoadPowerUp : MonoBehaviour {
	const int InVisibleLayer = 16;
	public Transform PowerUpPoint;
	PowerUpMgr PowerUpMgr;
	bool Attached;

	void Start () {
		PowerUpMgr = GameObject.FindWithTag("GameMgr").GetComponent<PowerUpMgr>();
		if(PowerUpMgr == null){
			Debug.LogError("rtgrtgrtrt");	
		}
	}
	void OnEnable(){
		// The manager is looked up again here because OnEnable runs before Start on the first
		// enable.
		PowerUpMgr = GameObject.FindWithTag("GameMgr").GetComponent<PowerUpMgr>();
		if (PowerUpMgr.randomItem.AttachPt(PowerUpPoint)) {
            Attached = true;
		} else {
			Attached = false;
		}
	}
	void OnDisable()
	{
		if (Attached) {
			if(PowerUpPoint.GetChildCount() != 0)
            PowerUpMgr.randomItem.DeatchPt();
			Attached = false;
		}
	}
}
