/*
 * Tracks how many of five consumable utilities the player owns and what each costs, all in static
 * fields. Awake loads the counts from SPPrefs and Start fills the prices from _Data.instance.
 * BuyUtility spends coins from PlayerStats to add one item, updating the store label, the coin
 * display and the quest totals. Counts reach SPPrefs only through SaveUtilitys, which also
 * flushes.
 */
using UnityEngine;

public class PlayerUtilityData : MonoBehaviour 
{
    public static PlayerUtilityData Instance=null;
    /// <summary>
    /// Owned item counts, reloaded from SPPrefs on every Awake.
    /// </summary>
    public static int PlayerUtilityDragonBootsNum;
    public static int PlayerUtilityGreenDragonNum;
    public static int PlayerUtilityBlackDragonNum;
    public static int PlayerUtilityChestKeyNum;
    public static int PlayerUtilityMutiplyX5Num;

    /// <summary>
    /// Prices stay at 0 until GetUtilityPrice assigns them in Start.
    /// </summary>
    public static int DragonBootsprice;
    public static int GreenDragonprice;
    public static int BlackDragonsprice;
    public static int ChestKeyprice;
    public static int MutiplyX5sprice;

    void Awake()
    {
        Instance = this;

        // When a key is absent, the starting count comes from DebugCfg instead of zero.
        PlayerUtilityDragonBootsNum = SPPrefs.GetInt("UtDragonBootsNum", DebugCfg.dragonBoots);
        PlayerUtilityGreenDragonNum = SPPrefs.GetInt("UtGreenDragonNum", DebugCfg.greenDragon);
        PlayerUtilityBlackDragonNum = SPPrefs.GetInt("UtBlackDragonNum", DebugCfg.blackDragon);
        PlayerUtilityChestKeyNum = SPPrefs.GetInt("UtChestKeyNum", DebugCfg.startKeys);
        PlayerUtilityMutiplyX5Num = SPPrefs.GetInt("UtMutiplyX5", DebugCfg.multiplier5);
    }

	// Use this for initialization
	void Start () 
	{
	    // Prices are read in Start rather than Awake, so _Data.instance must exist before this
	    // object's first frame.
	    GetUtilityPrice();
	}

    //获得道具的价格
    private void GetUtilityPrice()
    {
        DragonBootsprice = _Data.instance.GetPowerUpPrice(power_ups.Dragon_Boots);
        GreenDragonprice = _Data.instance.GetPowerUpPrice(power_ups.Green_Dragon);
        BlackDragonsprice = _Data.instance.GetPowerUpPrice(power_ups.Black_Dragon);
        ChestKeyprice = _Data.instance.GetPowerUpPrice(power_ups.Chest_Key);
        MutiplyX5sprice = _Data.instance.GetPowerUpPrice(power_ups.PX5Multiplier);
    }
	
	// Update is called once per frame
	void Update () 
	{
	    
	}

