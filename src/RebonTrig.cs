/*
 * When a player-layer collider enters, stores RebonPt in PlayerManager's static CurrentRebonPoint.
 */
using UnityEngine;

public class RebonTrig : MonoBehaviour {
	private const int PlayerLayer = 9;
	public Transform RebonPt;
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.layer == PlayerLayer)
		{
			PlayerManager.CurrentRebonPoint = RebonPt;
		}
	}
}
