/*
 * Holds the player's upgrade level for each of eight store power-ups in static fields, loaded from
 * SPPrefs when the component awakes and written back after each purchase. BuyStorePowerUp raises
 * one level and refreshes the matching progress bar in the store panel. For some kinds it also
 * bumps a quest counter. It then saves the levels, saves the coin statistics and flushes SPPrefs,
 * in that order.
 */
using UnityEngine;

public class PlayerStorePowerUpData : MonoBehaviour 
{
    /// <summary>
    /// Assigned in Awake; the levels themselves are static and can be read without an instance.
    /// </summary>
    public static PlayerStorePowerUpData Instance=null;

    public static int StoreArmorLevel;
    public static int StoreDragonLevel;
    public static int StoreMagnetLevel;
    public static int StoreCoinsX2Level;
    public static int StoreScoreX2Level;
    public static int StorePowerMeterChargingLevel;
    public static int StoreInstantCoinsLevel;
    public static int StoreInstantScoreLevel;

    void Awake()
    {
        Instance = this;
        ReadLevelFromPlayerPref();
    }

	// Use this for initialization
	void Start () 
	{
	    
	}
	
	// Update is called once per frame
	void Update () 
	{
	    
	}

    /// <summary>
    /// Missing keys read as 0, and stored values are clamped to 0..6, so a saved 9 loads as 6 and a
    /// saved -1 loads as 0.
    /// </summary>
    private void ReadLevelFromPlayerPref()
    {
        StoreArmorLevel = Mathf.Clamp(SPPrefs.GetInt("ArmorLevel", 0), 0, 6);
        StoreDragonLevel = Mathf.Clamp(SPPrefs.GetInt("DragonLevel", 0), 0, 6);
        StoreMagnetLevel = Mathf.Clamp(SPPrefs.GetInt("MagnetLevel", 0), 0, 6);
        StoreCoinsX2Level = Mathf.Clamp(SPPrefs.GetInt("CoinsX2Level", 0), 0, 6);
        StoreScoreX2Level = Mathf.Clamp(SPPrefs.GetInt("ScoreX2Level", 0), 0, 6);
        StorePowerMeterChargingLevel = Mathf.Clamp(SPPrefs.GetInt("PowerMeterChargingLevel", 0), 0, 6);
        StoreInstantCoinsLevel = Mathf.Clamp(SPPrefs.GetInt("InstantCoinsLevel", 0), 0, 6);
        StoreInstantScoreLevel = Mathf.Clamp(SPPrefs.GetInt("InstantScoreLevel", 0), 0, 6);
    }

    /// <summary>
    /// Adds one to a single level; coins are not touched in this method. The AbilityNumCell index
    /// for each kind is fixed: armor 0, dragon 1, magnet 2, coins x2 3, score x2 4, power meter 5,
    /// instant coins 6, instant score 7. Reordering the store cells would break this mapping. Only
    /// armor, coins x2, magnet and score x2 add to a quest counter.
    /// </summary>
    public void BuyStorePowerUp(StorePowerUpType type)
    {
        Debug.LogError("Buy Store PowerUps!----------");
        switch(type)
        {
            case StorePowerUpType.ARMOR:
                StoreArmorLevel++;
                PanelStoreTabs.instance.AbilityNumCell[0].GetComponent<UIaStageProcessBar>().setValue(StoreArmorLevel);

                QuestDataMgr.TotalUpdateArmorTimes++;
                break;
            case StorePowerUpType.COINSX2:
                StoreCoinsX2Level++;
                PanelStoreTabs.instance.AbilityNumCell[3].GetComponent<UIaStageProcessBar>().setValue(StoreCoinsX2Level);

                QuestDataMgr.TotalUpdate2XCoinTimes++;
                break;
            case StorePowerUpType.DRAGON:
                StoreDragonLevel++;
                PanelStoreTabs.instance.AbilityNumCell[1].GetComponent<UIaStageProcessBar>().setValue(StoreDragonLevel);

                break;
            case StorePowerUpType.INSTANTCOINS:
                StoreInstantCoinsLevel++;
                PanelStoreTabs.instance.AbilityNumCell[6].GetComponent<UIaStageProcessBar>().setValue(StoreInstantCoinsLevel);

                break;
            case StorePowerUpType.INSTANTSCORE:
                StoreInstantScoreLevel++;
                PanelStoreTabs.instance.AbilityNumCell[7].GetComponent<UIaStageProcessBar>().setValue(StoreInstantScoreLevel);

                break;
            case StorePowerUpType.MAGNET:
                StoreMagnetLevel++;
                PanelStoreTabs.instance.AbilityNumCell[2].GetComponent<UIaStageProcessBar>().setValue(StoreMagnetLevel);

                QuestDataMgr.TotalUpdateMagenetTimes++;
                break;
            case StorePowerUpType.POWERMETERCHARGING:
                StorePowerMeterChargingLevel++;
                PanelStoreTabs.instance.AbilityNumCell[5].GetComponent<UIaStageProcessBar>().setValue(StorePowerMeterChargingLevel);

                break;
            case StorePowerUpType.SCOREX2:
                StoreScoreX2Level++;
                PanelStoreTabs.instance.AbilityNumCell[4].GetComponent<UIaStageProcessBar>().setValue(StoreScoreX2Level);

                QuestDataMgr.TotalUpdate2XScoreTimes++;
                break;
        }

        // All eight levels are written, not just the changed one, before SPPrefs.Save flushes
        // them.
        SaveStoreAbilityLevel();
        PlayerStats.SaveStatistics("coin");
        SPPrefs.Save();
    }

    /// <summary>
    /// Writes the levels under the same keys ReadLevelFromPlayerPref reads. It does not call
    /// SPPrefs.Save itself, so callers must flush afterwards, as BuyStorePowerUp does.
    /// </summary>
    public void SaveStoreAbilityLevel()
    {
        SPPrefs.SetInt("ArmorLevel", StoreArmorLevel);
        SPPrefs.SetInt("DragonLevel", StoreDragonLevel);
        SPPrefs.SetInt("MagnetLevel", StoreMagnetLevel);
        SPPrefs.SetInt("CoinsX2Level", StoreCoinsX2Level);
        SPPrefs.SetInt("ScoreX2Level", StoreScoreX2Level);
        SPPrefs.SetInt("PowerMeterChargingLevel", StorePowerMeterChargingLevel);
        SPPrefs.SetInt("InstantCoinsLevel", StoreInstantCoinsLevel);
        SPPrefs.SetInt("InstantScoreLevel", StoreInstantScoreLevel);
    }
}
