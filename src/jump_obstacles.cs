/*
 * Quest checker reporting the lifetime count of jumped obstacles into its slot; ResetQuestData
 * zeroes it in memory and in the saved preferences.
 */
using UnityEngine;

public class jump_obstacles : MonoBehaviour {
	public int t_jumpObs = 0;
	public int AssignId = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}
	
	public void GetQuestData()
	{
		t_jumpObs = QuestDataMgr.TotalJumpObsNum;
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, t_jumpObs);
	}
	
	public void ResetQuestData(int mID = -1)
	{
		QuestDataMgr.TotalJumpObsNum = 0;
		SPPrefs.SetInt("TotalJumpObsNum", 0);
	}
}
