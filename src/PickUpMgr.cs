using UnityEngine;
using System.Collections;

/// <summary>
/// Routes a picked-up item to its power-up component; a second pickup of a running timed effect
/// adds the level duration instead of restarting it.
/// </summary>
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
		// The last PickUpMgr to wake becomes the shared instance.
		Instance = this;
	}
	public void EnableBehavious (PickUpType type)
	{
		switch (type) {
		case PickUpType.ARMOR:
			float a = _Data.instance.GetUtilityLevelData(ability.ARMOR,PlayerStorePowerUpData.StoreArmorLevel);
			// Extending while enabled works because each coroutine re-reads its Duration field
			// every frame; e.g. 4s left of 10 plus 10 gives 14s more.
			if (mArmor.enabled) {
				mArmor.GetComponent<Armor>().Duration+=a;	
			}
			else
			{
				mArmor.GetComponent<Armor>().Duration = a;
				mArmor.enabled = true;
			}
			break;
		case PickUpType.COINSX2:
			 float b = _Data.instance.GetUtilityLevelData(ability.COINX2,PlayerStorePowerUpData.StoreCoinsX2Level);
			if (mCoinsX2.enabled) {
				mCoinsX2.gameObject.GetComponent<CoinsX2>().CoinsX2Duration+=b;
			}
			else
			{
				mCoinsX2.gameObject.GetComponent<CoinsX2>().CoinsX2Duration = b;
				mCoinsX2.enabled = true;
			}
			break;
		case PickUpType.DRAGON:
			// The dragon branch checks the equip mode, not enabled state; toggling off then on
			// forces OnEnable to run again with the new duration.
			if (PlayerStatusMachine.CurrentEquip != PlayerEquipMode.DRAGON_MODE) 
			{
				float c = _Data.instance.GetUtilityLevelData(ability.DRAGON, PlayerStorePowerUpData.StoreDragonLevel);
				mDragon.gameObject.GetComponent<Dragon>().Duration = c;
				if (mDragon.enabled) {
					mDragon.enabled = false;
				}
				mDragon.enabled = true;
			}
			else
			{
				float c = _Data.instance.GetUtilityLevelData(ability.DRAGON, PlayerStorePowerUpData.StoreDragonLevel);
				Debug.LogError("durDRAGON"+c);
				mDragon.gameObject.GetComponent<Dragon>().Duration += c;
			}
			break;
		case PickUpType.MAGNET:
			float d = _Data.instance.GetUtilityLevelData(ability.MAGNET, PlayerStorePowerUpData.StoreMagnetLevel);
			if (mMagnet.enabled) {
				mMagnet.gameObject.GetComponent<magnet>().Magneturation += d;
			} else {
				mMagnet.gameObject.GetComponent<magnet>().Magneturation = d;
				mMagnet.enabled = true;
			}
			break;
		case PickUpType.SCOREX2:
			float e = _Data.instance.GetUtilityLevelData(ability.SCOREX2, PlayerStorePowerUpData.StoreScoreX2Level);
			if (mScoreX2.enabled) {
				mScoreX2.gameObject.GetComponent<ScoreX2>().ScoreX2Duration+=e;
			}
			else
			{
				mScoreX2.gameObject.GetComponent<ScoreX2>().ScoreX2Duration = e;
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
			int i = _Data.instance.GetUtilityLevelData(ability.INSTANTCOIN, PlayerStorePowerUpData.StoreInstantCoinsLevel);
			PlayerStats.currentCoins+=i;
			InstantCoinsLable.text = "+"+i.ToString()+" COINS";
			StartCoroutine("WaitForParticleICoinFinished");
			break;
		case  InstantRewardType.INSTANTSCORE :
			InstantScorePs.gameObject.SetActive(true);
			InstantScorePs.Play();
			int b = _Data.instance.GetUtilityLevelData(ability.INSTANTSCORE, PlayerStorePowerUpData.StoreInstantScoreLevel);
			// The instant score is scaled by the current multiplier, so with ScoreX2 active a
			// level value of 500 adds 1000.
			b*=PlayerStats.scoreMultiplier;
			PlayerStats.currentScore+=b;
			InstantScoreLable.text = "+"+b.ToString()+" POINTS";
			StartCoroutine("WaitForParticleIScoreFinished");
			break;
		}
	}
	/// <summary>
	/// Waits for the particle burst to stop before playing the boost UI animation.
	/// </summary>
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
	/// <summary>
	/// Cancels every active effect, restoring its state, for example when a run is reset.
	/// </summary>
	public void Resetpickup()
	{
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
