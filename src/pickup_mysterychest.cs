/*
 * Reports QuestDataMgr.TotalPickupChestBoxNum to the slot stored by AssignQuestIndex;
 * ResetQuestData zeroes that counter and its SPPrefs entry.
 */
using UnityEngine;
public class pickup_mysterychest : MonoBehaviour
{
    public int TotalPickupChestNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }


    public void GetQuestData()
    {
        TotalPickupChestNum = QuestDataMgr.TotalPickupChestBoxNum;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, TotalPickupChestNum);

    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.TotalPickupChestBoxNum = 0;
        SPPrefs.SetInt("TotalPickupChestBoxNum",0);

    }
}
