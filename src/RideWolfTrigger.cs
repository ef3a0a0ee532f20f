/*
 * Marks the start or end of the wolf ride, chosen by Exit. On player entry, the start trigger
 * hides the road wolf, mounts the player and clears waypoints and roads. It sets lava camera mode,
 * stops tilting and the wolf timer, and sets speed to 3.5. The exit trigger undoes this: it drops
 * speed to 3.2, re-allows scene changes and tilting, and raises a tilt notification.
 */
using UnityEngine;

public class RideWolfTrigger : MonoBehaviour {
const int PlayerLayer = 9;
PlayerManager PlayerMgr ;
public Transform RoadWolf;
public bool Exit;
void OnEnable() 
{
	// RoadWolf is optional here, but the start branch of OnTriggerEnter uses it without a check,
	// so start triggers need it assigned.
	if(RoadWolf!=null)
		RoadWolf.gameObject.SetActive(true);
}
	// Use this for initialization
void Start () {
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
	}
	
	
	 
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == PlayerLayer) {
			
			if (Exit==false)
			{	
				RoadWolf.gameObject.SetActive(false);
				PlayerMgr.WolfMgr.RideWolf();
				PlayerMgr.mcellmgr.ClearWayPoint();
				PlayerMgr.CurrentPlayerinfo.ThpCam.lava = true;
				PlayerMgr.resetLavaPos();
				TouchScreen.enableDoubleTap = true;
				PlayerMgr.mcellmgr.StopTilting = true;
				StaticVars.StopWolfTimeCalc = true;
				PlayerStats.Levelspeed = 3.5f;
				PlayerStats.speedchanged = true;
				Vector3 localPosition = PlayerMgr.CurrentPlayerinfo.transform.localPosition;
				// Only local x is zeroed; y and z keep their values.
				localPosition.x = 0;
				PlayerMgr.CurrentPlayerinfo.transform.localPosition = localPosition;
				PlayerMgr.mcellmgr.ClearNormalRoads();

			}else 
			{
				PlayerMgr.WolfMgr.DisableWolf();
				PlayerMgr.mcellmgr.EnabledForesetCoinsSence = false;
				PlayerMgr.mcellmgr.InWolfSence = false;
				PlayerMgr.resetLavaPos();
				
				PlayerMgr.CurrentPlayerinfo.ThpCam.lava = false;
				TouchScreen.enableDoubleTap = true;
				StaticVars.StopWolfTimeCalc = false;
				PlayerMgr.Tctr.ActiveNotify(NotifyType.Tilt);
				PlayerStats.Levelspeed = 3.2f;
				PlayerStats.speedchanged = true;
				PlayerMgr.mcellmgr.CannotChangeScene = false;
				PlayerMgr.mcellmgr.StopTilting = false;
			}
		}
	}
	
	
}
