/*
 * Reports the lifetime QuestDataMgr.TotalScoreX2Num to the slot stored by AssignQuestIndex;
 * ResetQuestData zeroes the counter and its SPPrefs entry.
 */
using UnityEngine;
public class pickup_2xscore : MonoBehaviour
{
    public int X2ScoreNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        X2ScoreNum = QuestDataMgr.TotalScoreX2Num;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, X2ScoreNum);
        X2ScoreNum = 0;
    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.TotalScoreX2Num = 0;
        SPPrefs.SetInt("TotalScoreX2Num", 0);

    }
}
