using UnityEngine;

public class placeCoin : MonoBehaviour {
	public bool readWaypt = false;
	GameObject routeNode;
	AutoPlaceCoinRoute route;
	TileMarker tileMarker;
	RandomLandScape landScape;
	public int densityn = 1;	
	public float startPercent = 0.1f;
	public float endPercent = 0.46f;
	public bool[] density = {true,false,false};
	/// <summary>
	/// Builds a route with one control point per TileMarker waypoint. An empty waypoints array
	/// throws on index 0, and each call adds another CoinsNodeP child.
	/// </summary>
	public void readWP ()
	{
		routeNode = new GameObject("CoinsNodeP", typeof(AutoPlaceCoinRoute));
		routeNode.transform.parent = transform;
		tileMarker = transform.gameObject.GetComponent<TileMarker>();
		route = routeNode.GetComponent<AutoPlaceCoinRoute>();
		route.CPoints.Clear();
		if(tileMarker)
		{
			
			routeNode.transform.localPosition = tileMarker.waypoints[0].localPosition;
			for (int s = 0; s < tileMarker.waypoints.Length; s++)
			{
				route.InsertCPointAt (s);
				route.CPoints[s].transform.position = tileMarker.waypoints[s].position;
			}
		}
	}
	/// <summary>
	/// Builds a route from coinsNode1 and then coinsNode2, in that order. landScape is set only here, so
	/// PlaceCoinsbyCoinsNode needs this call first.
	/// </summary>
	public void readCoinsPt()
	{
		routeNode = new GameObject("CoinsNodeP", typeof(AutoPlaceCoinRoute));
		routeNode.transform.parent = transform;
		landScape = transform.gameObject.GetComponent<RandomLandScape>();
		route = routeNode.GetComponent<AutoPlaceCoinRoute>();
		route.CPoints.Clear();
		
		if(landScape)
		{ 
			routeNode.transform.localPosition = Vector3.zero; 
			int n=0;
			foreach(Transform t in landScape.coinsNode1)
			{
				route.InsertCPointAt (n++);
				route.CPoints[n - 1].transform.position = t.position;				
			}  
			foreach(Transform t in landScape.coinsNode2)
			{
				route.InsertCPointAt (n++);
				route.CPoints[n - 1].transform.position = t.position;				
			}
		}
	}
	/// <summary>
	/// Places one coin per node under two new children. Returns false when no RandomLandScape or
	/// prefab is found.
	/// </summary>
	public bool PlaceCoinsbyCoinsNode()
	{
		if(landScape==null||landScape.Coinspfb==null)
			return false;
		//set child Node
		GameObject childgo1 =new GameObject("ChildCoinsNode1");
		childgo1.transform.parent = transform;
		childgo1.transform.localPosition = Vector3.zero;	
		GameObject childgo2 =new GameObject("ChildCoinsNode2");
		childgo2.transform.parent = transform;
		childgo2.transform.localPosition = Vector3.zero;
		
		foreach(Transform t in landScape.coinsNode1)
		{
			GameObject coin = Instantiate(landScape.Coinspfb.gameObject) as  GameObject;				
			coin.transform.position = t.position;
			coin.transform.parent = childgo1.transform;
			
		}  
		foreach(Transform t in landScape.coinsNode2)
		{
			GameObject coin = Instantiate(landScape.Coinspfb.gameObject) as  GameObject;				
			coin.transform.position = t.position;
			coin.transform.parent = childgo2.transform;
		}  
		return true;
	} 
	/// <summary>
	/// Needs readWP first, because tileMarker and route are set there.
	/// </summary>
	public bool PlaceCoinsbyWp()
	{
		if(tileMarker==null||route==null||tileMarker.Coinpfb==null)
			return false;
		int k = tileMarker.waypoints.Length;
		if(k<2)
			return false;
		// The first true entry of density sets densityn to 1, 2 or 3. If none is true, densityn
		// keeps its current value.
		for (int i = 0; i < 3; i++)
		{
			if(density[i])
			{	
				densityn = i+1;
				break;
			}
		}
		
		startPercent = tileMarker.AutoPlaceCoinsStartPercent;
		endPercent = tileMarker.AutoPlaceCoinsEndPercent;		
		
		// Percents become waypoint indices; e.g. k 20 with 0.1 and 0.46 gives startIndex 2 and endIndex 9.
		int startIndex=(int)(startPercent*k),endIndex=(int)(endPercent*k);
		//set child Node
		GameObject childgo =new GameObject("CoinsNode");
		childgo.transform.parent = transform;
		childgo.transform.position = route.CPoints[0].transform.position;			
		// Walks segments backward from the last waypoint. The segment from point k-1 to point k-2
		// is filled when startIndex <= k <= endIndex.
		for(;k>1;k--)
		{
			
			if(k>=startIndex&&k<=endIndex)
			{	 
				// Places densityn+1 coins from point k-1 toward point k-2, stopping short of k-2.
				// For example, densityn 1 gives offsets 0 and 1/2.
				for (int i = 0; i <= densityn;i++)
				{
					GameObject coin = Instantiate(tileMarker.Coinpfb) as  GameObject;				
					coin.transform.position = route.CPoints[k-1].transform.position+(route.CPoints[k-2].transform.position-route.CPoints[k-1].transform.position)*i/(densityn+1);
					coin.transform.parent = childgo.transform;	
				}
			} 
		}
		
		return true;
	} 
}
