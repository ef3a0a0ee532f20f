/*
 * Quest checker reporting the lifetime dodged-obstacle count into its slot; a round reset zeroes
 * that count in memory and in the saved preferences; Start and Update are empty.
 */
using UnityEngine;

public class dodge_obstacles : MonoBehaviour {
	public int t_DodgeObsNum = 0;
	public int AssignId = -1;

	void Start () {
	
	}

	void Update () {
	
	}

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}
	
	public void GetQuestData()
	{
		t_DodgeObsNum = QuestDataMgr.TotalDodgeObsNum;
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, t_DodgeObsNum);
	}
	
	public void ResetQuestData(int mID = -1)
	{
		QuestDataMgr.TotalDodgeObsNum = 0;
		SPPrefs.SetInt("TotalDodgeObsNum", 0);
	}


}