    //购买道具，道具可以无限制的买
    public bool BuyUtility(UtilityType type)
    {
        // Each case runs only when totalCoins covers the price. With 500 coins and a price of 300,
        // the balance drops to 200, the count rises by one and true is returned. With a price of
        // 600 nothing changes and false is returned. A type with no case also returns false.
        bool canBuy = false;
        switch(type)
        {
            case UtilityType.BLACKDRAGON:

                if (PlayerStats.totalCoins >= BlackDragonsprice)
                {
                    QuestDataMgr.TotalSpeenCoins += BlackDragonsprice;
                    PlayerStats.totalCoins -= BlackDragonsprice;
                    PlayerUtilityBlackDragonNum++;
                    // The label slot is chosen by casting the power_ups value to int, so
                    // PowerUpNumLabel must be ordered like that enum.
                    PanelStoreTabs.instance.PowerUpNumLabel[(int)power_ups.Black_Dragon].GetComponent<UILabel>().text = "YOU HAVE " + PlayerUtilityBlackDragonNum.ToString() + " ITEMS";
                    UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
                    canBuy = true;
                }
            break;

            case UtilityType.CHESTKEY:
                if (PlayerStats.totalCoins >= ChestKeyprice)
                {
                    // Only chest keys also count toward the bought-key quest total.
                    QuestDataMgr.TotalBuyChestKeyNum++;

                    QuestDataMgr.TotalSpeenCoins += ChestKeyprice;
                    PlayerStats.totalCoins -= ChestKeyprice;
                    PlayerUtilityChestKeyNum++;
                    PanelStoreTabs.instance.PowerUpNumLabel[(int)power_ups.Chest_Key].GetComponent<UILabel>().text = "YOU HAVE " + PlayerUtilityChestKeyNum.ToString() + " ITEMS";
                    UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
                    canBuy = true;
                }
            break;

            case UtilityType.DRAGONBOOTS:
               if (PlayerStats.totalCoins >= DragonBootsprice)
                {
                    QuestDataMgr.TotalSpeenCoins += DragonBootsprice;
                    PlayerStats.totalCoins -= DragonBootsprice;
                    PlayerUtilityDragonBootsNum++;
                    PanelStoreTabs.instance.PowerUpNumLabel[(int)power_ups.Dragon_Boots].GetComponent<UILabel>().text = "YOU HAVE " + PlayerUtilityDragonBootsNum.ToString() + " ITEMS";
                    UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
                    canBuy = true;
                }
            break;

            case UtilityType.GREENDRAGON:
               if (PlayerStats.totalCoins >= GreenDragonprice)
                {
                    QuestDataMgr.TotalSpeenCoins += GreenDragonprice;
                    PlayerStats.totalCoins -= GreenDragonprice;
                    PlayerUtilityGreenDragonNum++;
                    PanelStoreTabs.instance.PowerUpNumLabel[(int)power_ups.Green_Dragon].GetComponent<UILabel>().text = "YOU HAVE " + PlayerUtilityGreenDragonNum.ToString() + " ITEMS";
                    UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
                    canBuy = true;
                }
                break;
            case UtilityType.MUTIPLYX5:
            if (PlayerStats.totalCoins >= MutiplyX5sprice)
            {
                QuestDataMgr.TotalSpeenCoins += MutiplyX5sprice;
                PlayerStats.totalCoins -= MutiplyX5sprice;
                PlayerUtilityMutiplyX5Num++;
                PanelStoreTabs.instance.PowerUpNumLabel[(int)power_ups.PX5Multiplier].GetComponent<UILabel>().text = "YOU HAVE " + PlayerUtilityMutiplyX5Num.ToString() + " ITEMS";
                UIDataMgr.instance.setUICoins(PlayerStats.totalCoins);
                canBuy = true;
            }
            break;
        }

        // Statistics are saved and the spend-coin quest check runs after every call, whether or
        // not a purchase happened. The item counts themselves are left to SaveUtilitys.
        PlayerStats.SaveStatistics("ult");
        PlayerStats.SaveStatistics("coin");

        UIDataMgr.instance.UIStore.SpendCoinQuestCheck();

        return canBuy;
    }

    //保存道具数量到 PlayerPrefs
    public void SaveUtilitys()
    {
        // Uses the same keys Awake reads, then flushes with SPPrefs.Save.
        SPPrefs.SetInt("UtDragonBootsNum", PlayerUtilityDragonBootsNum);
        SPPrefs.SetInt("UtGreenDragonNum", PlayerUtilityGreenDragonNum);
        SPPrefs.SetInt("UtBlackDragonNum", PlayerUtilityBlackDragonNum);
        SPPrefs.SetInt("UtChestKeyNum", PlayerUtilityChestKeyNum);
        SPPrefs.SetInt("UtMutiplyX5", PlayerUtilityMutiplyX5Num);

        SPPrefs.Save();
    }

}
