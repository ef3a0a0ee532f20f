/*
 * Reports QuestDataMgr.RideOnWolf_Times to the quest slot stored by AssignQuestIndex, leaving the
 * shared counter unchanged.
 */
using UnityEngine;


public class RIDE_WOLF_TIMES_ONE_RUN : MonoBehaviour
{
    public int AssignId = -1;
   
  
    public int Ride_Times = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        Ride_Times = QuestDataMgr.RideOnWolf_Times;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, Ride_Times);
    }
}
