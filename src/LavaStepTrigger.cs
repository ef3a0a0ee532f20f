/*
 * Reports which lava step the player stands on: while a collider on layer 9 stays inside,
 * PlayerManager.LavaStep holds this trigger's type, and it is reset to STEPNONE on exit.
 */
using UnityEngine;

public class LavaStepTrigger : MonoBehaviour {
	public const int PlayerLayer=9;
	private PlayerManager PlayerMgr;
	public StepType mStepType=StepType.STEPNONE;
	// Use this for initialization
	void Start () {
		PlayerMgr=GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
		}
	void OnTriggerStay(Collider other){
		if(other.gameObject.layer==PlayerLayer){
			PlayerMgr.LavaStep=mStepType;
			}
	}
	void OnTriggerExit(Collider other){
		if(other.gameObject.layer==PlayerLayer){
			PlayerMgr.LavaStep=StepType.STEPNONE;
		}
	}
}
