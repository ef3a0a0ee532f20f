/*
 * Manages the current set of three regular quests through a lazily created singleton. The set
 * number, quest_index, also serves as the score multiplier. InitRegularQuest must run first: it
 * allocates the save arrays and either loads set 1 from the "regular" JSON list or rebuilds the
 * saved set from the "RegularQuest" pref. CheckQuestDone turns counter values into progress, saves
 * a done flag as each quest finishes, and moves on to the next set once all three are finished
 * while the game is in the menu state. ARegularQuest is static, so every caller shares the same
 * three quests.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RegularQuest
{
	private static RegularQuest instance;
	/// <summary>
	/// Path passed to QuestSet.loadJsonFile. The file is reloaded each time a new set is built.
	/// </summary>
	private string quest_url = "JsonFile/QuestDWQ";
	/// <summary>
	/// Mirrors save.quest_index and is returned by GetScoreMultiplierNum.
	/// </summary>
	public static int multiplier = 1;

	public static AData[] ARegularQuest = new AData[3];
	/// <summary>
	/// Set to true only around the setQuestDone calls that replay saved completions during
	/// InitRegularQuest.
	/// </summary>
	public static bool isInitiating = false;

	public static RegularQuest GetInstance()
	{
		if (instance == null)
		{
			instance = new RegularQuest();
		}
		return instance;
	}
	/// <summary>
	/// idx is the 1-based set number and reads entry idx-1 of the regular list; for example, idx 2
	/// reads entry 1. The list must hold at least idx entries. save.index and save.level must
	/// already be allocated by InitRegularQuest.
	/// </summary>
	private void getRegularQuest(int idx)
	{
		// Clears the stored progress of the outgoing set's quests and the collected coin count
		// before the new set overwrites save.index.
		if (save.index != null && save.index [0] >= 0) 
		{
			QuestDataMgr.Instance.ResetQuestData (save.index);
			QuestDataMgr.CollectCoins = 0;
		}

		QuestData.instance.isRegularQuestDone = false;
		QuestData.instance.isRegularRewarded = false;
		QuestSet questSet = new QuestSet();
		List<object> season_quests = questSet.loadJsonFile(quest_url, "regular");
		// Each entry needs a "quests" list of at least three dictionaries, each holding an "index"
		// and a "level".
		List<object> quests = (season_quests[idx - 1] as Dictionary<string, object>)["quests"] as List<object>;

		for (int i = 0; i < 3; ++i)
		{
			Dictionary<string, object> each_quest_dict = quests[i] as Dictionary<string, object>;
			save.index[i] = int.Parse (each_quest_dict ["index"].ToString ());
			save.level[i] = int.Parse(each_quest_dict["level"].ToString());
			ARegularQuest [i] = questSet.getQuest(save.index[i], save.level[i]);
			// A freshly loaded set always starts at zero progress.
			ARegularQuest [i].quest.setPercentageComplished (0f);
		}

		save.quest_index = idx;
		// The multiplier equals the set number, so completing up to set 3 gives a score multiplier
		// of 3.
		PlayerStats.scoreMultiplier = idx;
		multiplier = idx;

		QuestData.instance.iCurIndex[(int)QuestData.QuestType.RegulerQuest_1] = save.index[0];
		QuestData.instance.iCurIndex[(int)QuestData.QuestType.RegulerQuest_2] = save.index[1];
		QuestData.instance.iCurIndex[(int)QuestData.QuestType.RegulerQuest_3] = save.index[2];
		
		// The second argument is the zero-based set position.
		QuestDataMgr.Instance.SetActiveQuests (QuestData.instance.iCurIndex, idx - 1);
		// Called again with the new indices so the new quests' counters start from zero.
		QuestDataMgr.Instance.ResetQuestData (save.index);

		QuestData.instance.CheckQuests (false);

		UIDataMgr.instance.UIQuest.initQuest (new int[]{ARegularQuest [0].quest.GetValue (), ARegularQuest [1].quest.GetValue (), ARegularQuest [2].quest.GetValue ()},
			new int[]{ARegularQuest [0].quest.getGoal (), ARegularQuest [1].quest.getGoal (), ARegularQuest [2].quest.getGoal ()},
			new string[]{ARegularQuest [0].quest.getSentence (), ARegularQuest [1].quest.getSentence (), ARegularQuest [2].quest.getSentence ()}, PlayerStats.scoreMultiplier);
		
		// Layout: fields 0 to 5 alternate index and level, field 6 is the set number, and fields 7
		// to 9 are done flags, all written as 0 for a new set, e.g. "4#1#7#2#9#1#2#0#0#0".
		string data = save.index [0] + "#" + save.level [0] + "#" + save.index [1] + "#" + save.level [1] + "#" + save.index [2] + "#" + save.level [2] + "#" + save.quest_index + "#0#0#0";
		SPPrefs.SetString ("RegularQuest", data);
		SPPrefs.Save ();
	}

	public void InitRegularQuest()
	{
		save.index = new int[3];
		save.level = new int[3];

		// No save exists yet, so the player starts at set 1.
		if (!SPPrefs.HasKey ("RegularQuest"))
		{
			getRegularQuest (1);
		}
		else
		{
			string data = SPPrefs.GetString ("RegularQuest");
			string[] fields = data.Split ("#".ToCharArray ());
			save.index [0] = int.Parse (fields [0]);
			save.level [0] = int.Parse (fields [1]);
			save.index [1] = int.Parse (fields [2]);
			save.level [1] = int.Parse (fields [3]);
			save.index [2] = int.Parse (fields [4]);
			save.level [2] = int.Parse (fields [5]);
			save.quest_index = int.Parse (fields [6]);
			PlayerStats.scoreMultiplier = save.quest_index;
			multiplier = save.quest_index;

			// Fields 7 to 9 hold a 1 for each quest already finished.
			int[] prev_status = {int.Parse (fields [7]), int.Parse (fields [8]), int.Parse (fields [9])};

			QuestSet questSet = new QuestSet ();
			ARegularQuest [0] = questSet.getQuest (save.index [0], save.level [0]);
			ARegularQuest [1] = questSet.getQuest (save.index [1], save.level [1]);
			ARegularQuest [2] = questSet.getQuest (save.index [2], save.level [2]);

			// Progress is the stored counter for that quest index divided by its goal; for
			// example, 30 of 50 gives 0.6.
			ARegularQuest [0].quest.setPercentageComplished ((double)QuestData.instance.iAllQuests [save.index [0]] / ARegularQuest [0].quest.getGoal ());
			ARegularQuest [1].quest.setPercentageComplished ((double)QuestData.instance.iAllQuests [save.index [1]] / ARegularQuest [1].quest.getGoal ());
			ARegularQuest [2].quest.setPercentageComplished ((double)QuestData.instance.iAllQuests [save.index [2]] / ARegularQuest [2].quest.getGoal ());
			// A saved done flag overrides the computed ratio whatever the counter now holds.
			if (prev_status [0] == 1)
				ARegularQuest [0].quest.setPercentageComplished (1);
			if (prev_status [1] == 1)
				ARegularQuest [1].quest.setPercentageComplished (1);
			if (prev_status [2] == 1)
				ARegularQuest [2].quest.setPercentageComplished (1);

			QuestData.instance.iCurIndex[(int)QuestData.QuestType.RegulerQuest_1] = save.index [0];
			QuestData.instance.iCurIndex[(int)QuestData.QuestType.RegulerQuest_2] = save.index [1];
			QuestData.instance.iCurIndex[(int)QuestData.QuestType.RegulerQuest_3] = save.index [2];

			QuestDataMgr.Instance.SetActiveQuests (QuestData.instance.iCurIndex, save.quest_index - 1);

			UIDataMgr.instance.UIQuest.initQuest (new int[]{QuestData.instance.iAllQuests [save.index [0]], QuestData.instance.iAllQuests [save.index [1]],
				QuestData.instance.iAllQuests [save.index [2]]}, new int[]{ARegularQuest [0].quest.getGoal (), ARegularQuest [1].quest.getGoal (), ARegularQuest [2].quest.getGoal ()},
				new string[]{ARegularQuest [0].quest.getSentence (), ARegularQuest [1].quest.getSentence (), ARegularQuest [2].quest.getSentence ()}, PlayerStats.scoreMultiplier);

			for (int i = 0; i < 3; ++i)
			{
				if (prev_status [i] == 1)
				{
					isInitiating = true;
					UIDataMgr.instance.UIQuest.setQuestDone (i, ARegularQuest [i].quest.getGoal (), ARegularQuest [i].quest.getGoal ());
					isInitiating = false;
					// Inactive quests are counted as done by CheckQuestDone without being saved or
					// shown again.
					ARegularQuest [i].active = false;
				}
			}
		}
	}

	/// <summary>
	/// A quest that reports itself done gets progress 1; otherwise progress is GetValue divided by
	/// goal. Quests that were inactive beforehand only add to doneCount. An active quest that
	/// reaches 1 becomes inactive and triggers a rewrite of the save string. Every quest that was
	/// active at the start of the call updates the UI.
	/// </summary>
	public void CheckQuestDone()
	{
		int doneCount = 0;
		for (int i = 0; i < 3; ++i) {
			if (!ARegularQuest [i].quest.isQuestDone ())
			{
				ARegularQuest [i].quest.setPercentageComplished ((double)ARegularQuest [i].quest.GetValue () / ARegularQuest [i].quest.getGoal ());
			} else
			{
				ARegularQuest [i].quest.setPercentageComplished (1);
			}
			if (!ARegularQuest [i].active) {
				doneCount++;
			} else 
			{
				if (ARegularQuest [i].quest.percentageComplished () >= 1) {
					doneCount++;
					ARegularQuest [i].active = false;



					// Same layout as the new-set string, but each flag is 1 once that quest's
					// progress reaches 1.
					string data = save.index[0] + "#" + save.level[0] + "#" + save.index [1] + "#" + save.level [1] + "#" + save.index [2] + "#" + save.level [2] +
						"#" + save.quest_index + "#" + ((ARegularQuest [0].quest.percentageComplished () < 1) ? "0" : "1") +
						"#" + ((ARegularQuest [1].quest.percentageComplished () < 1) ? "0" : "1") +
						"#" + ((ARegularQuest [2].quest.percentageComplished () < 1) ? "0" : "1");
					SPPrefs.SetString ("RegularQuest", data);
					SPPrefs.Save ();
				}
				UIDataMgr.instance.UIQuest.setQuestDone (i, ARegularQuest [i].quest.GetValue (), ARegularQuest [i].quest.getGoal ());
			}
		}
		if (doneCount == 3)
		{
			QuestData.instance.isRegularQuestDone = true;
			// Outside the menu state the set stays marked done but is not advanced. Because
			// finished quests stay inactive, a later call made in the menu state still counts 3
			// and advances the set.
			if (GameStates.state == State.STATE_MENU)
			{
			    QuestData.instance.isRegularRewarded = true;

				UICommon.instance.Congratulations ("CURRENT QUEST SET COMPLETED!\nYOUR SCORE MULTIPLIER IS UPGRADED TO ", (save.quest_index + 1).ToString () );
				// For example, completing set 2 shows 3 in the message and then loads set 3.
				getRegularQuest (save.quest_index + 1);


			}
		}
	}

	/// <summary>
	/// Advances to the next set without checking whether the current one is complete.
	/// </summary>
	public void UpdateRegularQuest()
	{
		getRegularQuest (save.quest_index + 1);
	}

	/// <summary>
	/// val must hold three values, in the same order as the quests.
	/// </summary>
	public void SetCurrentData(int[] val)
	{
		ARegularQuest [0].quest.setValue (val [0]);
		ARegularQuest [1].quest.setValue (val [1]);
		ARegularQuest [2].quest.setValue (val [2]);
	}

	public int GetScoreMultiplierNum()
	{
		return multiplier;
	}

	/// <summary>
	/// Returns each finished quest's goal and 0 for each active quest, e.g. {0, 50, 0}.
	/// </summary>
	public int[] CheckTickDone()
	{
         int[] stat = { ARegularQuest[0].active ? 0 : ARegularQuest[0].quest.getGoal(), 
			             ARegularQuest[1].active ? 0 : ARegularQuest[1].quest.getGoal(),
						 ARegularQuest[2].active ? 0 : ARegularQuest[2].quest.getGoal()};
		return stat;
	}

	/// <summary>
	/// In-memory copy of the fields persisted in the "RegularQuest" pref.
	/// </summary>
	private struct RegulerQuestSave
	{
        public int[] index;
        public int[] level;
		public int quest_index;
	}
	private RegulerQuestSave save;
}
