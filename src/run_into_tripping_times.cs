/*
 * Quest checker reporting the lifetime count of tripping obstacles run into; ResetQuestData zeroes
 * that count both in memory and in the saved preferences.
 */
using UnityEngine;

public class run_into_tripping_times : MonoBehaviour {
	public int t_RunIntoTri = 0;
	public int AssignId = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}
	
	public void GetQuestData()
	{
		t_RunIntoTri = QuestDataMgr.TotalRunintoTrippingTimes;
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, t_RunIntoTri);
	}
	
	public void ResetQuestData(int mID = -1)
	{
		QuestDataMgr.TotalRunintoTrippingTimes = 0;
		SPPrefs.SetInt("TotalRunintoTrippingTimes", 0);
	}

}
