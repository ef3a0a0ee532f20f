using UnityEngine;
using System.Collections;

/// <summary>
/// Turns the player's touches into moves: a swipe up jumps, down slides, and left or right takes a
/// turn (or hops a lane on the lava and coin roads); a double tap uses the full power meter.
/// Nothing moves until the player has touched the screen during the run (startCtr).
/// </summary>
public class TouchScreen : MonoBehaviour {
	public static TouchScreen Instance;
	/// <summary>
	/// Input has started. The first touch in the Game state sets it, and the intro and deaths
	/// clear it.
	/// </summary>
	public static bool startCtr = false;
	public static bool enableDoubleTap = true;
	/// <summary>
	/// No jumping while a dragon carries the player.
	/// </summary>
	public static bool JumpLimit = false;

	public PlayerRunner playerRunner;
	public ThirdPersonController thirdPersonController;
	/// <summary>
	/// Shortest swipe, in pixels; anything shorter is a tap.
	/// </summary>
	public float minSwipeDistance = 50f;
	public float shakeTime = 0.4f;
	public float shakeStrength = 0.05f;

	private Vector2 touchStart;
	private Vector3 shakeOffset = Vector3.zero;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		if (Input.touchCount == 0 || GameStates.state != GameStatesEnum.Game)
		{
			return;
		}
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			touchStart = touch.position;
			startCtr = true;
			return;
		}
		if (touch.phase != TouchPhase.Ended || !startCtr)
		{
			return;
		}
		Vector2 swipe = touch.position - touchStart;
		if (swipe.magnitude < minSwipeDistance)
		{
			if (touch.tapCount == 2 && enableDoubleTap)
			{
				UICommon.instance.onUsingFullChargedPower();
			}
			return;
		}
		if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
		{
			if (swipe.x < 0)
			{
				SwipeLeft();
			}
			else
			{
				SwipeRight();
			}
		}
		else if (swipe.y > 0)
		{
			SwipeUp();
		}
		else
		{
			playerRunner.slide();
		}
	}

	void SwipeUp()
	{
		if (JumpLimit)
		{
			return;
		}
		// The runner's own controller unless one was handed over with a character change.
		ThirdPersonController controller = thirdPersonController != null ? thirdPersonController : playerRunner.thirdPersonController;
		playerRunner.PlayJumpSound();
		controller.StartJump();
	}

	void SwipeLeft()
	{
		CellManager cellMgr = playerRunner.cellManager;
		if (cellMgr.LavaSenceEnabled || cellMgr.EnabledForesetCoinsSence)
		{
			PlayerManager.Instance.LavaLeft();
		}
		else
		{
			cellMgr.ChooseLeftPath();
		}
	}

	void SwipeRight()
	{
		CellManager cellMgr = playerRunner.cellManager;
		if (cellMgr.LavaSenceEnabled || cellMgr.EnabledForesetCoinsSence)
		{
			PlayerManager.Instance.LavaRight();
		}
		else
		{
			cellMgr.ChooseRightPath();
		}
	}

	/// <summary>
	/// Shakes the camera for shakeTime seconds.
	/// </summary>
	public static void Shake()
	{
		if (Instance == null)
		{
			return;
		}
		Instance.DisAbleShake();
		Instance.StartCoroutine("ShakeCamera");
	}

	public void DisAbleShake()
	{
		StopCoroutine("ShakeCamera");
		Transform cam = PlayerManager.Instance.mCamera.transform;
		cam.position -= shakeOffset;
		shakeOffset = Vector3.zero;
	}

	IEnumerator ShakeCamera()
	{
		Transform cam = PlayerManager.Instance.mCamera.transform;
		float time = 0f;
		while (time < shakeTime)
		{
			Vector3 offset = new Vector3(Random.Range(-shakeStrength, shakeStrength), Random.Range(-shakeStrength, shakeStrength), 0f);
			cam.position += offset - shakeOffset;
			shakeOffset = offset;
			time += Time.deltaTime;
			yield return 1;
		}
		cam.position -= shakeOffset;
		shakeOffset = Vector3.zero;
	}
}
