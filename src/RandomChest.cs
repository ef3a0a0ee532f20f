/*
 * Mystery chest pickup. Each time it is enabled, it picks one of ten chest types with equal odds
 * and passes the choice to the shared RandomItem. When the player's layer touches it, it raises
 * quest counters, detaches the item and hands the chest to PlayerManager. It ignores contact while
 * the player is dead, or damage-locked outside god mode.
 */
using UnityEngine;

public class RandomChest : MonoBehaviour {

	const int PlayerLayer = 9;
	const int MagnetLayer = 14;
	const int GodLayer = 17;

	public RandomItem Item;
	public ChestMgr mchestMgr;
	public PlayerManager PlayerMgr;

	ChestType ActiveChest = ChestType.NONE;

	void OnEnable()
	{
		int roll = Random.Range(0,100);
		// Roll 0 to 99 divided by 10 gives buckets 0 to 9, each 10%. Example: 37 gives bucket 3,
		// BLACKDRAGON.
		int bucket = roll / 10;
		switch(bucket)
		{
		case 0:
			ActiveChest = ChestType.HEART;
			break;
		case 1:
			ActiveChest = ChestType.MEGACOIN;
			break;
		case 2:
			ActiveChest = ChestType.DRAGONBOOTS;
			break;
		case 3:
			ActiveChest = ChestType.BLACKDRAGON;
			break;
		case 4:
			ActiveChest = ChestType.GREENDRAGON;
			break;
		case 5:
			ActiveChest = ChestType.SCOREX5;
			break;
		case 6:
			ActiveChest = ChestType.KINGBLOOD;
			break;
		case 7:
			ActiveChest = ChestType.DRAGONEGGS;
			break;
		case 8:
			ActiveChest = ChestType.DRAGONGLASS;
			break;
		case 9:
			ActiveChest = ChestType.POPPYMILK;
			break;
		}
		Item.SetActiveChest(ActiveChest);
	}

	void OnTriggerEnter(Collider other)
	{
		if(PlayerStatusMachine.CurrentStatus == PlayerStatuEnums.DIE)
			return;

		if(PlayerMgr.DamageLock && PlayerStatusMachine.CurrentEquip != PlayerEquipMode.GOD_MODE)
			return;

		if (other.gameObject.layer == PlayerLayer) {
			
			QuestDataMgr.TotalPickupChestBoxNum += 1;
			// Only these four chest types count toward the collectables quest counter.
			if(ActiveChest == ChestType.KINGBLOOD || ActiveChest == ChestType.DRAGONEGGS
			   || ActiveChest == ChestType.DRAGONGLASS || ActiveChest == ChestType.POPPYMILK)
			{
				QuestDataMgr.TotalGetCollectableTimes +=1;
			}
			Item.DeatchPt();
			PlayerMgr.CollectChest(ActiveChest);

			SoundEffects.playSound("sfx_chest_pickup", true, false, false);
			Logger.logError("Chest num ===="+PlayerMgr.GetCollectChestBoxNum(ActiveChest));
		}
	}
}
