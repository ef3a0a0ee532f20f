/*
 * Rebuilds a lava road segment on each enable. It destroys the pieces it spawned before and
 * restores the three lava lanes. Unless fixedRoad is set, it then swaps a random lane for the
 * broken piece and turns on the matching obstacle set and turn limit. Last, it spawns RoadPicenum
 * random road prefabs in a row as its children. Lanes are shown or hidden by moving them between
 * layers 12 and 16, not by deactivating them.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomLavaRoad : MonoBehaviour {
	 const int InvisibleLayer=16;
	 const int RoadLayer=12;
	 public Transform[] mLavaStepTrigger;		//The Trigger to control steptype.
	 public Transform LavaPieceLeft;
	 public  Transform LavaPieceMide;
	public Transform LavaPieceRight;
	public Transform BrokenPiece;
	public string MidAnimName,RightAnimName,LeftAnimName;
	public int RoadPicenum=5;
	public int RoadLengthType=2;
	public Transform[] Road;
	public bool fixedRoad;	//is random or fixed.
	
	public Transform NoneObs;
	public Transform LeftObs;
	public Transform RightObs;
	public Transform MiddleObs;
	public PlayerturnLimitedMgr StartTurnLimmit;
	Animation anim;
	
	float LavaRoadL;
	float unit;
	public enum RoadType{LEFT=0,MIDDLE=1,RIGHT=2,NONE=3};
	public RoadType CurrentRoadType;
	Vector3 LavaRoadC=Vector3.zero;
	float deltaLen;
	
	private List<Transform> Roadlist=new List<Transform>();
	
		/// <summary>
		/// Moves the broken piece and its direct children (foreach over a Transform visits only
		/// direct children) to the road layer, or to the invisible layer when Active is false.
		/// </summary>
		void ActiveBrokenPiece(bool Active=true){
			if(!Active){
				foreach(Transform a in BrokenPiece)
					a.gameObject.layer=InvisibleLayer;
				BrokenPiece.gameObject.layer=InvisibleLayer;
				}
			else{
				foreach(Transform a in BrokenPiece)
					a.gameObject.layer=RoadLayer;
				BrokenPiece.gameObject.layer=RoadLayer;
				
			}
		}
		/// <summary>
		/// Same layer switch for one lane; NONE matches no case and changes nothing.
		/// </summary>
		void ActiveLavaPiece(RoadType type,bool Active=true){
			switch(type){
			case RoadType.LEFT:
				if(!Active){
					foreach(Transform a in LavaPieceLeft)
					a.gameObject.layer=InvisibleLayer;
				LavaPieceLeft.gameObject.layer=InvisibleLayer;
				}
				else{
					foreach(Transform a in LavaPieceLeft)
					a.gameObject.layer=RoadLayer;
				LavaPieceLeft.gameObject.layer=RoadLayer;
				}
			
				break;
			case RoadType.MIDDLE:
				if(!Active){
				foreach(Transform a in LavaPieceMide)
					a.gameObject.layer=InvisibleLayer;
			LavaPieceMide.gameObject.layer=InvisibleLayer;
				}else{
					foreach(Transform a in LavaPieceMide)
					a.gameObject.layer=RoadLayer;
				LavaPieceMide.gameObject.layer=RoadLayer;
				}
				break;
			case RoadType.RIGHT:
				if(!Active){
					foreach(Transform a in LavaPieceRight)
					a.gameObject.layer=InvisibleLayer;
				LavaPieceRight.gameObject.layer=InvisibleLayer;
				}else{
					foreach(Transform a in LavaPieceRight)
					a.gameObject.layer=RoadLayer;
				LavaPieceRight.gameObject.layer=RoadLayer;
				}
				break;
			}
		}
	void Awake(){
			anim=GetComponent<Animation>();
		}
	void Start () {
		
	}
	void OnEnable(){
		// Old pieces go first and all lanes are restored, so a reused object starts from an
		// unbroken road before a new lane is picked.
		destoryTemp();
		ActiveLavaPiece(RoadType.LEFT,true);
		ActiveLavaPiece(RoadType.MIDDLE,true);
		ActiveLavaPiece(RoadType.RIGHT,true);
		if(mLavaStepTrigger.Length>0){
			foreach(Transform a in mLavaStepTrigger){
				a.gameObject.SetActive(false);
				}
			}
		if(!fixedRoad){
			NoneObs.gameObject.SetActive(false);
			LeftObs.gameObject.SetActive(false);
			RightObs.gameObject.SetActive(false);
			MiddleObs.gameObject.SetActive(false);
			}
		// Get The  Lava Pieces size infomation.
		unit=LavaPieceRight.GetComponent<Renderer>().bounds.size.x/2;
		// unit is half the right lane's world width, shared through the static PlayerManager.unit.
		PlayerManager.unit=unit;
		LavaRoadC=LavaPieceMide.GetComponent<Renderer>().bounds.center;
		LavaRoadL=LavaPieceMide.GetComponent<Renderer>().bounds.size.z;
		// Spawned pieces are spaced by the z length of the first Road prefab's renderer, whichever
		// prefab is picked.
		deltaLen=Road[0].GetComponent<Renderer>().bounds.size.z;
		if(!fixedRoad)
		RandomSwapRoadPiece();
		// Subtracting a negative y raises the start by 7 units; with unit 1 and lane length 20, it
		// sits 7 above the middle lane centre and 5 behind it in z.
		Vector3 RoadStartPosition=LavaRoadC-new Vector3(0,-7*unit,LavaRoadL/2-5*unit);
		RandonLavaRoad(RoadPicenum,RoadStartPosition,transform.forward);
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void RandomSwapRoadPiece(){
		// Random.Range with int bounds excludes the maximum, so each of the four cases, NONE
		// included, comes up one time in four.
		CurrentRoadType=(RoadType)Random.Range(0,4);
		switch(CurrentRoadType){
		case RoadType.LEFT:
			ActiveBrokenPiece();
			ActiveLavaPiece(RoadType.LEFT,false);
			BrokenPiece.localPosition=new Vector3(LavaPieceLeft.localPosition.x,BrokenPiece.localPosition.y,BrokenPiece.localPosition.z);
			LeftObs.gameObject.SetActive(true);
			if(StartTurnLimmit){
			StartTurnLimmit.limmitType=TURNLIMMIT.LEFT;
			}
			break;
		case RoadType.MIDDLE:
			ActiveBrokenPiece();
			ActiveLavaPiece(RoadType.MIDDLE,false);
			BrokenPiece.localPosition=new Vector3(LavaPieceMide.localPosition.x,BrokenPiece.localPosition.y,BrokenPiece.localPosition.z);
			MiddleObs.gameObject.SetActive(true);
			if(StartTurnLimmit){
			StartTurnLimmit.limmitType=TURNLIMMIT.MIDLE;
			}
			// Lava step triggers are turned on only in the middle case; the other cases leave them
			// off from OnEnable.
			if(mLavaStepTrigger.Length>0){
			foreach(Transform a in mLavaStepTrigger){
				a.gameObject.SetActive(true);
				}
			}
			break;
		case RoadType.RIGHT:
			ActiveBrokenPiece();
			ActiveLavaPiece(RoadType.RIGHT,false);
			BrokenPiece.localPosition=new Vector3(LavaPieceRight.localPosition.x,BrokenPiece.localPosition.y,BrokenPiece.localPosition.z);
			RightObs.gameObject.SetActive(true);
			if(StartTurnLimmit){
			StartTurnLimmit.limmitType=TURNLIMMIT.RIGHT;
			}
			break;
		default:
			// NONE keeps all three lanes and hides the broken piece instead.
			ActiveBrokenPiece(false);
			ActiveLavaPiece(RoadType.RIGHT,true);
			ActiveLavaPiece(RoadType.MIDDLE,true);
			ActiveLavaPiece(RoadType.LEFT,true);
			NoneObs.gameObject.SetActive(true);
			if(StartTurnLimmit){
			StartTurnLimmit.limmitType=TURNLIMMIT.NONE;
			}
		break;
		}
	}
	/// <summary>
	/// Spawns one random Road prefab at startPostion, then recurses with length-1 at a point
	/// deltaLen further along world z; length 5 gives pieces at z, z+d, up to z+4d. It stops when
	/// length reaches 0 or Road is empty.
	/// </summary>
	public void RandonLavaRoad(int length,Vector3 startPostion,Vector3 dir)			//随机生成的Lava路面；
	{
		if(Road.Length>0&&length>0){
			int index=Random.Range(0,Road.Length);
			Transform piece;
			piece=(Instantiate(Road[index].gameObject,startPostion,Quaternion.identity)as GameObject).transform;
			Roadlist.Add(piece);
			piece.parent=transform;
			Vector3 Delta=new Vector3(0,0,deltaLen);
			RandonLavaRoad(length-1,Delta+startPostion,dir);
		}
	}
	
	void SwapTwoRoadPiece(RoadType piece1,RoadType piece2){
		
	}
	void AttachParent(){
		if(Roadlist.Count>0)
		foreach(Transform a  in Roadlist){
			a.parent=transform;
			}
	}
	/// <summary>
	/// DestroyImmediate removes old pieces at once, before new ones are spawned in the same
	/// OnEnable.
	/// </summary>
	void destoryTemp(){
		if(Roadlist.Count>0){
			foreach(Transform a in Roadlist){
				DestroyImmediate(a.gameObject);
			}
			Roadlist.Clear();
		}
	}
}
