/*
 * Reports QuestDataMgr.TotalUseX5ScoreTimes to the slot stored by AssignQuestIndex; ResetQuestData
 * zeroes the counter and its SPPrefs entry.
 */
using UnityEngine;

public class use_x5multiplier : MonoBehaviour
{
    public int UseX5ScoreNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        UseX5ScoreNum = QuestDataMgr.TotalUseX5ScoreTimes;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, UseX5ScoreNum);


    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.TotalUseX5ScoreTimes=0;
        SPPrefs.SetInt("TotalUseX5ScoreTimes", 0);

    }
}
