/*
 * Update copies this run's death and obstacle counts into public fields each frame. GetQuestData
 * adds their difference to the lifetime total and reports it.
 */
using UnityEngine;

public class survive_obstacles : MonoBehaviour
{
    public int SurvivieObsnum;
    public int Dienum;
    public int Obsnum;
    public int AssignId = -1;
	
	// Update is called once per frame
	void Update ()
    {
        Dienum = QuestDataMgr.DieOneRun;
        Obsnum = QuestDataMgr.ObsOneRun;
	}

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }


    public void GetQuestData()
    {
        // Example: 12 obstacles and 2 deaths add 10 to TotalSurviveObsNum.
        QuestDataMgr.TotalSurviveObsNum += QuestDataMgr.ObsOneRun - QuestDataMgr.DieOneRun;
        SurvivieObsnum = QuestDataMgr.TotalSurviveObsNum;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, SurvivieObsnum);

    }

    public void ResetQuestData(int mID=-1)
    {

    }
}
