/*
 * Runs the water death inside OnEnable: it sets DIE, plays the fall animation, turns off
 * controller and camera, enters the revive state and starts WaitForClickRevive. It then restores
 * speed, lock and damage type and disables itself.
 */
using UnityEngine;
using System.Collections;

public class FallInToWater : MonoBehaviour
{
	public PlayerManager PlayerMgr;
	public string FallInWaterAnimName;
	void OnEnable()
	{
		PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.DIE);
		PlayerStats.SetTimeScale(1);

		PlayerMgr.currentDamage = DAMAGETYPE.FALLINTOWATER;
		float savedSpeed = PlayerMgr.CurrentPlayerinfo.Pr.speed;
		PlayerMgr.CurrentPlayerinfo.Pr.speed = 0f;

		PlayerMgr.DamageLock = true;
		PlayerMgr.CurrentPlayerinfo.Pr.DeathTrigger.gameObject.SetActive(false);
		PlayerMgr.CurrentPlayerinfo.anim.Play(FallInWaterAnimName);
		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = false;
		PlayerMgr.CurrentPlayerinfo.ThpCam.enabled = false;
		Game.getInstance().changeGameState(GameStatesEnum.Game_Revive);
		// Disabling the component does not stop this coroutine, so PlayerMgr keeps sinking 0.001
		// per frame after OnEnable returns.
		StartCoroutine("WaitForClickRevive");
		PlayerMgr.DamageLock = false;
		PlayerMgr.CurrentPlayerinfo.Pr.speed = savedSpeed;
		PlayerMgr.currentDamage = DAMAGETYPE.NONE;
		this.enabled = false;
	}
	IEnumerator WaitForClickRevive()
	{
		while (GameStates.state == GameStatesEnum.Game_Revive)
		{
			yield return 1;
			PlayerMgr.transform.Translate(-Vector3.up * .001f);
		}
	}
}
