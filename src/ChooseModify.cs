/*
 * Caches the PlayerManager from the object tagged GameMgr at Start; on trigger entry, a
 * player-layer collider while PlayerStatusMachine.CurrentEquip is GOD_MODE returns early.
 */
using UnityEngine;

public class ChooseModify : MonoBehaviour {
	private const int DeathLayer = 18;
	private const int ArmorLayer = 19;
	private const int PlayerLayer = 9;
	PlayerManager PlayerMgr;

	void Start () {
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.layer == PlayerLayer)
			if(PlayerStatusMachine.CurrentEquip == PlayerEquipMode.GOD_MODE)   
				return;
	}
}
