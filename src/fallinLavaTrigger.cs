/*
 * Lava pit: a layer-21 entry during play plays the burn sound and applies fall-in-lava damage at
 * the end of the frame. This is skipped while PlayerMgr's FallInLava component is enabled.
 */
using UnityEngine;
using System.Collections;

public class fallinLavaTrigger : MonoBehaviour {
	PlayerManager PlayerMgr;
	const int DeathLayer = 18;
	const int ArmorLayer = 19;
	const int PlayerLayer2 = 21;
	const int GodLayer = 17;
	const int QuestLayer = 22;
	
	void Start () {
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();	
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		if (GameStates.state != GameStatesEnum.Game)
			return;
		if (other.gameObject.layer==PlayerLayer2&&!PlayerMgr.FallInLava.enabled)
		{
			StartCoroutine("ApplyDamage");
		}
		
	}
	
	IEnumerator ApplyDamage()
	{
		SoundEffects.playSound("sfx_burn_death", false, false, false);
		yield return new WaitForEndOfFrame();
		// Passes true as the second damage argument, as the other fall traps do.
		PlayerMgr.ApplyDamageToPlayer(DAMAGETYPE.FALLINLAVA,true);
		
		
	}
}
