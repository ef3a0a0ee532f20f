using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A route of control points, each a child object, along which placeCoin lays coins.
/// </summary>
public class AutoPlaceCoinRoute : MonoBehaviour {
	public List<Transform> CPoints = new List<Transform>();

	/// <summary>
	/// Adds a new control point at index, placed where the point before it is.
	/// </summary>
	public void InsertCPointAt(int index)
	{
		GameObject point = new GameObject("CPoint" + index);
		point.transform.parent = transform;
		point.transform.position = index > 0 ? CPoints[index - 1].position : transform.position;
		CPoints.Insert(index, point.transform);
	}
}
