/*
 * Reports QuestDataMgr.TotalUseBlackDragonTimes to the quest slot stored by AssignQuestIndex;
 * ResetQuestData zeroes the counter and its SPPrefs entry.
 */
using UnityEngine;
public class use_blackdragon : MonoBehaviour
{
    public int UseBlackDragonNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        UseBlackDragonNum = QuestDataMgr.TotalUseBlackDragonTimes;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, UseBlackDragonNum);

    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.TotalUseBlackDragonTimes = 0;
        SPPrefs.SetInt("TotalUseBlackDragonTimes", 0);

    }
}
