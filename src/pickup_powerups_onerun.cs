/*
 * Reports the per-run QuestDataMgr.PowerUpsNum to the slot that AssignQuestIndex stored, then
 * zeroes only the local copy.
 */
using UnityEngine;
public class pickup_powerups_onerun : MonoBehaviour
{
    public int PowerUpNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        PowerUpNum = QuestDataMgr.PowerUpsNum;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, PowerUpNum);
        PowerUpNum = 0;


    }
}
