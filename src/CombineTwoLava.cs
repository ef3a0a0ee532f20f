/*
 * Builds a lava tile from two of four road prefabs each time it is enabled. OnEnable destroys the
 * previous pair, and GetRandom3Roads with SetIndex picks three distinct slots; the two lowest
 * chosen slots are cloned. CombineTwoRoads then snaps the second clone onto the first and merges
 * their waypoints and markers into the tm TileMarker.
 */
using UnityEngine;

public class CombineTwoLava : MonoBehaviour {
	public TileMarker[] Roadelements = new TileMarker[4];
	public TileMarker tm;

	GameObject Road1,Road2;

	int[] Index;

	int[] RoadId = new int[] { -1, -1, -1 };

	void Start () {
	}

	void Update () {
	}

	/// <summary>
	/// Each draw picks the nth still-free slot, and the range shrinks from 1..4 to 1..3 to 1..2 so
	/// it never exceeds the free count. For example, r1=2 marks slot 1, r2=3 marks slot 3 among
	/// free 0,2,3, and r3=1 marks slot 0, giving RoadId {0,1,3} in ascending order.
	/// </summary>
	void GetRandom3Roads()
	{
		Index = new int[4];

		for (int i = 0; i < Index.Length; ++i)
		{
			Index[i] = 0;
		}

		int r1 = Random.Range( 1 , Index.Length + 1);
		SetIndex(r1);

		int r2 = Random.Range(1, Index.Length );
		SetIndex(r2);
	
		int r3 = Random.Range(1, Index.Length -1);
		SetIndex(r3);
		
		int counter  = 0;
		for (int i = 0; i < Index.Length; ++i)
		{
			if (Index[i] == 1 && counter < 3)
			{
				RoadId[counter++] = i;
			}
		}
  }
	
	/// <summary>
	/// Marks the id-th zero entry of Index as 1, counting from 1; if fewer than id entries are
	/// zero, nothing changes.
	/// </summary>
	void SetIndex(int id)
	{
		int counter = 0;
			
		for (int i = 0 ; i < Index.Length; ++i)
		{	
			if (Index[i] == 0)
			{
				counter++;
			   if(counter == id)
			   {
						Index[i] = 1;
						break;
			   }
			}
		}
	} 
	
  void OnEnable()
  {
	  Destroy(Road1);
	  Destroy(Road2);
	  
	  Road1 = null;
	  Road2 = null;
	  
		 GetRandom3Roads();
		 
		 Road1 = Instantiate(Roadelements[RoadId[0]].gameObject) as GameObject;
		 Road2 = Instantiate(Roadelements[RoadId[1]].gameObject) as GameObject;
		 
		 Road1.SetActive(true);
		 Road2.SetActive(true);
		 
		 Road1.transform.parent = transform;
		 Road1.transform.localPosition = Vector3.zero;
		 Road1.transform.localEulerAngles = Vector3.zero;
		 
		 // Road2 is left unplaced until here, because its position and rotation are derived from
		 // Road1's end marker.
		 CombineTwoRoads(ref Road1,ref Road2);
  }
  
  void CombineTwoRoads(ref GameObject first , ref GameObject second)
  { 
    TileMarker tm1 =  first.GetComponent<TileMarker>();
	
	TileMarker tm2 = second.GetComponent<TileMarker>();
	 
	tm.waypoints = new Transform[tm1.waypoints.Length + tm2.waypoints.Length];
	  
    // Rotation must come before the position offset below, because turning tm2 moves its start
    // marker; for example, an end yaw of 90 and a start yaw of 0 turn tm2 by +90.
    float yAngle = tm1.endMarker1.eulerAngles.y - tm2.startMarker.eulerAngles.y ;

    Vector3 rAngle = tm2.transform.eulerAngles;

    rAngle.y += yAngle;

    tm2.transform.eulerAngles = rAngle;

    Vector3 vOffset = tm1.endMarker1.position - tm2.startMarker.position;

    tm2.transform.position += vOffset;
	
	 tm2.transform.parent = transform; 
	
	// The first road's waypoints fill the front of tm.waypoints and the second's follow, so the
	// merged path runs through the first road, then the second.
	tm1.waypoints.CopyTo(tm.waypoints, 0);
	 
	 tm2.waypoints.CopyTo(tm.waypoints, tm1.waypoints.Length);
	
	 
	 tm.startMarker = tm1.startMarker;
	 
	 tm.endMarker1 = tm2.endMarker1;
	 
	 // Only the first road's CellTrigger stays active, leaving one trigger for the combined tile.
	 tm2.CellTrigger.gameObject.SetActive(false);
	 
	 tm1.CellTrigger.gameObject.SetActive(true);
	
  }
}
