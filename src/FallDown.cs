/*
 * Runs the fall-down death entirely inside OnEnable, with no DamageLock check. It sets DIE and
 * FALLDOWN, plays the fall animation, turns off ThpCam and enters the revive state. In the same
 * call it puts back the saved speed, clears the damage and lock, sets the CharacterController step
 * offset to 0.2 and disables itself.
 */
using UnityEngine;
using System.Collections;

public class FallDown : MonoBehaviour
{
	public PlayerManager PlayerMgr;
	public string FallInWaterAnimName;
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
	void OnEnable()
	{
		PlayerStatusMachine.ChangePlayerStatus(PlayerStatuEnums.DIE);
		PlayerStats.SetTimeScale(1);
		PlayerMgr.currentDamage = DAMAGETYPE.FALLDOWN;
		float savedSpeed = PlayerMgr.CurrentPlayerinfo.Pr.speed;
		PlayerMgr.CurrentPlayerinfo.Pr.speed = 0f;
		PlayerMgr.CurrentPlayerinfo.Pr.ForceSpeed0 = true;
		PlayerMgr.DamageLock = true;
		PlayerMgr.CurrentPlayerinfo.Pr.DeathTrigger.gameObject.SetActive(false);
		PlayerMgr.CurrentPlayerinfo.anim.Play(FallInWaterAnimName);
		PlayerMgr.CurrentPlayerinfo.ThpCam.enabled = false;
		Game.getInstance().changeGameState(GameStatesEnum.Game_Revive);
		PlayerMgr.DamageLock = false;
		PlayerMgr.CurrentPlayerinfo.Pr.speed = savedSpeed;
		PlayerMgr.currentDamage = DAMAGETYPE.NONE;
		PlayerMgr.CurrentPlayerinfo.Pr.ForceSpeed0 = false;
		PlayerMgr.CurrentPlayerinfo.transform.gameObject.GetComponent<CharacterController>().stepOffset = 0.2f;
		this.enabled = false;
	}
	IEnumerator WaitForClickRevive()
	{
		while (GameStates.state == GameStatesEnum.Game_Revive)
		{
			yield return 1;
			// While the revive state lasts, PlayerMgr sinks one unit per frame; at 60 frames per
			// second that is 60 units a second.
			PlayerMgr.transform.Translate(-Vector3.up * 1);
		}
		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = false;
		PlayerMgr.CurrentPlayerinfo.transform.gameObject.GetComponent<CharacterController>().stepOffset = 0.2f;
		PlayerMgr.CurrentPlayerinfo.transform.gameObject.SetActive(false);
	}
}
