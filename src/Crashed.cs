/*
 * Handles the crash death: enabling the component starts it, and it disables itself when done, so
 * a later enable runs it again. OnEnable marks the damage, sets DIE and a time scale of 1, and
 * pins speed at zero before CrashedDie runs. A runner caught mid-jump is hidden and replaced by a
 * blood effect, and the revive state and recovery follow at once. Otherwise WaitForJump plays the
 * crash animation, enters the revive state and waits in WaitForClickRevive until the state
 * changes, then restores speed and flags.
 */
using UnityEngine;
using System.Collections;

public class Crashed : MonoBehaviour
{
	public PlayerManager PlayerMgr;
	public string CrashedAnimName;
	public Transform Blood;

	void OnEnable()
	{
		// A set DamageLock means another damage handler is already running, so this one backs out
		// at once.
		if (PlayerMgr.DamageLock)
		{
			this.enabled = false;
			return;
		}
		PlayerMgr.currentDamage = DAMAGETYPE.CRASHED;
		PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.DIE);
		PlayerStats.SetTimeScale(1);
		PlayerMgr.CurrentPlayerinfo.Pr.ForceSpeed0 = true;
		StartCoroutine("CrashedDie");
	}

	IEnumerator CrashedDie()
	{
		PlayerMgr.DamageLock = true;
		PlayerMgr.CurrentPlayerinfo.Pr.DeathTrigger.gameObject.SetActive(false);
		if (PlayerMgr.CurrentPlayerinfo.Thpctr.IsJumping())
		{
			PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.DIE);
			
			PlayerMgr.CurrentPlayerinfo.Pr.speed = 0f;
			GameObject bloodCopy = (GameObject)Instantiate(Blood.gameObject);
			// Parenting to the player places the blood 0.2 up in the player's local frame; moving
			// it under PlayerMgr keeps that world position and keeps the blood visible after the
			// player object is deactivated below.
			bloodCopy.transform.parent = PlayerMgr.CurrentPlayerinfo.transform;
			bloodCopy.transform.localPosition = Vector3.zero + Vector3.up * 0.2f;
			bloodCopy.transform.localEulerAngles = Vector3.zero;
			bloodCopy.transform.parent = PlayerMgr.transform;
			bloodCopy.SetActive(true);
			PlayerMgr.CurrentPlayerinfo.transform.gameObject.SetActive(false);
			PlayerMgr.DamageLock = false;
			Game.getInstance().changeGameState(GameStatesEnum.Game_Revive);
			PlayerMgr.currentDamage = DAMAGETYPE.NONE;
			PlayerMgr.CurrentPlayerinfo.Pr.ForceSpeed0 = false;
			PlayerMgr.CurrentPlayerinfo.Pr.speed = PlayerStats.Levelspeed;
			this.enabled = false;
			yield return 0;
		}
		else
		{
			yield return StartCoroutine("WaitForJump");
		}
	}

	IEnumerator WaitForJump()
	{
		PlayerMgr.CurrentPlayerinfo.Pr.speed = 0f;

		while (PlayerMgr.CurrentPlayerinfo.Thpctr.IsJumping())
		{
			yield return 1 / Time.timeScale;
		}
		PlayerMgr.CurrentPlayerinfo.anim.Play(CrashedAnimName);
		PlayerMgr.CurrentPlayerinfo.anim[CrashedAnimName].speed = 1.5f;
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
		PlayerMgr.CurrentPlayerinfo.anim.Play("run");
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
