/*
 * Serves as the central switch for chest power-ups. EnableBehavious turns on the behaviour for a
 * ChestType, updates inventory and quest counters, and records the type as CurrentEnableChest.
 * ResetChest stops the dragon and score power-ups that are still enabled. The static Instance lets
 * the dragons' cleanup clear CurrentEnableChest.
 */
using UnityEngine;

public class ChestMgr : MonoBehaviour
{
    public MonoBehaviour mBlackDragon;
    public MonoBehaviour mGreenDragon;
    public MonoBehaviour mDragonBoots;
    public MonoBehaviour mMegaCoin;
    public MonoBehaviour mScoreX5;
    public MonoBehaviour mReleaseCharacter;
    public MonoBehaviour mHeart;

    public static ChestMgr Instance;
    [HideInInspector]
    public bool EnableDragonBoots;

    [HideInInspector]
    public ChestType CurrentEnableChest = ChestType.NONE;

    private PlayerManager PlayerMgr;
    /// <summary>
    /// Sets the static Instance and finds the PlayerManager on the object tagged GameMgr; the boots
    /// methods depend on it.
    /// </summary>
    void Awake()
    {
        CurrentEnableChest = ChestType.NONE;
        Instance = this;
        PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
    }


    /// <summary>
    /// BLACKDRAGON, DRAGONBOOTS, GREENDRAGON and SCOREX5 each take one inventory item and count one
    /// specific use plus one total ability use. HEART and MEGACOIN only enable their behaviour. Any
    /// type, including one with no case, becomes CurrentEnableChest.
    /// </summary>
    public void EnableBehavious(ChestType type)
    {
        switch (type)
        {
            case ChestType.BLACKDRAGON:
                mBlackDragon.enabled = true;
            	PlayerUtilityData.PlayerUtilityBlackDragonNum--;
            QuestDataMgr.TotalUseBlackDragonTimes++;
            QuestDataMgr.TotalUseAbilitysTimes++;
                break;
            case ChestType.DRAGONBOOTS:
                ActiveDragonBoots();
            	PlayerUtilityData.PlayerUtilityDragonBootsNum--;
            QuestDataMgr.TotalUseDragonBootsTimes++;
            QuestDataMgr.TotalUseAbilitysTimes++;
                break;
            case ChestType.GREENDRAGON:
                mGreenDragon.enabled = true;
            	PlayerUtilityData.PlayerUtilityGreenDragonNum--;
            QuestDataMgr.TotalUseGreenDragonTimes++;
            QuestDataMgr.TotalUseAbilitysTimes++;
                break;
            case ChestType.HEART:
                mHeart.enabled = true;
                break;
            case ChestType.MEGACOIN:
                mMegaCoin.enabled = true;
                break;
            case ChestType.SCOREX5:
                mScoreX5.enabled = true;
            	PlayerUtilityData.PlayerUtilityMutiplyX5Num--;
            QuestDataMgr.TotalUseX5ScoreTimes++;
            QuestDataMgr.TotalUseAbilitysTimes++;
                break;

        }

        CurrentEnableChest = type;
    }

    /// <summary>
    /// Shows the shoes through the current player's PlayerToolKit and raises EnableDragonBoots;
    /// DisActiveDragonBoots undoes both.
    /// </summary>
    public void ActiveDragonBoots()
    {
        PlayerMgr.CurrentPlayerinfo.transform.gameObject.GetComponent<PlayerToolKit>().HideAndShowShoes(true);
        EnableDragonBoots = true;
    }
    public void DisActiveDragonBoots()
    {
        EnableDragonBoots = false;
        PlayerMgr.CurrentPlayerinfo.transform.gameObject.GetComponent<PlayerToolKit>().HideAndShowShoes(false);
    }

    /// <summary>
    /// The dragons are disabled before their ResetDragon runs. ScoreX5 is left enabled because
    /// ResetScoreX5 acts only while enabled.
    /// </summary>
    public void ResetChest()
    {
        if (mBlackDragon.enabled)
        {
            mBlackDragon.enabled = false;
            mBlackDragon.gameObject.GetComponent<BalckDragon>().ResetDragon();
        }
        if (mGreenDragon.enabled)
        {
            mGreenDragon.enabled = false;
            mGreenDragon.gameObject.GetComponent<GreenDragon>().ResetDragon();
        }
        if (mScoreX5.enabled)
        {
            mScoreX5.gameObject.GetComponent<ScoreX5>().ResetScoreX5();
        }
    }
}
