/*
 * Sets which obstacles of a tutorial road piece are visible each time it is enabled. It first
 * hides the double-tap object, plus the lava pieces when isLava is set. Then, unless isL is set,
 * it shows the pieces for its type: the left lava piece for SWIPL, the right one for SWIPR, or the
 * double-tap object for DOUBLETAP.
 */
using UnityEngine;

public class ToturialRoad : MonoBehaviour
{
	public ToturialType type;
	public bool isLava = false;
	public Transform LavaL, LavaR;
	public bool isL = false;
	public Transform DoubleTap;
	public Transform Toturialtrig;
	private void Start()
	{
	}

	private void DisableAllObs()
	{
		if (isLava)
		{
			if (LavaL != null)
			{
				LavaL.gameObject.SetActive(false);
			}
			if (LavaR != null)
			{
				LavaR.gameObject.SetActive(false);
			}
		}
		if (DoubleTap != null)
		{
			DoubleTap.gameObject.SetActive(false);
		}

	}
	private void OnEnable()
	{
		DisableAllObs();
		if (!isL)
		{
			EnableObs(type);
		}
	}

	private void EnableObs(ToturialType mtype)
	{
		switch (mtype)
		{
			case ToturialType.DOUBLETAP:
				DoubleTap.gameObject.SetActive(true);
				break;
			case ToturialType.NONE:
				// For non-lava pieces NONE changes nothing, since their lava references may be
				// null.
				if (!isLava)
				{
					return;
				}
				LavaL.gameObject.SetActive(false);
				LavaR.gameObject.SetActive(false);
				break;
			case ToturialType.SWIPL:
				LavaL.gameObject.SetActive(true);
				LavaR.gameObject.SetActive(false);
				break;
			case ToturialType.SWIPR:
				LavaL.gameObject.SetActive(false);
				LavaR.gameObject.SetActive(true);
				break;
		}
	}
}
