/*
 * Blinks Yellow while enabled; disabling stops the loop and leaves Yellow hidden.
 */
using UnityEngine;
using System.Collections;

public class DoubleCoinEffect : MonoBehaviour {
	public Transform Yellow;
	public Transform BLack;
	int cnt;
	bool DoubleCoinEnable;
	// Use this for initialization
	void Start () 
	{

	}
	
	public void OnEnable () 
	{
		DoubleCoinEnable = true;
		StartCoroutine("DoubleCoin");
	}
	void OnDisable()
	{
		StopAllCoroutines();
		DoubleCoinEnable = false;
		Yellow.gameObject.SetActive(false);
	}

	IEnumerator DoubleCoin()
	{
		while(DoubleCoinEnable)
		{
			cnt = cnt % 60;
			// A yielded value that is not a wait instruction resumes on the next frame, so with
			// cnt cycling 0 to 59, Yellow is on for 30 frames and then off for 30.
			yield return 1/Time.timeScale;
			if(cnt < 30)
			{
				Yellow.gameObject.SetActive(true);
			}else
			{
				Yellow.gameObject.SetActive(false);
			}
			cnt++;
		}
		yield break;
	}

}
