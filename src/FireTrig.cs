/*
 * Fire hazard. During play, quest-layer entries count run and jump obstacles. The hit is then
 * ignored if fire immunity is on, or if armor is showing and CanAvoidByArmor is set. Otherwise a
 * layer-21 entry outside god and dragon mode plays the burn sound and applies on-fire damage at
 * the end of the frame. On exit while armor shows, an armor-layer object returns to the death
 * layer outside those modes.
 */
using UnityEngine;
using System.Collections;

public class FireTrig : MonoBehaviour {
	
	PlayerManager PlayerMgr;
	const int DeathLayer = 18;
	const int ArmorLayer = 19;
	int PlayerLayer2 = 21;
	const int QuestLayer = 22;
	/// <summary>
	/// When false, showing armor does not block the fire damage.
	/// </summary>
	public bool CanAvoidByArmor=false;
	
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
		}
		// Immune_Fire sets this flag while it is enabled.
		if(PlayerAbilityMgr.Immute_Fire_Factor)
				return;
		if (PickUpMgr.Instance.mArmor.gameObject.GetComponent<Armor>().mArmor.gameObject.activeSelf == true && this.CanAvoidByArmor==true)
				return;
		if (other.gameObject.layer == PlayerLayer2&&PlayerStatusMachine.CurrentEquip != 
			PlayerEquipMode.GOD_MODE &&PlayerStatusMachine.CurrentEquip != PlayerEquipMode.DRAGON_MODE) {
			StartCoroutine("ApplyDamage");
		}
	}
	
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == ArmorLayer && PickUpMgr.Instance.mArmor.gameObject.GetComponent<Armor>().mArmor.gameObject.activeSelf == true ) {
			
			if(PlayerStatusMachine.CurrentEquip != PlayerEquipMode.GOD_MODE  &&
				PlayerStatusMachine.CurrentEquip != PlayerEquipMode.DRAGON_MODE)
				other.gameObject.layer = DeathLayer;
			// Plays on every armor exit that passes the outer check, even in god or dragon mode.
			SoundEffects.playSound("sfx_armor_hit", true, false, false); 
			}
	}
	
	IEnumerator ApplyDamage()
	{
		SoundEffects.playSound("sfx_burn_death", false, false, false);
		yield return new WaitForEndOfFrame();
		PlayerMgr.ApplyDamageToPlayer(DAMAGETYPE.ONFIRE,false);
		
		
	}
	
}
