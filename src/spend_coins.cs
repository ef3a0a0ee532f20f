/*
 * Reports QuestDataMgr.TotalSpeenCoins to the slot stored by AssignQuestIndex; ResetQuestData
 * zeroes that counter and its SPPrefs entry.
 */
using UnityEngine;

public class spend_coins : MonoBehaviour
{
    public int SpendCoin;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        SpendCoin = QuestDataMgr.TotalSpeenCoins;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, SpendCoin);

    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.TotalSpeenCoins = 0;
        SPPrefs.SetInt("TotalSpeenCoins", 0);

    }
}
