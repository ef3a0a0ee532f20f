/*
 * Holds the player's saved totals, bests, upgrade counts and per-run counters as static fields.
 * Awake loads them from SPPrefs and SavePlayerStats writes them back; that save also makes
 * QuestDataMgr, StaticVars and ToturialMgr save or reset their own data. Each frame, Update runs
 * DifLevelUpdate, DisNotifyUpdate and LevelNotifyUpdate in that order, turning play time and
 * currentDistance into Time.timeScale, a difficulty level and on-screen notices. At the end of a
 * run, assignPerRunValue folds the run's counters into the bests and totals and saves them, and
 * resetTempData clears the counters for the next run.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour {
    public DisNotify DNotify;
    public LevelNtf mLevelNtf;
    /// <summary>
    /// Every stat is static, so all PlayerStats components and all other classes share one copy,
    /// and each Awake overwrites it from SPPrefs.
    /// </summary>
    public static int totalScore;
    public static int highestScore;
    public static int mostCoins;
    public static int longestRun;
    public static int mostZombieKills;
    public static int totalGames;
    public static int totalDistance;
    public static int totalCoins;
    public static int totalCoins_nocost;
    public static int totalZombieKills;
    public static int healthKit;
    /// <summary>
    /// Awake replaces a stored 0 with 1, so a loaded value of 0 never survives.
    /// </summary>
    public static int coinDoubler=1;

    public static int chainsawLevel;
    public static int adrenalineLevel;
    public static int armorLevel;
    public static int coinValueLevel;
    public static int coinMagnetLevel;
    public static int pickupSpawnLevel;
    public static int powerMeterFillSpeedLevel;
    /// <summary>
    /// These are counts of owned fast-forward items per tier. useFastForward1, 2 and 3 each spend
    /// one and persist it under fastForward1, fastForward2 and fastForward3.
    /// </summary>
    public static int fastForwardLevel1NO;
    public static int fastForwardLevel2NO;
    public static int fastForwardLevel3NO;
    public static int scoreMultiplierLevel;

    public static int pickupSpawnFrequency;
    public static int coinValue;
    public static int fastForwardDitance;
    public static int scoreMultiplier;
    public static int scoreMultiplierGained;

    public static int currentEquippedBoost; //0-null, 1-chainsaw, 2-armor,3-adrenaline

    public GamecenterManager gamecenterManager;

    //Temp data, currentScore stats
    public static int playerLevel;
    /// <summary>
    /// There is one slot per character, in the order whiteman, blackman, eastwoman, westwoman,
    /// matching the keys Awake and SavePlayerStats use. Both read and write indexes 0 to 3, so the
    /// array must keep four entries.
    /// </summary>
    public static int[] CharacterUnlocked = new int[4];
    public static int openTutorial;
    public static int currentScore = 0;
    public static int currentDistance;
    public static int currentCoins;
    public static int currentZombieKills;
    public static int difficultyLevel = 1;
    /// <summary>
    /// Levelspeed is written by DifLevelUpdate's fallback branch, by DifficultyUpDate and by
    /// setdifficultyLevel, and each of those methods also sets speedchanged to true.
    /// </summary>
    public static float Levelspeed = 1.5f;
    public static float LevelTimeScale = 1.0f;
    public static bool speedchanged = false;
    public static int healthkitrquirednm = 1;
    /// <summary>
    /// Start zeroes firstTimePlaycontinueTime and the three purchase and use counters below it.
    /// healthkitrquirednm is set back to 1 by resetTempData instead.
    /// </summary>
    public static float firstTimePlaycontinueTime = 0.0f;
    public static int boughthealthkit = 0;
    public static int coinsBought = 0;
    public static int healthkitused = 0;
    public static PlayerStats Instance;

    //to Notify the player for the diturbance distance

    private static int pastleveldis = 0;
    public static int startshowFastFDis=0;

    //show level notify

    public static int LastLevelNtf = -1;


	/// <summary>
	/// This only writes the preference; the static currentEquippedBoost keeps its value until Awake
	/// reads the key again.
	/// </summary>
	public static void saveCurrentEquippedBoost(int boost)
    {
        SPPrefs.SetInt("currentEquippedBoost", boost);
    }

	public static int getScoreMultiplierCost()
	{
		return -1;
	}

	public static bool scoreMultiplierLevel_Up()
	{
		return false;
	}

	/// <summary>
	/// Returns 1 whatever coinValueLevel holds.
	/// </summary>
	public static int GetCoinValue()
	{
		return 1;
	}
    public static int calculateAndGetScore()
    {
        // The score is distance times scoreMultiplier, e.g. distance 1200 at multiplier 3 gives
        // 3600. assignPerRunValue reads the stored currentScore, so this must run first for the
        // run's score to count.
        currentScore = currentDistance * scoreMultiplier;
		return currentScore;
    }

    public static float getExpRatio()
    {
		// Experience ratio against the next level threshold: playerLevel * 500 plus pastleveldis,
		// which the load sets to the distance that reached the current level (0 at level 1, 500 at
		// level 2) and PlayerLevelUp sets again.
		return ((float)totalDistance)/(playerLevel * 500 + pastleveldis);
    }

    public void PlayerLevelUp()
    {
        // The threshold for leaving level L is 500 * L * (L + 1) / 2 of total distance: 500 at
        // level 1, 1500 at level 2, 3000 at level 3. It is stored before the test, so pastleveldis
        // holds the next threshold even when no level is gained.
        pastleveldis = (playerLevel + 1) * playerLevel * 500 / 2;
        if (totalDistance >= pastleveldis)
        {
            // At most one level is gained per call, even when totalDistance already passes several
            // thresholds.
            playerLevel += 1;
            // Reaching level 2 grants one health kit, level 3 grants two, and every later level
            // grants three. The save that follows stores both the level and the kits.
            switch (playerLevel)
            {
                case 2:
                    healthKit += 1;
                    break;
                case 3:
                    healthKit += 2;
                    break;
                default:
                    healthKit += 3;
                    break;
            }
            SavePlayerStats();
        }

    }

    public static void SetTimeScale(float scale)
    {
        // While DifLevelUpdate runs in the Game state it rewrites Time.timeScale every frame, so a
        // value set here lasts only outside that state or while StaticVars.Instance.StopCalc is
        // set.
        Time.timeScale = scale;
    }
    public void DisNotifyUpdate()
    {
        if (ToturialMgr.IsInToturial)   //加入新手引导判断  --private void DisplayComponents()
            return;
        // Notices fire only on frames where currentDistance equals a mark exactly, so a distance
        // that jumps over a mark shows nothing for it. The 500 mark is matched but triggers
        // nothing.
        if (currentDistance == 500)//必须写等号，不然会一直呼出
        {
        }
        else if (currentDistance == 1000)
        {
            DNotify.ActiveNotify(1000);
        }
        else if (currentDistance == 2500)
        {
            DNotify.ActiveNotify(2500);
        }
        else if (currentDistance == 5000)
        {
            DNotify.ActiveNotify(5000);
        }
        else if ((currentDistance % 10000) == 0 && currentDistance > 0)
        {
            // Past 5000, every multiple of 10000 shows its own distance, e.g. 10000 and 20000. The
            // > 0 test keeps a distance of 0 from matching.
            DNotify.ActiveNotify(currentDistance);
        }
    }

    public void LevelNotifyUpdate()
    {
        // The minute count starts at 1, so 60 to 119 seconds of play is minute 2. Notices exist
        // only for minutes 2 to 5, and only while DebugMgr.Instance.LevelNtf is set.
        int minute = (int)(StaticVars.TotalGamePlayTimelength / 60) + 1;

        if (DebugMgr.Instance.LevelNtf)
        {
            // Comparing against LastLevelNtf makes each minute's notice fire once instead of on
            // every frame of that minute. Nothing in this class sets LastLevelNtf back to -1,
            // including resetTempData.
            if (minute == 2 && minute != LastLevelNtf)
            {
                mLevelNtf.ActiveNotify(2);
                LastLevelNtf = 2;
            }
            else if (minute == 3 && minute != LastLevelNtf)
            {
                mLevelNtf.ActiveNotify(3);
                LastLevelNtf = 3;
            }
            else if (minute == 4 && minute != LastLevelNtf)
            {
                mLevelNtf.ActiveNotify(4);
                LastLevelNtf = 4;
            }
            else if (minute == 5 && minute != LastLevelNtf)
            {
                mLevelNtf.ActiveNotify(5);
                LastLevelNtf = 5;
            }

        }
    }


  public void DifLevelUpdate()//根据游戏时间改变参数
   {
       // While StopCalc is set or outside the Game state, time scale and difficulty keep their
       // last values.
       if (StaticVars.Instance.StopCalc)
           return;

       if (GameStates.state != GameStatesEnum.Game)
           return;

       int minute = (int)(StaticVars.TotalGamePlayTimelength / 60);


       //每进行一分钟难度增加0.05,直到1.5倍的时候固定了
       if (StaticVars.TotalGamePlayTimelength > 0)
       {
           // Time speeds up by 0.05 per whole minute played, clamped to the range 1.0 to 1.5: 4
           // minutes gives 1.2, and 10 minutes or more gives 1.5.
           Time.timeScale = Mathf.Clamp(1.0f + (0.05f)*minute, 1.0f, 1.5f);
       }



       // The branches are tested in order, so the second one only sees distances of 120 or more.
       // For example, at 90 seconds and distance 150 no condition holds, and the fallback sets
       // level 1 and Levelspeed 3.2.
       if (StaticVars.TotalGamePlayTimelength > 60 && currentDistance<120)
       {
           difficultyLevel = 1;
           speedchanged = true;
       }
       else if (StaticVars.TotalGamePlayTimelength > 2* 60 && currentDistance < 60 * 3 )
       {
           difficultyLevel = 2;
           speedchanged = true;
       }
       else if (currentDistance >= 60 * 3 && currentDistance < (60 * 6))
       {
           // From distance 180 upward, level 3 is set whatever the play time, in this branch and
           // the next.
           difficultyLevel = 3;
           speedchanged = true;
       }
       else if (currentDistance >= (60 * 6))
       {
           difficultyLevel = 3;
           speedchanged = true;
       }
       else
       {
           // Only this fallback changes Levelspeed: 3 during the tutorial, 3.2 otherwise.
           difficultyLevel = 1;
           if (ToturialMgr.IsInToturial)
               Levelspeed = 3f;
           else
               Levelspeed = 3.2f;
                              
           speedchanged = true;
       }

       // The level is handed to PlayerManager on every frame that gets past the early returns.
       PlayerManager.PlayerDiffcultLevel = difficultyLevel;
   }

  public void DifficultyUpDate()
  {
      // Distance bands set difficulty and time scale. Up to 500 gives level 1 at 1.0 with
      // Levelspeed 3.2; 501 to 750 gives level 1 at 1.2; 751 to 1500 gives level 2 at 1.4; above
      // 1500 gives level 3 at 2.0. LevelTimeScale keeps the chosen scale.
      if (currentDistance > 500 && currentDistance <= 750)
      {
          difficultyLevel = 1;
          LevelTimeScale = 1.2f;
          Time.timeScale = LevelTimeScale;

          speedchanged = true;
		 
      }
      else if (currentDistance > 750 && currentDistance <= 1500)
      { 
         difficultyLevel = 2;
         LevelTimeScale = 1.4f;
         Time.timeScale = LevelTimeScale;
		 
          speedchanged = true;
      }
      else if (currentDistance > 1500)
      {
          difficultyLevel = 3;
          LevelTimeScale = 2.0f;
          Time.timeScale = LevelTimeScale;

          speedchanged = true;
      }
      else
      {
          LevelTimeScale = 1.0f;
          Time.timeScale = LevelTimeScale;
          difficultyLevel = 1;
          Levelspeed = 3.2f;

          speedchanged = true;
      }
      
      PlayerManager.PlayerDiffcultLevel = difficultyLevel;
  }

  public static void setdifficultyLevel(int level)
  {
      // Levels 1 to 4 move currentDistance just past a mark (501, 2501, 5001, 10001), and level 0
      // sets it to 0. Only level 2 also sets difficulty and Levelspeed directly. Any other value
      // leaves the distance unchanged but still sets speedchanged.
      switch (level)
      {
          case 0:
             currentDistance = 0;
              break;
          case 1:
              currentDistance = 501;
              break;
          case 2:
              currentDistance = 2501;
              difficultyLevel = 2;
              Levelspeed = 2f;
              break;
          case 3:
              currentDistance = 5001;
              break;
          case 4:
              currentDistance = 10001;
              break;
      }

      speedchanged = true;
  }

    public void assignPerRunValue()
    {
        // A best is replaced only by a strictly higher value, so a tie keeps the old record.
        if (currentCoins > mostCoins)
        {
            mostCoins = currentCoins;
        }

        if (currentScore > highestScore)
        {
            highestScore = currentScore;
        }

        if (currentDistance > longestRun)
        {
            longestRun = currentDistance;
        }

        if (currentZombieKills > mostZombieKills)
        {
            mostZombieKills = currentZombieKills;
        }

        // Coins go into both totalCoins and totalCoins_nocost. totalGames and totalDistance are
        // not changed here.
        totalScore += currentScore;
		totalCoins += currentCoins;
		totalCoins_nocost += currentCoins;
        totalZombieKills += currentZombieKills;

        SavePlayerStats();
    }

    public void resetTempData()
    {
        // Only per-run counters are cleared; Levelspeed, LevelTimeScale and Time.timeScale keep
        // their values.
        currentCoins = 0;
        currentDistance = 0;
        currentScore = 0;
        currentZombieKills = 0;
        difficultyLevel = 1;
        healthkitrquirednm = 1;
    }

   public void ResetAll()
   {
        totalScore = 0;
        highestScore = 0;
        mostCoins = 0;
        longestRun = 0;
        mostZombieKills = 0;
        totalGames = 0;
        totalDistance = 0;

        // A reset starts the player at level 1 with 1000 coins and 3 health kits.
        totalCoins = 1000;
        totalCoins_nocost = 1000;
        totalZombieKills = 0;
        healthKit = 3;

        coinDoubler = 1;
        playerLevel = 1;

        chainsawLevel = 0;
        adrenalineLevel = 0;
        armorLevel = 0;
        coinValueLevel = 0;
        coinMagnetLevel = 0;
        pickupSpawnLevel = 0;
        powerMeterFillSpeedLevel = 0;
        fastForwardLevel3NO = fastForwardLevel2NO = fastForwardLevel1NO = 0;
        scoreMultiplierLevel = 0;

        // All four character slots become 0, including whiteman, which Awake defaults to 1 only
        // when no value is stored. The save below stores that 0.
        CharacterUnlocked = new int[4];

        // Boost 1 is written to the preference only; the static currentEquippedBoost keeps its
        // value until the next Awake.
        saveCurrentEquippedBoost(1);
        SavePlayerStats();
        if (Debug.isDebugBuild)
            Logger.log("Player Stats Reseted!!");
   }

   public static void useFastForward1()
   {
       // When the count is already 0, nothing is spent or saved, so this never takes the counter
       // below zero.
       if (fastForwardLevel1NO > 0)
       {
           fastForwardLevel1NO -= 1;
           SPPrefs.SetInt("fastForward1", fastForwardLevel1NO);
       }
   }
   public static void useFastForward2()
   {
       if (fastForwardLevel2NO > 0)
       {
           fastForwardLevel2NO -= 1;
           SPPrefs.SetInt("fastForward2", fastForwardLevel2NO);
       }
   }
   public static void useFastForward3()
   {
       if (fastForwardLevel3NO > 0)
       {
           fastForwardLevel3NO -= 1;
           SPPrefs.SetInt("fastForward3", fastForwardLevel3NO);
       }
   }

   

    public static void SaveStatistics(string val = "default")
    {
        // The selector picks which fields are written. "power" or an unmatched value writes
        // nothing, but every call still ends with SPPrefs.Save.
        if ("default".Equals(val))
        {
            SPPrefs.SetInt("totalCoins", totalCoins);
            SPPrefs.SetInt("healthKit", healthKit);
        }
        else if ("coin".Equals(val))
        {
            SPPrefs.SetInt("totalCoins", totalCoins);
        }
        else if ("heart".Equals(val))
        {
            SPPrefs.SetInt("healthKit", healthKit);
        }
        else if ("ult".Equals(val))
        {
            // Saves PlayerUtilityData's five item counts under their Ut keys.
            SPPrefs.SetInt("UtDragonBootsNum", PlayerUtilityData.PlayerUtilityDragonBootsNum);
            SPPrefs.SetInt("UtGreenDragonNum", PlayerUtilityData.PlayerUtilityGreenDragonNum);
            SPPrefs.SetInt("UtBlackDragonNum", PlayerUtilityData.PlayerUtilityBlackDragonNum);
            SPPrefs.SetInt("UtChestKeyNum", PlayerUtilityData.PlayerUtilityChestKeyNum);
            SPPrefs.SetInt("UtMutiplyX5", PlayerUtilityData.PlayerUtilityMutiplyX5Num);
        }
        else if ("power".Equals(val))
        {
        }
        SPPrefs.Save();}

    public static void SavePlayerStats()
    {
        // These key names must match the ones Awake reads. Several differ from their fields:
        // coinValueLevel is stored as coinValue, coinMagnetLevel as coinMagnet, and the
        // fast-forward counts as fastForward1 to fastForward3.
        SPPrefs.SetInt("totalScore", totalScore);

        SPPrefs.SetInt("highestScore", highestScore);
        SPPrefs.SetInt("mostCoins", mostCoins);
        SPPrefs.SetInt("longestRun", longestRun);

        SPPrefs.SetInt("mostZombieKills", mostZombieKills);

        SPPrefs.SetInt("totalGames", totalGames);
        SPPrefs.SetInt("totalDistance", totalDistance);
        SPPrefs.SetInt("totalCoins", totalCoins);
        SPPrefs.SetInt("totalCoins_nocost", totalCoins_nocost);
        SPPrefs.SetInt("totalZombieKills", totalZombieKills);

        SPPrefs.SetInt("healthKit", healthKit);

        SPPrefs.SetInt("coinDoubler", coinDoubler);
        SPPrefs.SetInt("playerLevel", playerLevel);

        SPPrefs.SetInt("chainsawLevel", chainsawLevel);
        SPPrefs.SetInt("adrenalineLevel", adrenalineLevel);
        SPPrefs.SetInt("armorLevel", armorLevel);
        SPPrefs.SetInt("coinValue", coinValueLevel);

        SPPrefs.SetInt("coinMagnet", coinMagnetLevel);
        SPPrefs.SetInt("pickupSpawn", pickupSpawnLevel);
        SPPrefs.SetInt("powerMeterFillSpeed", powerMeterFillSpeedLevel);

        SPPrefs.SetInt("fastForward1", fastForwardLevel1NO);
        SPPrefs.SetInt("fastForward2", fastForwardLevel2NO);
        SPPrefs.SetInt("fastForward3", fastForwardLevel3NO);

        SPPrefs.SetInt("scoreMultiplierLevel", scoreMultiplierLevel);
        SPPrefs.SetInt("scoreMultiplierGained", scoreMultiplierGained);

        // GetValue on slots 0 to 3 needs CharacterUnlocked to keep at least four entries.
        SPPrefs.SetInt("character_whiteman", (int)CharacterUnlocked.GetValue(0));
		SPPrefs.SetInt("character_blackman", (int)CharacterUnlocked.GetValue(1));
		SPPrefs.SetInt("character_eastwoman", (int)CharacterUnlocked.GetValue(2));
		SPPrefs.SetInt("character_westwoman", (int)CharacterUnlocked.GetValue(3));


        if (Debug.isDebugBuild)
            Logger.log("Player Stats Saved!!");

        // These calls make QuestDataMgr, StaticVars and ToturialMgr save or reset their own data.
        // Every caller in this class (level-up, end of run, reset, quit) therefore triggers them
        // too. Unlike SaveStatistics, this method does not call SPPrefs.Save.
        QuestDataMgr.Instance.SaveTotalPrf();
        QuestDataMgr.Instance.RestDataWhichNeeded();

        StaticVars.Instance.RestStaticVars();

        ToturialMgr.Instance.SaveFirstTimePlay();
    }
    public static void saveOpenTutorial(int openTutorial)
    {
        SPPrefs.SetInt("tutorial", openTutorial);
    }

    void Awake()
    {
        // Instance is set before loading, so it refers to the last PlayerStats to run Awake.
        Instance = this;

        highestScore = SPPrefs.GetInt("highestScore", 0);
        totalScore = SPPrefs.GetInt("totalScore", 0);
        mostCoins = SPPrefs.GetInt("mostCoins", 0);
        longestRun = SPPrefs.GetInt("longestRun", 0);

        totalGames = SPPrefs.GetInt("totalGames", 0);
        totalDistance = SPPrefs.GetInt("totalDistance", 0);
        // Missing coin and heart counts fall back to DebugCfg start values, while
        // totalCoins_nocost falls back to 1000.
        totalCoins = SPPrefs.GetInt("totalCoins", DebugCfg.startCoin);
        totalCoins_nocost = SPPrefs.GetInt("totalCoins_nocost", 1000);
        healthKit = SPPrefs.GetInt("healthKit", DebugCfg.startHeart);	//---------------Init  血
        // A negative stored kit count is raised to 0.
        if (healthKit < 0)
            healthKit = 0;
        coinDoubler = SPPrefs.GetInt("coinDoubler", 1);//---------------Init 金币倍率
        if (coinDoubler == 0)
            coinDoubler = 1;
        playerLevel = SPPrefs.GetInt("playerLevel", 1);//---------------Init 角色等级
        // pastleveldis is rebuilt from the level rather than stored: level 1 gives 0, level 2
        // gives 500, level 3 gives 1500. These are the same totals PlayerLevelUp uses as
        // thresholds.
        pastleveldis = playerLevel * (playerLevel - 1) * 500 / 2;

        chainsawLevel = SPPrefs.GetInt("chainsawLevel", 0);
        adrenalineLevel = SPPrefs.GetInt("adrenalineLevel", 0);
        armorLevel = SPPrefs.GetInt("armorLevel", 0);
        coinValueLevel = SPPrefs.GetInt("coinValue", 0);
        coinMagnetLevel = SPPrefs.GetInt("coinMagnet", 0);
        pickupSpawnLevel = SPPrefs.GetInt("pickupSpawn", 0);
        powerMeterFillSpeedLevel = SPPrefs.GetInt("powerMeterFillSpeed", 0);
        fastForwardLevel1NO = SPPrefs.GetInt("fastForward1", 0);
        fastForwardLevel2NO = SPPrefs.GetInt("fastForward2", 0);
        fastForwardLevel3NO = SPPrefs.GetInt("fastForward3", 0);
        scoreMultiplierLevel = SPPrefs.GetInt("scoreMultiplierLevel", 0);
        scoreMultiplierGained = SPPrefs.GetInt("scoreMultiplierGained", 0);

        currentEquippedBoost = SPPrefs.GetInt("currentEquippedBoost", 1);//---------------Init 玩家装备的升级

        // Only whiteman defaults to unlocked (1) when no value is stored.
        CharacterUnlocked.SetValue(SPPrefs.GetInt("character_whiteman", 1), 0);
        CharacterUnlocked.SetValue(SPPrefs.GetInt("character_blackman", 0), 1);
        CharacterUnlocked.SetValue(SPPrefs.GetInt("character_eastwoman", 0), 2);
        CharacterUnlocked.SetValue(SPPrefs.GetInt("character_westwoman", 0), 3);


        openTutorial = SPPrefs.GetInt("tutorial", 0);
        // A stored tutorial value of 0 clears Game.bIsTutorial and marks this as the first game
        // session; any other value only clears FirstGameSession.
        if (openTutorial == 0)
        {
            Game.bIsTutorial = false;
            Game.FirstGameSession = true;
        }
        else
        {
            Game.FirstGameSession = false;
        }


        // Per-run counters start at 0 every time the component wakes.
        currentScore = 0;
        currentCoins = 0;
        currentDistance = 0;
        currentZombieKills = 0;
    }

    // Use this for initialization
    void Start()
    {
        // Start runs after every Awake in the scene, so these session counters are cleared after
        // the saved stats have loaded.
        firstTimePlaycontinueTime = 0.0f;
        boughthealthkit = 0;
        coinsBought = 0;
        healthkitused = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame in this order. Only DifLevelUpdate checks GameStates and StopCalc; the
        // two notice methods apply their own conditions.
        DifLevelUpdate();
        DisNotifyUpdate();
        LevelNotifyUpdate();
 
    }

    void OnApplicationQuit()
    {
        // Player stats, utilities and store ability levels are written first, then SPPrefs.Save is
        // called once for all of them.
        SavePlayerStats();
        PlayerUtilityData.Instance.SaveUtilitys();
        PlayerStorePowerUpData.Instance.SaveStoreAbilityLevel();

        SPPrefs.Save();
    }
}
