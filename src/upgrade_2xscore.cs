/*
 * Reports QuestDataMgr.TotalUpdate2XScoreTimes to the slot stored by AssignQuestIndex;
 * ResetQuestData is empty, so the counter stays as it is.
 */
using UnityEngine;

public class upgrade_2xscore : MonoBehaviour
{
    public int UpGrade2XScore;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        UpGrade2XScore = QuestDataMgr.TotalUpdate2XScoreTimes;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, UpGrade2XScore);
    }

    public void ResetQuestData(int mID=-1)
    {
        
    }
}
