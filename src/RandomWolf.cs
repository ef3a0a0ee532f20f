/*
 * Decides on enable whether this tile shows the wolf scene. It first re-enables the cell creator
 * and allows scene changes. The wolf appears only when the landscape's ActiveId is 0 and no
 * tutorial is running. It also needs WolfLastShowTime of at least 60 outside dragon mode, or the
 * dragon pickup enabled. Showing it sets the coin start marker, blocks scene and road changes,
 * resets the timer and hides the cell creator.
 */
using UnityEngine;

public class RandomWolf : MonoBehaviour {
	public Transform Wolf;
	public RandomLandScape rLandScript;
	public TileMarker tm;
	PlayerManager PlayerMgr;
	public Transform CellcreateTs;
	// Use this for initialization
	void Start () {
		
	}
	void OnEnable()
	{
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
		 CellcreateTs.gameObject.SetActive(true);
		 PlayerMgr.mcellmgr.CannotChangeScene = false;
		 // Any landscape other than ActiveId 0 never gets the wolf.
		 if(rLandScript.ActiveId!=0)
		 {
		 	Wolf.gameObject.SetActive(false);
			PlayerMgr.WolfSenceEnable = false;
			return;
		 }
		 int wolfAllowed = 1;
		 if(ToturialMgr.IsInToturial)
		 {
		 	wolfAllowed = 0;
		 }
		 
		 if(wolfAllowed ==1)
		 {
		 	if(StaticVars.WolfLastShowTime>=60&&PlayerStatusMachine.CurrentEquip != PlayerEquipMode.DRAGON_MODE)
			 {
				 PlayerMgr.mcellmgr.TileCoinstartPosMarker = tm.endMarker1;
				 Wolf.gameObject.SetActive(true);
				 PlayerMgr.mcellmgr.CannotChangeScene = true;
				 PlayerMgr.mcellmgr.CannotCreateRoads = true;
				 // After this reset to 0, another 60 must build up before the first branch can
				 // show the wolf again.
				 StaticVars.WolfLastShowTime=0;
				 PlayerMgr.WolfSenceEnable = true;
				 CellcreateTs.gameObject.SetActive(false);
			 }
			 else if(PickUpMgr.Instance.mDragon.enabled==true)
			 {
				PlayerMgr.mcellmgr.TileCoinstartPosMarker = tm.endMarker1;
				Wolf.gameObject.SetActive(true);
				PlayerMgr.mcellmgr.CannotChangeScene = true;
				PlayerMgr.mcellmgr.CannotCreateRoads = true;
				StaticVars.WolfLastShowTime=0;
				PlayerMgr.WolfSenceEnable = true;
				CellcreateTs.gameObject.SetActive(false);
			 }
			 else 
			 {
			 	Wolf.gameObject.SetActive(false);
				PlayerMgr.WolfSenceEnable = false;
			 }
		 }
		 else 
		 {
		  	Wolf.gameObject.SetActive(false);
			PlayerMgr.WolfSenceEnable = false;
		 }
	}
}
