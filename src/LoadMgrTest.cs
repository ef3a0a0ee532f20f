/*
 * Singleton whose EnterLoadIng spawns the Prefabs/loadpfb resource, activates it, and then raises
 * the static LoadFinished flag.
 */
using UnityEngine;
using System.Collections;

public class LoadMgrTest : MonoBehaviour {
	public Transform PlayerstartP;
	public Transform ForestCoinStart;
	public static bool LoadFinished;
	private bool finished;
	private int load_index;
	public static LoadMgrTest Instance = null;
	
	// Use this for initialization
	void Awake () {
		Instance = this;
	}
	
	public void EnterLoadIng(){
		StartCoroutine(loadObject());
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	IEnumerator  loadObject()
	{

		GameObject obj = Instantiate(Resources.Load("Prefabs/loadpfb")) as GameObject;
		obj.gameObject.SetActive(true); 
		// Waits frame by frame while the spawned object is still inactive, and only then sets the
		// flag.
		while(!obj.gameObject.activeSelf)
		{
			yield return 1;
		}
		LoadFinished = true;
		yield break;
	}

}
