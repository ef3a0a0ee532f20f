/*
 * Runs the lava death. OnEnable sets DIE, FALLINLAVA and DamageLock, saves the runner's speed and
 * passes it to FallInLavaAnim as the coroutine argument. That coroutine attaches the fire effect
 * 0.32 above the player and waits for OnWarnning to finish. It then swaps the fire for a broken
 * effect, hides the player and enters the revive state, and restores speed, controller and flags
 * without waiting for revive to end.
 */
using UnityEngine;
using System.Collections;

public class FallInLava : MonoBehaviour
{
	public PlayerManager PlayerMgr;
	public string FallInLavaAnimName;
	public Transform mFire;
	public Material WarnningMaterial;
	public Transform BrokenEffect;
	public float firelastime;

	void OnEnable()
	{
		PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.DIE);
		PlayerStats.SetTimeScale(1);
		PlayerMgr.resetLavaPos();
		PlayerMgr.currentDamage = DAMAGETYPE.FALLINLAVA;
		float savedSpeed = PlayerMgr.CurrentPlayerinfo.Pr.speed;
		PlayerMgr.CurrentPlayerinfo.Pr.speed = 0f;
		PlayerMgr.CurrentPlayerinfo.Pr.ForceSpeed0 = true;
		PlayerMgr.DamageLock = true;
		PlayerMgr.CurrentPlayerinfo.Pr.DeathTrigger.gameObject.SetActive(false);
		PlayerMgr.CurrentPlayerinfo.anim.Play(FallInLavaAnimName);
		StartCoroutine("FallInLavaAnim", savedSpeed);
	}
	IEnumerator FallInLavaAnim(float Speed)
	{	
		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = false;
		mFire.parent = PlayerMgr.CurrentPlayerinfo.transform;
		mFire.localPosition = Vector3.zero + Vector3.up * 0.32f;
		mFire.gameObject.SetActive(true);
		yield return StartCoroutine("OnWarnning");
		mFire.gameObject.SetActive(false);
		GameObject brokenCopy = (GameObject)Instantiate(BrokenEffect.gameObject);
		brokenCopy.transform.parent = PlayerMgr.CurrentPlayerinfo.transform;
		brokenCopy.transform.localPosition = Vector3.zero + Vector3.up * 0.2f;
		// The broken effect is placed in the player's frame and then moved to the player's parent,
		// keeping its world position, so it stays visible once the player is deactivated.
		brokenCopy.transform.parent = PlayerMgr.CurrentPlayerinfo.transform.parent;
		brokenCopy.SetActive(true);
		PlayerMgr.CurrentPlayerinfo.transform.gameObject.SetActive(false);
		Game.getInstance().changeGameState(GameStatesEnum.Game_Revive);
		PlayerMgr.currentDamage = DAMAGETYPE.NONE;
		PlayerMgr.CurrentPlayerinfo.Pr.speed = Speed;
		PlayerMgr.DamageLock = false;
		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = true;
		PlayerMgr.CurrentPlayerinfo.Pr.ForceSpeed0 = false;
		this.enabled = false;
	}

	IEnumerator OnWarnning()
	{
		// With firelastime 1.5 at 60 frames per second the loop runs about 90 frames; a
		// firelastime of zero or less skips it and sets alpha 0 at once.
		float time = 0f;
		float endtime = firelastime;
		int deltaA = 0;
		float Apha = 0f;
		// Burns while the runner stays dead (DIE is set in OnEnable before this runs).
		while (time < endtime && PlayerStatusMachine.CurrentStatus == PlayerStatuEnums.DIE)
		{
			deltaA %= 40;//防止-2^32;
			if (deltaA < 8)
			{
				Apha = 0.5f;
			}
			else
			{
				Apha = 0.5f;
			}
			WarnningMaterial.color = new Color(WarnningMaterial.color.r, WarnningMaterial.color.g, WarnningMaterial.color.b, Apha);
			deltaA++;
			time += Time.deltaTime;
			yield return 1 / Time.timeScale;
		}
		WarnningMaterial.color = new Color(WarnningMaterial.color.r, WarnningMaterial.color.g, WarnningMaterial.color.b, 0);
	}
}
