/*
 * Switches to the forest coin scene once per activation when the player touches it.
 */
using UnityEngine;

public class WolfTrigger : MonoBehaviour {
	PlayerManager PlayerMgr ;
	 const int PlayerLayer = 9;
	 private bool enterd =false;
	// Use this for initialization
	void Start () {
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
	}
	
	
	void OnEnable() 
	{
		// Re-arming on enable lets a reused trigger fire again; within one activation, later
		// entries are ignored.
		enterd =false;
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == PlayerLayer) {
			if(!enterd)
			{
				enterd = true;
				PlayerMgr.mcellmgr.currentSceneType = CellManager.SceneType.FORESTCOIN;
				PlayerMgr.WolfMgr.mCellMgr.EnterIntoForestCoinScence();
				
				
			}
			
		}
	}
	
}
