/*
 * Reports QuestDataMgr.CoinsOnWolfTotal to the slot stored by AssignQuestIndex; ResetQuestData
 * zeroes both the counter and its SPPrefs entry.
 */
using UnityEngine;

public class coins_on_wolf : MonoBehaviour
{
    public int AssignId = -1;
    public int CoinonWolf = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        CoinonWolf = QuestDataMgr.CoinsOnWolfTotal;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, CoinonWolf);
    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.CoinsOnWolfTotal = 0;
        SPPrefs.SetInt("CoinsOnWolfTotal", 0);

    }
}
