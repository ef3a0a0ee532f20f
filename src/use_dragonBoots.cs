/*
 * Reports QuestDataMgr.TotalUseDragonBootsTimes to the slot stored by AssignQuestIndex;
 * ResetQuestData zeroes the counter and its SPPrefs entry.
 */
using UnityEngine;

public class use_dragonBoots : MonoBehaviour
{
    public int UseDragonNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        UseDragonNum = QuestDataMgr.TotalUseDragonBootsTimes;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, UseDragonNum);
    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.TotalUseDragonBootsTimes = 0;
        SPPrefs.SetInt("TotalUseDragonBootsTimes", 0);

    }
}
