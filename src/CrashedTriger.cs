/*
 * Turns trigger contacts into crash damage, but only while the game state is Game. A quest-layer
 * contact always bumps the per-run obstacle counter. After that, one case applies: a road-end
 * trigger hit by the second player layer starts ApplyDamage, and so does a death-layer contact
 * while the armor is hidden. A god-layer contact while P_GodAmdArmor is set plays the armor sound
 * and clears that flag.
 */
using UnityEngine;
using System.Collections;

public class CrashedTriger : MonoBehaviour {
	private const int DeathLayer 		= 18;
	private const int PlayerLayer2 		= 21;
	private const int ArmorLayer 		= 19;
	private const int MagnetLayer 		= 14;
	private const int GodLayer			= 17;
	private const int QuestLayer  		= 22;

	private PlayerManager PlayerMgr;
	public bool RoadEnd;
	// Use this for initialization
	void Start () 
	{
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnTriggerEnter(Collider other)
	{
		if(GameStates.state != GameStatesEnum.Game) {
			return;
		}

		if(other.gameObject.layer == QuestLayer)
		{
			
			QuestDataMgr.ObsOneRun++;
		}
		if(RoadEnd && other.gameObject.layer == PlayerLayer2)
		{  
			StartCoroutine("ApplyDamage");
		}else if(other.gameObject.layer == DeathLayer)
		{
			if(PickUpMgr.Instance.mArmor.gameObject.GetComponent<Armor>().mArmor.gameObject.activeSelf)
			{
				return;
			}
			StartCoroutine("ApplyDamage");
		}else if(other.gameObject.layer == GodLayer && PlayerMgr.P_GodAmdArmor)
		{
			SoundEffects.playSound("sfx_armor_hit", true, false, false);
			PlayerMgr.P_GodAmdArmor = false;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.layer == ArmorLayer)
		{
			if(PlayerStatusMachine.CurrentEquip != PlayerEquipMode.GOD_MODE && PlayerStatusMachine.CurrentEquip != PlayerEquipMode.DRAGON_MODE)
			{
				// Moving an armor-layer object that leaves the trigger onto the death layer makes
				// its next entry count as a crash, unless god or dragon mode is on.
				other.gameObject.layer = DeathLayer;
			}
			SoundEffects.playSound("sfx_armor_hit", true, false, false);

		}
	}

	IEnumerator ApplyDamage()
	{
		yield return new WaitForEndOfFrame();
		PlayerMgr.ApplyDamageToPlayer(DAMAGETYPE.CRASHED,false);
	}
}
