using UnityEngine;
public class InSideMagenet : MonoBehaviour {
	private const int CoinLayer = 15;
	private const int InvisibleLayer = 16; 
	public Magnet mMagenet;
	void OnTriggerEnter(Collider other)
 	{
		if (other.gameObject.layer==CoinLayer)
		{
			// Ignores coins that the outer Magnet trigger has not queued.
			if(!mMagenet.MagenetCoinObj.Contains(other.transform))
				return;
			// Removes the head of the queue, which is the earliest coin the magnet picked up.
			mMagenet.MagenetCoinObj.Dequeue();
			other.gameObject.layer     = InvisibleLayer; 
			foreach( Transform child in other.transform) 
			{ 
				child.gameObject.layer = InvisibleLayer; 
			}
		}
	}
}
