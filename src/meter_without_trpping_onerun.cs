/*
 * Tracks the longest distance covered between trips in one run. Update closes a stretch whenever
 * QuestDataMgr.Tripping is set. GetQuestData closes the last stretch, reports it to the slot from
 * AssignQuestIndex and stops tracking. OnEnable and ResetQuestData start over from the current
 * distance.
 */
using UnityEngine;

public class meter_without_trpping_onerun : MonoBehaviour
{
    public int MeterWithoutTrippingOneRun;
    private int bestMeter;
    private int start;
    private int end;
    private bool stopCalc = false;
    public int AssignId = -1;
    
    // Use this for initialization
    void Start ()
    {
        start = PlayerStats.currentDistance;

	}

    void OnEnable()
    {
        QuestDataMgr.Tripping = false;
        start = PlayerStats.currentDistance;
        stopCalc = false;
        bestMeter = 0;
        MeterWithoutTrippingOneRun = 0;

    }
	
	// Update is called once per frame
	void Update ()
    {
        if (stopCalc) return;
        if (QuestDataMgr.Tripping)
        {
            
            end = PlayerStats.currentDistance;
            // Example: start 300, trip at 420, best 90 gives max(120, 90) = 120, which becomes the
            // best; the next stretch starts at 420.
            MeterWithoutTrippingOneRun = Mathf.Max(end - start, bestMeter);

            bestMeter = MeterWithoutTrippingOneRun;
            start = PlayerStats.currentDistance;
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
        end = PlayerStats.currentDistance;
        MeterWithoutTrippingOneRun = Mathf.Max(end - start, bestMeter);
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, MeterWithoutTrippingOneRun);
        MeterWithoutTrippingOneRun = 0;
        stopCalc = true;

    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.Tripping = false;
        start = PlayerStats.currentDistance;
        stopCalc = false;
        bestMeter = 0;
        MeterWithoutTrippingOneRun = 0;
    }





}
