/*
 * When a layer-9 collider enters, this reports the current tutorial step as finished, or prepares
 * the same step again if retry is set; enabling clears retry.
 */
using UnityEngine;

public class ToturialStepTrigger : MonoBehaviour
{
	//对应的玩家层
	const int Playerlayer = 9;
	[HideInInspector]
	public bool retry = false;
	void OnEnable()
	{
		retry = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == Playerlayer)
		{
			if (!retry)
			{
				ToturialMgr.Instance.ChangeStepStatus(ToturialStepStatus.FINISHED);
			}
			else
			{
				ToturialMgr.Instance.ToturialRetryWhitoutStop();
			}
		}
	}

}
