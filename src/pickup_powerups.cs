/*
 * Reports QuestDataMgr.TotalPowerUpsNum to the quest slot stored by AssignQuestIndex;
 * ResetQuestData is empty, so the counter is not cleared here.
 */
using UnityEngine;

public class pickup_powerups : MonoBehaviour
{
    public int PowerUpNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        PowerUpNum = QuestDataMgr.TotalPowerUpsNum;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, PowerUpNum);



    }

    public void ResetQuestData(int mID=-1)
    {

    }
}
