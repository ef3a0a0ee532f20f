/*
 * Runs a five-day chain of daily quests. Each day a quest is drawn at random from that day's list.
 * Its progress is measured from a baseline counter value taken when it was drawn. The state is
 * kept in SPPrefs as one '#'-joined string. InitDailyQuest must run first: it reads that record
 * and, depending on the days passed and whether the quest was finished, resumes today's quest,
 * moves to the next day's list, or starts over at day one. CheckDailyQuest then updates progress
 * and marks completion, and Restore rewrites the record after each change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyQuest {

	/// <summary>
	/// Saved state of the current quest; baseline is the quest counter's value when the quest was
	/// drawn, so progress counts only what happens afterward.
	/// </summary>
	private struct DailyQuestSave {
		public int index;
		public int level;
		public string date;
		public int day;
		public int baseline;
	}

	private static DailyQuest instance;
	
	private string quest_url = "JsonFile/QuestDWQ";
	private AData ADailyQuest = new AData();

	private DailyQuest.DailyQuestSave save = new DailyQuest.DailyQuestSave();
	private string savekey = "DailyQuest";
	
	public DailyQuest ()
	{
	}

	/// <summary>
	/// Creates the shared instance on first call.
	/// </summary>
	public static DailyQuest GetInstance()
	{
		if (instance == null) {
			instance = new DailyQuest();
		}
		return instance;
	}

	private int getRandomIndex(int max){
		return UnityEngine.Random.Range(0, max);
	}

	/// <summary>
	/// Starts the chain over at day one: clears the done and rewarded flags, draws a day-1 quest,
	/// shows it with its progress, and saves it as not done.
	/// </summary>
	private void resetDailyQuest(){
		
		QuestData.instance.isDailyQuestDone = false;
		QuestData.instance.isDailyRewarded = false;
		
		ADailyQuest = getNewDailyQuest(1);
		
		UIDataMgr uidatamgr = UIDataMgr.instance;
		
		uidatamgr.UIQuest.initDailyQuest(1, ADailyQuest.quest.getSentence());
		// Progress is (counter minus baseline) divided by goal; counter 55, baseline 40 and goal
		// 30 give 0.5.
		ADailyQuest.quest.setPercentageComplished(((double)QuestData.instance.iAllQuests[save.index] - (double)save.baseline) / ADailyQuest.quest.getGoal());
		
		uidatamgr.UIQuest.setDailyProcess(QuestData.instance.iAllQuests[save.index] - save.baseline, ADailyQuest.quest.getGoal());		
		
		Restore(1, 0);

		QuestData.instance.iCurIndex[0] = save.index;
		QuestDataMgr.Instance.SetActiveQuests(QuestData.instance.iCurIndex, -1);
	}

	/// <summary>
	/// Parses both short-date strings and returns the whole days between them: a date saved
	/// yesterday gives 1, and a later saved date gives a negative number.
	/// </summary>
	private int checkDate(string savedate, string curdate){

		DateTime iCurDateTime = Convert.ToDateTime(curdate);
		DateTime iSaveDateTime = Convert.ToDateTime(savedate);
		return iCurDateTime.Subtract(iSaveDateTime).Days;		
	}
	
	private AData getNewDailyQuest(int day){
		
		var result_quest = new AData();
		
		int randomIndex = 0;
		int newQuestIndex = 0;
		int newQuestLevel = 0;
		
		string dayListKey = "daily1";
		
		var packageQuest = new List<object>();
		
		var iQuestSet = new QuestSet();
		
		// Days 1 to 5 map to their own lists; any other value is logged and falls back to the
		// day-1 list.
		switch(day){
		
		case 1:
			dayListKey = "daily1";
			break;
		case 2:
			dayListKey = "daily2";
			break;
		case 3:
			dayListKey = "daily3";
			break;
		case 4:
			dayListKey = "daily4";
			break;
		case 5:
			dayListKey = "daily5";
			break;
		default:
			Logger.logError("Unknown day number in Daily Quest : " + day);
			dayListKey = "daily1";
			break;
		}
		
		packageQuest = iQuestSet.loadJsonFile(quest_url, dayListKey);
		
		// The integer overload of Range excludes max, so the index runs from 0 to Count minus 1.
		randomIndex = getRandomIndex(packageQuest.Count);
		
		var selectedQuest = packageQuest[randomIndex] as Dictionary<string, object>;
		
		newQuestIndex = int.Parse(selectedQuest["index"].ToString());
		newQuestLevel = int.Parse(selectedQuest["level"].ToString());
		
		result_quest = iQuestSet.getQuest(newQuestIndex, newQuestLevel);
		
		QuestData.instance.iCurIndex[0] = newQuestIndex;
		QuestDataMgr.Instance.SetActiveQuests(QuestData.instance.iCurIndex, -1);
		
		// Records the drawn quest with today's date and the current counter as baseline; callers
		// persist it through Restore.
		save.index = newQuestIndex;
		save.level = newQuestLevel;
		save.date = DateTime.Now.ToShortDateString();
		save.day = day;
		save.baseline = QuestDataMgr.Instance.GetQuestValue(newQuestIndex);
		
		return result_quest;
	}


	public void InitDailyQuest(){
 		
		if (SPPrefs.HasKey(savekey))
		{

			string getSave = SPPrefs.GetString(savekey);
			// Pieces are read in order as index, level, date, day, done flag and baseline.
			string[] getSaveArray = getSave.Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

			save.index = int.Parse(getSaveArray[0]);
			save.level = int.Parse(getSaveArray[1]);
			save.date = getSaveArray[2];
			save.day = int.Parse(getSaveArray[3]);

			int isDone = int.Parse(getSaveArray[4]);
			save.baseline = int.Parse(getSaveArray[5]);

			QuestData.instance.iCurIndex[0] = save.index;		
			QuestDataMgr.Instance.SetActiveQuests(QuestData.instance.iCurIndex, -1);

			int diffDay = checkDate(save.date, DateTime.Now.ToShortDateString());
			// Same day: rebuild the saved quest and, if it was finished, show it full and leave it
			// inactive so CheckDailyQuest skips it.
			if (diffDay == 0){

				QuestSet iQuestSet = new QuestSet();

				ADailyQuest = iQuestSet.getQuest(save.index, save.level);

				UIDataMgr uidatamgr = UIDataMgr.instance;

				uidatamgr.UIQuest.initDailyQuest(save.day, ADailyQuest.quest.getSentence());

				ADailyQuest.quest.setPercentageComplished((double)(QuestData.instance.iAllQuests[save.index] - save.baseline) / (double)ADailyQuest.quest.getGoal());

				uidatamgr.UIQuest.setDailyProcess(QuestData.instance.iAllQuests[save.index] - save.baseline, ADailyQuest.quest.getGoal());

				if (isDone >= 1){

					uidatamgr.UIQuest.setDailyProcess(ADailyQuest.quest.getGoal(), ADailyQuest.quest.getGoal());
					ADailyQuest.active = false;
				}
				
			} else if (diffDay > 1 || diffDay < 0){

				// A gap of two or more days, or a saved date after today, breaks the chain.
				resetDailyQuest();
				
			} else if (diffDay == 1){

				// On the next day, an unfinished quest restarts the chain, a finished day 5 wraps
				// to day one, and any other finished day advances.
				if (isDone < 1){

					resetDailyQuest();
					
				} else if (save.day == 5){

					resetDailyQuest();

				} else {

					// getNewDailyQuest sets save.day to the new day before the UI call and Restore
					// read it.
					ADailyQuest = getNewDailyQuest(save.day + 1);

					UIDataMgr uidatamgr = UIDataMgr.instance;
					
					uidatamgr.UIQuest.initDailyQuest(save.day, ADailyQuest.quest.getSentence());
					ADailyQuest.quest.setPercentageComplished(((double)QuestData.instance.iAllQuests[save.index] - (double)save.baseline) / ADailyQuest.quest.getGoal());

					uidatamgr.UIQuest.setDailyProcess(QuestData.instance.iAllQuests[save.index] - save.baseline, ADailyQuest.quest.getGoal());

					Restore(save.day, 0);

				}

			}
		}
		else
		{
			resetDailyQuest();
		}

	}

	public void CheckDailyQuest(){		

		if(ADailyQuest.active){

			ADailyQuest.quest.setPercentageComplished(((double)ADailyQuest.quest.GetValue() - (double)save.baseline) / ADailyQuest.quest.getGoal());		

			UIDataMgr uidatamgr = UIDataMgr.instance;

			uidatamgr.UIQuest.setDailyProcess(ADailyQuest.quest.GetValue() - save.baseline, ADailyQuest.quest.getGoal());
			
			// Reaching 1.0 deactivates the quest, saves it as done and raises isDailyQuestDone.
			if (ADailyQuest.quest.percentageComplished() >= 1.0){
				
				ADailyQuest.active = false;
				
				Restore(save.day, 1);
				
				QuestData.instance.isDailyQuestDone = true;							
			}


		}

	}

	private void Restore(int day, int isDone){

		// Out-of-range input is forced into range: day 7 becomes 1, and isDone 3 becomes 1.
		day = (day > 5 || day < 1) ? 1 : day;
		isDone = (isDone < 1) ? 0 : 1;

		// The record carries today's date, so the next InitDailyQuest measures its day gap from
		// this write.
		string resaveQuest = ADailyQuest.index + "#" + ADailyQuest.quest.getGoal() + "#" + DateTime.Now.ToShortDateString() + "#" + day + "#" + isDone + "#" + save.baseline;

		SPPrefs.SetString(savekey, resaveQuest);
		SPPrefs.Save();

	}

	public int GetReward(){

		// Days are numbered from 1 and the reward lookup from 0, so day 3 asks for entry 2.
		return _Data.instance.GetDailyReward(save.day - 1);

	}

	public void SetCurrentData(int val){

		// Only stores the value; progress and completion update on the next CheckDailyQuest.
		ADailyQuest.quest.setValue(val);

	}
}
