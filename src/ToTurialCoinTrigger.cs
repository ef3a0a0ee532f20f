/*
 * Reacts only when a collider on layer Playerlayer enters the trigger. It then tests whether
 * checkTs is on InvisibleLayer or, when CheckoutDoubleTap is set, whether the rage bar is full.
 */
using UnityEngine;

public class ToTurialCoinTrigger : MonoBehaviour {
	
	const int Playerlayer = 9;
	const int InvisibleLayer = 16;
	public Transform checkTs;
	public bool CheckoutDoubleTap = false;
	public ToturialStepTrigger TtSteptrigger;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == Playerlayer)
		{  
			if(!CheckoutDoubleTap)
			{
				if(checkTs.gameObject.layer  == InvisibleLayer)
				{
				}

			}
			else if(MyUIMgr.Instance.CheckRangBarFull ())
			{
			}
		}
	}
}
