/*
 * Tracks quest progress for seven quest slots, holding static per-run and lifetime counters that
 * gameplay code raises directly. Awake loads the lifetime counters and the assigned flag from
 * SPPrefs, and Start then restores the slot indices and builds one checker per slot under
 * QuestObj. Each slot's quest id picks a prefab from QuestCheckLogicBody, and the copy is told its
 * slot through AssignQuestIndex. GetDataFromAssignArray zeroes AssiginQuestData and broadcasts
 * GetQuestData, and each checker writes back through WriteDatatoAssignArray. SetActiveQuests swaps
 * the slots, saves them, rebuilds the checkers, clears per-run counters and resets checkers when
 * the round changes.
 */
using UnityEngine;

public class QuestDataMgr : MonoBehaviour {

	/// <summary>
	/// 1 once a complete set of quests has been assigned; while it is 0, Start restores no slots
	/// and EnableQuestCheck builds no checkers.
	/// </summary>
	private int AssignQuest;

	/// <summary>
	/// Quest id held by each slot, used as an index into QuestCheckLogicBody, so each id must lie
	/// in 0 to 55.
	/// </summary>
	private int[] ActiveQuests = new int[7];
	/// <summary>
	/// Per-slot values written by the checkers. GetDataFromAssignArray returns this same array, so
	/// later polls or GetQuestValue overwrite what a caller holds.
	/// </summary>
	private int[] AssiginQuestData = new int[7];

	public Transform QuestObj;

	public MonoBehaviour[] QuestCheckLogicBody = new MonoBehaviour[56];

	/// <summary>
	/// Whole minutes ridden this run, added by EndWolfTimeCalc and cleared by RestDataWhichNeeded.
	/// </summary>
	public static int RideOnWolf_Times = 0;
	public static int RideOnWolf_Mitune = 0;

	/// <summary>
	/// realtimeSinceStartup seconds that bracket the current ride; both are set back to 0 after
	/// each EndWolfTimeCalc.
	/// </summary>
	static float RideWolfStartTime = 0;
	static float RideWolfEndTime = 0;

	/// <summary>
	/// Lifetime wolf coins (saved), while CoinOnWolf below holds only this run's share.
	/// </summary>
	public static int CoinsOnWolfTotal = 0;

	public static int CoinOnWolf = 0;

	static int StartWolfCoinNum = 0;
	static int EndWolfCoinNum = 0;

	public static int CoinWithMagnet = 0;

	public static bool mCollectCoin = false;
	public static bool mCollectCoin2 = false;

	public static bool mCollectPowerUp = false;

	public static bool Tripping = false;
	public static bool Dying = false;

	/// <summary>
	/// Per-run pickup counts cleared by RestDataWhichNeeded; the Total twins below are loaded and
	/// saved across sessions.
	/// </summary>
	public static int PowerUpsNum = 0;
	public static int ArmorNum  = 0;
	public static int DragonNum  = 0;
	public static int MagnetNum  = 0;
	public static int ScoreX2Num = 0;
	public static int CoinX2Num = 0;

	public static int TotalPowerUpsNum = 0;
	public static int TotalArmorNum  = 0;
	public static int TotalDragonNum  = 0;
	public static int TotalMagnetNum  = 0;
	public static int TotalScoreX2Num = 0;
	public static int TotalCoinX2Num = 0;

	public static int TotalUseGreenDragonTimes = 0;
	public static int TotalUseBlackDragonTimes = 0;
	public static int TotalUseDragonBootsTimes = 0;
	public static int TotalUseX5ScoreTimes = 0;

	public static int TotalUseAbilitysTimes = 0;
	/// <summary>
	/// This is neither loaded nor saved, and RestDataWhichNeeded zeroes it each run.
	/// </summary>
	public static int TotalFillPowerUpTimes = 0;
	public static int TotalUpdateArmorTimes = 0;
	public static int TotalUpdateMagenetTimes = 0;
	public static int TotalUpdate2XScoreTimes = 0;
	public static int TotalUpdate2XCoinTimes = 0;

