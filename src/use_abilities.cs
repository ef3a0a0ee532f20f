/*
 * Reports QuestDataMgr.TotalUseAbilitysTimes to the quest slot stored by AssignQuestIndex;
 * ResetQuestData zeroes that counter and its SPPrefs entry.
 */
using UnityEngine;

public class use_abilities : MonoBehaviour
{
    public int TotalUseAbilitysTimes;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        TotalUseAbilitysTimes = QuestDataMgr.TotalUseAbilitysTimes;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, TotalUseAbilitysTimes);
    }

    public void ResetQuestData(int mID=-1)
    {
        QuestDataMgr.TotalUseAbilitysTimes = 0;
        SPPrefs.SetInt("TotalUseAbilitysTimes", 0);

    }
}
