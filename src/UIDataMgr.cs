/*
 * Central hub that fills the menu pages with player data and drives the end-of-run and pause
 * screens. StartInit starts a coroutine that waits frame by frame until UICommon has pages 3, 5,
 * 6, 8 and 9. It then caches panel components, fills the store, profile and ranks with initial
 * values, and writes the coin and heart counts. GameOverUI picks between a weekly reward, a chest
 * page and the post-game page, then updates state and scores, while GamePauseUI reuses the
 * post-game page with pause wording. Coin and heart labels are written to six page headers that
 * are found lazily.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class UIDataMgr : MonoBehaviour
{
    private static UIDataMgr _instance = null;

    /// <summary>
    /// Set in Awake to the latest instance; other code reaches the manager through it.
    /// </summary>
    public static UIDataMgr instance;

    public PanelTips UILoading;
    public PanelQuestTabs UIQuest;
    public PanelStoreTabs UIStore;
    public PanelProfile UIProfile;
    public PanelPost UIPost;

    private PlayerManager PlayerMgr;

    public GameObject[] Statu;
    /// <summary>
    /// The field initializer reads UICommon.instance at construction, but Awake replaces it with
    /// the UICommon on this same object.
    /// </summary>
    public UICommon com = UICommon.instance;

    public void Awake()
    {
        instance = this;
        com = gameObject.GetComponent<UICommon>();
    }
    private bool IsAssigined()
    {
        // Only these five pages are waited for; pages used elsewhere, such as 1, 10 and 11, are
        // not checked.
        if (com.g_arrayPages[9] != null && com.g_arrayPages[6] != null && com.g_arrayPages[8] != null && com.g_arrayPages[5] != null && com.g_arrayPages[3] != null)
        {
            return true;
        }
        return false;
    }

    IEnumerator CheckPageAssigin()
    {
        bool assigin = IsAssigined();
        while(!assigin)
        {
            // Yields one frame between checks, so setup runs on the first frame in which all five
            // pages exist.
            yield return 1;
            assigin = IsAssigined();
        }

        UILoading = com.g_arrayPages[9].GetComponent<PanelTips>();
        UIQuest = com.g_arrayPages[6].GetComponent<PanelQuestTabs>();
        UIStore = com.g_arrayPages[(int)pices.MAG].GetComponent<PanelStoreTabs>();
        UIProfile = com.g_arrayPages[5].GetComponent<PanelProfile>();        
        UIPost = PanelPost.instance;

        initUI();
        setUICoins(PlayerStats.totalCoins);
        setUIHearts(PlayerStats.healthKit);
        _Data.GetSupportID();
        SetVersion();
    }

    void OnEnable()
    {
    }

	void Start () {

	}
    public void StartInit()
    {
        StartCoroutine("CheckPageAssigin");
    }
    private void AssignStatu()
    {
        // The header offsets of six pages are cached in this order, so Statu needs at least six
        // slots.
        int[] tarArray = { 3, 4, 5, 6, 8, 10 };
        for (int i = 0; i < 6; i++)
        {
            Statu[i] = UICommon.instance.g_arrayPages[tarArray[i]].transform.FindChild("Panel/AnchorTop/Offset").gameObject;
        }
    }
    public void setUIHearts(int val)
    {
        // A null Statu[0] is taken to mean none are cached yet, so all six are looked up together.
        if (Statu[0] == null)
        {
            AssignStatu();
        }
        for (int i = 0; i < 6; i++)
        {
            // The same value is written into every header, keeping all six in step.
            Statu[i].transform.FindChild("PanelHearts/Label").transform.GetComponent<UILabel>().text = val.ToString();
        }
    }
    public void setUICoins(int val)
    {
        if (Statu[0] == null)
        {
            AssignStatu();
        }
        for (int i = 0; i < 6; i++)
        {
            Statu[i].transform.FindChild("PanelCoins/Label").transform.GetComponent<UILabel>().text = val.ToString();
        }
    }
    public void initUI()
    {
        // The receiving panel gets only positions, so reordering these levels, or the utilities
        // below, changes which value each slot shows.
        int[] abilities = new int[] { PlayerStorePowerUpData.StoreArmorLevel, PlayerStorePowerUpData.StoreDragonLevel, 
            PlayerStorePowerUpData.StoreMagnetLevel, PlayerStorePowerUpData.StoreCoinsX2Level, 
            PlayerStorePowerUpData.StoreScoreX2Level, PlayerStorePowerUpData.StorePowerMeterChargingLevel,
            PlayerStorePowerUpData.StoreInstantCoinsLevel, PlayerStorePowerUpData.StoreInstantScoreLevel};

        int[] utilities = new int[] { PlayerUtilityData.PlayerUtilityDragonBootsNum, 
            PlayerUtilityData.PlayerUtilityGreenDragonNum, PlayerUtilityData.PlayerUtilityBlackDragonNum,
            PlayerUtilityData.PlayerUtilityMutiplyX5Num, PlayerUtilityData.PlayerUtilityChestKeyNum };

        UIStore.initAbilities(abilities);
        UIStore.initUtilities(utilities);
        UIProfile.initCharacterSelect();
        // Twenty-five placeholder rows of "-" fill the leaderboards until real ranks arrive; entry
        // 4 doubles as the player's own row.
        PLAYER_RANK[] EmtpyRank = new PLAYER_RANK[25];
        for (int i = 0; i < 25; i++)
        {
            EmtpyRank[i].rank = "-";
            EmtpyRank[i].name = "-";
            EmtpyRank[i].score = "-";
        }

        UIProfile.initRank(EmtpyRank, EmtpyRank, EmtpyRank[4], EmtpyRank[4]);
        UIProfile.initRank(EmtpyRank, EmtpyRank[4]);
        UIPost.SetRank(EmtpyRank[4], EmtpyRank);

    }

    public void GameOverUI()
    {
        // A failure while reporting tutorial completion is logged and does not stop the end-of-run
        // screens.
        try
        {
            NetworkManager.instance.CompleteTutorial();
        }
        catch (System.Exception ex)
        {
            Logger.log(ex.Message);
        }

        MyChartBoostMgr.instance.CachecacheInterstitial("default");
        MyChartBoostMgr.instance.cacheMoreApps();

        SoundEffects.PlayBGMusic();
        QuestData.instance.CheckQuests(true);
        PlayerMgr = GameObject.FindWithTag("GameMgr").GetComponent<PlayerManager>();
        onEndPost();
        com.g_arrayPages[1].SetActive(false);

        // Checked first, so an unrewarded completed weekly quest always wins over ordinary chests.
        // isWeeklyRewarded is then set, so the reward is given once.
        if (QuestData.instance.isWeeklyQuestDone && !QuestData.instance.isWeeklyRewarded)
        {
            // Integer Random.Range excludes the upper bound, so which runs from 0 to 8 before it
            // is cast to a chest type.
            int which = Random.Range(0,9);
            PlayerManager.Instance.CollectChest((ChestType)which);
            PlayerUtilityData.PlayerUtilityChestKeyNum++;
			UIStore.PowerUpNumLabel[(int)power_ups.Chest_Key].GetComponent<UILabel>().text = "YOU HAVE " + PlayerUtilityData.PlayerUtilityChestKeyNum + " ITEMS";
            QuestData.instance.isWeeklyRewarded = true;
            _Data.scoretmp = PlayerStats.currentScore;
            com.g_arrayPages[11].GetComponent<PanelChest>().SetReward(PlayerMgr.GetChestDict());
            com.g_oCurrent_page = com.g_arrayPages[11];
            com.Congratulations("WEELY CHALLENGE COMPLETED!\nHERE IS YOUR REWARD:", "1 MYSTERY CHEST & 1 CHEST KEY");
            SoundEffects.playSound("sfx_quest_goal_slide", false, false, false);
        }

        else if(PlayerMgr.GetChestDict().Count == 0)      
        {
            // With no chests collected, the post-game page opens directly and PostGame is sent
            // with -1.
            NetworkManager.instance.PostGame(-1);
            com.g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post].SetActive(true);
            com.g_oCurrent_page = com.g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post];
        }
        else
        {
            _Data.scoretmp = PlayerStats.currentScore;
            com.g_arrayPages[11].GetComponent<PanelChest>().SetReward(PlayerMgr.GetChestDict());
			com.g_arrayPages[11].SetActive(true);
            com.g_oCurrent_page = com.g_arrayPages[11];
        }
        // Run stats are read after the page is chosen and packed as score, distance, coins and
        // multiplier for SetScore.
        int distance = PlayerStats.currentDistance;
        int coins = PlayerStats.currentCoins;
        int scoreMutiplier = PlayerStats.scoreMultiplier;
        int score = PlayerStats.currentScore;

        Game.getInstance().changeGameState(GameStatesEnum.Post_Game);
        instance.setUICoins(PlayerStats.totalCoins);
        
        int[] myInfo = new int[] {score, distance, coins, scoreMutiplier};

        UIPost.SetDeathImg(Random.Range(0, 4), Random.Range(0, 4));
        UIPost.SetScore(myInfo);
        UIProfile.initStatistics();

        // Saves preferences after all the counters above have changed.
        SPPrefs.Save();
    }//func

    public void GamePauseUI()
    {
        Game.getInstance().changeGameState(GameStatesEnum.Game_Pause);
        onPausePost();
        com.g_arrayPages[1].SetActive(false);
        // The shown coins add the current run's coins to the total, unlike GameOverUI, which shows
        // only the total.
        instance.setUICoins(PlayerStats.totalCoins + PlayerStats.currentCoins);
    }

    /// <summary>
    /// Turns the post-game page into a pause screen by retitling it, labelling the button RESUME
    /// and showing the home button. onEndPost reverses these, but it does not activate the page.
    /// </summary>
    public void onPausePost()
    {
        Transform panel = com.g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post].transform;
        panel.FindChild("Panel/AnchorTop/Offset/PanelTitle/LabelTitle").gameObject.GetComponent<UILabel>().text = "PAUSE";
        com.g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post].transform.FindChild("Panel/AnchorBottom/Offset/PanelResume/Button/Label").gameObject.GetComponent<UILabel>().text = "RESUME";
        panel.FindChild("Panel/AnchorBottom/Offset/PanelHome").gameObject.SetActive(true);
        panel.gameObject.SetActive(true);
    }

    public void onEndPost()
    {
        Transform panel = com.g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post].transform;
        panel.FindChild("Panel/AnchorTop/Offset/PanelTitle/LabelTitle").gameObject.GetComponent<UILabel>().text = "POST GAME";
        com.g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post].transform.FindChild("Panel/AnchorBottom/Offset/PanelResume/Button/Label").gameObject.GetComponent<UILabel>().text = "NEXT";
        panel.FindChild("Panel/AnchorBottom/Offset/PanelHome").gameObject.SetActive(false);

    }

    public void SetSupportID(string sid)
    {
        UICommon.instance.g_arrayPages[(int)pices.SET].transform.FindChild("Panel/Anchor/Offset/PanelSetting/LabelSupportId").
            GetComponent<UILabel>().text = sid;
    }

    public void SetVersion()
    {
        UICommon.instance.g_arrayPages[(int)pices.SET].transform.FindChild("Panel/Anchor/Offset/PanelSetting/LabelVersion").
            GetComponent<UILabel>().text = DebugCfg.BundleVersion;
    }

}
