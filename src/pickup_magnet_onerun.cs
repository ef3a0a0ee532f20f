/*
 * Reports the per-run QuestDataMgr.MagnetNum to the slot that AssignQuestIndex stored, then zeroes
 * only the local copy.
 */
using UnityEngine;
public class pickup_magnet_onerun : MonoBehaviour
{
    public int MagnetNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        MagnetNum = QuestDataMgr.MagnetNum;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, MagnetNum);
        MagnetNum = 0;
    }
}
