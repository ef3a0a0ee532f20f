/*
 * Obstacle to roll under. During play, quest-layer entries add to the run, jump and dodge counts.
 * A death-layer entry applies roll-run damage at the end of the frame unless dragon boots or armor
 * protect. A god-layer entry spends the god-and-armor flag. On exit, an armor-layer object moves
 * PlayerMgr.DeathTrig, not itself, to the death layer outside god and dragon mode.
 */
using UnityEngine;
using System.Collections;

public class RollRunTrigger : MonoBehaviour {
	
	PlayerManager PlayerMgr;
	const int DeathLayer = 18;
	const int ArmorLayer = 19;
	int PlayerLayer = 9; 
	const int GodLayer = 17;
	const int QuestLayer =22;
	
	// Use this for initialization
	void Start () {
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();	
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		if (GameStates.state != GameStatesEnum.Game)
			return;
		if (other.gameObject.layer == QuestLayer) {
			
			QuestDataMgr.ObsOneRun ++;
			QuestDataMgr.TotalJumpObsNum ++;
			QuestDataMgr.TotalDodgeObsNum ++;
		}
		
		if (other.gameObject.layer == DeathLayer) {
			
			// armor protection here!!!
			if ( ChestMgr.Instance.EnableDragonBoots==true)
				return;
			if (PickUpMgr.Instance.mArmor.gameObject.GetComponent<Armor>().mArmor.gameObject.activeSelf == true )
				return;
			
			
			StartCoroutine("ApplyDamage");
			
		}
		if (other.gameObject.layer == GodLayer && PlayerMgr.P_GodAmdArmor == true) {
			SoundEffects.playSound("sfx_armor_hit", true, false, false); // play armor hit here.
			PlayerMgr.P_GodAmdArmor = false;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == ArmorLayer) {
			
			if(PlayerStatusMachine.CurrentEquip != PlayerEquipMode.GOD_MODE  &&
				PlayerStatusMachine.CurrentEquip != PlayerEquipMode.DRAGON_MODE)
				PlayerMgr.DeathTrig.gameObject.layer = DeathLayer;
			
			// Plays on every armor exit, because only the layer change depends on the mode.
			SoundEffects.playSound("sfx_armor_hit", true, false, false); // play armor hit here.
			
		}
	}
	
	
	IEnumerator ApplyDamage()
	{
		// Unlike the other crash triggers, this one passes true as the second argument to
		// playSound.
		SoundEffects.playSound("sfx_crash_death", true, false, false);

		yield return new WaitForEndOfFrame();
		PlayerMgr.ApplyDamageToPlayer(DAMAGETYPE.ROLLRUN,false);
		
			
		
	}
}
