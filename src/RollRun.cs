/*
 * Plays a chase sequence when enabled: shows the king running, plays a random chase sound, and
 * pulses a material's alpha for InRollLastTime seconds. Enabling clears the player's damage lock.
 * When the time runs out or the player dies, alpha returns to 0, the king is hidden once its jump
 * animation stops, and this component disables itself.
 */
using UnityEngine;
using System.Collections;

public class RollRun : MonoBehaviour {

	public PlayerManager PlayerMgr;
	public string RollRunAnimName;
	public Material InRollMaterial;
	public Transform king;
	public float InRollLastTime = 10.0f;

	private void OnEnable()
	{
		PlayerMgr.DamageLock = false;
		StartCoroutine ("RollAndRun");
	}

	private void OnDisable()
	{
		StopCoroutine ("RollAndRun");
	}

	IEnumerator WaitforJumpEnd()
	{
		while (PlayerMgr.CurrentPlayerinfo.Pr.thirdPersonController.IsJumping()) {
			yield return 1.0f/Time.timeScale;
		}
	}

	IEnumerator HaveRollBefore()
	{
		float time = 0.0f;
		float endtime = time + InRollLastTime;
		int deltaA = 0;
		float Apha = 0.0f;
		while (time < endtime && PlayerStatusMachine.CurrentStatus!=PlayerStatuEnums.DIE) {
			// Counter repeats every 40 frames: alpha stays 0 for counts 0 to 7, then climbs from
			// 8/55 (about 0.15) to 39/55 (about 0.71).
			deltaA %= 40;
			if(deltaA<8){
				Apha = 0.0f;
			}else{
				Apha = deltaA/55.0f;
			}
			InRollMaterial.color = new Color(InRollMaterial.color.r, InRollMaterial.color.g, InRollMaterial.color.b, Apha);
			deltaA++;
			time += Time.deltaTime;
			yield return 1.0f/Time.timeScale;
		}
		InRollMaterial.color = new Color(InRollMaterial.color.r, InRollMaterial.color.g, InRollMaterial.color.b, 0.0f);
		while (king.gameObject.animation.IsPlaying("jump")) {
			yield return 1;
		}
		king.gameObject.SetActive (false);
		this.enabled = false;
	}

	IEnumerator RollAndRun()
	{
		king.gameObject.SetActive (true);
		king.gameObject.animation.Play ("run");
		string name = "sfx_joffrey_chase_";
		int ID = (Random.Range(1,6)+Random.Range(1,100))%5+1;
		name += ID.ToString();
		SoundEffects.playSound (name, false, false, false);
		StartCoroutine ("HaveRollBefore");

		yield return StartCoroutine ("WaitforJumpEnd");
	}

}
