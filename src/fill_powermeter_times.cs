/*
 * Reports QuestDataMgr.TotalFillPowerUpTimes to the slot stored by AssignQuestIndex;
 * ResetQuestData zeroes only that in-memory counter and writes nothing to SPPrefs.
 */
using UnityEngine;
public class fill_powermeter_times : MonoBehaviour
{
    public int FillPowerUpTimes;
    public int AssignId=-1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        FillPowerUpTimes=QuestDataMgr.TotalFillPowerUpTimes;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, FillPowerUpTimes);
    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.TotalFillPowerUpTimes = 0;
    }
}
