/*
 * Reports the per-run QuestDataMgr.DragonNum to the slot that AssignQuestIndex stored, then zeroes
 * only the local copy.
 */
using UnityEngine;
public class pickup_dragon_onerun : MonoBehaviour
{
    public int Dragonum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        Dragonum = QuestDataMgr.DragonNum;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, Dragonum);
        Dragonum = 0;
    }
}
