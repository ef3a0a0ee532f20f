/*
 * Makes sure one GameObject named EventListener carries this component, creating the object or
 * only adding the missing component.
 */
using UnityEngine;


public class EtceteraEventlistener : MonoBehaviour
{
	bool isInit=false;
	public static void InitEventListener()
	{
		GameObject go = GameObject.Find("EventListener");
		if (go!=null && go.GetComponent<EtceteraEventlistener>()!=null) return;
		if (go==null) go = new GameObject("EventListener");go.AddComponent<EtceteraEventlistener>();
	}
}
