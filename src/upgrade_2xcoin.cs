/*
 * Reports QuestDataMgr.TotalUpdate2XCoinTimes to the slot stored by AssignQuestIndex;
 * ResetQuestData is empty, so the counter stays as it is.
 */
using UnityEngine;

public class upgrade_2xcoin : MonoBehaviour
{
    public int Upgrade2XcoinTimes;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        Upgrade2XcoinTimes = QuestDataMgr.TotalUpdate2XCoinTimes;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, Upgrade2XcoinTimes);
    }

    public void ResetQuestData(int mID=-1)
    {
       
    }
}
