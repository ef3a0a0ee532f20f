/*
 * Randomizes a level tile each time it is enabled by moving objects between layer 0, coin layer 15
 * and layer 16, which the code treats as hidden. Awake records each coin's local position, and
 * SpwanCoins restores positions and rotations on every enable and disable. OnEnable maps the
 * static difficulty to PlayerLevel, hides every road piece, picks group 1 or 2, and shows that
 * group's pieces for the difficulty. It then toggles the group's road holes and animal children
 * and sets the coin layers. Update keeps the active group's coins turned to a shared rotation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelAdjust : MonoBehaviour {
	private const int InVisibleLayer = 16;
	private const int CoinLayer = 15;
	private const int DefaultLayer = 0;
	public DifLeveL PlayerLevel;
	public Transform[] Group1_Easy;
	public Transform[] Group1_MEDIUM;
	public Transform Group1CoinNode;
	public Transform[] chickenNpde;
	public Transform[] BearNode;
	public Transform[] Group2_Easy;
	public Transform[] Group2_MEDIUM;
	public Transform[] Group1RoadHole;
	public Transform[] Group2RoadHole;
	public Transform Group2CoinNode;
	/// <summary>
	/// 1 or 2 once OnEnable has run; Update and EnbaleCoins use it to choose which coin node is
	/// active.
	/// </summary>
	int ActivedGroupID;
	PlayerManager PlayerMgr;
	/// <summary>
	/// Local positions of the coin nodes' direct children, in child order; filled once in Awake and
	/// only copied afterwards by SpwanCoins.
	/// </summary>
	private 	Queue<Vector3> Spwapos = new Queue<Vector3>();
    private 	Queue<Vector3> Spwapos2 = new Queue<Vector3>();
	public float RotateSpeed =100;
	void Awake()
	{
		RecoredCoinspostion();
	}
	// Use this for initialization
	void Start () {
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
	}
	
	/// <summary>
	/// Maps the static difficulty 1 to EASY, 2 to MEDIUM, 3 and 4 both to HARD, and any other value
	/// to EASY.
	/// </summary>
	void GetPlayerLevel () {
		switch(PlayerManager.PlayerDiffcultLevel)
		{
			case 1:
				PlayerLevel = DifLeveL.EASY;
				break;
			case 2:
                PlayerLevel = DifLeveL.MEDIUM;
                break;
			case 3:
                PlayerLevel = DifLeveL.HARD;
                break;
            case 4:
                PlayerLevel = DifLeveL.HARD;
                break;
			default:
				PlayerLevel = DifLeveL.EASY;
				break;
		}
	}
	/// <summary>
	/// Order matters here. PlayerLevel must be set before EnableGroup reads it, DisableAllGroup
	/// must clear the previous choice before a new group is shown, and EnbaleCoins needs the
	/// ActivedGroupID chosen by RandomGroup.
	/// </summary>
	void OnEnable()
	{
		SpwanCoins();
		GetPlayerLevel();
		DisableAllGroup();
		RandomGroup();
		EnbaleCoins();
		
	}
	void RecoredCoinspostion()
	{
		if(Group1CoinNode != null)
		{
			foreach(Transform t in Group1CoinNode)
			{
				Spwapos.Enqueue(t.localPosition); 
			}
		}
		if(Group2CoinNode != null)
		{
			foreach(Transform t in Group2CoinNode)
			{
				Spwapos2.Enqueue(t.localPosition);
			}
		}

	}
	/// <summary>
	/// Every frame, the active group's coins are overwritten with StaticVars.CoinsRoation, so all
	/// coins share one rotation.
	/// </summary>
	void Update()
	{
		if(ActivedGroupID == 1)
		{
			if(Group1CoinNode != null)
			{
				foreach(Transform trans in Group1CoinNode)
				{
					trans.rotation = StaticVars.CoinsRoation;
				}
			}
		}
		else if(ActivedGroupID == 2)
		{
			if(Group2CoinNode != null)
			{
				foreach(Transform trans in Group2CoinNode)
				{
					trans.rotation = StaticVars.CoinsRoation;
				}
			}
		}
	}
	/// <summary>
	/// The active group's coin roots go on the coin layer with their children on layer 0; the other
	/// group's coins and their children all go to the hidden layer.
	/// </summary>
	void EnbaleCoins()
	{

		if(ActivedGroupID == 1)
		{
			if(Group1CoinNode != null)
			{
				foreach(Transform trans in Group1CoinNode)
				{
					trans.gameObject.layer = CoinLayer;
					trans.rotation = StaticVars.CoinsRoation;
					foreach(Transform itrans in trans)
					{
						itrans.gameObject.layer = DefaultLayer;
					}
				}
			}
			if(Group2CoinNode != null)
			{
				foreach(Transform trans in Group2CoinNode)
				{
					trans.gameObject.layer = InVisibleLayer;
					foreach(Transform itrans in trans)
					{
						itrans.gameObject.layer = InVisibleLayer;
					}
				}
			}
		}
		else if(ActivedGroupID == 2)
		{
			if(Group2CoinNode != null)
			{
				foreach(Transform trans in Group2CoinNode)
				{
					trans.gameObject.layer = CoinLayer;
					trans.rotation = StaticVars.CoinsRoation;
					foreach(Transform itrans in trans)
					{
						itrans.gameObject.layer = DefaultLayer;
					}
				}
			}
			if(Group1CoinNode != null)
			{
				foreach(Transform trans in Group1CoinNode)
				{
					trans.gameObject.layer = InVisibleLayer;
					foreach(Transform itrans in trans)
					{
						itrans.gameObject.layer = InVisibleLayer;
					}
				}
			}

		}
	}
	void OnDisable()
	{
		SpwanCoins();
	}
	/// <summary>
	/// Restores each coin child's position from a copy of the recorded queue, so the stored
	/// positions survive for the next call, and resets its local rotation to identity. One position
	/// is dequeued per child in order, so the node must not have more children than at Awake, or
	/// Dequeue throws.
	/// </summary>
	public void SpwanCoins()
	{
		 if(Spwapos.Count > 0 && Group1CoinNode != null)
	     {
			Queue<Vector3>  mpos = new Queue<Vector3>(Spwapos);
			foreach(Transform t in Group1CoinNode)
			{
	             t.localRotation = Quaternion.identity;
				t.localPosition = mpos.Dequeue();
			}
	     }
		if(Spwapos2.Count > 0)
		{
			if(Group2CoinNode == null)
			return;
			Queue<Vector3> mpos2 = new Queue<Vector3>(Spwapos2);
			foreach(Transform t in Group2CoinNode)
			{
	             t.localRotation = Quaternion.identity;
				 t.localPosition = mpos2.Dequeue();
			}
		}
			
	}
	void RandomGroup()
	{
		// Integer Random.Range excludes the upper bound, so this yields 1 or 2 with equal chance.
		ActivedGroupID = Random.Range(1,3);
						EnableGroup(ActivedGroupID);

		EnableAnimoNode();
	}
	void EnableGroup(int GroupId)
	{
		if(GroupId == 1)
		{
			// Enable Road piece 
			switch(PlayerLevel)
			{
			case DifLeveL.EASY:
				if(Group1_Easy.Length > 0)
				{
					foreach(Transform trans in Group1_Easy)
					{
						trans.gameObject.layer = DefaultLayer;
					}
				}
				break;
			case DifLeveL.MEDIUM:
				if(Group1_MEDIUM.Length > 0)
				{
					foreach(Transform trans in Group1_MEDIUM)
					{
						trans.gameObject.layer = DefaultLayer;
					}
				}
				break;
			// HARD shows both the easy and the medium pieces of the group.
			case DifLeveL.HARD:
				if(Group1_Easy.Length > 0)
				{
					foreach(Transform trans in Group1_Easy)
					{
						trans.gameObject.layer = DefaultLayer;
					}
				}
				if(Group1_MEDIUM.Length > 0)
				{
					foreach(Transform trans in Group1_MEDIUM)
					{
						trans.gameObject.layer = DefaultLayer;
					}
				}
				break;
			default:
				break;
			}
			// Road holes are flipped rather than set: a hole on layer 0 becomes hidden, and a hole
			// on any other layer moves to 0. DisableAllGroup leaves holes alone, so their state
			// carries over between enables; for example, a hole on layer 0 hides the first time
			// group 1 is picked and reappears the next time.
			if(Group1RoadHole.Length > 0)
			{
				foreach(Transform trans in Group1RoadHole)
				{
					if(trans.gameObject.layer == DefaultLayer)
					{
						trans.gameObject.layer = InVisibleLayer;
					}
					else
					{
						trans.gameObject.layer = DefaultLayer;
					}
				}
			}
		}
		else if(GroupId == 2)
		{
			switch(PlayerLevel)
			{
			case DifLeveL.EASY:
				if(Group2_Easy.Length > 0)
				{
					foreach(Transform trans in Group2_Easy)
					{
						trans.gameObject.layer = DefaultLayer;
					}
				}
				break;
			case DifLeveL.MEDIUM:
				if(Group2_MEDIUM.Length > 0)
				{
					foreach(Transform trans in Group2_MEDIUM)
					{
						trans.gameObject.layer = DefaultLayer;
					}
				}
				break;
			case DifLeveL.HARD:
				if(Group2_Easy.Length > 0)
				{
					foreach(Transform trans in Group2_Easy)
					{
						trans.gameObject.layer = DefaultLayer;
					}
				}
				if(Group2_MEDIUM.Length > 0)
				{
					foreach(Transform trans in Group2_MEDIUM)
					{
						trans.gameObject.layer = DefaultLayer;
					}
				}
				break;
			default:
				break;
			}
			if(Group2RoadHole.Length > 0)
			{
				foreach(Transform trans in Group2RoadHole)
				{
					if(trans.gameObject.layer == DefaultLayer)
					{
						trans.gameObject.layer = InVisibleLayer;
					}
					else
					{
						trans.gameObject.layer = DefaultLayer;
					}
				}
			}
		}
	}
	void DisableAllGroup()
	{
		// Disable Road piece 
		foreach(Transform trans in Group1_Easy)
		{
			trans.gameObject.layer = InVisibleLayer;
		}
		foreach(Transform trans in Group1_MEDIUM)
		{
			trans.gameObject.layer = InVisibleLayer;
		}
		foreach(Transform trans in Group2_Easy)
		{
			trans.gameObject.layer = InVisibleLayer;
		}
		foreach(Transform trans in Group2_MEDIUM)
		{
			trans.gameObject.layer = InVisibleLayer;
		}
		
	}
	/// <summary>
	/// Runs after EnableGroup, so it reads each animal node's layer as just set: children of hidden
	/// nodes are deactivated and all others are activated.
	/// </summary>
	void EnableAnimoNode()
	{
		if(chickenNpde.Length > 0)
		{
			foreach(Transform trans in chickenNpde)
			{
				if(trans.gameObject.layer == InVisibleLayer)
				{
					foreach(Transform itrans in trans)
					{
						itrans.gameObject.SetActive(false);
					}
				}
				else
				{
					foreach(Transform itrans in trans)
					{
						itrans.gameObject.SetActive(true);
					}
				}
			}
		}
		if(BearNode.Length > 0)
		{
			foreach(Transform trans in BearNode)
			{
				if(trans.gameObject.layer == InVisibleLayer)
				{
					foreach(Transform itrans in trans)
					{
						itrans.gameObject.SetActive(false);
					}
				}
				else
				{
					foreach(Transform itrans in trans)
					{
						itrans.gameObject.SetActive(true);
					}
				}
			}
		}
	}
	void EnableRoadHole(int GroupId)
	{
	}
	
}
