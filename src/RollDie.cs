/*
 * Runs the trip death. OnEnable backs out if DamageLock is held, otherwise marks
 * QuestDataMgr.Tripping, sets DIE and ROLLDIE and hides the death trigger. RollAndDie takes the
 * lock, turns off touch input, waits for any jump to end, freezes the runner and places King
 * behind the player. It then plays both death animations and a sound and waits out the revive
 * state. WaitForClickRevive stops the sound and King's animation, after which King is hidden and
 * returned, and speed, control and touch input are restored.
 */
using UnityEngine;
using System.Collections;

public class RollDie : MonoBehaviour
{
	public PlayerManager PlayerMgr;
	public string RollFallAnimName;
	public string RollDieAnimName;
	public Material InRollMaterial;
	public float InRollDieLastTime = 10f;
	public Transform BrokenEffect;
	public Transform King;
	public SmoothFollow sf;
	public Transform KingUi;

	void OnEnable()
	{
		if (PlayerMgr.DamageLock)
		{
			this.enabled = false;
			return;
		}
		QuestDataMgr.Tripping = true;
		PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.DIE);
		PlayerStats.SetTimeScale(1);
		PlayerMgr.currentDamage = DAMAGETYPE.ROLLDIE;
		PlayerMgr.CurrentPlayerinfo.Pr.DeathTrigger.gameObject.SetActive(false);
		StartCoroutine("RollAndDie");
	}

	IEnumerator WaitforJumpEnd()
	{
		while (PlayerMgr.CurrentPlayerinfo.Pr.thirdPersonController.IsJumping())
		{
			yield return 1;
		}
	}
	IEnumerator RollAndDie()
	{
		float savedSpeed = PlayerMgr.CurrentPlayerinfo.Pr.speed;
		PlayerMgr.DamageLock = true;
		TouchScreen.startCtr = false;
		yield return StartCoroutine("WaitforJumpEnd");
		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = false;
		PlayerMgr.CurrentPlayerinfo.Thpctr.isControllable = false;
		PlayerMgr.CurrentPlayerinfo.Pr.speed = 0;
		PlayerMgr.CurrentPlayerinfo.Pr.ForceSpeed0 = true;
		// King becomes a child of the player with gravity off so its local placement holds: turned
		// 180 degrees, 0.01 up, then pushed 0.2 along its own forward in world space.
		King.parent = PlayerMgr.CurrentPlayerinfo.transform;
		King.GetComponent<Rigidbody>().useGravity = false;
		KingUi.gameObject.SetActive(false);
		King.gameObject.SetActive(true);
		sf.enabled = false;
		King.transform.localEulerAngles = new Vector3(0, 180, 0);
		King.transform.localPosition = Vector3.zero + Vector3.up * 0.01f;
		King.position = King.position + King.forward * 0.2f;
		yield return StartCoroutine("WaitforJumpEnd");
		PlayerMgr.CurrentPlayerinfo.anim.Play(RollDieAnimName);
		King.GetComponent<Animation>().Play("stepjump");
		SoundEffects.playSound("sfx_joffrey_kills_player", false, true, false);
		float StepJumpLength = King.GetComponent<Animation>().GetClip("stepjump").length;
		Game.getInstance().changeGameState(GameStatesEnum.Game_Revive);
		yield return StartCoroutine("WaitForClickRevive");
		PlayerMgr.DamageLock = false;
		King.gameObject.SetActive(false);
		King.GetComponent<Rigidbody>().useGravity = true;
		// King goes back under PlayerMgr's parent, not the player, so it no longer moves with the
		// runner.
		King.parent = PlayerMgr.transform.parent;
		PlayerMgr.currentDamage = DAMAGETYPE.NONE;
		PlayerMgr.CurrentPlayerinfo.Thpctr.isControllable = true;
		PlayerMgr.CurrentPlayerinfo.Pr.speed = savedSpeed;
		PlayerMgr.CurrentPlayerinfo.Pr.ForceSpeed0 = false;
		TouchScreen.startCtr = true;
		this.enabled = false;
	}

	IEnumerator WaitForClickRevive()
	{
		while (GameStates.state == GameStatesEnum.Game_Revive)
		{
			yield return 1 / Time.timeScale;
		}
		SoundEffects.StopSound();
		King.GetComponent<Animation>().Stop("stepjump");
	}
}
