/*
 * Manages three weekly quests that are replaced when the saved date falls in an earlier
 * Monday-to-Sunday week. A quest's progress counts only the gain over a baseline, which is the
 * counter value recorded when the week's quests were chosen. InitWeeklyQuest must run first: it
 * allocates the save arrays, then either starts fresh, restores the saved week, or moves on to the
 * next list entry. CheckWeeklyQuest recomputes progress, saves a flag as each quest finishes, and
 * marks the week done once all three are finished. The save string has 14 '#'-separated fields.
 */
using System;
using System.Collections.Generic;

public class WeeklyQuest
{
	private static WeeklyQuest instance;
	/// <summary>
	/// Monday-first order, so a position plus one gives 1 for Monday through 7 for Sunday, matched
	/// against the English DayOfWeek enum names.
	/// </summary>
	private string[] weekname = {"Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday"};
	private string quest_url = "JsonFile/QuestDWQ";
	private WeeklyQuestSave save;
	private string savekey = "WeeklyQuest";

	/// <summary>
	/// Per instance, unlike the static array in RegularQuest.
	/// </summary>
	private AData[] AWeeklyQuest = new AData[3];

	public static WeeklyQuest GetInstance()
	{
		if(instance == null)
		{
			instance = new WeeklyQuest();
		}
		return instance;
	}

	/// <summary>
	/// weekindex reads entry weekindex+1 of the weekly list, so week 1 uses entry 2. Past the end
	/// the list starts over at entry 0.
	/// </summary>
	private void SwitchWeeklyQuest(int weekindex)
    {
		// A new week always starts with its done and rewarded flags cleared.
		QuestData.instance.isWeeklyQuestDone = false;
		QuestData.instance.isWeeklyRewarded = false;
		int[] index = new int[3];
		int[] level = new int[3];
		// Only baseline is allocated here. save.index and save.level must already exist from
		// InitWeeklyQuest.
		save.baseline = new int[3];
		QuestSet questSet = new QuestSet();
		List<object> season_quests = questSet.loadJsonFile(quest_url, "weekly");
		// The modulo wraps the entry index; for example, with 5 entries, weekindex 4 reads entry
		// 0.
		List<object> quests = (season_quests[(weekindex+1) % season_quests.Count] as Dictionary<string, object>)["quests"] as List<object>;

		for(int i = 0 ;i < 3; ++i)
		{
			Dictionary<string, object> each_quest_dict = quests[i] as Dictionary<string, object>;
			index[i] = int.Parse (each_quest_dict ["index"].ToString ());
			level[i] = int.Parse(each_quest_dict["level"].ToString());
			save.index[i] = index[i];
			save.level[i] = level[i];
			save.date = DateTime.Now.ToShortDateString ();
			save.week_index = weekindex;
			// The baseline is the counter at switch time. For example, a baseline of 120 and a
			// later value of 150 against a goal of 60 give progress 0.5.
			save.baseline [i] = QuestDataMgr.Instance.GetQuestValue (index[i]);
			AWeeklyQuest [i] = questSet.getQuest (index[i], level[i]);
			AWeeklyQuest [i].quest.setPercentageComplished ((double)(QuestData.instance.iAllQuests [save.index [i]]
				- save.baseline [i]) / AWeeklyQuest [i].quest.getGoal ());
		}
		QuestData.instance.iCurIndex [(int)QuestData.QuestType.WeeklyQuest_1] = save.index [0];
		QuestData.instance.iCurIndex [(int)QuestData.QuestType.WeeklyQuest_2] = save.index [1];
		QuestData.instance.iCurIndex [(int)QuestData.QuestType.WeeklyQuest_3] = save.index [2];
		// Passes -1 as the set argument, where regular quests pass a set position.
		QuestDataMgr.Instance.SetActiveQuests (QuestData.instance.iCurIndex, -1);
		UIDataMgr.instance.UIQuest.initWeeklyQuest (new string[]{AWeeklyQuest [0].quest.getSentence (), AWeeklyQuest [1].quest.getSentence (), AWeeklyQuest [2].quest.getSentence ()},
			new int[]{QuestData.instance.iAllQuests [save.index [0]], QuestData.instance.iAllQuests [save.index [1]], QuestData.instance.iAllQuests[save.index[2]]}, new int[]{AWeeklyQuest [0].quest.getGoal (), AWeeklyQuest [1].quest.getGoal (), AWeeklyQuest [2].quest.getGoal ()});

		// Layout: fields 0 to 5 are index and level pairs, field 6 the short date, field 7 the
		// week index, fields 8 to 10 the done flags (0 here), and fields 11 to 13 the baselines.
		string data = save.index [0] + "#" + save.level [0] + "#" + save.index [1] + "#" + save.level [1] + "#" + save.index [2] + "#" + save.level [2] 
			+ "#" + DateTime.Now.ToShortDateString () + "#" + save.week_index + "#0#0#0#" + save.baseline[0] +  "#" + save.baseline[1] +  "#" + save.baseline[2];
		SPPrefs.SetString (savekey, data);
		SPPrefs.Save ();
	}


