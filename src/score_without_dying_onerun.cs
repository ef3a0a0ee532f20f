/*
 * Tracks the highest score gained between deaths in one run. Update closes a stretch whenever
 * QuestDataMgr.Dying is set. GetQuestData closes the open stretch, reports it to the slot from
 * AssignQuestIndex and stops tracking until OnEnable or AssignQuestIndex clears stopCalc.
 */
using UnityEngine;

public class score_without_dying_onerun : MonoBehaviour
{
    public int ScoreWithoutDyingOneRun;
    private int bestScore =0;
    private int start;
    private int end;
    private bool stopCalc = false;
    public int AssignId = -1;

    // Use this for initialization
	void Start ()
    {
        start = PlayerStats.currentScore;
    }

    void OnEnable()
    {
        QuestDataMgr.Dying = false;
        

        start = PlayerStats.currentScore;
        stopCalc = false;
        bestScore = 0;

    }
	
	// Update is called once per frame
    void Update()
    {
        if (stopCalc) return;
        if (QuestDataMgr.Dying)
        {

            end = PlayerStats.currentScore;
            // Example: stretch start 5000, death at 8000, best 2500 gives max(3000, 2500) = 3000;
            // the next stretch starts at 8000.
            ScoreWithoutDyingOneRun = Mathf.Max(end - start, bestScore);
            bestScore = ScoreWithoutDyingOneRun;
            start = PlayerStats.currentScore;
            QuestDataMgr.Dying = false;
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
        ScoreWithoutDyingOneRun = Mathf.Max(end - start,bestScore);
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, ScoreWithoutDyingOneRun);
        ScoreWithoutDyingOneRun = 0;
        stopCalc = true;


    }
}
