/*
 * Reports the current run distance, PlayerStats.currentDistance, to the quest slot that
 * AssignQuestIndex stored.
 */
using UnityEngine;

public class meter_onerun : MonoBehaviour
{
    public int Meter;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        Meter =PlayerStats.currentDistance;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, Meter);

    }
}
