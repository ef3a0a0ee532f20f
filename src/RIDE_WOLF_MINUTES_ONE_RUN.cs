/*
 * Reports QuestDataMgr.RideOnWolf_Mitune to the quest slot stored by AssignQuestIndex, then sets
 * that shared counter back to zero.
 */
using UnityEngine;



public class RIDE_WOLF_MINUTES_ONE_RUN : MonoBehaviour
{
    public int AssignId = -1;
  
    public int RideMinute = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        RideMinute = QuestDataMgr.RideOnWolf_Mitune;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, RideMinute);
        QuestDataMgr.RideOnWolf_Mitune = 0;

    }
}
