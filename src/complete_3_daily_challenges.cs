using UnityEngine;

/// <summary>
/// Reports how many times three daily challenges were completed in the current chain of days.
/// </summary>
public class complete_3_daily_challenges : MonoBehaviour {
	public int AssignId = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}

	public void GetQuestData()
	{
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, complete_daily_challenge.Completed() / 3);
	}

	void Start () {
	
	}

	void Update () {
	
	}
}
