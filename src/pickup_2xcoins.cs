/*
 * Reports the lifetime QuestDataMgr.TotalCoinX2Num to the slot stored by AssignQuestIndex;
 * ResetQuestData zeroes the counter and its SPPrefs entry.
 */
using UnityEngine;

public class pickup_2xcoins : MonoBehaviour
{
    public int X2coinsNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        X2coinsNum = QuestDataMgr.TotalCoinX2Num;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, X2coinsNum);
        X2coinsNum = 0;
    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.TotalCoinX2Num = 0;
        SPPrefs.SetInt("TotalCoinX2Num", 0);

    }
}
