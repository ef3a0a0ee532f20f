/*
 * Finishes a magnet pickup. When a coin already pulled by Magnet enters this trigger, it leaves
 * Magnet's queue, and it and its direct children move to layer 16.
 */
using UnityEngine;
public class InSideMagenet : MonoBehaviour {
	private const int CoinLayer = 15;
	private const int InvisibleLayer = 16; 
	public Magnet mMagenet;
	void OnTriggerEnter(Collider other)
 	{
		if (other.gameObject.layer==CoinLayer)
		{
			if(!mMagenet.MagenetCoinObj.Contains(other.transform))
				return;
			// Removes this coin from the queue, keeping the others in their order.
			for(int i=mMagenet.MagenetCoinObj.Count; i>0; i--)
			{
				Transform coin = mMagenet.MagenetCoinObj.Dequeue();
				if(coin!=other.transform) mMagenet.MagenetCoinObj.Enqueue(coin);
			}
			other.gameObject.layer     = InvisibleLayer; 
			foreach( Transform child in other.transform) 
			{ 
				child.gameObject.layer = InvisibleLayer; 
			}
		}
	}
}
