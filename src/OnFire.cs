/*
 * Runs the burning death. OnEnable backs out if DamageLock is held, otherwise sets DIE and ONFIRE
 * and starts OnFireAnim. OnFireAnim takes the lock, saves and zeroes speed and attaches the fire
 * effect 0.32 above the player. OnWarnning holds the warning material at alpha 0.5 until
 * firelastime seconds pass or the status leaves DIE, then zeroes it. Afterwards a broken effect
 * replaces the player, the lock is released, the revive state begins and speed is restored.
 */
using UnityEngine;
using System.Collections;

public class OnFire : MonoBehaviour
{
	private const int DefaultLayer = 0;
	private const int InVisibleLayer = 16;
	public Transform mFire;
	public Material WarnningMaterial;
	public Transform BrokenEffect;
	public float firelastime;
	public PlayerManager PlayerMger;
	void OnEnable()
	{
		if (PlayerMger.DamageLock)
		{
			this.enabled = false;
			return;
		}
		PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.DIE);
		PlayerStats.SetTimeScale(1);
		PlayerMger.currentDamage = DAMAGETYPE.ONFIRE;
		StartCoroutine("OnFireAnim");
	}

	IEnumerator OnWarnning()
	{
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
	IEnumerator OnFireAnim()
	{
		PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.DIE);
		PlayerMger.DamageLock = true;
		PlayerMger.CurrentPlayerinfo.Pr.DeathTrigger.gameObject.SetActive(false);
		mFire.parent = PlayerMger.CurrentPlayerinfo.transform;
		mFire.localPosition = Vector3.zero + Vector3.up * 0.32f;
		mFire.gameObject.SetActive(true);
		// Speed is saved here and put back at the end, after the revive state is entered.
		float savedSpeed = PlayerMger.CurrentPlayerinfo.Pr.speed;
		PlayerMger.CurrentPlayerinfo.Pr.speed = 0f;

		yield return StartCoroutine("OnWarnning");
		mFire.gameObject.SetActive(false);
		GameObject brokenCopy = (GameObject)Instantiate(BrokenEffect.gameObject);
		brokenCopy.transform.parent = PlayerMger.CurrentPlayerinfo.transform;
		brokenCopy.transform.localPosition = Vector3.zero + Vector3.up * 0.2f;
		// Moving the effect to the player's parent keeps its world position and keeps it visible
		// after the player object is deactivated on the next line.
		brokenCopy.transform.parent = PlayerMger.CurrentPlayerinfo.transform.parent;
		brokenCopy.SetActive(true);
		PlayerMger.CurrentPlayerinfo.transform.gameObject.SetActive(false);
		PlayerMger.DamageLock = false;
		Game.getInstance().changeGameState(GameStatesEnum.Game_Revive);
		PlayerMger.currentDamage = DAMAGETYPE.NONE;
		PlayerMger.CurrentPlayerinfo.Pr.speed = savedSpeed;
		this.enabled = false;
	}
}
