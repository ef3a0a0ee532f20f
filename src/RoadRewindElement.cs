/*
 * Records each RewindElements transform's local position and Euler angles in Awake, and puts them
 * back on every enable and on ReWind. Each restore dequeues a value and enqueues it again, so
 * after a full pass both queues are back in their original order for the next call. The element
 * order must stay as it was at Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoadRewindElement : MonoBehaviour {
	public Transform[] RewindElements;
	
	Vector3 LocalP = new Vector3(0,0,0);
	Vector3 EulerAngles = new Vector3(0,0,0);
	
	Queue<Vector3> Lp = new Queue<Vector3>();
	Queue<Vector3> Angles = new Queue<Vector3>();
	// Use this for initialization
	
	void Awake () {
		Lp.Clear() ;
		Angles.Clear() ;
		
		foreach(Transform trans in  RewindElements)
		{
			Lp.Enqueue(trans.localPosition);
			Angles.Enqueue(trans.localEulerAngles);
		}

	}
	
	void OnEnable()
	{
	   
	    foreach(Transform trans in  RewindElements)
	   {
		  trans.localPosition = Lp.Dequeue();
		  Lp.Enqueue(trans.localPosition);
		  
		  trans.localEulerAngles = Angles.Dequeue();
		  Angles.Enqueue(trans.localEulerAngles);
		}
	}
	
	public void ReWind()
	{

	   foreach(Transform trans in  RewindElements)
	   {
		  trans.localPosition = Lp.Dequeue();
		  Lp.Enqueue(trans.localPosition);
		  
		  trans.localEulerAngles = Angles.Dequeue();
		  Angles.Enqueue(trans.localEulerAngles);
		}

	}
}
