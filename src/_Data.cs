/*
 * Loads upgrade prices, per-level upgrade values, power-up prices and daily rewards from a JSON
 * text resource during Awake, then serves them by ability and level through the static instance.
 * It also keeps four collectible counters as static fields, read from SPPrefs at start with
 * DebugCfg defaults and written back when the component is disabled. Lookups check isInitialized:
 * if loading did not finish, they log and return fallback values. Static helpers keep a support id
 * and a watched-video flag in SPPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class _Data : MonoBehaviour {

    const string SupportIDKey = "SupportID";
    const string WatchVideo = "WatchVideo";
    /// <summary>
    /// Set in Awake, so it stays null until this component has woken.
    /// </summary>
    public static _Data instance;
	public static bool ShouldShowAd = true;
	public static int scoretmp = -1;
	public const string AndroidUserNameKey = "AndroidUserName";

	private bool isInitialized;
	/// <summary>
	/// Static counters that other code changes during play; they persist only through
	/// SaveCollectibles.
	/// </summary>
	public static int DragonGlass, KingsBlood, DragonEggs, Milk;
	public static string AndroidUserName;
	public static string WeeklyRankDeadline;

	/// <summary>
	/// Six entries per list, indexed by the current upgrade level 0 to 5.
	/// </summary>
	private List<int> price_Utility_Armor = new List<int> ();
	private List<int> price_Utility_Dragon = new List<int>();
	private List<int> price_Utility_Magnet = new List<int>();
	private List<int> price_Utility_2XCoin = new List<int> ();
	private List<int> price_Utility_2XScore = new List<int> ();
	private List<int> price_Utility_InstantCoin = new List<int> ();
	private List<int> price_Utility_InstantScore = new List<int> ();
	private List<int> price_Utility_PowerMeterCharging = new List<int> ();

	/// <summary>
	/// Seven entries per list, one for each level 0 to 6.
	/// </summary>
	private List<int> Utility_Duration_Armor = new List<int> ();
	private List<int> Utility_Duration_Dragon = new List<int>();
	private List<int> Utility_Duration_Magnet = new List<int>();
	private List<int> Utility_Duration_2XCoin = new List<int> ();
	private List<int> Utility_Duration_2XScore = new List<int> ();
	private List<int> Utility_Amount_InstantCoin = new List<int>();
	private List<int> Utility_Amount_InstantScore = new List<int> ();
	private List<int> Utility_CoinsToFill_PowerMeterCharging = new List<int> ();

	private Dictionary<power_ups, int> Power_Ups_Price = new Dictionary<power_ups, int> ();

	private int[] DailyReward = new int[5];

	void Awake()
	{	
		// instance is set before loading, so it already points here even if loading throws
		// partway.
		instance = this;

		InitJsonData();
		InitCommonData();
	}

	void OnDisable()
	{
		// Writes the collectible counters whenever the component is disabled, which in Unity also
		// happens just before it is destroyed.
		SaveCollectibles();
	}

	void InitCommonData()
	{
		// The second argument is used when the key is missing. These key strings must match the
		// ones in SaveCollectibles, including "KingBlood" for KingsBlood.
		DragonGlass = SPPrefs.GetInt("DragonGlass", DebugCfg.dragonGlass);
		KingsBlood = SPPrefs.GetInt("KingBlood", DebugCfg.kingsBlood);
		DragonEggs = SPPrefs.GetInt("DragonEggs", DebugCfg.dragonEggs);
		Milk = SPPrefs.GetInt("Milk", DebugCfg.milk);

		// Needs LeaderBoardManager.instance to be assigned when this Awake runs.
		if (SPPrefs.HasKey(AndroidUserNameKey))
			LeaderBoardManager.instance.userName = SPPrefs.GetString(AndroidUserNameKey);
	}

	void InitJsonData()
	{
		// If the resource, a key or a long enough list is missing, an exception leaves this method
		// before isInitialized becomes true. It also skips InitCommonData, so every lookup then
		// takes its fallback branch.
		TextAsset bindata= Resources.Load("JsonFile/Utilities")as TextAsset;

		string jsonString = bindata.ToString();
		Dictionary<string,object> dict = ZHMiniJSON.Json.Deserialize(jsonString) as Dictionary<string,object>;
		Dictionary<string, object> price = dict["Utilities_Price"] as Dictionary<string, object>;
		Dictionary<string, object> data = dict["Utilities_Data"] as Dictionary<string, object>;
		Dictionary<string, object> powerup_price = dict["PowerUps_Price"] as Dictionary<string, object>;
		List<object> daily = dict["Daily_Reward"] as List<object>;

		// Each price list in the JSON needs at least six numbers; entries past the sixth are
		// ignored.
		for (int i = 0; i < 6; i++) {
			price_Utility_Armor.Add (int.Parse ((price ["Armor"] as List<object>) [i].ToString ()));
			price_Utility_Dragon.Add (int.Parse ((price ["Dragon"] as List<object>) [i].ToString ()));
			price_Utility_Magnet.Add (int.Parse ((price ["Magnet"] as List<object>) [i].ToString ()));
			price_Utility_2XCoin.Add (int.Parse ((price ["2XCoin"] as List<object>) [i].ToString ()));
			price_Utility_2XScore.Add (int.Parse ((price ["2XScore"] as List<object>) [i].ToString ()));
			price_Utility_InstantCoin.Add (int.Parse ((price ["InstantCoin"] as List<object>) [i].ToString ()));
			price_Utility_InstantScore.Add (int.Parse ((price ["InstantScore"] as List<object>) [i].ToString ()));
			price_Utility_PowerMeterCharging.Add (int.Parse ((price ["PowerMeterCharging"] as List<object>) [i].ToString ()));

		}

		// Each data list needs seven numbers. For example, Armor level 3 reads the fourth entry.
		for (int i = 0; i < 7; i++) {
			Utility_Duration_Armor.Add (int.Parse ((data ["Armor"] as List<object>) [i].ToString ()));
			Utility_Duration_Dragon.Add (int.Parse ((data ["Dragon"] as List<object>) [i].ToString ()));
			Utility_Duration_Magnet.Add (int.Parse ((data ["Magnet"] as List<object>) [i].ToString ()));
			Utility_Duration_2XCoin.Add (int.Parse ((data ["2XCoin"] as List<object>) [i].ToString ()));
			Utility_Duration_2XScore.Add (int.Parse ((data ["2XScore"] as List<object>) [i].ToString ()));
			Utility_Amount_InstantCoin.Add (int.Parse ((data ["InstantCoin"] as List<object>) [i].ToString ()));
			Utility_Amount_InstantScore.Add (int.Parse ((data ["InstantScore"] as List<object>) [i].ToString ()));
			Utility_CoinsToFill_PowerMeterCharging.Add (int.Parse ((data ["PowerMeterCharging"] as List<object>) [i].ToString ()));

		}

		// A power_ups value not added here makes the dictionary lookup in GetPowerUpPrice throw
		// KeyNotFoundException.
		Power_Ups_Price.Add (power_ups.Dragon_Boots, int.Parse (powerup_price ["DragonBoots"].ToString ()));
		Power_Ups_Price.Add (power_ups.Green_Dragon, int.Parse (powerup_price ["GreenDragon"].ToString ()));
		Power_Ups_Price.Add (power_ups.Black_Dragon, int.Parse (powerup_price ["BlackDragon"].ToString ()));
		Power_Ups_Price.Add (power_ups.PX5Multiplier, int.Parse (powerup_price ["X5Multiplier"].ToString ()));
		Power_Ups_Price.Add (power_ups.Chest_Key, int.Parse (powerup_price ["ChestKey"].ToString ()));

		for (int i = 0; i < 5; i++) {
			DailyReward[i] = int.Parse (daily [i].ToString ());
		}

		isInitialized = true;
	}

	/// <summary>
	/// Reloads and parses the tips resource on every call. Random.Range with int arguments excludes
	/// the upper bound, so the index runs from 0 to Count - 1.
	/// </summary>
	public string getTips(){

		string path = "JsonFile/Tip_cn";

		TextAsset bindata = Resources.Load (path) as TextAsset;
		string jsonString = bindata.ToString ();
		Dictionary<string, object> dict = ZHMiniJSON.Json.Deserialize (jsonString) as Dictionary<string, object>;

		List<object> tips = dict ["tips"] as List<object>;
		return tips [UnityEngine.Random.Range (0, tips.Count)].ToString ();
	}


	/// <summary>
	/// Returns 0 for DEFAULT, for a level outside 0 to 6, for an ability with no case, or when
	/// loading failed. Otherwise it indexes the matching seven-entry list, so armor at level 2
	/// gives Utility_Duration_Armor[2].
	/// </summary>
	public int GetUtilityLevelData(ability ab, int level)
	{
		if(ab == ability.DEFAULT || level < 0 || level > 6)
			return 0;

		int value = 0;

		if(isInitialized)
		{
			switch (ab)
			{
				case ability.ARMOR:
					value = Utility_Duration_Armor[level];
					break;
				case ability.DRAGON:
					value = Utility_Duration_Dragon[level];
					break;
				case ability.MAGNET:
					value = Utility_Duration_Magnet[level];
					break;
				case ability.COINX2:
					value = Utility_Duration_2XCoin[level];
					break;
				case ability.SCOREX2:
					value = Utility_Duration_2XScore[level];
					break;
				case ability.INSTANTCOIN:
					value = Utility_Amount_InstantCoin[level];
					break;
				case ability.INSTANTSCORE:
					value = Utility_Amount_InstantScore[level];
					break;
				case ability.POWERMETERCHARGING:
					value = Utility_CoinsToFill_PowerMeterCharging[level];
					break;
				default:
					break;
			}
		}
		else
		{
			Logger.log("Failed to load Utility Data from json at " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
		}

		return value;
	}

	/// <summary>
	/// Level 6 and an uninitialized load both return 999999, while DEFAULT or an out-of-range level
	/// returns 0. For example, UIaStageProcessBar at level 2 shows price_Utility_Armor[2].
	/// </summary>
	public int GetUtilityLevelPrice(ability ab, int level)
	{
		if(ab == ability.DEFAULT || level < 0 || level > 6)
			return 0;
		// The price lists have only 6 entries: the top level 6 has no price, and no more can be bought.
		if(level == 6)
			return 999999;

		int price = 999999;

		if(isInitialized)
		{
			switch (ab)
			{
				case ability.ARMOR:
					price = price_Utility_Armor[level];
					break;
				case ability.DRAGON:
					price = price_Utility_Dragon[level];
					break;
				case ability.MAGNET:
					price = price_Utility_Magnet[level];
					break;
				case ability.COINX2:
					price = price_Utility_2XCoin[level];
					break;
				case ability.SCOREX2:
					price = price_Utility_2XScore[level];
					break;
				case ability.INSTANTCOIN:
					price = price_Utility_InstantCoin[level];
					break;
				case ability.INSTANTSCORE:
					price = price_Utility_InstantScore[level];
					break;
				case ability.POWERMETERCHARGING:
					price = price_Utility_PowerMeterCharging[level];
					break;
				default:
					break;
			}
		}
		else
		{
			Logger.logError("Failed to load Utility Price from json");
		}

		return price;
	}

	/// <summary>
	/// Default returns 999999, but a failed load returns 0 here, the opposite of
	/// GetUtilityLevelPrice's fallback.
	/// </summary>
	public int GetPowerUpPrice(power_ups pu)
	{
		if(pu == power_ups.Default)
			return 999999;

		int price = 0;

		if(isInitialized)
		{
			price = Power_Ups_Price[pu];
		}
		else
		{
			Logger.logError("Failed to load Power-ups Price from json");
		}

		return price;
	}

	/// <summary>
	/// Writes the same keys InitCommonData reads, then calls Save to write them to storage at once.
	/// </summary>
	public void SaveCollectibles()
	{
		SPPrefs.SetInt("DragonGlass", DragonGlass);
		SPPrefs.SetInt("KingBlood", KingsBlood);
		SPPrefs.SetInt("DragonEggs", DragonEggs);
		SPPrefs.SetInt("Milk", Milk);

		SPPrefs.Save();
	}

	/// <summary>
	/// Only indices 0 to 4 exist; any other value throws IndexOutOfRangeException.
	/// </summary>
	public int GetDailyReward(int idx)
	{
		return DailyReward[idx];
	}

    /// <summary>
    /// When an id is stored, it is also pushed to UIDataMgr as a side effect. With no stored id,
    /// the call returns an empty string.
    /// </summary>
    public static string GetSupportID()
    {
		if (SPPrefs.HasKey(SupportIDKey))
		{
			UIDataMgr.instance.SetSupportID(SPPrefs.GetString(SupportIDKey));
		}
        return SPPrefs.GetString(SupportIDKey, string.Empty);
    }

    /// <summary>
    /// A null or empty id is ignored, and the previously stored id stays. Unlike SetVideoWatched,
    /// this does not call Save.
    /// </summary>
    public static void SetSupportID(string sid)
    {
        if (!string.IsNullOrEmpty(sid))
        {
            SPPrefs.SetString(SupportIDKey, sid);
            UIDataMgr.instance.SetSupportID(sid);
            
        }
    }
    /// <summary>
    /// Any non-zero stored value counts as watched; a missing key reads as 0.
    /// </summary>
    public static bool IsVideoWatched()
    {
        int watchvideo = SPPrefs.GetInt(WatchVideo, 0);
        if (watchvideo == 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Stores 1 and saves at once, so the flag survives a quit right after.
    /// </summary>
    public static void SetVideoWatched()
    {
        SPPrefs.SetInt(WatchVideo, 1);
        SPPrefs.Save();
    }

}
