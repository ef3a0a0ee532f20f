using UnityEngine;

/// <summary>
/// Reports the score of the current run.
/// </summary>
public class score_onerun : MonoBehaviour
{
    public int ScoreOneRun;
    public int AssignId = -1;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        ScoreOneRun = PlayerStats.currentScore;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, ScoreOneRun);
    }





}
