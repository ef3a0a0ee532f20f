/*
 * Kills the player on a cut-in-half obstacle. On entry during play, a death-layer object starts a
 * damage coroutine unless the armor model is showing. Quest-layer objects add to the obstacle
 * counts. A god-layer contact spends the god-and-armor flag and plays a hit sound. On exit, an
 * armor-layer object goes back to the death layer unless god or dragon mode is on.
 */
using UnityEngine;
using System.Collections;

public class CutHalfTrigger : MonoBehaviour {
	
	PlayerManager PlayerMgr;
	const int DeathLayer = 18;
	const int PlayerLayer = 9; 
	const int ArmorLayer = 19;
	const int GodLayer = 17;
	const int QuestLayer = 22;
	
	// Use this for initialization
	void Start () {
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();	
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		if (GameStates.state != GameStatesEnum.Game)
			return;
		// Set when damage starts on this call, so the same contact is not also counted as a slide
		// obstacle passed.
		bool	start_ApplyDamage = false;
		if (other.gameObject.layer == DeathLayer) {
			// An active armor model absorbs the hit, and returning here also skips the quest and
			// god checks below.
			if (PickUpMgr.Instance.mArmor.gameObject.GetComponent<Armor>().mArmor.gameObject.activeSelf == true )
				return;
				
			StartCoroutine("ApplyDamage");
			start_ApplyDamage = true;
		}
		if (other.gameObject.layer == QuestLayer) {
			QuestDataMgr.ObsOneRun ++;
			
			if(!start_ApplyDamage)
				QuestDataMgr.TotalSlideObsNum ++;
		}
		
		
		if (other.gameObject.layer == GodLayer && PlayerMgr.P_GodAmdArmor == true) {
			SoundEffects.playSound("sfx_armor_hit", true, false, false);
			PlayerMgr.P_GodAmdArmor = false;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		 
		if (other.gameObject.layer == ArmorLayer) {
			
			// Only the layer change depends on the mode; the sound below plays on every armor exit
			// because this if has no braces.
			if(PlayerStatusMachine.CurrentEquip != PlayerEquipMode.GOD_MODE  &&
				PlayerStatusMachine.CurrentEquip != PlayerEquipMode.DRAGON_MODE)
			other.gameObject.layer = DeathLayer;
			SoundEffects.playSound("sfx_armor_hit", true, false, false);
			}
	}
	
	
	IEnumerator ApplyDamage()
	{ 
		SoundEffects.playSound("sfx_crash_death", false, false, false);
		// Damage waits for the end of the frame, after the death sound has started.
		yield return new WaitForEndOfFrame();
		PlayerMgr.ApplyDamageToPlayer(DAMAGETYPE.CUTHALF ,false);
		
		
	}
	
	
}
