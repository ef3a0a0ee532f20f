/*
 * Credits a coin that touches the collector directly, updating coins, quest totals, sound, the
 * rage bar and the score animation. It then moves the coin and its direct children to layer 16, so
 * a second trigger on this coin no longer passes the layer check.
 */
using UnityEngine;

public class coinsCollect : MonoBehaviour {
	private const int CoinLayer = 15;
	private const int InvisibleLayer = 16; 
	public score mscore;
	public GlingEffect mGling;
 	void Start () {
	
	}

	void OnTriggerEnter(Collider other)
 	{
		if (other.gameObject.layer==CoinLayer)
		{
			PlayerStats.currentCoins += PlayerStats.GetCoinValue() * PlayerStats.coinDoubler;
			QuestDataMgr.TotalCoinWithoutCost+=PlayerStats.GetCoinValue() * PlayerStats.coinDoubler;
			QuestDataMgr.TotalCoinALL+=PlayerStats.GetCoinValue() * PlayerStats.coinDoubler;
			QuestDataMgr.CollectCoins+=PlayerStats.GetCoinValue() * PlayerStats.coinDoubler;
			SoundEffects.playSound("sfx_coin_pickup");
			QuestDataMgr.mCollectCoin = true;
			QuestDataMgr.mCollectCoin2 = true;
			// The rage bar gets the undoubled coin value.
			Game.getInstance().addRageBarSliderValue(PlayerStats.GetCoinValue());
			mscore.AddScoreAnima();
			other.gameObject.layer     = InvisibleLayer; 
			foreach( Transform child in other.transform) 
			{ 
				child.gameObject.layer = InvisibleLayer; 
			}
		}
	}
}
