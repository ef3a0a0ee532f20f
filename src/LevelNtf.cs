/*
 * Slides in a level banner and removes it in two calls. The first DisableNotify starts
 * WaitforSecends, which plays the tween backward and sets Animend. A later call then hides the
 * banner and restores the saved from and to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class LevelNtf : MonoBehaviour {
    public TweenPosition LevelNotifyTw;
    public UILabel LevelLable;
	private bool Animend = false;
	Vector3 savedFrom,savedTo;
	// Use this for initialization
	
	void Start () {
	}
	
    // Update is called once per frame
    void Update () {
	}
	public void ActiveNotify(int Dis)
	{
		Animend = false;
		LevelLable.text = "LEVEL: "+Dis.ToString();
		LevelNotifyTw.gameObject.SetActive(true);
		LevelNotifyTw.Reset();
		savedFrom = LevelNotifyTw.from;
		savedTo = LevelNotifyTw.to;
		LevelNotifyTw.Play(true);
	}
	
	public void DisableNotify()
	{
		if(Animend)
		{
			LevelNotifyTw.gameObject.SetActive(false);
			LevelNotifyTw.Reset();	
			LevelNotifyTw.from = savedFrom;	
			LevelNotifyTw.to = savedTo;	
		}		
		else
			StartCoroutine("WaitforSecends");
	}
	
	IEnumerator WaitforSecends()
	{
        // WaitForSeconds counts scaled time, so dividing by timeScale keeps the wait at about 3
        // real seconds while timeScale holds steady; at timeScale 1.5, for example, it waits 2
        // scaled seconds.
        yield return new WaitForSeconds(3/Time.timeScale);  
		LevelNotifyTw.Reset();			
		LevelNotifyTw.from = savedTo;	
		LevelNotifyTw.to = savedFrom;	
		LevelNotifyTw.Play(true);
		Animend = true;
	}
}
