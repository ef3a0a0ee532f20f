/*
 * Finds UI objects by name in a flattened list of a root's descendants. The list, its root and the
 * run-once flag are static, so every subclass instance shares one list, and the latest InitUIMgr
 * call replaces it for all of them. Single lookups demand a unique name, while the plural lookup
 * also removes its matches from the shared list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMGR : MonoBehaviour
{
	private static string searchGameObjectName;
	private static List<GameObject> listRoot = null;
	private static Dictionary<string, GameObject> mDictionary = new Dictionary<string, GameObject>();
	private static bool bRunOnce = false;
	private static Transform mPoolRoot = null;

	public static bool RunOnce
	{
		get
		{
			return bRunOnce;
		}
		set
		{
			bRunOnce = value;
		}
	}
	
	void Awake()
	{
		// Only the first UIMGR to wake while RunOnce is false indexes PanelParent; later ones keep
		// the existing list unless InitUIMgr is called again.
		if (bRunOnce) return;

		Transform root 		= GameObject.Find("PanelParent").transform;
		InitUIMgr(root);
		bRunOnce 			= true;
	}

	protected void InitUIMgr(Transform Root)
	{
		listRoot = getAllTheChildGameObjectsList(Root);
		mPoolRoot = Root;
	}
	
	protected GameObject FindGameObj(string Name)
	{
		// Unlike the pop methods below, this does not build the list when it is missing.
		return popGameObjectFromList(listRoot, Name);
	}
	
	protected GameObject popGameObjectFromUIRootList(string gameObjectName)
	{
		if (listRoot == null)
		{
			listRoot = getAllTheChildGameObjectsList(this.transform);
		}
		
		return popGameObjectFromList(listRoot, gameObjectName);
	}
	
	protected GameObject[] popGameObjectsFromUIRootList(string gameObjectName)
	{
		if (listRoot == null)
		{
			listRoot = getAllTheChildGameObjectsList(this.transform);
		}
		
		return popGameObjectsFromList(listRoot, gameObjectName);
	}
	
	protected GameObject findChildGameObjectInParent(Transform parent, string gameObjectName)
	{
		return popGameObjectFromList(getAllTheChildGameObjectsList(parent), gameObjectName);
	}
	
	protected void beAChildOfAParent(Transform parent, Transform child)
	{
		Vector3 localScale = child.localScale;
		// Setting the parent keeps the world scale, which would alter the local scale, so the
		// local scale is saved and put back.
		child.parent = parent;
		child.localScale = localScale;
		
	}
	
	protected  void addButtonMessage(GameObject goButton, string methodName, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick)
	{
		UIButtonMessage uibm = goButton.AddComponent<UIButtonMessage>();
		uibm.target = this.gameObject;
		uibm.functionName = methodName;
		uibm.trigger = trigger;
	}
	
	protected GameObject instantiateAGameObjectFromPrefab(Transform parent, string prefabPath)
	{
		return instantiateAGameObjectFromPrefab(parent, Resources.Load(prefabPath));
	}
	
	protected GameObject instantiateAGameObjectFromPrefab(Transform parent, Object prefab)
	{
		GameObject go = (GameObject)GameObject.Instantiate(prefab);
		beAChildOfAParent(parent, go.transform);
		return go;
	}
	
	/// <summary>
	/// Depth-first, with each child listed before its own descendants; the root itself is not
	/// included.
	/// </summary>
	private List<GameObject> getAllTheChildGameObjectsList(Transform parent)
	{
		List<GameObject> listGameObjects = new List<GameObject>();
		
		foreach (Transform child in parent)
		{
			listGameObjects.Add(child.gameObject);
			
			if (child.childCount > 0)
			{
				listGameObjects.AddRange(getAllTheChildGameObjectsList(child));
			}
		}
		
		return listGameObjects;
	}
	
	/// <summary>
	/// Returns the single object with this name without removing it from the list. It returns null,
	/// with a logged error, when no object or more than one object matches.
	/// </summary>
	private GameObject popGameObjectFromList(List<GameObject> list, string gameObjectName)
	{
		GameObject findGameObject = null;
		
		foreach (GameObject childGameObject in list)
		{
			// Destroyed objects compare equal to null in Unity, so they are skipped.
			if (childGameObject == null)
			{
				continue;
			}
			
			if (findGameObject == null)
			{
				if (childGameObject.name.Equals(gameObjectName))
				{
					findGameObject = childGameObject;
				}
			}
			else
			{
				// Any later object with the same name makes the lookup return null, so a name
				// found twice is treated as unusable.
				if (childGameObject.name.Equals(findGameObject.name))
				{
					Logger.logError("More than one " + gameObjectName + " exists." + 
					                "Make sure there is only one " + gameObjectName + ".");
					return null;
				}
			}
		}
		
		if (findGameObject == null)
		{
			Logger.logError("Can not find " + gameObjectName + ".");
		}
		
		return findGameObject;
	}
	
	private GameObject[] popGameObjectsFromList(List<GameObject> list, string gameObjectName)
	{
		// The predicate reads this static field, so it must be set before FindAll. Every match is
		// removed from the list before the array is returned, and no match gives null.
		searchGameObjectName = gameObjectName;
		List<GameObject> findList = list.FindAll(equals);
		
		if (findList.Count == 0)
		{
			Logger.logError("Can not find " + gameObjectName + ".");
			return null;
		}
		
		foreach (GameObject go in findList)
		{
			list.Remove(go);
		}
		
		return findList.ToArray();
	}
	
	private static bool equals(GameObject gameObjectInList)
	{
		return gameObjectInList != null && gameObjectInList.name.Equals(searchGameObjectName);
	}
}
