/*
 * Reports the per-run QuestDataMgr.CoinX2Num to the slot that AssignQuestIndex stored, then zeroes
 * only the local copy.
 */
using UnityEngine;
public class pickup_2xcoins_onerun : MonoBehaviour
{
    public int X2coinsNum;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData( )
    {
        X2coinsNum = QuestDataMgr.CoinX2Num;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, X2coinsNum);
        X2coinsNum = 0;
    }
}
