/*
 * Blinks Yellow while enabled and hides it on disable.
 */
using UnityEngine;
using System.Collections;

public class DoubleScoreEffect : MonoBehaviour {
	public Transform Yellow;
	int cnt;
	bool DoubleScoreEnable;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void OnEnable () 
	{
		DoubleScoreEnable = true;
		StartCoroutine("DoubleScore");
	}
	void OnDisable()
	{
		StopAllCoroutines();
		DoubleScoreEnable = false;
		Yellow.gameObject.SetActive(false);
	}
	
	IEnumerator DoubleScore()
	{
		while(DoubleScoreEnable)
		{
			cnt = cnt % 80;
			// A plain value yield waits one frame, so cnt cycling 0 to 79 gives 40 frames on, then
			// 40 off.
			yield return 1/Time.timeScale;
			if(cnt < 40)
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
