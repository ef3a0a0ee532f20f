/*
 * Each time the object is enabled, it shows ToturialShow and hides ToturialHide during the
 * tutorial, and does the reverse otherwise.
 */
using UnityEngine;

public class ToturialHideElement: MonoBehaviour
{
	public Transform ToturialHide;
	public Transform ToturialShow;

	void Start ()
	{
	}

	void OnEnable(){
		if(ToturialMgr.IsInToturial){
			ToturialHide.gameObject.SetActive(false);
			ToturialShow.gameObject.SetActive(true);
		}
		else{
			ToturialHide.gameObject.SetActive(true);
			ToturialShow.gameObject.SetActive(false);
		}	
	}
	void Update ()
	{
	}

}
