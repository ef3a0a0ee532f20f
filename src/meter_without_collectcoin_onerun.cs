/*
 * Tracks the longest distance covered between coin pickups in one run. Each frame, Update checks
 * QuestDataMgr.mCollectCoin2; when it is set, Update closes the current stretch, keeps the larger
 * of that stretch and the best so far, restarts from the current distance and clears the flag.
 * GetQuestData closes the open stretch, stops tracking and writes the result to the slot stored by
 * AssignQuestIndex. OnEnable and ResetQuestData restart from the current distance with a best of
 * zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class meter_without_collectcoin_onerun : MonoBehaviour
{
    public int MeterWithoutCollectCoinsOneRun;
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

    void Update()
    {
        if (stopCalc) return;
        if (QuestDataMgr.mCollectCoin2)
        {
            
            end = PlayerStats.currentDistance;
            // Example: start 100, pickup at 250, best 120 gives max(150, 120) = 150, and the next
            // stretch starts at 250.
            MeterWithoutCollectCoinsOneRun = Mathf.Max(end - start,bestMeter);
            
            bestMeter = MeterWithoutCollectCoinsOneRun;
            start =PlayerStats.currentDistance;
            // Clearing the flag makes one pickup close one stretch instead of closing a new one
            // every frame.
            QuestDataMgr.mCollectCoin2 = false;
        
        }
    }

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    void OnEnable()
    {
        QuestDataMgr.mCollectCoin = false; 
        start = PlayerStats.currentDistance;
        stopCalc = false;
        bestMeter = 0;
        MeterWithoutCollectCoinsOneRun = 0;

    }


    public void GetQuestData()
    {
        end =PlayerStats.currentDistance;
        // The open stretch counts too, so a run with no pickup reports its whole distance since
        // the last restart.
        MeterWithoutCollectCoinsOneRun = Mathf.Max(end - start,bestMeter);
        stopCalc = true;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, MeterWithoutCollectCoinsOneRun);
        
    }
    IEnumerator CalcMeterWithoutCoin()
    {
       
        start = PlayerStats.currentDistance;
        while (!QuestDataMgr.mCollectCoin)
        {
            if (Time.timeScale!=0)
            {
                yield return 1  * Time.timeScale;
            }
            else
            {
                yield return 1;
            }
        }
        
        end = PlayerStats.currentDistance;
        
        MeterWithoutCollectCoinsOneRun = Mathf.Max(end - start, bestMeter);

    }




    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.mCollectCoin = false;
        
        start = PlayerStats.currentDistance;
        stopCalc = false;
        bestMeter = 0;
        MeterWithoutCollectCoinsOneRun = 0;
    }



}
