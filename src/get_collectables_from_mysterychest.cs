/*
 * Quest checker reporting TotalGetCollectableTimes, which RandomChest raises for its four
 * collectable chest types. ResetQuestData zeroes it in memory and in the saved preferences.
 */
using UnityEngine;

public class get_collectables_from_mysterychest : MonoBehaviour {
	
	public int t_GetCollectablesTimes = 0;
	public int AssignId = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}
	
	public void GetQuestData()
	{
		t_GetCollectablesTimes = QuestDataMgr.TotalGetCollectableTimes;
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, t_GetCollectablesTimes);
	}
	
	public void ResetQuestData(int mID = -1)
	{
		QuestDataMgr.TotalGetCollectableTimes = 0;
		SPPrefs.SetInt("TotalGetCollectableTimes", 0);
	}
}
