/*
 * Power box that rides on a track point. AttachPt reparents it to the point when PowerUpMgr allows
 * and it is not already attached, and RandomPowerBox then shows either the pickup box or the chest
 * box with the effect. DeatchPt restores the previous parent and hides all three.
 */
using UnityEngine;

public class RandomItem : MonoBehaviour {

	public Transform ChestBox;
	public Transform PickUpbox;
	public Transform Effect;
	public PowerUpMgr mPickUpMgr;

	[HideInInspector]
	public ChestType ActiveChest = ChestType.NONE;

	[HideInInspector]
	public PowerUpType ActivePowerUp;

	[HideInInspector]
	public PickUpType ActivePickUp;

	Transform previousParent;
	bool Attach;

	public void RandomPowerBox()
	{
		// Returning here still lets AttachPt attach the item, but with whatever boxes were last
		// shown.
		if(!LoadMgrTest.LoadFinished || ToturialMgr.DisAbleBox || ToturialMgr.IsInToturial)
			return;
		int mRdm = Random.Range(0,100);
		// Rolls of 0 to 69 give a pickup, unless the chest currently enabled is a black or green
		// dragon, in which case they give a chest. Rolls of 70 to 99 always give a chest. Example:
		// 42 with CurrentEnableChest NONE gives PICKUP.
		if(mRdm < 70)
		{
			if(ChestMgr.Instance.CurrentEnableChest == ChestType.NONE)
			{
				PickUpbox.gameObject.SetActive(true);
				ChestBox.gameObject.SetActive(false);
				ActivePowerUp = PowerUpType.PICKUP;
			}else if(ChestMgr.Instance.CurrentEnableChest == ChestType.BLACKDRAGON ||
			    ChestMgr.Instance.CurrentEnableChest == ChestType.GREENDRAGON){
				PickUpbox.gameObject.SetActive(false);
				ChestBox.gameObject.SetActive(true);
				ActivePowerUp = PowerUpType.CHEST;
			}else{
				PickUpbox.gameObject.SetActive(true);
				ChestBox.gameObject.SetActive(false);
				ActivePowerUp = PowerUpType.PICKUP;
			}
		}
		else
		{
			PickUpbox.gameObject.SetActive(false);
			ChestBox.gameObject.SetActive(true);
			ActivePowerUp = PowerUpType.CHEST;
		}
		Effect.gameObject.SetActive(true);
	}

	void DisActivePowerBox()
	{
		PickUpbox.gameObject.SetActive(false);
		ChestBox.gameObject.SetActive(false);
		Effect.gameObject.SetActive(false);
	}

	public bool AttachPt(Transform pt)
	{
		if(mPickUpMgr.EnablePowerUp())
		{
			// This guard keeps a second attach from overwriting previousParent, which DeatchPt
			// needs to return the item.
			if(Attach)
				return false;
			RandomPowerBox();
			previousParent = transform.parent;
			transform.parent = pt;
			transform.localPosition = Vector3.zero;
			Attach = true;
			return true;
		}
		return false;
	}

	public void DeatchPt()
	{
		transform.parent = previousParent;
		DisActivePowerBox();
		Attach = false;
	}

	public void SetActiveChest(ChestType type)
	{
		ActiveChest = type;
	}

	public void SetActivePickUp(PickUpType type)
	{
		ActivePickUp = type;
	}
}
