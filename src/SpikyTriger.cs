/*
 * Spike trap: during play, quest-layer entries add to the run and jump counts. A player-layer
 * entry applies spiky damage at the end of the frame, with no armor or god check.
 */
using UnityEngine;
using System.Collections;

public class SpikyTriger : MonoBehaviour {
		PlayerManager PlayerMgr;
		const int DeathLayer = 18;
		const int ArmorLayer = 19;
		const int PlayerLayer = 9; 
		const int QuestLayer = 22;
		public bool RoadEnd;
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
		if (other.gameObject.layer == PlayerLayer) {
			
			StartCoroutine("ApplyDamage");
		} 
		
	}
	
	IEnumerator ApplyDamage()
	{

		yield return new WaitForEndOfFrame();
		// RoadEnd is a public field set per instance and is passed through as the second damage
		// argument.
		PlayerMgr.ApplyDamageToPlayer(DAMAGETYPE.SPIKY,RoadEnd);
				
	}
	
}
