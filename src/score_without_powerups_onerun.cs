/*
 * Tracks the highest score gained between power-up pickups in one run. When
 * QuestDataMgr.mCollectPowerUp is set, Update keeps the larger of the latest stretch and the best,
 * restarts from the current score and clears the flag. GetQuestData closes the open stretch, stops
 * tracking and reports to the slot from AssignQuestIndex.
 */
using UnityEngine;
public class score_without_powerups_onerun : MonoBehaviour
{
    public int ScoreWithoutPowerUpOneRun;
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
	
	// Update is called once per frame
	void Update ()
    {
        if (stopCalc) return;
        if (QuestDataMgr.mCollectPowerUp)
        {

            end = PlayerStats.currentScore;
            ScoreWithoutPowerUpOneRun = Mathf.Max(end - start, bestScore);

            bestScore = ScoreWithoutPowerUpOneRun;
            start = PlayerStats.currentScore;
            QuestDataMgr.mCollectPowerUp = false;

        }
    }
    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
        stopCalc = false;

    }


    public void GetQuestData()
    {
        end =PlayerStats.currentScore;
        ScoreWithoutPowerUpOneRun = Mathf.Max(end - start, bestScore);
        stopCalc = true;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, ScoreWithoutPowerUpOneRun);
        ScoreWithoutPowerUpOneRun = 0;


    }
}
