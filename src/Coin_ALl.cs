/*
 * Quest checker that reports the saved CollectCoins counter into its slot; its ResetQuestData is
 * empty, so a new quest round keeps that counter.
 */
using UnityEngine;

public class Coin_ALl : MonoBehaviour {
	/// <summary>
	/// QuestsAssignIndex;
	/// </summary>
	public int AssignId = -1;
	public int mCoin_All = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}

	public void GetQuestData()
	{
		mCoin_All = QuestDataMgr.CollectCoins;
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, mCoin_All);
	}

	public void ResetQuestData(int mID = -1)
	{
	}


}
