/*
 * Quest checker reporting the lifetime burn count into its slot; ResetQuestData zeroes that count
 * both in memory and in the saved preferences.
 */
using UnityEngine;

public class get_burned_times : MonoBehaviour {
	public int t_burntimes = 0;
	public int AssignId = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}
	
	public void GetQuestData()
	{
		t_burntimes = QuestDataMgr.TotalGetBurnTimes;
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, t_burntimes);
	}
	
	public void ResetQuestData(int mID = -1)
	{
		QuestDataMgr.TotalGetBurnTimes = 0;
		SPPrefs.SetInt("TotalGetBurnTimes", 0);
	}


}