	/// <summary>
	/// Returns false when the gap is negative or at least 7 days. Otherwise cur_week_idx runs from
	/// 1 for Monday to 7 for Sunday, and a gap of at least that many days means the save came
	/// before this week's Monday. For example, saved on a Friday and checked the next Tuesday: 4 ≥
	/// 2, so it is a new week. Saved on a Monday and checked that Wednesday: 2 &lt; 3, so it is the
	/// same week.
	/// </summary>
	private bool isSameWeek(string savedate, string curdate)
	{

		DateTime saveDateTime = Convert.ToDateTime (savedate);
		DateTime curDateTime = Convert.ToDateTime (curdate);

		// Both dates are parsed from short date strings in the current culture, so they carry no
		// time and the difference is a whole number of days.
		int days = curDateTime.Subtract (saveDateTime).Days;
		if (days >= 7 || days < 0) {
			return false;
		} else 
		{
			int cur_week_idx = 1;
			for (; cur_week_idx <= 7; ++cur_week_idx) 
			{
				if (curDateTime.DayOfWeek.ToString ().Equals (weekname [cur_week_idx - 1]))
					break;
			}
			if (days >= cur_week_idx)
				return false;
		}
		return true;
	}

	public void InitWeeklyQuest()
	{
		save.index = new int[3];
		save.level = new int[3];
		save.baseline  = new int[3];
		if (!SPPrefs.HasKey (savekey)) 
		{
			// On first launch the week index is 1.
			SwitchWeeklyQuest (1);
		} else 
		{
			string data = SPPrefs.GetString (savekey);
			string[] fields = data.Split ("#".ToCharArray ());
			save.index = new int[3];
			save.level = new int[3];
			save.index [0] = int.Parse (fields [0]);
			save.index [1] = int.Parse (fields [2]);
			save.index [2] = int.Parse (fields [4]);
			save.level [0] = int.Parse (fields [1]);
			save.level [1] = int.Parse (fields [3]);
			save.level [2] = int.Parse (fields [5]);
			save.date = fields [6];
			save.week_index = int.Parse(fields[7]);
			// Fields 8 to 10 hold the done flags.
			int[] prev_status = {int.Parse (fields [8]), int.Parse (fields [9]), int.Parse (fields [10])};
			save.baseline [0] = int.Parse (fields [11]);
			save.baseline [1] = int.Parse (fields [12]);
			save.baseline [2] = int.Parse (fields [13]);

			if (isSameWeek (save.date, DateTime.Now.ToShortDateString ())) 
			{
				QuestSet questSet = new QuestSet ();

				AWeeklyQuest [0] = questSet.getQuest (save.index [0], save.level [0]);
				AWeeklyQuest [1] = questSet.getQuest (save.index [1], save.level [1]);
				AWeeklyQuest [2] = questSet.getQuest (save.index [2], save.level [2]);

				AWeeklyQuest [0].quest.setPercentageComplished ((double)(QuestData.instance.iAllQuests [save.index [0]]
					- save.baseline [0]) / AWeeklyQuest [0].quest.getGoal ());
				AWeeklyQuest [1].quest.setPercentageComplished ((double)(QuestData.instance.iAllQuests [save.index [1]]
					- save.baseline [1]) / AWeeklyQuest [1].quest.getGoal ());
				AWeeklyQuest [2].quest.setPercentageComplished ((double)(QuestData.instance.iAllQuests [save.index [2]]
					- save.baseline [2]) / AWeeklyQuest [2].quest.getGoal ());
				// A saved flag marks the quest complete whatever gain the counter now shows.
				if (prev_status [0] >= 1)
					AWeeklyQuest [0].quest.setPercentageComplished (1);
				if (prev_status [1] >= 1)
					AWeeklyQuest [1].quest.setPercentageComplished (1);
				if (prev_status [2] >= 1)
					AWeeklyQuest [2].quest.setPercentageComplished (1);

				QuestData.instance.iCurIndex [(int)QuestData.QuestType.WeeklyQuest_1] = save.index [0];
				QuestData.instance.iCurIndex [(int)QuestData.QuestType.WeeklyQuest_2] = save.index [1];
				QuestData.instance.iCurIndex [(int)QuestData.QuestType.WeeklyQuest_3] = save.index [2];
				QuestDataMgr.Instance.SetActiveQuests (QuestData.instance.iCurIndex, -1);
				UIDataMgr.instance.UIQuest.initWeeklyQuest (new string[]{AWeeklyQuest [0].quest.getSentence (), AWeeklyQuest [1].quest.getSentence (), AWeeklyQuest [2].quest.getSentence ()},
					new int[]{QuestData.instance.iAllQuests [save.index [0]], QuestData.instance.iAllQuests [save.index [1]], QuestData.instance.iAllQuests[save.index[2]]}, new int[]{AWeeklyQuest [0].quest.getGoal (), AWeeklyQuest [1].quest.getGoal (), AWeeklyQuest [2].quest.getGoal ()});					// init weeklyquest informaiton
				for (int i = 0; i < 3; ++i) 
				{
					if (prev_status [i] == 1) 
					{
						UIDataMgr.instance.UIQuest.setWeeklyProcess (i, AWeeklyQuest [i].quest.getGoal (), AWeeklyQuest [i].quest.getGoal ());
						// Inactive quests are later counted as done by CheckWeeklyQuest without
						// being saved or shown again.
						AWeeklyQuest [i].active = false;
					}
				}
			} else
			{
				// A new week moves on by one; for example, a saved week index of 1 becomes 2.
				SwitchWeeklyQuest (save.week_index+1);	// init next weeklyquest 
			}
		}
	}


