/*
 * Variant of the crash death used while riding the wolf: it records CRASHEDINWOLF, hides wolf and
 * player through WMgr, waits for any jump to end, drops a blood effect at the player and holds in
 * the revive state. Once the state leaves Game_Revive it releases DamageLock, restores level
 * speed, plays the ride animation, shows wolf and player again and disables itself.
 */
using UnityEngine;
using System.Collections;

public class CrashedWolftree : MonoBehaviour
{
	public PlayerManager PlayerMgr;
	public WolfPlayerMgr WMgr;
	public Transform WolfPlayer;
	public Transform Blood;

	void OnEnable()
	{
		if (PlayerMgr.DamageLock)
		{
			this.enabled = false;
			return;
		}
		PlayerMgr.currentDamage = DAMAGETYPE.CRASHEDINWOLF;
		PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.DIE);
		PlayerStats.SetTimeScale(1);
		PlayerMgr.CurrentPlayerinfo.Pr.ForceSpeed0 = true;
		StartCoroutine("CrashedDie");
	}

	IEnumerator CrashedDie()
	{
		PlayerMgr.DamageLock = true;
		WMgr.ShowOrHideWolfAndPlayer(false);
		yield return StartCoroutine("WaitForJump");
	}

	IEnumerator WaitForJump()
	{
		PlayerMgr.CurrentPlayerinfo.Pr.speed = 0f;

		while (PlayerMgr.CurrentPlayerinfo.Thpctr.IsJumping())
		{
			// Yielding a plain value resumes the coroutine on the next frame, so this polls
			// IsJumping once per frame.
			yield return 1;
		}
		GameObject bloodCopy = (GameObject)Instantiate(Blood.gameObject);
		bloodCopy.transform.parent = PlayerMgr.CurrentPlayerinfo.transform;
		bloodCopy.transform.localPosition = Vector3.zero + Vector3.up * 0.2f;
		bloodCopy.transform.localEulerAngles = Vector3.zero;
		bloodCopy.SetActive(true);
		Game.getInstance().changeGameState(GameStatesEnum.Game_Revive);
		yield return StartCoroutine("WaitForClickRevive");
		PlayerMgr.DamageLock = false;
		PlayerMgr.CurrentPlayerinfo.Pr.speed = PlayerStats.Levelspeed;
		PlayerMgr.currentDamage = DAMAGETYPE.NONE;
		PlayerMgr.CurrentPlayerinfo.Pr.ForceSpeed0 = false;
		WMgr.PlayRideAnim();
		WMgr.ShowOrHideWolfAndPlayer(true);
		this.enabled = false;
	}

	IEnumerator WaitForClickRevive()
	{
		while (GameStates.state == GameStatesEnum.Game_Revive)
		{
			yield return 1 / Time.timeScale;
		}
	}
}
