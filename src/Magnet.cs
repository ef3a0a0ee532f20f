/*
 * Credits each coin the moment it enters the magnet trigger and adds it to a queue. Update then
 * pulls every queued coin toward dist until InSideMagenet removes it from the queue. The crediting
 * matches coinsCollect but also adds to CoinWithMagnet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Magnet : MonoBehaviour {
	private const int CoinLayer = 15;
	public bool EnableMagnet= true;	
	public Transform dist;
	public score mscore;
	[HideInInspector]public Queue<Transform> MagenetCoinObj = new Queue<Transform>();
	void Start () {
	
	}
	
	void Update () {
		if(!EnableMagnet)return;
		if(MagenetCoinObj.Count>0)
		{
		 	foreach(Transform coin in MagenetCoinObj)
			{
				// A null entry or a missing dist ends the whole pass, so later coins in the queue
				// do not move that frame.
				if(dist==null||coin==null)return;
				Vector3 direction = dist.position - coin.position;
				direction.Normalize();
				coin.Translate(direction*10*Time.timeScale*Time.deltaTime, Space.World);

			}
		}
	}   
	void OnTriggerEnter(Collider other)
 	{
		if (other.gameObject.layer==CoinLayer)
		{

			// With a coin value of 1 and a coinDoubler of 2, each counter gains 2, while the rage
			// bar gets the undoubled 1.
			PlayerStats.currentCoins += PlayerStats.GetCoinValue() * PlayerStats.coinDoubler;
			SoundEffects.playSound("sfx_coin_pickup");
			QuestDataMgr.CoinWithMagnet +=PlayerStats.GetCoinValue() * PlayerStats.coinDoubler;
			QuestDataMgr.TotalCoinWithoutCost+=PlayerStats.GetCoinValue() * PlayerStats.coinDoubler;
			QuestDataMgr.TotalCoinALL+=PlayerStats.GetCoinValue() * PlayerStats.coinDoubler;
			QuestDataMgr.CollectCoins+=PlayerStats.GetCoinValue() * PlayerStats.coinDoubler;
			QuestDataMgr.mCollectCoin = true;
			QuestDataMgr.mCollectCoin2 = true;
			Game.getInstance().addRageBarSliderValue(PlayerStats.GetCoinValue());
			MagenetCoinObj.Enqueue(other.transform);
			mscore.AddScoreAnima();
		}
	}
	public bool GetContainCoin(Transform ts)
	{
		return MagenetCoinObj.Contains(ts);
	}
}
