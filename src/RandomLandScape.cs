/*
 * Randomizes a landscape tile on each enable with the same layer scheme: 0 visible, 15 coins, 16
 * hidden. Awake records coin positions, and SpwanCoins restores them on enable and disable. When
 * mRandomChoseOnePiece is set, one of two piece sets and its coin node is shown and the other is
 * hidden, and the chicken and bear children follow their node's layer. When mRandomlandscape is
 * set, at most one of RandomglandscapesTs stays visible. Update turns the coins of the set picked
 * by ActiveId to the shared rotation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomLandScape : MonoBehaviour {
	private const int DefaultLayer = 0;
	private const int InVisibleLayer = 16;
	private const int CoinLayer = 15;
	
	public Transform Coinspfb;
	public Transform[] mTransForm1;
	public Transform coinsNode1;
	public Transform[] mTransForm2;
	public Transform coinsNode2;
	public Transform[] RandomglandscapesTs;
	public bool mRandomChoseOnePiece = true;
	public bool  mRandomlandscape;
	public Transform chikenNode;
	public Transform bearNode;
	int landscapesTslength;
	int mRandom = -1;
	int MixFacter = 1;
	bool canbenone = true;
	
	[HideInInspector]
	public int ActiveId;
	
	private 	Queue<Vector3> Spwapos = new Queue<Vector3>();
	private 	Queue<Vector3> Spwapos2 = new Queue<Vector3>();
	int CoinsRotateSpeed = 100;
	
	
	void Awake()
	{
		RecoredCoinspostion();
	}

	// Use this for initialization
	void Start () {
	   
	}
	void RecoredCoinspostion()
	{
		if(coinsNode1 != null)
		{
			foreach(Transform t in coinsNode1)
			{
				Spwapos.Enqueue(t.localPosition); 
			}
		}
		if(coinsNode2 != null)
		{
			foreach(Transform t in coinsNode2)
			{
				Spwapos2.Enqueue(t.localPosition); 
			}
		}
		
	}
	void OnEnable()
	{
		SpwanCoins();
		
	  if(mRandomChoseOnePiece)
	  {
	     RandomChoseOnePiece();
	  }
	
	  if(mRandomlandscape)
		{
		  RandomLandScapes();
		}
	}
	/// <summary>
	/// Any ActiveId other than 0 rotates coinsNode2's coins instead.
	/// </summary>
	void Update()
	{
		if(ActiveId == 0)
		{
			if(coinsNode1 != null)
			{
				foreach(Transform t in coinsNode1)
				{
					t.rotation = StaticVars.CoinsRoation;
				}
			}
			
		}
		else 
		{
			if(coinsNode2 != null)
			{
				foreach(Transform t in coinsNode2)
				{
					t.rotation = StaticVars.CoinsRoation;
				}
			}
		}
	}
	
	void OnDisable()
	{
		SpwanCoins();
	}
	void RandomChoseOnePiece()
	{
		// Yields 0 or 1, since the integer upper bound is excluded.
		ActiveId = Random.Range(0,2);
		if(ActiveId == 0)
		{
			foreach(Transform t in mTransForm1)
			{
				t.gameObject.layer = DefaultLayer;
			}
			foreach(Transform t in mTransForm2)
			{
				t.gameObject.layer = InVisibleLayer;
			}
			if(coinsNode2 != null)
			foreach(Transform t in coinsNode2)
			{
				t.gameObject.layer = InVisibleLayer;
				foreach(Transform t2 in t)
				{
					t2.gameObject.layer = InVisibleLayer;
				}
			}
			if(coinsNode1 != null)
			foreach(Transform t in coinsNode1)
			{
				t.gameObject.layer = CoinLayer;
				t.rotation = StaticVars.CoinsRoation;
				foreach(Transform t2 in t)
				{
					t2.gameObject.layer = DefaultLayer;
				}
			}

		}
		else
		{
			foreach(Transform t in mTransForm2)
			{
				t.gameObject.layer = DefaultLayer;
			}
			foreach(Transform t in mTransForm1)
			{
				t.gameObject.layer = InVisibleLayer;
			}
			if(coinsNode2 != null)
			foreach(Transform t in coinsNode2)
			{
				t.gameObject.layer = CoinLayer;
				foreach(Transform t2 in t)
				{
					t2.gameObject.layer = DefaultLayer;
				}
				t.rotation = StaticVars.CoinsRoation;
			}
			if(coinsNode1 != null)
			foreach(Transform t in coinsNode1)
			{
				t.gameObject.layer = InVisibleLayer;
				foreach(Transform t2 in t)
				{
					t2.gameObject.layer = InVisibleLayer;
				}
			}
			
		}
		// Chicken and bear nodes are judged by their own layer, not by which set was picked, so
		// their children show only when the node itself is not on the hidden layer.
		if(chikenNode != null)
		{
			if(chikenNode.gameObject.layer == InVisibleLayer)
			{
				foreach(Transform t in chikenNode)
				{
					t.gameObject.SetActive(false);
				}
			}
			else
			{
				foreach(Transform t in chikenNode)
				{
					t.gameObject.SetActive(true);
				}
			}
		}
		if(bearNode != null)
		{
			if(bearNode.gameObject.layer == InVisibleLayer)
			{
				foreach(Transform t in bearNode)
				{
					t.gameObject.SetActive(false);
				}
			}
			else
			{
				foreach(Transform t in bearNode)
				{
					t.gameObject.SetActive(true);
				}
			}
			
		}
		
	}
	void RandomLandScapes()
	{
		landscapesTslength = RandomglandscapesTs.Length;

	  // MixFacter is 1 to 99, and the roll is taken below it before the modulo. With canbenone,
	  // the modulus is length + 1, and a result equal to length matches no index, which hides
	  // every landscape. For example, 3 landscapes and a roll of 7 give 7 % 4 = 3, so none is
	  // shown. A MixFacter of 1 always gives index 0.
	  MixFacter = Random.Range(1,100);
		if(landscapesTslength > 0)
		{
		  if(canbenone == true)
		  {
			  mRandom = ( Random.Range( 0 , MixFacter)) % (landscapesTslength + 1);
		  }
		  else
		  {
			  mRandom = ( Random.Range( 0 , MixFacter)) % (landscapesTslength);
		  }

		}
		for(int i = 0 ; i< landscapesTslength ; i++)
		{
			if(i == mRandom)
			{
				RandomglandscapesTs[i].gameObject.layer = DefaultLayer;
			}
			else
			{
				RandomglandscapesTs[i].gameObject.layer = InVisibleLayer;
			}
		}
		
	}
	public void SpwanCoins()
	{
	          if(Spwapos.Count > 0 && coinsNode1 != null)
	          {
				  Queue<Vector3>  mpos = new Queue<Vector3>(Spwapos);
				  foreach(Transform t in coinsNode1)
				  {
	                  t.localRotation = Quaternion.identity;
					  t.localPosition = mpos.Dequeue();
				  }
	          }
				        
			  // Spwapos2 only holds entries when coinsNode2 was set in Awake, so a non-empty queue
			  // implies the node existed then.
			  if(Spwapos2.Count > 0)
			  {
				   Queue<Vector3> mpos2 = new Queue<Vector3>(Spwapos2);
				   foreach(Transform t in coinsNode2)
				   {
	                  t.localRotation = Quaternion.identity;
				      t.localPosition = mpos2.Dequeue();
				   }
			  }
	}
}
