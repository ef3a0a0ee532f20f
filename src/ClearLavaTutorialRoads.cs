/*
 * Holds the same layer numbers as CrashedTriger and, at start, caches the PlayerManager found on
 * the object tagged GameMgr; the trigger callback only tests for the quest layer.
 */
using UnityEngine;

public class ClearLavaTutorialRoads : MonoBehaviour 
{
	private const int DeathLayer 		= 18;
	private const int PlayerLayer2 		= 21;
	private const int ArmorLayer 		= 19;
	private const int MagnetLayer 		= 14;
	private const int GodLayer			= 17;
	private const int QuestLayer  		= 22;

	private PlayerManager PlayerMgr;
	public bool RoadEnd;
	// Use this for initialization
	void Start () 
	{
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == QuestLayer)
		{
		}
	}
}
