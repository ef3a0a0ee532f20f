/*
 * Gives the current player timed armor. Enabling the component starts ShowArMor, which moves
 * DeathTrigger to ArmorLayer, parents the armor visual to the player and counts gameplay time. The
 * armor ends when the time runs out, the player dies, the forest-coins flag is set or DisAbleArmor
 * is called. Then the visual is detached, DeathTrigger returns to DeathLayer and the component
 * disables itself.
 */
using UnityEngine;
using System.Collections;

public class Armor : MonoBehaviour
{
    const int DeathLayer = 18;
	const int ArmorLayer = 19;
	const int GodLayer = 17;
	public Transform mArmor;
	public PlayerManager mPlayerMgr;
	public float Duration = 10;
	public Transform DeathTrigger;
	public PlayerManager PlayerMgr;
	[HideInInspector]
	public bool GodArmor = false ;
	Vector3 prefabScale = Vector3.zero;
	Transform originalParent;
	void Awake() {
		prefabScale = mArmor.localScale;
	}
	

	void OnEnable ()
	{
		StopAllCoroutines ();
		// The god state comes from DeathTrigger's layer at this moment, before ShowArMor replaces
		// that layer with ArmorLayer.
		if (DeathTrigger.gameObject.layer == GodLayer) {
			GodArmor = true;
			PlayerMgr.P_GodAmdArmor = true;
		} else {
						GodArmor = false;
						PlayerMgr.P_GodAmdArmor = false;
		}
		StartCoroutine ("ShowArMor", Duration);
	}

	public void DisAbleArmor ()
	{
		StopAllCoroutines ();
		DetachArmor();
		DeathTrigger.gameObject.layer = DeathLayer;
		enabled = false;
	}
	
	IEnumerator ShowArMor (float Dur)
	{

		float time = 0;
		DeathTrigger.gameObject.layer = ArmorLayer;
		AttachArmor ();
		// The loop reads the Duration field rather than Dur, so time that PickUpMgr adds while the
		// armor runs extends it. The loop also ends if DeathTrigger leaves ArmorLayer while
		// GodArmor is false.
		while (time < Duration && ((DeathTrigger.gameObject.layer == ArmorLayer ||GodArmor)&& !PlayerMgr.CurrentPlayerinfo.Pr.cellManager.EnabledForesetCoinsSence && PlayerStatusMachine.CurrentStatus != PlayerStatuEnums.DIE)) {
			if (GameStates.state == GameStatesEnum.Game) {
				yield return 1*Time.timeScale;
				time += Time.deltaTime;
				GodArmor = PlayerMgr.P_GodAmdArmor;
			} else {
				yield return 1;
			}
		}
		DetachArmor ();
		DeathTrigger.gameObject.layer = DeathLayer;
		enabled = false;
	}

	void AttachArmor ()
	{
		originalParent = mArmor.parent;
		mArmor.parent = mPlayerMgr.CurrentPlayerinfo.transform;
		if (PlayerMgr.CurrentPlayer == Characters.DefaultPlayer2) {
						// This character gets a halved scale and a lower lift, so a prefab scale
						// of (2,2,2) becomes (1,1,1).
						mArmor.localScale = prefabScale / 2f;
						mArmor.localPosition = Vector3.zero + Vector3.up * 0.1f;
		} else {
			mArmor.localScale = prefabScale;
			mArmor.localPosition = Vector3.zero + Vector3.up * 0.2f;
		}
		mArmor.localEulerAngles = Vector3.zero;
		mArmor.gameObject.SetActive (true);
		PlayerStatusMachine.ChangePlayerEquip (PlayerEquipMode.ARMOR_MODE);
	}

	void DetachArmor ()
	{
		GodArmor = false;
		PlayerMgr.P_GodAmdArmor = false;
		mArmor.parent = originalParent;
		mArmor.localPosition = Vector3.zero;		
		mArmor.gameObject.SetActive (false);
		PlayerStatusMachine.ChangePlayerEquip (PlayerEquipMode.NOMORAL_MODE);
	}
}
