/*
 * Quest checker reporting the lifetime TotalSaveMeTime count into its slot; ResetQuestData zeroes
 * it both in memory and in the saved preferences.
 */
using UnityEngine;

public class restore_life_with_hearts_times : MonoBehaviour {
	public int t_Save = 0;
	public int AssignId = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}
	
	public void GetQuestData()
	{
		t_Save = QuestDataMgr.TotalSaveMeTime;
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, t_Save);
	}
	
	public void ResetQuestData(int mID = -1)
	{
		QuestDataMgr.TotalSaveMeTime = 0;
		SPPrefs.SetInt("TotalSaveMeTime", 0);
	}

}
