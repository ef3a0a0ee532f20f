/*
 * Shows tutorial hints while a layer-9 collider passes through, only in the Game state. On entry
 * it reactivates the notifier if needed, then shows an arrow for ArrowTrigger. Otherwise it sets
 * the tilt-device flag and shows either the Discript text or the swap notify. On exit it marks
 * text hints to be hidden, but arrows stay until something disables them.
 */
using UnityEngine;

public class ToturialTrigger : MonoBehaviour
{
	//对应的玩家层
	const int Playerlayer = 9;
	public string Discript;
	public bool ArrowTrigger = false;
	public ARROWDIR mArrowDir;
	public bool IsTitleDevice = false;
	public bool UseNormalSwipeNtf = false;
	private PlayerManager PlayerMgr;
	private void Start()
	{
		PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
	}
	private void Update()
	{

	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == Playerlayer)
		{
			if (GameStates.state != GameStatesEnum.Game)
			{
				return;
			}
			if (!ToturialMgr.Instance.mMtf.gameObject.activeSelf)
			{
				ToturialMgr.Instance.mMtf.gameObject.SetActive(true);
			}
			if (!ArrowTrigger)
			{
				if (IsTitleDevice)
				{
					ToturialMgr.Instance.mMtf.mIsTitleDevice = true;
				}
				else
				{
					ToturialMgr.Instance.mMtf.mIsTitleDevice = false;
				}
				if (UseNormalSwipeNtf)
				{
					// Clears any finish callback left on the swap tween, such as the DisableNotify
					// one set by Complete_Block.
					PlayerMgr.Tctr.SwapNotifyTw.callWhenFinished = null;
					PlayerMgr.Tctr.ActiveNotify(NotifyType.Swap);
				}
				else
				{
					ToturialMgr.Instance.mMtf.ActiveNotify(Discript);
				}
			}
			else
			{
				ToturialMgr.Instance.mMtf.ActiveArrow(mArrowDir);
			}
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == Playerlayer)
		{
			if (GameStates.state != GameStatesEnum.Game)
			{
				return;
			}
			if (!ToturialMgr.Instance.mMtf.gameObject.activeSelf)
			{
				ToturialMgr.Instance.mMtf.gameObject.SetActive(true);
			}
			if (!ArrowTrigger)
			{
				ToturialMgr.Instance.mMtf.hideNtf = true;
			}

		}
	}
}
