/*
 * Quest checker reporting the lifetime character-unlock count into its slot; its ResetQuestData is
 * empty, so the count survives round changes.
 */
using UnityEngine;

public class unlock_characters : MonoBehaviour {
	public int t_UnLockCharacter = 0;
	public int AssignId = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}
	
	public void GetQuestData()
	{
		t_UnLockCharacter = QuestDataMgr.TotalUnLockCharactersTimes;
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, t_UnLockCharacter);
	}
	
	public void ResetQuestData(int mID = -1)
	{
		
	}

}
