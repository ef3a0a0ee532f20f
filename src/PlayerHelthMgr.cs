/*
 * Forwards typed damage, crash by default, to the player manager.
 */
using UnityEngine;

public class PlayerHelthMgr : MonoBehaviour {

	public PlayerManager playerMgr;

	public void ApplyDamage(DAMAGETYPE type = DAMAGETYPE.CRASHED)
	{
		playerMgr.ApplyDamageToPlayer (type, false);
	}
}
