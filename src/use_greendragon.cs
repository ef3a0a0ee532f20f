/*
 * Reports QuestDataMgr.TotalUseGreenDragonTimes to the slot stored by AssignQuestIndex;
 * ResetQuestData zeroes the counter and its SPPrefs entry.
 */
using UnityEngine;

public class use_greendragon : MonoBehaviour
{
    public int UseGreenNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        UseGreenNum = QuestDataMgr.TotalUseGreenDragonTimes;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, UseGreenNum);
    }

    public void ResetQuestData(int mID=-1)
    { 
        QuestDataMgr.TotalUseGreenDragonTimes = 0;
        SPPrefs.SetInt("TotalUseGreenDragonTimes", 0);

    }
}
