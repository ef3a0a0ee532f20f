/*
 * Reports QuestDataMgr.TotalUpdateArmorTimes to the quest slot stored by AssignQuestIndex;
 * ResetQuestData, Start and Update are empty, so the counter stays as it is.
 */
using UnityEngine;

public class upgrade_armor : MonoBehaviour
{
    public int UpGradeArmorTimes;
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
        UpGradeArmorTimes = QuestDataMgr.TotalUpdateArmorTimes;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, UpGradeArmorTimes);

    }

    public void ResetQuestData(int mID=-1)
    {
       
    }


}
