/*
 * Reports the lifetime QuestDataMgr.TotalMagnetNum to the slot stored by AssignQuestIndex, then
 * zeroes the local copy; ResetQuestData zeroes the counter and its SPPrefs entry.
 */
using UnityEngine;
public class pickup_magnets : MonoBehaviour
{
    public int MagnetNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        MagnetNum = QuestDataMgr.TotalMagnetNum;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, MagnetNum);
        MagnetNum = 0;

    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.TotalMagnetNum = 0;
        SPPrefs.SetInt("TotalMagnetNum", 0);
    }
}
