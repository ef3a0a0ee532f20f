/*
 * Reports the lifetime QuestDataMgr.TotalArmorNum to the slot stored by AssignQuestIndex.
 * ResetQuestData logs a message, then zeroes the counter and its SPPrefs entry.
 */
using UnityEngine;
public class pickup_armors : MonoBehaviour
{
    public int ArmorNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        ArmorNum = QuestDataMgr.TotalArmorNum;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, ArmorNum);
        ArmorNum = 0;
    }

    public void ResetQuestData(int mID=-1)
    {
        Logger.log("reset quest data in      pick up armor");
        QuestDataMgr.TotalArmorNum = 0;
        SPPrefs.SetInt("TotalArmorNum", 0);

    }
}
