/*
 * Reports the lifetime QuestDataMgr.TotalDragonNum to the slot stored by AssignQuestIndex;
 * ResetQuestData zeroes the counter and its SPPrefs entry.
 */
using UnityEngine;
public class pickup_dragons : MonoBehaviour
{
    public int Dragonum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        Dragonum = QuestDataMgr.TotalDragonNum;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, Dragonum);

    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.TotalDragonNum = 0;
        SPPrefs.SetInt("TotalDragonNum", 0);
    }
}
