/*
 * Reports the per-run QuestDataMgr.ScoreX2Num to the slot that AssignQuestIndex stored, then
 * zeroes only the local copy.
 */
using UnityEngine;
public class pickup_2xscore_onerun : MonoBehaviour
{
    public int X2ScoreNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        X2ScoreNum = QuestDataMgr.ScoreX2Num;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, X2ScoreNum);
        X2ScoreNum = 0;
    }
}
