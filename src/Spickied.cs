/*
 * Runs spike death when enabled, unless the manager's damage lock is set: plays a sound, marks the
 * player dead at time scale 1, hides the UI king, and attaches a blood effect copy just above the
 * player. It then freezes player control and camera, plays the spike animation and enters the
 * revive state.
 */
using UnityEngine;

public class Spickied : MonoBehaviour {

	public PlayerManager PlayerMgr;
	public string SpikyAnimName;
	public Transform blood;

	// Use this for initialization
	void Start () {
	
	}
	
    // Update is called once per frame
	void Update () {
	
	}

	private void OnEnable()
	{
		if (PlayerMgr.DamageLock) {
			this.enabled = false;
			return;
		}
		SoundEffects.playSound ("sfx_spike_death",false,false,false);
		PlayerStatusMachine.ChangePlayerStatus (PlayerStatuEnums.DIE);
		PlayerStats.SetTimeScale (1);

		PlayerMgr.UiKing.gameObject.SetActive (false);
		GameObject bloodCopy = Instantiate (blood.gameObject) as GameObject;
		bloodCopy.transform.parent = PlayerMgr.CurrentPlayerinfo.transform;
		bloodCopy.transform.localPosition = Vector3.zero+Vector3.up*0.2f;
		bloodCopy.transform.localEulerAngles = Vector3.zero;
		bloodCopy.SetActive (true);

		// Lock and damage type are cleared at the end of this same call.
		PlayerMgr.currentDamage = DAMAGETYPE.SPIKY;
		PlayerMgr.DamageLock = true;

		PlayerMgr.CurrentPlayerinfo.Pr.DeathTrigger.gameObject.SetActive (false);
		PlayerMgr.CurrentPlayerinfo.Thpctr.enabled = false;
		PlayerMgr.CurrentPlayerinfo.ThpCam.enabled = false;
		PlayerMgr.CurrentPlayerinfo.anim.Play (SpikyAnimName);
		Game.getInstance().changeGameState (GameStatesEnum.Game_Revive);

		PlayerMgr.DamageLock = false;
		PlayerMgr.currentDamage = DAMAGETYPE.NONE;
		this.enabled = false;
	}

}
