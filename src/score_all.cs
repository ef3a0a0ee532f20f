/*
 * Adds the current run's score to QuestDataMgr.TotalScoreQuest and reports that running total to
 * the slot stored by AssignQuestIndex; ResetQuestData zeroes the total and its SPPrefs entry.
 */
using UnityEngine;
public class score_all : MonoBehaviour
{
    public int ScoreAll;
    public int AssignId = -1;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        // Each call adds currentScore to the total once more.
        QuestDataMgr.TotalScoreQuest += PlayerStats.currentScore;
        ScoreAll = QuestDataMgr.TotalScoreQuest;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, ScoreAll);
    }

    public void ResetQuestData(int mID=-1)
    {
        Logger.log("reset quest data in      score all");
        QuestDataMgr.TotalScoreQuest = 0;
        SPPrefs.SetInt("TotalScoreQuest", 0);

    }



}
