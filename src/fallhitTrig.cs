/*
 * Crash obstacle that can also end a road. During play, quest-layer entries add to the run count.
 * If RoadEnd is set, a layer-21 entry crashes the player at once, and a death-layer entry crashes
 * unless armor is showing. Either crash applies crashed damage at the end of the frame and then
 * returns, skipping the god check. On exit, armor-layer objects go back to the death layer outside
 * god and dragon mode.
 */
using UnityEngine;
using System.Collections;

public class fallhitTrig : MonoBehaviour {
	
	PlayerManager PlayerMgr;
	const int DeathLayer = 18;
	const int PlayerLayer2 = 21;
	const int ArmorLayer = 19;
	const int MagnetLayer = 14;
	const int GodLayer = 17;
	const int QuestLayer = 22;
	public bool RoadEnd;
	
	// Use this for initialization
	void Start () {
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		if (GameStates.state != GameStatesEnum.Game)
			return;
		if (other.gameObject.layer == QuestLayer) {
			QuestDataMgr.ObsOneRun ++;
		}
		// Checked before the armor test, so a road-end hit ignores armor.
		if (RoadEnd&&other.gameObject.layer == PlayerLayer2) {
			StartCoroutine("ApplyDamage");
			return;
		}
		
		if (other.gameObject.layer == DeathLayer) {

			
			// armor protection here!!!
			if (PickUpMgr.Instance.mArmor.gameObject.GetComponent<Armor>().mArmor.gameObject.activeSelf == true )
				return;
			
			
			StartCoroutine("ApplyDamage");
			// Returning here means a crash never also spends the god-and-armor flag.
			return;
		}
		if (other.gameObject.layer == GodLayer && PlayerMgr.P_GodAmdArmor == true) {
			SoundEffects.playSound("sfx_armor_hit", true, false, false); // play armor hit here.
			PlayerMgr.P_GodAmdArmor = false;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == ArmorLayer) {
			if(PlayerStatusMachine.CurrentEquip != PlayerEquipMode.GOD_MODE &&
				PlayerStatusMachine.CurrentEquip != PlayerEquipMode.DRAGON_MODE)
				other.gameObject.layer = DeathLayer;
			
			// Plays on every armor exit, even when the layer is left unchanged.
			SoundEffects.playSound("sfx_armor_hit", true, false, false); // play armor hit here.
			
		}
	}
	
	IEnumerator ApplyDamage()
	{
		SoundEffects.playSound("sfx_crash_death", false, false, false);
		yield return new WaitForEndOfFrame();
		PlayerMgr.ApplyDamageToPlayer(DAMAGETYPE.CRASHED,false);
		
		
	}
	
	
}
