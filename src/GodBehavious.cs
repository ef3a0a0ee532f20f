/*
 * Grants timed invulnerability. OnEnable, unless DamageLock is held, restarts GodMode, which takes
 * the lock, sets GOD_MODE and waits until the game state is Game. It then moves DeathTrig to
 * GodLayer and blinks the player material for GodModeTime seconds before restoring DeathLayer,
 * normal equip and the lock. OnDisableGodeMode ends the effect early with the same restores and
 * resets both materials to full alpha.
 */
using UnityEngine;
using System.Collections;

public class GodBehavious : MonoBehaviour
{
	private const int GodLayer = 17;
	private const int DeathLayer = 18;
	private const int PlayerLayer = 9;
	public Material mRedDragon;
	public Transform mDragon;
	public DragonTweenCtr dctr;
	public Material GodAffectMaterial;
	public Material GodAffectMaterialST;
	public PlayerManager PlayerMgr;
	public float GodModeTime = 3f;

	void OnEnable()
	{
		if (PlayerMgr.DamageLock)
		{
			this.enabled = false;
			return;
		}
		// Disabling the component does not stop its coroutines, so leftovers from an earlier run
		// are cleared before restarting.
		StopAllCoroutines();
		StartCoroutine("GodMode");
	}

	public void OnDisableGodeMode()
	{
		StopAllCoroutines();
		PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.NOMORAL_MODE);
		PlayerMgr.DeathTrig.gameObject.layer = DeathLayer;
		PlayerMgr.DamageLock = false;
		GodAffectMaterial.color = new Color(GodAffectMaterial.color.r, GodAffectMaterial.color.g, GodAffectMaterial.color.b, 1);
		GodAffectMaterialST.color = new Color(GodAffectMaterialST.color.r, GodAffectMaterialST.color.g, GodAffectMaterialST.color.b, 1);
		this.enabled = false;
	}

	IEnumerator WaitforStartMove()
	{
		while (GameStates.state != GameStatesEnum.Game)
		{
			yield return (1 / Time.timeScale);
		}
	}

	IEnumerator GodMode()
	{
		PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.GOD_MODE);
		PlayerMgr.DamageLock = true;
		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = true;
		yield return StartCoroutine("WaitforStartMove");
		PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.GOD_MODE);
		PlayerMgr.DeathTrig.gameObject.layer = GodLayer;
		yield return StartCoroutine("chaneColor", GodModeTime);
		PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.NOMORAL_MODE);
		PlayerMgr.DeathTrig.gameObject.layer = DeathLayer;
		PlayerMgr.DamageLock = false;
		this.enabled = false;
	}

	IEnumerator chaneColor(float dur)
	{
		Material blinkMaterial = GodAffectMaterial;
		if (PlayerMgr.CurrentPlayer == Characters.DefaultPlayer2)
		{
			blinkMaterial = GodAffectMaterialST;
		}
		float time = 0f;
		int blinkFrame = 0;
		float Apha = 0f;
		while (time < dur)
		{
			blinkFrame %= 40;//防止-2^32;
			// The 40-frame cycle shows alpha 0.15 for 20 frames and 1 for 20; at 60 frames per
			// second that is two-thirds of a second per cycle, about 4.5 cycles in the default 3
			// s.
			if (blinkFrame < 20)
			{
				Apha = 0.15f;
			}
			else
			{
				Apha = 1f;
			}
			blinkMaterial.color = new Color(blinkMaterial.color.r, blinkMaterial.color.g, blinkMaterial.color.b, Apha);
			blinkFrame++;
			PlayerMgr.DeathTrig.gameObject.layer = GodLayer;
			PlayerStatusMachine.ChangePlayerEquip(PlayerEquipMode.GOD_MODE);
			time += Time.deltaTime;
			yield return 1;
		}
		blinkMaterial.color = new Color(blinkMaterial.color.r, blinkMaterial.color.g, blinkMaterial.color.b, 1);
	}
}
