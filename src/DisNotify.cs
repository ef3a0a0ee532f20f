/*
 * Shows a distance banner by playing a position tween, then hides it over two DisableNotify calls.
 * The first call plays the tween backwards after a delay and sets Animend; the second hides the
 * banner and restores the tween's original from and to.
 */
using UnityEngine;
using System.Collections;

public class DisNotify : MonoBehaviour {

	public TweenPosition DisNotifyTw;
	public UILabel DisLable;
	bool Animend;
	Vector3 savedFrom;
	Vector3 savedTo;
	// Use this for initialization
	void Start () 
	{

	}
	// Update is called once per frame
	void Update () 
	{
	
	}
	public void ActiveNotify(int Dis)
	{
		Animend = false;
		DisLable.text = Dis.ToString()+" M";
		DisNotifyTw.gameObject.SetActive(true);
		DisNotifyTw.Reset();
		savedFrom = DisNotifyTw.from;
		savedTo = DisNotifyTw.to;
		DisNotifyTw.duration /= 1.1f;
		DisNotifyTw.Play(true);
	}
	public void DisableNotify()
	{
		if(Animend)
		{
			DisNotifyTw.gameObject.SetActive(false);
			DisNotifyTw.Reset();
			DisNotifyTw.from = savedFrom;
			DisNotifyTw.to = savedTo;
			return;
		}
		StartCoroutine("WaitforSecends");
	}

	IEnumerator WaitforSecends()
	{
		// Dividing by the time scale keeps the wait near 2 real seconds: at a scale of 0.5 it
		// waits 4 scaled seconds.
		yield return new WaitForSeconds(2f/Time.timeScale);
		DisNotifyTw.Reset();
		DisNotifyTw.from = savedTo;
		DisNotifyTw.to = savedFrom;
		DisNotifyTw.Play(true);
		Animend = true;
		yield break;
	}
}
