using UnityEngine;

/// <summary>
/// Reports 1 once this week's three weekly quests are all done, from their saved done flags.
/// </summary>
public class complete_weekly_challenge : MonoBehaviour {
	public int AssignId = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}

	public void GetQuestData()
	{
		// Fields 8 to 10 of the saved weekly quests are their done flags.
		string[] save = (SPPrefs.GetString("WeeklyQuest") ?? "").Split('#');
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, save.Length > 10 && save[8] + save[9] + save[10] == "111" ? 1 : 0);
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
