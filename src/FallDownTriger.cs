/*
 * Fall-down trap: when the player layer enters during play, fall-down damage is applied at the end
 * of the frame. Quest-layer objects add to the per-run obstacle count on both enter and exit, so
 * one pass through adds two.
 */
using UnityEngine;
using System.Collections;

public class FallDownTriger : MonoBehaviour {
		PlayerManager PlayerMgr;
		const int DeathLayer = 18;
		const int ArmorLayer = 19;
		const int PlayerLayer = 9; 
		const int GodLayer =17;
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
		// There is no armor or god check here, and fall-down damage passes true as its second
		// argument.
		if (other.gameObject.layer == PlayerLayer) {
			StartCoroutine("ApplyDamage");
		} 
		
	}
	
	IEnumerator ApplyDamage()
	{ 
		yield return new WaitForEndOfFrame();
		PlayerMgr.ApplyDamageToPlayer(DAMAGETYPE.FALLDOWN,true);
				
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == QuestLayer) {
			
			// Unlike the count on enter, this one runs whatever the game state.
			QuestDataMgr.ObsOneRun ++;
		}
	}

	
	
}
