using UnityEngine;
using System.Collections;

public class TiltNotifyCtr : MonoBehaviour {
	public TweenPosition TiltNotifyTw;
	public TweenPosition SwapNotifyTw;
	Vector3 savedFrom;
	Vector3 savedTo;
	bool Animend;
	NotifyType CurrentType;
	float TiltDuration;
	// Use this for initialization
	void Start () 
	{
		TiltDuration = TiltNotifyTw.duration;
	}
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnEnable()
	{
		CurrentType = NotifyType.none;
	}
	public void ActiveNotify(NotifyType type)
	{
		Animend = false;
		if(type == NotifyType.Swap)
		{
			SwapNotifyTw.gameObject.SetActive(true);
			SwapNotifyTw.Reset();
			savedFrom = SwapNotifyTw.from;
			savedTo = SwapNotifyTw.to;
			// Swap always gets a fixed 1.5 s, while Tilt gets its own duration divided by 1.5.
			SwapNotifyTw.duration = 1.5f;
			SwapNotifyTw.Play(true);
			
		}else if(type == NotifyType.Tilt)
		{
			TiltNotifyTw.gameObject.SetActive(true);
			TiltNotifyTw.Reset();
			savedFrom = TiltNotifyTw.from;
			savedTo = TiltNotifyTw.to;
			TiltNotifyTw.duration = TiltDuration / 1.5f;
			TiltNotifyTw.Play(true);
		}
		CurrentType = type;
	}
	public void DisableNotify()
	{
		if(Animend)
		{
			SwapNotifyTw.gameObject.SetActive(false);
			TiltNotifyTw.gameObject.SetActive(false);
			TiltNotifyTw.Reset();
			SwapNotifyTw.Reset();
			// The stored pair belongs to whichever notice was shown last, so only its tween is
			// restored from it.
			if(CurrentType == NotifyType.Swap)
			{
				SwapNotifyTw.from = savedFrom;
				SwapNotifyTw.to = savedTo;
			}else if(CurrentType == NotifyType.Tilt)
			{
				TiltNotifyTw.from = savedFrom;
				TiltNotifyTw.to = savedTo;
			}
			return;
		}
		StartCoroutine("WaitforSecends");
	}
	
	IEnumerator WaitforSecends()
	{
		// Captured before the wait so a type change during the 3 s does not alter which tween
		// reverses.
		NotifyType type = CurrentType;
		yield return new WaitForSeconds(3f);
		if(type == NotifyType.Swap)
		{
			SwapNotifyTw.Reset();
			SwapNotifyTw.from = savedTo;
			SwapNotifyTw.to = savedFrom;
			SwapNotifyTw.Play(true);	
		}else if(type == NotifyType.Tilt)
		{
			TiltNotifyTw.Reset();
			TiltNotifyTw.from = savedTo;
			TiltNotifyTw.to = savedFrom;	
			TiltNotifyTw.Play(true);	
		}
		Animend = true;
		yield break;
	}

}
