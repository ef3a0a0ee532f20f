/*
 * Reports QuestDataMgr.TotalSlideObsNum to the slot stored by AssignQuestIndex; ResetQuestData
 * zeroes that counter and its SPPrefs entry.
 */
using UnityEngine;

public class slide_obstacles : MonoBehaviour
{
    public int t_SlideObsNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        t_SlideObsNum = QuestDataMgr.TotalSlideObsNum;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, t_SlideObsNum);
    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.TotalSlideObsNum = 0;
        SPPrefs.SetInt("TotalSlideObsNum", 0);

    }
}
