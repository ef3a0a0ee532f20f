/*
 * Navigation handlers for page 10: each hides it, shows the target page, selects a tab and records
 * the target as UICommon's current page. toRank also shows a pending leaderboard prize.
 * SetTitleNotification sets the flag for that prize together with the page's notification marker.
 * OnGUI adds debug buttons that grant hearts, coins or collectibles when DebugCfg enables them.
 */
using UnityEngine;

public class UIPanelTitleSwitch : MonoBehaviour {   
    void toProfile()
    {
        UICommon.instance.g_arrayPages[10].SetActive(false);
        UICommon.instance.g_arrayPages[5].SetActive(true);
        // The profile and rank views share page 5 and differ only in the tab switched to.
        UICommon.instance.g_arrayPages[5].transform.FindChild("Panel/PanelBody/PanelTabs").GetComponent<UIaToggleTab>().switchTab0();
        UICommon.instance.g_oCurrent_page = UICommon.instance.g_arrayPages[5];
    }

    void toQuest()
    {
        UICommon.instance.g_arrayPages[10].SetActive(false);
        UICommon.instance.g_arrayPages[6].SetActive(true);
        UICommon.instance.g_arrayPages[6].transform.FindChild("Panel/PanelBody/PanelTabs").GetComponent<UIaToggleTab>().switchTab2();
        UICommon.instance.g_oCurrent_page = UICommon.instance.g_arrayPages[6];
    }

    void toRank()
    {
        UICommon.instance.g_arrayPages[10].SetActive(false);
        UICommon.instance.g_arrayPages[5].SetActive(true);
        UICommon.instance.g_arrayPages[5].transform.FindChild("Panel/PanelBody/PanelTabs").GetComponent<UIaToggleTab>().switchTab2();
        UICommon.instance.g_oCurrent_page = UICommon.instance.g_arrayPages[5];
        // The congratulation appears only while hasPrize is set, and its text combines the popped
        // prize's rank, amount and reward type.
        if (PrizeAward.hasPrize)
        {
            AwardPrize prize = PrizeAward.instance.Pop();
            UICommon.instance.Congratulations("YOU ACHIEVED RANK " + prize.rank + " IN THE WEEKLY LEADERBOARD! YOUR REWARD IS:", prize.awardAmount.ToString(), prize.rewardType);
        }
    }

    public void toStore()
    {
        UICommon.instance.g_arrayPages[10].SetActive(false);
        UICommon.instance.g_oCurrent_page = UICommon.instance.g_arrayPages[(int)pices.MAG];
        UICommon.instance.g_arrayPages[(int)pices.MAG].SetActive(true);
    }

    public static void SetTitleNotification(bool on)
    {
        // Keeps the marker and the flag in step, so toRank shows a prize only while the marker is
        // visible.
        UICommon.instance.g_arrayPages[10].transform.FindChild("Panel/AnchorBottom/Offset/PanelRank/PrizeNotify").gameObject.SetActive(on);
        PrizeAward.hasPrize = on;
    }

    void OnGUI()
    {
        if (DebugCfg.heart_coin_debug)
        {
            if (GUI.Button(new Rect(0, 0, 100, 20), "+10 Hearts"))
            {
                PlayerStats.healthKit += 10;
                UIDataMgr.instance.setUIHearts(PlayerStats.healthKit);
            }

            if (GUI.Button(new Rect(120, 0, 100, 20), "+1000 Coins"))
            {
                PlayerStats.totalCoins += 1000;
                UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
            }

            // Collectible labels are not refreshed here; the new counts appear the next time a
            // character cell builds its unlock panel.
            if (GUI.Button(new Rect(240, 0, 100, 20), "+3 Collectibles"))
            {
                _Data.DragonGlass += 3;
                _Data.DragonEggs += 3;
                _Data.KingsBlood += 3;
                _Data.Milk += 3;
            }
            
        }
    }
}