	public static int TotalPickupChestBoxNum = 0;
	public static int TotalBuyChestKeyNum = 0;
	public static int TotalSurviveObsNum = 0;
	public static int DieOneRun = 0;
	public static int ObsOneRun = 0;
	public static int TotalJumpObsNum = 0;
	public static int TotalSlideObsNum = 0;
	public static int TotalDodgeObsNum = 0;
	public static int TotalUnLockCharactersTimes = 0;
	public static int TotalGetCollectableTimes = 0;
	public static int TotalCrashedTimes = 0;
	public static int TotalRunintoTrippingTimes = 0;
	public static int TotalGetBurnTimes = 0;
	public static int TotalFallintoWater = 0;
	public static int TotalSaveMeTime = 0;
	public static int TotalSpeenCoins = 0;
	public static int CollectCoins = 0;
	public static int TotalCoinWithoutCost = 0;
	public static int TotalCoinALL = 0;
	/// <summary>
	/// This is neither loaded nor saved, so it starts at 0 each session.
	/// </summary>
	public static int TotalBuymysterychestNum = 0;
	public static int TotalScoreQuest = 0;
	/// <summary>
	/// Loaded with a default of -1; SetActiveQuests compares its round argument against this to
	/// decide whether checkers get reset.
	/// </summary>
	public static int QuestRound = 0;


	public static QuestDataMgr Instance = null;
	/// <summary>
	/// The manager registers itself here so that checkers, which reach it only through Instance,
	/// can report from Start onward; if a second manager wakes, it replaces the first.
	/// </summary>
	void Awake()
	{
		Instance = this;
		AssignQuest = SPPrefs.GetInt("AssignQuest",0);
		GetTotalPrf();
	}

	/// <summary>
	/// Missing keys read as 0, except QuestRound, which reads as -1. A first SetActiveQuests call
	/// with the default round of -1 therefore matches it and resets nothing.
	/// </summary>
	void GetTotalPrf()
	{
		
		CollectCoins = SPPrefs.GetInt("CollectCoins",0);
		TotalScoreQuest = SPPrefs.GetInt("TotalScoreQuest", 0);
		TotalCoinALL = SPPrefs.GetInt("TotalCoinALL", 0);
		TotalPowerUpsNum = SPPrefs.GetInt("TotalPowerUpsNum", 0);
		TotalArmorNum  = SPPrefs.GetInt("TotalArmorNum", 0);
		TotalDragonNum  = SPPrefs.GetInt("TotalDragonNum", 0);
		TotalMagnetNum  = SPPrefs.GetInt("TotalMagnetNum", 0);
		TotalScoreX2Num = SPPrefs.GetInt("TotalScoreX2Num", 0);
		TotalCoinX2Num = SPPrefs.GetInt("TotalCoinX2Num", 0);

		TotalUseAbilitysTimes = SPPrefs.GetInt("TotalUseAbilitysTimes", 0);
		TotalUseGreenDragonTimes = SPPrefs.GetInt("TotalUseGreenDragonTimes", 0);
		TotalUseBlackDragonTimes = SPPrefs.GetInt("TotalUseBlackDragonTimes", 0);
		TotalUseDragonBootsTimes = SPPrefs.GetInt("TotalUseDragonBootsTimes", 0);
		TotalUseX5ScoreTimes = SPPrefs.GetInt("TotalUseX5ScoreTimes", 0);
		TotalUpdateArmorTimes = SPPrefs.GetInt("TotalUpdateArmorTimes", 0);
		TotalUpdateMagenetTimes = SPPrefs.GetInt("TotalUpdateMagenetTimes", 0);
		TotalUpdate2XScoreTimes = SPPrefs.GetInt("TotalUpdate2XScoreTimes", 0);
		TotalUpdate2XCoinTimes = SPPrefs.GetInt("TotalUpdate2XCoinTimes", 0);

		TotalPickupChestBoxNum = SPPrefs.GetInt("TotalPickupChestBoxNum", 0);
		TotalSurviveObsNum = SPPrefs.GetInt("TotalSurviveObsNum", 0);
		TotalJumpObsNum = SPPrefs.GetInt("TotalJumpObsNum", 0);
		TotalSlideObsNum = SPPrefs.GetInt("TotalSlideObsNum", 0);
		TotalDodgeObsNum = SPPrefs.GetInt("TotalDodgeObsNum", 0);
		TotalUnLockCharactersTimes = SPPrefs.GetInt("TotalUnLockCharactersTimes", 0);
		TotalGetCollectableTimes = SPPrefs.GetInt("TotalGetCollectableTimes", 0);
		TotalCrashedTimes = SPPrefs.GetInt("TotalCrashedTimes", 0);
		TotalRunintoTrippingTimes = SPPrefs.GetInt("TotalRunintoTrippingTimes", 0);
		TotalGetBurnTimes = SPPrefs.GetInt("TotalGetBurnTimes", 0);
		TotalFallintoWater = SPPrefs.GetInt("TotalFallintoWater", 0);
		TotalSaveMeTime = SPPrefs.GetInt("TotalSaveMeTime", 0);
		TotalSpeenCoins = SPPrefs.GetInt("TotalSpeenCoins", 0);
		TotalCoinWithoutCost = SPPrefs.GetInt("TotalCoinWithoutCost", 0);
		TotalBuyChestKeyNum = SPPrefs.GetInt("TotalBuyChestKeyNum", 0);
		CoinsOnWolfTotal = SPPrefs.GetInt("CoinsOnWolfTotal", 0);

		QuestRound = SPPrefs.GetInt("QuestRound",-1);
	}

