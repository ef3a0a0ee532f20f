/*
 * Shows tutorial hints: a label that slides in on a position tween, an optional tilt-device
 * sprite, and four arrow tweens. Start registers this object as ToturialMgr.Instance.mMtf, which
 * depends on ToturialMgr's Awake having set Instance. Hiding happens in two stages. Callers set
 * hideNtf, and a DisableNotify coroutine waits for it, plays the tween backwards and marks
 * Animend. Only a DisableNotify call after that turns the objects off.
 */
using UnityEngine;
using System.Collections;

public class ToturialNtf : MonoBehaviour
{
	[HideInInspector]
	public bool mIsTitleDevice;
	public UISprite TileDeviceSprite;
	public TweenPosition ArrowUp;
	public TweenPosition ArrowDown;
	public TweenPosition ArrowLeft;
	public TweenPosition ArrowRight;
	public TweenPosition ToturalNotifyTw;
	public UILabel NtfLable;
	[HideInInspector]
	public bool hideNtf = false;
	bool Animend = false;

	Vector3 savedFrom;
	Vector3 savedTo;
	bool tweenEndsSaved = false;

	void Start()
	{
		ToturialMgr.Instance.mMtf = this;
	}

	void Update()
	{
	}

	public void ActiveArrow(ARROWDIR dir)
	{
		switch (dir)
		{
			case ARROWDIR.DOWM:
				ArrowDown.gameObject.SetActive(true);
				ArrowDown.Reset();
				ArrowDown.Play(true);
				break;
			case ARROWDIR.LEFT:
				ArrowLeft.Reset();
				ArrowLeft.gameObject.SetActive(true);
				ArrowLeft.Play(true);
				break;
			case ARROWDIR.RIGHT:
				ArrowRight.Reset();
				ArrowRight.gameObject.SetActive(true);
				ArrowRight.Play(true);
				break;
			case ARROWDIR.UP:
				ArrowUp.gameObject.SetActive(true);
				ArrowUp.Reset();
				ArrowUp.Play(true);
				break;
		}
	}
	public void DisAllArrow()
	{
		DisAbleArrow(ARROWDIR.DOWM);
		DisAbleArrow(ARROWDIR.UP);
		DisAbleArrow(ARROWDIR.LEFT);
		DisAbleArrow(ARROWDIR.RIGHT);
	}

	public void DisAbleArrow(ARROWDIR dir)
	{
		switch (dir)
		{
			case ARROWDIR.DOWM:
				ArrowDown.Reset();
				ArrowDown.gameObject.SetActive(false);
				break;
			case ARROWDIR.LEFT:
				ArrowLeft.Reset();
				ArrowLeft.gameObject.SetActive(false);
				break;
			case ARROWDIR.RIGHT:
				ArrowRight.Reset();
				ArrowRight.gameObject.SetActive(false);
				break;
			case ARROWDIR.UP:
				ArrowUp.Reset();
				ArrowUp.gameObject.SetActive(false);
				break;
		}
	}

	public void ActiveNotify(string ntf)
	{
		hideNtf = false;
		Animend = false;
		NtfLable.text = ntf;
		ToturalNotifyTw.gameObject.SetActive(true);
		// The tween's first from and to values are recorded once and restored on each later show,
		// so every show plays between those first ends.
		if (!tweenEndsSaved)
		{
			savedFrom = ToturalNotifyTw.from;
			savedTo = ToturalNotifyTw.to;
			tweenEndsSaved = true;
		}
		else
		{
			ToturalNotifyTw.from = savedFrom;
			ToturalNotifyTw.to = savedTo;
		}
		// Triggers set mIsTitleDevice before calling this, because it is read here.
		if (mIsTitleDevice)
		{
			TileDeviceSprite.gameObject.SetActive(true);
		}
		else
		{
			TileDeviceSprite.gameObject.SetActive(false);
		}
		ToturalNotifyTw.Play(true);
	}
	public void DisableNotify()
	{
		// The first call, with Animend false, only starts the wait. A call made after the reverse
		// tween has started is what deactivates the objects and clears mIsTitleDevice.
		if (Animend)
		{
			TileDeviceSprite.gameObject.SetActive(false);
			ToturalNotifyTw.gameObject.SetActive(false);
			mIsTitleDevice = false;
		}
		else
		{
			StartCoroutine("WaitforSecends");
		}
	}
	IEnumerator WaitforSecends()
	{
		// Set by trigger exits, tutorial retries and waitforscends. ActiveNotify clears it, so a
		// new hint makes the wait longer.
		while (!hideNtf)
		{
			yield return 1;
		}
		ToturalNotifyTw.Play(false);
		Animend = true;
	}
}
