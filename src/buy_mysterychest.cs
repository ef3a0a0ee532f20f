/*
 * Reports QuestDataMgr.TotalBuyChestKeyNum to the slot stored by AssignQuestIndex; ResetQuestData
 * zeroes both that counter and its SPPrefs entry.
 */
using UnityEngine;

public class buy_mysterychest : MonoBehaviour
{
    public int AssignId = -1;
    public int mTotalBuyChestKeyNum = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        mTotalBuyChestKeyNum = QuestDataMgr.TotalBuyChestKeyNum;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, mTotalBuyChestKeyNum);
    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.TotalBuyChestKeyNum = 0;
        SPPrefs.SetInt("TotalBuyChestKeyNum", 0);

    }
}
