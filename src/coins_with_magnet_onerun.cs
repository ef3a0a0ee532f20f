/*
 * Reports QuestDataMgr.CoinWithMagnet to the quest slot that AssignQuestIndex stored; this
 * component has no reset.
 */
using UnityEngine;
public class coins_with_magnet_onerun : MonoBehaviour
{
    public int MagnetCoin;
    public int AssignId = -1;

    public void AssignQuestIndex(int ID)
    {
        this.AssignId = ID;
    }

    public void GetQuestData()
    {
        MagnetCoin = QuestDataMgr.CoinWithMagnet;
        QuestDataMgr.Instance.WriteDatatoAssignArray(AssignId, MagnetCoin);
    }
}
