/*
 * Quest checker: when polled with GetQuestData, it copies PlayerStats.currentCoins into its
 * assigned slot of the quest manager's report array.
 */
using UnityEngine;

public class COIN_ONERUN : MonoBehaviour {
	/// <summary>
	/// QuestsAssignIndex;
	/// </summary>
	public int AssignId = -1;
	public int Coins_One_Run = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}

	public void GetQuestData()
	{
		Coins_One_Run =  PlayerStats.currentCoins;
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, Coins_One_Run);
	}


}
