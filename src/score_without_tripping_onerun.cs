/*
 * Tracks the highest score gained between trips in one run. Update closes a stretch whenever
 * QuestDataMgr.Tripping is set. GetQuestData closes the open stretch, reports it and stops
 * tracking. OnEnable clears the shared flag and restarts from the current score with a best of
 * zero.
 */
using UnityEngine;

public class score_without_tripping_onerun : MonoBehaviour
{
    public int ScoreWithoutTrippingOneRun;
    private int bestScore = 0;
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
        QuestDataMgr.Tripping = false;


        start = PlayerStats.currentScore;
        stopCalc = false;
        bestScore = 0;

    }

    // Update is called once per frame
    void Update()
    {
        if (stopCalc) return;
        if (QuestDataMgr.Tripping)
        {

            end = PlayerStats.currentScore;
            // Example: start 1200, trip at 2000, best 600 gives max(800, 600) = 800; the next
            // stretch starts at 2000.
            ScoreWithoutTrippingOneRun = Mathf.Max(end - start, bestScore);
            bestScore = ScoreWithoutTrippingOneRun;
            start = PlayerStats.currentScore;
            QuestDataMgr.Tripping = false;
        }
    }

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
        // Clearing stopCalc here resumes tracking after GetQuestData froze it.
        stopCalc = false;

    }


    public void GetQuestData()
    {
        end =PlayerStats.currentScore;
        ScoreWithoutTrippingOneRun = Mathf.Max(end - start, bestScore);
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, ScoreWithoutTrippingOneRun);
        ScoreWithoutTrippingOneRun = 0;
        stopCalc = true;


    }
}
