/*
 * Changes the current player's third-person camera heightSmoothLag when a collider on the death,
 * armor, player or god layer enters: ENTER triggers set 0.05, EXIT triggers set 0.3, and NONE
 * leaves it unchanged.
 */
using UnityEngine;

public class HillJumpTrigger : MonoBehaviour {
	public EnterType mEnterType = EnterType.NONE;
	private const int DeathLayer = 18;
	private const int ArmorLayer = 19;
	private const int PlayerLayer = 9;
	private const int GodLayer = 17;
	PlayerManager PlayerMgr;

	void Start () {
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.layer == DeathLayer 
		|| other.gameObject.layer == ArmorLayer
		|| other.gameObject.layer == PlayerLayer
		|| other.gameObject.layer == GodLayer) 
		{
			if(mEnterType == EnterType.ENTER)
			{
				PlayerMgr.CurrentPlayerinfo.ThpCam.heightSmoothLag = 0.05f;
			}
			else if(mEnterType == EnterType.EXIT)
			{
				PlayerMgr.CurrentPlayerinfo.ThpCam.heightSmoothLag = 0.3f;
			}
		}
	}
}
