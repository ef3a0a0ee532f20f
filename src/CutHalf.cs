/*
 * Plays the cut-in-half death, and hands a runner in mid-jump to PlayerMgr.Crashed instead.
 * Otherwise PlayerCutHalf hides the player and plays the cut animation on CutHalfAnim. It then
 * turns off the half body, controller and runner in quarter-clip steps, enters the revive state
 * and restores everything without waiting for that state to end.
 */
using UnityEngine;
using System.Collections;

public class CutHalf : MonoBehaviour
{
	public PlayerManager PlayerMgr;
	public Transform CutHalfAnim;
	public string cutAnimName;
	public Transform HalfBody;
	void OnEnable()
	{
		if (PlayerMgr.DamageLock)
		{
			this.enabled = false;
			return;
		}
		PlayerStats.SetTimeScale(1);
		PlayerMgr.currentDamage = DAMAGETYPE.CUTHALF;
		if (PlayerMgr.CurrentPlayerinfo.Thpctr.IsJumping())
		{
			// DamageLock is still false here, so Crashed's own check lets it proceed, and it
			// overwrites currentDamage with CRASHED.
			PlayerMgr.Crashed.enabled = true;
			this.enabled = false;
		}
		else
		{
			StartCoroutine("PlayerCutHalf");
		}
	}

	IEnumerator PlayerCutHalf()
	{
		PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.DIE);
		PlayerMgr.DamageLock = true;
		PlayerMgr.DeathTrig.gameObject.SetActive(false);
		PlayerMgr.CurrentPlayerinfo.Pr.DeathTrigger.gameObject.SetActive(false);
		CutHalfAnim.gameObject.SetActive(true);
		HalfBody.gameObject.SetActive(true);
		CutHalfAnim.parent = PlayerMgr.CurrentPlayerinfo.transform;
		CutHalfAnim.localPosition = Vector3.zero;
		CutHalfAnim.localEulerAngles = Vector3.zero;
		CutHalfAnim.parent = PlayerMgr.transform;
		CutHalfAnim.gameObject.GetComponent<Animation>().Play(cutAnimName);
		PlayerMgr.CurrentPlayerinfo.HSPlayer.HidePlayer();
		// Each step waits a quarter of the clip; for a 2 s clip that is 0.5 s three times, then
		// 0.5 s more below, since the time scale was set to 1.
		yield return new WaitForSeconds(CutHalfAnim.gameObject.GetComponent<Animation>().GetClip(cutAnimName).length / 4f);
		HalfBody.gameObject.SetActive(false);

		yield return new WaitForSeconds(CutHalfAnim.gameObject.GetComponent<Animation>().GetClip(cutAnimName).length * 1f / 4f);

		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = false;

		yield return new WaitForSeconds(CutHalfAnim.gameObject.GetComponent<Animation>().GetClip(cutAnimName).length * 1f / 4f);
		PlayerMgr.CurrentPlayerinfo.Pr.enabled = false;
		yield return new WaitForSeconds(0.5f / Time.timeScale);//等上半身掉下来之后再显示播
		Game.getInstance().changeGameState(GameStatesEnum.Game_Revive);
		PlayerMgr.CurrentPlayerinfo.HSPlayer.ShowPlayer();
		PlayerMgr.CurrentPlayerinfo.Pr.enabled = true;
		CutHalfAnim.gameObject.SetActive(false);
		PlayerMgr.DamageLock = false;
		PlayerMgr.currentDamage = DAMAGETYPE.NONE;
		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = true;
		this.enabled = false;
	}
}
