/*
 * Quest checker reporting the lifetime crash count into its slot; ResetQuestData zeroes that count
 * both in memory and in the saved preferences.
 */
using UnityEngine;

public class crash_times : MonoBehaviour {
	public int t_CrashedTimes = 0;
	public int AssignId = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}
	
	public void GetQuestData()
	{
		t_CrashedTimes = QuestDataMgr.TotalCrashedTimes;
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, t_CrashedTimes);
	}
	
	public void ResetQuestData(int mID = -1)
	{
		QuestDataMgr.TotalCrashedTimes = 0;
		SPPrefs.SetInt("TotalCrashedTimes", 0);
	}

}
