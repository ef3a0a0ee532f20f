/*
 * Shows or hides the magnet bag and every shoe object together. Awake publishes the instance in
 * the static Instance field, so the last one to wake replaces any earlier one.
 */
using UnityEngine;

public class PlayerToolKit : MonoBehaviour {

	public Transform MagnetBag;
	public Transform[] Shoes;	
	
	public static PlayerToolKit Instance;
	
	void Awake()
	{
		Instance=this;
	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void HideAndShowShoes(bool mEnable)
	{
		if(mEnable)
		{
			foreach(Transform ts in Shoes)
			{
				ts.gameObject.SetActive(true);
			}
		}
		else
		{
			foreach(Transform ts in Shoes)
			{
				ts.gameObject.SetActive(false);
			}
		}
	}
	public void HideAndShowMagnetBag(bool mEnable)
	{
		if(mEnable)
		{
			MagnetBag.gameObject.SetActive(true);
		}
		else
		{
			MagnetBag.gameObject.SetActive(false);
		}
	}
}