	/// <summary>
	/// Writes back every counter GetTotalPrf reads, under the same keys; SaveActiveQuest calls it
	/// after storing the slots.
	/// </summary>
	public void SaveTotalPrf()
	{
		SPPrefs.SetInt("TotalPowerUpsNum", TotalPowerUpsNum);
		SPPrefs.SetInt("TotalArmorNum",TotalArmorNum);
		SPPrefs.SetInt("TotalDragonNum",TotalDragonNum);
		SPPrefs.SetInt("TotalMagnetNum",TotalMagnetNum);
		SPPrefs.SetInt("TotalScoreX2Num",TotalScoreX2Num);
		SPPrefs.SetInt("TotalCoinX2Num",TotalCoinX2Num);
			
		SPPrefs.SetInt("TotalUseAbilitysTimes",TotalUseAbilitysTimes);
		SPPrefs.SetInt("TotalUseGreenDragonTimes",TotalUseGreenDragonTimes);
		SPPrefs.SetInt("TotalUseBlackDragonTimes",TotalUseBlackDragonTimes);
		SPPrefs.SetInt("TotalUseDragonBootsTimes",TotalUseDragonBootsTimes);
		SPPrefs.SetInt("TotalUseX5ScoreTimes",TotalUseX5ScoreTimes);
			
		SPPrefs.SetInt("TotalUpdateArmorTimes",TotalUpdateArmorTimes);
		SPPrefs.SetInt("TotalUpdateMagenetTimes",TotalUpdateMagenetTimes);
		SPPrefs.SetInt("TotalUpdate2XScoreTimes",TotalUpdate2XScoreTimes);
		SPPrefs.SetInt("TotalUpdate2XCoinTimes",TotalUpdate2XCoinTimes);
			
		SPPrefs.SetInt("TotalPickupChestBoxNum",TotalPickupChestBoxNum);
		SPPrefs.SetInt("TotalSurviveObsNum", TotalSurviveObsNum);
		SPPrefs.SetInt("TotalJumpObsNum", TotalJumpObsNum);
		SPPrefs.SetInt("TotalSlideObsNum", TotalSlideObsNum);
		SPPrefs.SetInt("TotalDodgeObsNum", TotalDodgeObsNum);
		SPPrefs.SetInt("TotalUnLockCharactersTimes", TotalUnLockCharactersTimes);
		SPPrefs.SetInt("TotalGetCollectableTimes", TotalGetCollectableTimes);
		SPPrefs.SetInt("TotalCrashedTimes", TotalCrashedTimes);
			
		SPPrefs.SetInt("TotalRunintoTrippingTimes", TotalRunintoTrippingTimes);
		SPPrefs.SetInt("TotalGetBurnTimes", TotalGetBurnTimes);
		SPPrefs.SetInt("TotalFallintoWater", TotalFallintoWater);
		SPPrefs.SetInt("TotalSaveMeTime", TotalSaveMeTime);
		SPPrefs.SetInt("TotalSpeenCoins", TotalSpeenCoins);
		SPPrefs.SetInt("TotalCoinWithoutCost", TotalCoinWithoutCost);
				
		SPPrefs.SetInt("TotalBuyChestKeyNum", TotalBuyChestKeyNum);
		SPPrefs.SetInt("CoinsOnWolfTotal", CoinsOnWolfTotal);
		SPPrefs.SetInt("TotalCoinALL", TotalCoinALL);
		SPPrefs.SetInt("TotalScoreQuest", TotalScoreQuest);
		SPPrefs.SetInt("QuestRound",QuestRound);
		SPPrefs.SetInt("CollectCoins",CollectCoins);
	}

