/*
 * Quest checker reporting the lifetime count of falls into water into its slot; ResetQuestData
 * zeroes it both in memory and in the saved preferences.
 */
using UnityEngine;

public class fall_into_water_times : MonoBehaviour {
	public int t_fallWater = 0;
	public int AssignId = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}
	
	public void GetQuestData()
	{
		t_fallWater = QuestDataMgr.TotalFallintoWater;
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, t_fallWater);
	}
	
	public void ResetQuestData(int mID = -1)
	{
		QuestDataMgr.TotalFallintoWater = 0;
		SPPrefs.SetInt("TotalFallintoWater", 0);
	}
}
