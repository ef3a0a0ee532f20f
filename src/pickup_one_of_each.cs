using UnityEngine;
/// <summary>
/// Reports how many times one of each power-up was picked up: the lowest of the five totals.
/// </summary>
public class pickup_one_of_each : MonoBehaviour
{
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, Mathf.Min(QuestDataMgr.TotalArmorNum, QuestDataMgr.TotalDragonNum,
            QuestDataMgr.TotalMagnetNum, QuestDataMgr.TotalCoinX2Num, QuestDataMgr.TotalScoreX2Num));
    }

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}


}