	void Start()
	{
		// Missing slot keys fall back to 0 to 6, so an assigned flag without saved slots yields
		// quests 0 to 6.
		if(AssignQuest ==1)
		{
			ActiveQuests[0] = SPPrefs.GetInt("ActiveQuestIndex0",0);
			ActiveQuests[1] = SPPrefs.GetInt("ActiveQuestIndex1",1);
			ActiveQuests[2] = SPPrefs.GetInt("ActiveQuestIndex2",2);
			ActiveQuests[3] = SPPrefs.GetInt("ActiveQuestIndex3",3);
			ActiveQuests[4] = SPPrefs.GetInt("ActiveQuestIndex4",4);
			ActiveQuests[5] = SPPrefs.GetInt("ActiveQuestIndex5",5);
			ActiveQuests[6] = SPPrefs.GetInt("ActiveQuestIndex6",6);
		}
		EnableQuestCheck();
	}


	/// <summary>
	/// Rebuilds every checker from ActiveQuests; with AssignQuest not 1 it leaves QuestObj
	/// untouched.
	/// </summary>
	public void EnableQuestCheck()
	{
		if(AssignQuest ==1)
		{
			int index = 0;

			for(int i = 0;i<QuestObj.childCount;i++)
			{
				// Destroy takes effect only at the end of the frame, so DetachChildren is needed
				// to take the old checkers out at once. Otherwise a poll or FindChild in the same
				// frame would still reach them.
				Destroy(QuestObj.GetChild(i).gameObject);
			}
			QuestObj.DetachChildren();

			// Slot i gets a copy of prefab ActiveQuests[i], named by quest id. Example:
			// ActiveQuests[0] = 12 gives child "Quest12", which writes into slot 0. Duplicate ids
			// give children with the same name.
			for (int i = 0; i < ActiveQuests.Length; i++) {
				index = ActiveQuests[i];
				MonoBehaviour checker = Instantiate(QuestCheckLogicBody[index]) as MonoBehaviour;
				checker.enabled = true;
				checker.gameObject.transform.parent = QuestObj;
				checker.name = "Quest" + index.ToString();
				checker.transform.localPosition = Vector3.zero;
				// A prefab without AssignQuestIndex is accepted, but its AssignId stays -1 and its
				// reports are dropped.
				checker.SendMessage("AssignQuestIndex",i,SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Looks up each checker by the name "Quest" plus its id, so ids with no matching child are
	/// skipped. It then clears the per-run counters as well.
	/// </summary>
	public void ResetQuestData(int[] questIds)
	{
		for (int i=0;i<questIds.Length;i++) {
			string name = "Quest" + questIds[i].ToString();
			Transform checker = QuestObj.FindChild(name);
			if(checker != null)
				checker.gameObject.SendMessage("ResetQuestData",1,SendMessageOptions.DontRequireReceiver);
		}
		RestDataWhichNeeded();
	}

	public void WriteDatatoAssignArray(int Id, int data)
	{
		// Only slots 0 to 6 are written; the -1 of a checker that was never assigned is silently
		// ignored.
		if(Id < 7 && Id >=0)
		{
			AssiginQuestData[Id] = data;
		}
	}

	public int[] GetDataFromAssignArray()
	{
		// Zeroing first makes a slot whose checker writes nothing read as 0 rather than a stale
		// value.
		for(int j = 0;j<AssiginQuestData.Length;j++)
		{
			AssiginQuestData[j] = 0;
		}
		foreach (Transform child in QuestObj)
		{
			// Sent without DontRequireReceiver, so Unity logs an error for any child that lacks
			// GetQuestData.
			child.gameObject.SendMessage("GetQuestData");
		}
		return AssiginQuestData;
	}
	/// <summary>
	/// What one quest's checker reports now, whether or not the quest holds a slot yet: the
	/// baseline of a quest handed out while the slots still hold the quests before it.
	/// </summary>
	public int GetQuestValue(int quest)
	{
		// The copy is not parented under QuestObj, so broadcasts from GetDataFromAssignArray skip
		// it. It reports through slot 0, which is cleared first, so slot 0's previous value is
		// lost.
		MonoBehaviour checker = Instantiate(QuestCheckLogicBody[quest]) as MonoBehaviour;
		checker.SendMessage("AssignQuestIndex", 0, SendMessageOptions.DontRequireReceiver);
		AssiginQuestData[0] = 0;
		checker.SendMessage("GetQuestData");
		Destroy(checker.gameObject);
		return AssiginQuestData[0];
	}
	/// <summary>
	/// Clears only per-run state; lifetime totals and their saved values are left alone.
	/// </summary>
	public void RestDataWhichNeeded()
	{
		RideOnWolf_Times = 0;
		RideOnWolf_Mitune = 0;
		CoinOnWolf = 0;
		CoinWithMagnet = 0;
		mCollectCoin = false;
		mCollectCoin2 = false;
		Tripping = false;
		Dying = false;
		PowerUpsNum = 0;
		ArmorNum  = 0;
		DragonNum  = 0;
		MagnetNum  = 0;
		ScoreX2Num = 0;
		CoinX2Num = 0;
		DieOneRun = 0;
		ObsOneRun = 0;
		TotalFillPowerUpTimes = 0;
	}
	public void SetActiveQuests(int[] quest, int round = -1)
	{
		bool CheckQuestLost = false;
		// Only the first seven entries are copied; a shorter array leaves the later slots with
		// their old ids.
		for(int i=0;i<quest.Length;i++)
		{
			if(i< ActiveQuests.Length)
			{
				ActiveQuests[i] = quest[i];
				if(quest[i] <= 0)
					CheckQuestLost = true;
				// A -1 stops at once: slots before it are already overwritten and AssignQuest is 0
				// in memory only, with nothing saved or rebuilt. Example: {4, 9, -1} sets slots 0
				// and 1 to 4 and 9, then returns.
				if(quest[i] == -1)
				{
					AssignQuest = 0;
					return;
				}
			}
		}
		AssignQuest = 1;
		SPPrefs.SetInt("AssignQuest", 1);
		SaveActiveQuest();
		// The new checkers must exist before ResetQuestData below, because that method finds them
		// by name.
		EnableQuestCheck();
		RestDataWhichNeeded();
		// Example: QuestRound 2 and round 3 send ResetQuestData to the new quests' checkers and
		// set QuestRound to 3. SaveActiveQuest ran earlier, so the new round reaches SPPrefs only
		// on a later save.
		if(round != QuestRound)
		{
			ResetQuestData(quest);
			QuestRound = round;
		}
	}

	/// <summary>
	/// Stores all seven slots, which needs ActiveQuests to hold at least seven entries, then saves
	/// every lifetime counter too.
	/// </summary>
	public void SaveActiveQuest()
	{
		SPPrefs.SetInt("ActiveQuestIndex0",ActiveQuests[0]);
		SPPrefs.SetInt("ActiveQuestIndex1",ActiveQuests[1]);
		SPPrefs.SetInt("ActiveQuestIndex2",ActiveQuests[2]);
		SPPrefs.SetInt("ActiveQuestIndex3",ActiveQuests[3]);
		SPPrefs.SetInt("ActiveQuestIndex4",ActiveQuests[4]);
		SPPrefs.SetInt("ActiveQuestIndex5",ActiveQuests[5]);
		SPPrefs.SetInt("ActiveQuestIndex6",ActiveQuests[6]);
		SaveTotalPrf();
	}

	public void StartWolfTimeCalc()
	{
		RideWolfStartTime = Time.realtimeSinceStartup;
	}
	public void EndWolfTimeCalc()
	{
		RideWolfEndTime = Time.realtimeSinceStartup;
		// Each ride adds whole minutes, truncated: 150 s adds 2 and 59 s adds 0. Without a prior
		// StartWolfTimeCalc, the start is 0 and the whole time since startup is counted.
		RideOnWolf_Mitune += (int)((RideWolfEndTime-RideWolfStartTime)/60);
		RideWolfEndTime = 0;
		RideWolfStartTime =0;
	}

	public void StartWolfCoinCalc()
	{
		StartWolfCoinNum = PlayerStats.currentCoins;
	}

	public void EndWolfCoinCalc()
	{
		EndWolfCoinNum = PlayerStats.currentCoins;
		// Coins gained during the ride go to both the per-run and the lifetime count. Example: 120
		// at the start and 185 at the end adds 65 to each.
		CoinOnWolf += EndWolfCoinNum - StartWolfCoinNum;
		CoinsOnWolfTotal += EndWolfCoinNum - StartWolfCoinNum;
		EndWolfCoinNum =0;
		StartWolfCoinNum = 0;
	}

}
