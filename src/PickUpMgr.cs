/*
 * Acts as the central switch for collected items and is reached through the static Instance set in
 * Awake. A timed pickup starts or is extended when its component gets a duration and is enabled,
 * so that its OnEnable starts the timer. Instant rewards go straight into PlayerStats and are
 * shown with a particle burst, and a UI animation follows once the particles stop. Resetpickup
 * turns off every active pickup through that pickup's own disable routine.
 */
using UnityEngine;
using System.Collections;

public class PickUpMgr : MonoBehaviour {

	public static PickUpMgr Instance;
	public MonoBehaviour mArmor;
	public MonoBehaviour mCoinsX2;
	public MonoBehaviour mDragon;
	public MonoBehaviour mMagnet;
	public MonoBehaviour mScoreX2;
	public ParticleSystem InstantCoinPs;
	public ParticleSystem InstantScorePs;
	public UILabel InstantCoinsLable;
	public UILabel InstantScoreLable;

	void Awake()
	{
		Instance = this;
	}
	public void EnableBehavious (PickUpType type)
	{
		switch (type) {
		case PickUpType.ARMOR:
			float armorDuration = _Data.instance.GetUtilityLevelData(ability.ARMOR,PlayerStorePowerUpData.StoreArmorLevel);
			// The running armor timer reads Duration on each pass, so adding here extends it: with
			// 4 s left of 10, a level value of 10 gives 14 s left. When the armor is idle, the
			// value is set and enabling starts a fresh timer. The other timed cases follow the
			// same pattern.
			if (mArmor.enabled) {
				mArmor.GetComponent<Armor>().Duration+=armorDuration;	
			}
			else
			{
				mArmor.GetComponent<Armor>().Duration = armorDuration;
				mArmor.enabled = true;
			}
			break;
		case PickUpType.COINSX2:
			 float coinsX2Duration = _Data.instance.GetUtilityLevelData(ability.COINX2,PlayerStorePowerUpData.StoreCoinsX2Level);
			if (mCoinsX2.enabled) {
				mCoinsX2.gameObject.GetComponent<CoinsX2>().CoinsX2Duration+=coinsX2Duration;
			}
			else
			{
				mCoinsX2.gameObject.GetComponent<CoinsX2>().CoinsX2Duration = coinsX2Duration;
				mCoinsX2.enabled = true;
			}
			break;
		case PickUpType.DRAGON:
			// Dragon is keyed on the equip mode instead of on enabled. Outside dragon mode the
			// component is switched off and on so that its OnEnable runs again with the new
			// Duration. Already in dragon mode, the duration is only extended.
			if (PlayerStatusMachine.CurrentEquip != PlayerEquipMode.DRAGON_MODE) 
			{
				float dragonDuration = _Data.instance.GetUtilityLevelData(ability.DRAGON, PlayerStorePowerUpData.StoreDragonLevel);
				mDragon.gameObject.GetComponent<Dragon>().Duration = dragonDuration;
				if (mDragon.enabled) {
					mDragon.enabled = false;
				}
				mDragon.enabled = true;
			}
			else
			{
				float dragonDuration = _Data.instance.GetUtilityLevelData(ability.DRAGON, PlayerStorePowerUpData.StoreDragonLevel);
				Debug.LogError("durDRAGON"+dragonDuration);
				mDragon.gameObject.GetComponent<Dragon>().Duration += dragonDuration;
			}
			break;
		case PickUpType.MAGNET:
			float magnetDuration = _Data.instance.GetUtilityLevelData(ability.MAGNET, PlayerStorePowerUpData.StoreMagnetLevel);
			if (mMagnet.enabled) {
				mMagnet.gameObject.GetComponent<magnet>().Magneturation += magnetDuration;
			} else {
				mMagnet.gameObject.GetComponent<magnet>().Magneturation = magnetDuration;
				mMagnet.enabled = true;
			}
			break;
		case PickUpType.SCOREX2:
			float scoreX2Duration = _Data.instance.GetUtilityLevelData(ability.SCOREX2, PlayerStorePowerUpData.StoreScoreX2Level);
			if (mScoreX2.enabled) {
				mScoreX2.gameObject.GetComponent<ScoreX2>().ScoreX2Duration+=scoreX2Duration;
			}
			else
			{
				mScoreX2.gameObject.GetComponent<ScoreX2>().ScoreX2Duration = scoreX2Duration;
				mScoreX2.enabled = true;
			}
			break;
	
		}

	}
	public void EnableInstantReward (InstantRewardType type)
	{
		switch (type)
		{
		case InstantRewardType.INSTANTCOINS :
			InstantCoinPs.gameObject.SetActive(true);
			InstantCoinPs.Play();
			// Coins are added unchanged, while the score reward below is scaled by the current
			// scoreMultiplier: 500 with ScoreX2 active at 2 adds 1000.
			int coins = _Data.instance.GetUtilityLevelData(ability.INSTANTCOIN, PlayerStorePowerUpData.StoreInstantCoinsLevel);
			PlayerStats.currentCoins+=coins;
			InstantCoinsLable.text = "+"+coins.ToString()+" COINS";
			// The coroutine polls isPlaying each frame and starts the matching BoostUIAnim only
			// after the burst has finished.
			StartCoroutine("WaitForParticleICoinFinished");
			break;
		case  InstantRewardType.INSTANTSCORE :
			InstantScorePs.gameObject.SetActive(true);
			InstantScorePs.Play();
			int score = _Data.instance.GetUtilityLevelData(ability.INSTANTSCORE, PlayerStorePowerUpData.StoreInstantScoreLevel);
			score*=PlayerStats.scoreMultiplier;
			PlayerStats.currentScore+=score;
			InstantScoreLable.text = "+"+score.ToString()+" POINTS";
			StartCoroutine("WaitForParticleIScoreFinished");
			break;
		}
	}
	IEnumerator WaitForParticleICoinFinished()
	{
		while (InstantCoinPs.isPlaying) {
			yield return 1;	
		}
		BoostUIAnim.Instance.EnableBoostUIInstantCoinAnim();
	}
	IEnumerator WaitForParticleIScoreFinished()
	{
		while (InstantScorePs.isPlaying) {
			yield return 1;	
		}
		BoostUIAnim.Instance.EnableBoostUIInstantScoreAnim();
	}
	public void Resetpickup()
	{
		// Dragon is disabled before ResetDragon runs. The other pickups call their own disable
		// method, which restores shared state such as multipliers, equip mode or layers before the
		// component is turned off.
		if (mDragon.enabled)
		{
			mDragon.enabled = false;
			mDragon.gameObject.GetComponent<Dragon>().ResetDragon();
		}
		if (mArmor.enabled) {
			mArmor.gameObject.GetComponent<Armor>().DisAbleArmor();
			mArmor.enabled = false;
		}
		if (mMagnet.enabled) {
			mMagnet.gameObject.GetComponent<magnet>().DisableMagnet ();
			mMagnet.enabled = false;
		}
		if (mCoinsX2.enabled) {
		    mCoinsX2.gameObject.GetComponent<CoinsX2>().DisableCoinX2 ();
			mCoinsX2.enabled = false;
		}
		if (mScoreX2.enabled) {
		    mScoreX2.gameObject.GetComponent<ScoreX2>().DisableScoreX2 ();
			mScoreX2.enabled = false;
		}
	}

}
