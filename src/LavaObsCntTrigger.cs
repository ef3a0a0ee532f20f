/*
 * Only counts obstacles: each quest-layer entry adds one to the run and jump counts, whatever the
 * game state.
 */
using UnityEngine;

public class LavaObsCntTrigger : MonoBehaviour {
		PlayerManager PlayerMgr;
		const int QuestLayer = 22;
		
		// Use this for initialization
	void Start () {
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == QuestLayer) {
			QuestDataMgr.ObsOneRun ++;
			QuestDataMgr.TotalJumpObsNum ++;
		}
	}
	
}
