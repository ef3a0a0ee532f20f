/*
 * Crash trigger for the wolf scene. Quest-layer entries add to the run count, and god-layer
 * entries are ignored. A road-end layer-21 entry or any death-layer entry applies crashed-in-wolf
 * damage at the end of the frame. There is no game-state or armor check.
 */
using UnityEngine;
using System.Collections;

public class wolfExitTrigger : MonoBehaviour {
	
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
		if (other.gameObject.layer == QuestLayer) {
			QuestDataMgr.ObsOneRun ++;
		}
		// The early return keeps a god-layer object from reaching the damage checks below.
		if (other.gameObject.layer == GodLayer) {
			return;
		}
		if (RoadEnd&&other.gameObject.layer == PlayerLayer2) {
			StartCoroutine("ApplyDamage");
		}
		if (other.gameObject.layer == DeathLayer) {
			StartCoroutine("ApplyDamage");
		}
	}
	
	IEnumerator ApplyDamage()
	{
		yield return new WaitForEndOfFrame();
		PlayerMgr.ApplyDamageToPlayer(DAMAGETYPE.CRASHEDINWOLF,false);		
		
	}
}
