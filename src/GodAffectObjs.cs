/*
 * Turns obstacles off and on from the player's state each frame. Objs and the RoadZombie collider
 * go off in GOD_MODE, and SLideBarriers and that same collider go off while sliding. A single
 * sleep flag marks that something is off, so Objs return only after god mode ends and no slide is
 * running. OnEnable turns all listed objects back on and clears sleep.
 */
using UnityEngine;

public class GodAffectObjs : MonoBehaviour {
	
	public Transform[] Objs;
 	public Transform[] SLideBarriers;
	bool sleep = false;
	public Transform RoadZombie;
	void Start () {
	
	}
	void OnEnable()
	{
		for(int i=0; i<Objs.Length; i++)
		{
			if(Objs[i]!=null)
			{
				Objs[i].gameObject.SetActive(true);
				Objs[i].gameObject.collider.enabled = true;
			}
		}
		for(int i=0; i<SLideBarriers.Length; i++)
		{
			if(SLideBarriers[i]!=null)
			{
				SLideBarriers[i].gameObject.SetActive(true);
				SLideBarriers[i].gameObject.collider.enabled = true;
			}
		}
		sleep = false;
	}
	
	void Update () {
		if(PlayerStatusMachine.CurrentEquip == PlayerEquipMode.GOD_MODE&&!sleep)
		{
			for(int i=0; i<Objs.Length; i++)
			{
				if(Objs[i]!=null)
				{
					Objs[i].gameObject.collider.enabled =false;
					Objs[i].gameObject.SetActive(false);
					sleep = true;
				}
			}	
			if(RoadZombie!=null && RoadZombie.gameObject.collider!=null)	
				RoadZombie.gameObject.collider.enabled =false;	
		}
		else if(PlayerStatusMachine.CurrentEquip != PlayerEquipMode.GOD_MODE&&sleep && (PlayerStatusMachine.CurrentStatus!= PlayerStatuEnums.SLIDE))
		{
			for(int i=0; i<Objs.Length; i++)
			{
				if(Objs[i]!=null)
				{
					Objs[i].gameObject.SetActive(true);
					Objs[i].gameObject.collider.enabled =true;
				}
			}
			if(RoadZombie!=null)
				RoadZombie.gameObject.collider.enabled =true;			
			sleep = false;
		}
		if(PlayerStatusMachine.CurrentStatus == PlayerStatuEnums.SLIDE&&!sleep)
		{
			for(int i=0; i<SLideBarriers.Length; i++)
			{
				// Slide barriers are turned back on only in OnEnable, not when the slide ends.
				if(SLideBarriers[i]!=null)
				{
					SLideBarriers[i].gameObject.collider.enabled =false;
					SLideBarriers[i].gameObject.SetActive(false);
				}
			}	
			if(RoadZombie!=null)
				RoadZombie.gameObject.collider.enabled =false;
				
			sleep = true;
		}
	}
}