	public void CheckWeeklyQuest()
	{
		// When all three quests are inactive, the method returns before anything is recomputed or
		// flagged.
		if (!AWeeklyQuest [0].active && !AWeeklyQuest [1].active && !AWeeklyQuest [2].active)
			return;
		UIDataMgr uidatamgr = UIDataMgr.instance;
		double doneCount = 0;
		for (int i = 0; i < 3; ++i) {
			// Uses the quest's own value minus its baseline; for example, (200 − 150) / 100 gives
			// 0.5.
			AWeeklyQuest [i].quest.setPercentageComplished ((double)(AWeeklyQuest [i].quest.GetValue ()
				- save.baseline [i]) / AWeeklyQuest [i].quest.getGoal ());

			if (!AWeeklyQuest [i].active) {
				doneCount = doneCount + 1;
			} else {
				if (AWeeklyQuest [i].quest.percentageComplished () >= 1) {
					doneCount = doneCount + 1;
					AWeeklyQuest [i].active = false;
					// Rewrites the whole save string. The date field is refreshed to today, which
					// always falls in the current week.
					string data = save.index [0] + "#" + save.level [0] + "#" + save.index [1] + "#" + save.level [1] + "#" + save.index [2] + "#" + save.level [2] + "#" +
						DateTime.Now.ToShortDateString () + "#" + save.week_index + "#" + (AWeeklyQuest [0].active ? "0" : "1");
					data += "#" + (AWeeklyQuest [1].active ? "0" : "1");
					data += "#" + (AWeeklyQuest [2].active ? "0" : "1");
					data += "#" + save.baseline [0] + "#" + save.baseline [1] + "#" + save.baseline [2];
					SPPrefs.SetString (savekey, data);
					SPPrefs.Save ();
				}
				// The UI shows the gain since the baseline, not the raw counter.
				uidatamgr.UIQuest.setWeeklyProcess (i, AWeeklyQuest [i].quest.GetValue () - save.baseline [i], AWeeklyQuest [i].quest.getGoal ());	// get quest progress
			}
		}
		if (doneCount == 3)
		{
			QuestData.instance.isWeeklyQuestDone = true;
		}
	}

	/// <summary>
	/// val must hold three values, in the same order as the quests.
	/// </summary>
	public void SetCurrentData(int[] val)
    {
        AWeeklyQuest[0].quest.setValue(val[0]);
		AWeeklyQuest[1].quest.setValue(val[1]);
		AWeeklyQuest[2].quest.setValue(val[2]);
    }

	// define WeeklyQuestSave
	private struct WeeklyQuestSave
	{
		public int[] index;
		public int[] level;
		/// <summary>
		/// Short date string in the current culture's format, parsed back by isSameWeek.
		/// </summary>
		public string date;
		public int week_index;
		/// <summary>
		/// Counter values recorded when the week's quests were chosen; progress is measured as the
		/// gain above them.
		/// </summary>
		public int[] baseline;
	}

}
