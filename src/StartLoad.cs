/*
 * Starts the game: optionally wipes saved prefs in debug mode, spawns the sound effects and load
 * manager prefabs, hands the spawn points to the load manager, and three seconds later tells it to
 * begin loading.
 */
using UnityEngine;
using System.Collections;

public class StartLoad : MonoBehaviour {
	public Transform CoinsStart;
	public Transform Playerstart;
	private LoadMgrTest Lmgr;
	void Awake()
	{
		if(DebugCfg.DebugOn &&DebugCfg.DeleteAllSPPrefsData)
		{
			SPPrefs.DeleteAll();
		}
	}
	// Use this for initialization
	void Start () {
		Instantiate(Resources.Load("Prefabs/SoundEffects"));
		Loadintriduce();
	}
	public void Loadintriduce()
	{
    	
		GameObject loadMgrObject = Instantiate(Resources.Load("Prefabs/LoadMgr")) as GameObject;
		try{
		loadMgrObject.SetActive(true);
		}catch(UnityException e)
		{			     
			Debug.LogException(e);
		}
		Lmgr = loadMgrObject.GetComponent<LoadMgrTest>();
		// If the spawned prefab has no LoadMgrTest, none of the steps below run.
		if(Lmgr != null)
		{
			Lmgr.ForestCoinStart = CoinsStart;
			Lmgr.PlayerstartP = Playerstart;
			// Writes each digit and each lower- and upper-case letter into the TextMesh in turn,
			// 62 strings in all, before destroying that object.
			for(int i = 0; i <= 9;i++)
			{
				FontCacheObj.gameObject.GetComponent<TextMesh>().text = i.ToString();	
			}
			for(char i = 'a'; i <= 'z';i++)
			{
				FontCacheObj.gameObject.GetComponent<TextMesh>().text = i.ToString();				
			}
			for(char i = 'A'; i <= 'Z'; i++)
			{
				FontCacheObj.gameObject.GetComponent<TextMesh>().text = i.ToString();				
			}
			Destroy(FontCacheObj.gameObject);
			StartCoroutine("WaitForLoad");
		}
	}

	public Transform FontCacheObj;
	private IEnumerator WaitForLoad()
	{
		yield return new WaitForSeconds(3f);
		Lmgr.EnterLoadIng();
	}

}
