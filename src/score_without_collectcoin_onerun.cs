/*
 * Tracks the highest score gained between coin pickups in one run. When QuestDataMgr.mCollectCoin
 * is set, Update keeps the larger of the latest stretch and the best, restarts from the current
 * score and clears the flag. GetQuestData closes the open stretch, stops tracking and reports to
 * the slot from AssignQuestIndex.
 */
using UnityEngine;

public class score_without_collectcoin_onerun : MonoBehaviour
{
    public int ScoreWithoutCollectCoinOneRun;
    private int bestScore;
    private int start;
    private int end;
    private bool stopCalc = false;
    public int AssignId = -1;

    // Use this for initialization
	void Start ()
    {
       
        start = PlayerStats.currentScore;
	}

    void Update()
    {
        if (stopCalc) return;
        if (QuestDataMgr.mCollectCoin)
        {

            end = PlayerStats.currentScore;
            ScoreWithoutCollectCoinOneRun = Mathf.Max(end - start, bestScore);

            bestScore = ScoreWithoutCollectCoinOneRun;
            start = PlayerStats.currentScore;
            QuestDataMgr.mCollectCoin = false;

        }
    }

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
        stopCalc = false;
    }


    public void GetQuestData()
    {
        end = PlayerStats.currentScore;
        ScoreWithoutCollectCoinOneRun = Mathf.Max(end - start, bestScore);
        stopCalc = true;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, ScoreWithoutCollectCoinOneRun);
        
    }

    /// <summary>
    /// Restarts the stretch from the current score and drops the best so far.
    /// </summary>
    public void ResetQuestData(int mID=-1)
    {
        start = PlayerStats.currentScore;
        bestScore = 0;

    }
}
