/*
 * Power-up pickup. On enable, it rolls which power-up it holds and records the choice on
 * RandomItem. On contact with the player's layer, it raises per-run and lifetime quest counters,
 * plays sounds, then enables the behaviour, detaches the item and starts the boost animation.
 */
using UnityEngine;

public class RandomPickUp : MonoBehaviour {

	const int PlayerLayer = 9;
	const int MagnetLayer = 14;
	const int GodLayer = 17;

	PickUpType ActivePickUp;

	public RandomItem Item;
	public PickUpMgr Pmgr;
	public PlayerManager PlayerMgr;
	public BoostUIAnim Banim;

	void OnEnable()
	{
		// Without an enabled RandomItem, nothing is rolled and ActivePickUp keeps its previous
		// value.
		if(Item == null || !Item.enabled)
			return;

		int roll = Random.Range(0,100);

		// Odds from a 0 to 99 roll: ARMOR 18%, DRAGON 16%, COINSX2 22%, MAGNET 22% and SCOREX2
		// 22%.
		if(roll < 18)
		{
			ActivePickUp = PickUpType.ARMOR;
		}else if(roll >= 18 && roll < 34)
		{
			ActivePickUp = PickUpType.DRAGON;
		}else if(roll >= 34 && roll < 56)
		{
			ActivePickUp = PickUpType.COINSX2;
		}else if(roll >= 56 && roll < 78)
		{
			ActivePickUp = PickUpType.MAGNET;
		}else if(roll >= 78 && roll < 100)
		{
			ActivePickUp = PickUpType.SCOREX2;
		}

		//dragon boost is disabled in lava
		if (PlayerMgr.mcellmgr.LavaSenceEnabled && ActivePickUp == PickUpType.DRAGON) {
			// In lava a dragon is re-rolled evenly among the other four, making armor 18 + 16/4 =
			// 22% and each of the others 26%.
			int LavaPickUpValue = Random.Range(0,100);
			int LavaPickUpLevel = LavaPickUpValue / 25;
			switch (LavaPickUpLevel) {
			case 0:
				ActivePickUp = PickUpType.ARMOR;
				break;
			case 1:
				ActivePickUp = PickUpType.COINSX2;
				break;
			case 2:
				ActivePickUp = PickUpType.MAGNET;
				break;
			case 3:
				ActivePickUp = PickUpType.SCOREX2;
				break;
			}
		}
		Item.SetActivePickUp(ActivePickUp);
	}

	void OnTriggerEnter(Collider other)
	{
		if(PlayerStatusMachine.CurrentStatus == PlayerStatuEnums.DIE)
			return;

		if(PlayerMgr.DamageLock && PlayerStatusMachine.CurrentEquip != PlayerEquipMode.GOD_MODE)
			return;

		if (other.gameObject.layer == PlayerLayer) {
			QuestDataMgr.mCollectPowerUp = true;
			QuestDataMgr.PowerUpsNum +=1;
			QuestDataMgr.TotalPowerUpsNum += 1;
			SoundEffects.playSound("sfx_box_pickup", true, false, false);
			// DRAGON adds counts but plays no sound of its own beyond the box pickup sound.
			switch(ActivePickUp)
			{
			case PickUpType.ARMOR:
				QuestDataMgr.ArmorNum +=1;
				QuestDataMgr.TotalArmorNum +=1;
				SoundEffects.playSound("sfx_armor_power_up", false, false, false);
				break;
			case PickUpType.COINSX2:
				QuestDataMgr.CoinX2Num +=1;
				QuestDataMgr.TotalCoinX2Num +=1;
				SoundEffects.playSound("sfx_double_coins", false, false, false);
				break;
			case PickUpType.DRAGON:
				QuestDataMgr.DragonNum +=1;
				QuestDataMgr.TotalDragonNum +=1;
				break;
			case PickUpType.MAGNET:
				QuestDataMgr.MagnetNum +=1;
				QuestDataMgr.TotalMagnetNum +=1;
				SoundEffects.playSound("sfx_magnet_power_up", false, false, false);
				break;
			case PickUpType.SCOREX2:
				QuestDataMgr.ScoreX2Num +=1;
				QuestDataMgr.TotalScoreX2Num +=1;
				SoundEffects.playSound("sfx_double_points", false, false, false);
				break;
			}
			// The behaviour is enabled before DeatchPt hides the boxes, and the UI animation runs
			// last with the same type.
			Pmgr.EnableBehavious(ActivePickUp);
			Item.DeatchPt();

			Banim.EnableAnim(ActivePickUp);

		}
	}
}
