using UnityEngine;

/// <summary>
/// Reports the deaths of the current run; RestDataWhichNeeded clears them.
/// </summary>
public class losehead_times : MonoBehaviour {
	public int AssignId = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}

	public void GetQuestData()
	{
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, QuestDataMgr.DieOneRun);
	}
	
	void Start () {
	
	}

	void Update () {
	
	}
}
