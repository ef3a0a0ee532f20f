/*
 * Handles a fall-hit death when enabled unless the damage lock is set: marks the player dead at
 * time scale 1, disables the death trigger, controller and camera, plays the fall animation and
 * enters the revive state, then clears the lock and disables itself.
 */
using UnityEngine;

public class fallhit : MonoBehaviour {

	public PlayerManager PlayerMgr;
	public string FallHitAnimName;

	private void OnEnable()
	{
		if (PlayerMgr.DamageLock) {
			this.enabled = false;
			return;
		}
		PlayerStatusMachine.ChangePlayerStatus (PlayerStatuEnums.DIE);
		PlayerStats.SetTimeScale (1);
		PlayerMgr.currentDamage = DAMAGETYPE.FALLHIT;
		PlayerMgr.DamageLock = true;
		PlayerMgr.CurrentPlayerinfo.Pr.DeathTrigger.gameObject.SetActive (false);
		PlayerMgr.CurrentPlayerinfo.anim.Play (FallHitAnimName);
		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = false;
		PlayerMgr.CurrentPlayerinfo.ThpCam.enabled = false;
		Game.getInstance().changeGameState (GameStatesEnum.Game_Revive);

		PlayerMgr.DamageLock = false;
		PlayerMgr.currentDamage = DAMAGETYPE.NONE;
		this.enabled = false;
	}
}
