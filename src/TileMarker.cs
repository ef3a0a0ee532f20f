using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The markers of one road tile: where it starts and ends (endMarker2 is the right-hand exit of a
/// T), the waypoints the runner follows, and on a turn tile the waypoints of its left and right
/// branches. When the runner reaches a turn tile, the tile offers its branches to CellManager so a
/// swipe can choose one.
/// </summary>
public class TileMarker : MonoBehaviour {
	const int PlayerLayer = 9;
	const int CoinLayer = 15;

	public Transform startMarker;
	public Transform endMarker1;
	public Transform endMarker2;
	public Transform[] waypoints;
	public Transform LchildWaypoint;
	public Transform RchildWaypoint;
	public Transform CellTrigger;
	public GameObject Coinpfb;
	public float AutoPlaceCoinsStartPercent = 0.1f;
	public float AutoPlaceCoinsEndPercent = 0.46f;

	[HideInInspector]
	public Queue<Transform> m_queueLWaypoints = new Queue<Transform>();
	[HideInInspector]
	public Queue<Transform> m_queueRWaypoints = new Queue<Transform>();
	[HideInInspector]
	public Queue<Transform> ToturialRoadQueue = new Queue<Transform>();

	private PlayerManager PlayerMgr;

	void Start()
	{
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
	}

	/// <summary>
	/// On a turn tile, fills the branch queues from the child waypoints and opens the choice.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer != PlayerLayer || !IsTurn())
		{
			return;
		}
		m_queueLWaypoints.Clear();
		m_queueRWaypoints.Clear();
		if (LchildWaypoint != null)
		{
			foreach (Transform t in LchildWaypoint)
			{
				m_queueLWaypoints.Enqueue(t);
			}
		}
		if (RchildWaypoint != null)
		{
			foreach (Transform t in RchildWaypoint)
			{
				m_queueRWaypoints.Enqueue(t);
			}
		}
		CellManager cellMgr = PlayerMgr.mcellmgr;
		cellMgr.CurrentTurnTilemarker = this;
		cellMgr.remaindWaypt = true;
		cellMgr.PlayerCanChoose = true;
	}

	bool IsTurn()
	{
		return (LchildWaypoint != null && LchildWaypoint.childCount > 0) || (RchildWaypoint != null && RchildWaypoint.childCount > 0);
	}

	/// <summary>
	/// Shows the first count coins of the tile (its objects on the coin layer) and hides the rest.
	/// </summary>
	public void setCoinsActive(int count)
	{
		int shown = 0;
		foreach (Transform t in GetComponentsInChildren<Transform>(true))
		{
			if (t.gameObject.layer != CoinLayer)
			{
				continue;
			}
			t.gameObject.SetActive(shown < count);
			shown++;
		}
	}
}
