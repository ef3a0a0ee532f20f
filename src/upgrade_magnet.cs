/*
 * Reports QuestDataMgr.TotalUpdateMagenetTimes to the slot stored by AssignQuestIndex;
 * ResetQuestData is empty, so the counter stays as it is.
 */
using UnityEngine;
public class upgrade_magnet : MonoBehaviour
{
    public int UpGradeMagnetTimes;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        UpGradeMagnetTimes = QuestDataMgr.TotalUpdateMagenetTimes;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, UpGradeMagnetTimes);
    }

    public void ResetQuestData(int mID=-1)
    {
        
    }
}
