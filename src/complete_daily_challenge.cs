using UnityEngine;

/// <summary>
/// Reports the daily challenges completed in the current chain of days.
/// </summary>
public class complete_daily_challenge : MonoBehaviour {
	public int AssignId = -1;

	public void AssignQuestIndex(int ID)
	{
		AssignId = ID;
	}

	public void GetQuestData()
	{
		QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, Completed());
	}

	/// <summary>
	/// From the saved daily quest (index#level#date#day#done#baseline): the chain reaches a day only
	/// after the days before it were done, so day 3 done gives 3.
	/// </summary>
	public static int Completed()
	{
		string[] save = (SPPrefs.GetString("DailyQuest") ?? "").Split('#');
		return save.Length < 6 ? 0 : int.Parse(save[3]) - 1 + int.Parse(save[4]);
	}

	void Start () {
	
	}
	
	
	void Update () {
	
	}
}
