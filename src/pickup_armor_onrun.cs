/*
 * Reports the per-run QuestDataMgr.ArmorNum to the slot that AssignQuestIndex stored, then zeroes
 * only the local copy.
 */
using UnityEngine;
public class pickup_armor_onrun : MonoBehaviour
{
    public int ArmorNum;
    public int   AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        ArmorNum = QuestDataMgr.ArmorNum;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, ArmorNum);
        ArmorNum = 0;
    }
}
