/*
 * Drives the quest tabs: a five-day daily quest row, three weekly quests with a countdown to the
 * end of the week, and three quests with a combined progress bar and a multiplier. Each init
 * method lays out one section from the values it is given, and the matching set method updates one
 * cell later. The set methods depend on state the init methods leave behind: iDaily from
 * initDailyQuest and questProgress from initQuest. Quest progress is also passed on to
 * UIDataMgr.instance.UIPost.
 */
using UnityEngine;
using System;


public class PanelQuestTabs : MonoBehaviour {

	public static PanelQuestTabs instance;

	public GameObject[] DailyCell = new GameObject[5];
	public GameObject DailyLabel;
	public GameObject DailyProcess;
	
	public GameObject[] WeeklyCell = new GameObject[3];
	public GameObject TimeLabel;
	
	public GameObject[] QuestCell = new GameObject[3];
	public GameObject QuestProcess;
	public GameObject QuestMultiplier;

	/// <summary>
	/// Current day number, from 1 to 5; setDailyProcess uses it to find the cell to tick.
	/// </summary>
	private int iDaily;
	private double[] questProgress;


	void Awake(){

		instance = this;

	}
	
    // Update is called once per frame
	void Update ()
    {
		timeRemain();
	}

	/// <summary>
	/// Requires initDailyQuest to have set iDaily. When cur reaches goal, today's cell switches
	/// from icon to check; the label caps cur at goal, so 7 of 5 reads "5 / 5".
	/// </summary>
	public void setDailyProcess(int cur, int goal){
		double process = (double)cur / (double)goal;
		DailyProcess.GetComponent<UIaProgessBar>().SetValue(process);
		if (process >= 1.0) {
			DailyCell[iDaily - 1].transform.FindChild("SpriteIcon").gameObject.SetActive(false);
			
			DailyCell[iDaily - 1].transform.FindChild("SpriteCheck").gameObject.SetActive(true);
		}
        transform.FindChild("Panel/PanelBody/PanelDaily/PanelShow/LabelProgress").GetComponent<UILabel>().text = (cur > goal ? goal : cur) + " / " + goal;
    }

	/// <summary>
	/// The cells for days 1 to day get the off look and a check, and later days get the normal
	/// look. The current day (index day-1) is then given its icon back, so it stays unchecked until
	/// setDailyProcess reports it done. For example, day 3 checks cells 0 and 1, and cell 2 shows
	/// the off background with an icon.
	/// </summary>
	public void initDailyQuest(int day, string dailyQuest){
		iDaily = day;
		DailyLabel.transform.GetComponent<UILabel> ().text = dailyQuest;

		for (int i = 0; i < day; i++) {
            DailyCell[i].transform.FindChild("LabelDay").gameObject.SetActive(false);
            DailyCell[i].transform.FindChild("LabelDayOFF").gameObject.SetActive(true);
            DailyCell[i].transform.FindChild("SpriteCell0").gameObject.SetActive(false);
            DailyCell[i].transform.FindChild("SpriteCell0_OFF").gameObject.SetActive(true);
            DailyCell[i].transform.FindChild("SpriteIcon").gameObject.SetActive(false);
            DailyCell[i].transform.FindChild("SpriteCheck").gameObject.SetActive(true);
		}
		for (int i = day; i < 5; i ++) {
            DailyCell[i].transform.FindChild("LabelDay").gameObject.SetActive(true);
            DailyCell[i].transform.FindChild("LabelDayOFF").gameObject.SetActive(false);
            DailyCell[i].transform.FindChild("SpriteCell0").gameObject.SetActive(true);
            DailyCell[i].transform.FindChild("SpriteCell0_OFF").gameObject.SetActive(false);
            DailyCell[i].transform.FindChild("SpriteIcon").gameObject.SetActive(true);
            DailyCell[i].transform.FindChild("SpriteCheck").gameObject.SetActive(false);
		}

        DailyCell[day-1].transform.FindChild("SpriteIcon").gameObject.SetActive(true);
        DailyCell[day-1].transform.FindChild("SpriteCheck").gameObject.SetActive(false);
	}

    /// <summary>
    /// Same weekly countdown as the prize panel; it runs every frame from Update.
    /// </summary>
    private void timeRemain()
    {
        DateTime CurTime = DateTime.Now;
        int daysLeft = 7 - (int)CurTime.DayOfWeek;
        string dayLabel = daysLeft.ToString() + " DAYS AND ";
        if (daysLeft == 7)
        {
            daysLeft = 0;
            dayLabel = daysLeft.ToString() + " DAY AND ";
        }
        else if(daysLeft == 1)
        {
            dayLabel = daysLeft.ToString() + " DAY AND ";
        }
        string timeLeft = dayLabel + (23 - CurTime.Hour).ToString().PadLeft(2, '0') + ":" + (59 - CurTime.Minute).ToString().PadLeft(2, '0') + ":" + (59 - CurTime.Second).ToString().PadLeft(2, '0') + " REMAINS!";

        TimeLabel.transform.GetComponent<UILabel>().text = timeLeft;
    }

    /// <summary>
    /// at least 0, at most 1
    /// </summary>
    double LimitInOne(double val)
    {
        return val < 0 ? 0 : (val > 1 ? 1 : val);
    }

	/// <summary>
	/// Expects three entries in each array. A negative cur matches neither branch and leaves the
	/// done/undone panels as they were. The progress bar gets the raw ratio, while the label caps
	/// cur at goal.
	/// </summary>
	public void initWeeklyQuest(string[] item, int[] cur, int[] goal)
    {
		for (int i = 0; i < 3; i ++) {
            if (cur[i] >= 0 && cur[i] < goal[i])
            {
                WeeklyCell[i].transform.FindChild("PanelDone").gameObject.SetActive(false);
                WeeklyCell[i].transform.FindChild("PanelUndone").gameObject.SetActive(true);
            }
            else if (cur[i] >= goal[i])
            {
                WeeklyCell[i].transform.FindChild("PanelDone").gameObject.SetActive(true);
                WeeklyCell[i].transform.FindChild("PanelUndone").gameObject.SetActive(false);
            }

            WeeklyCell[i].transform.FindChild("SpriteBar").transform.GetComponent<UIaProgessBar>().SetValue((double)cur[i] / (double)goal[i]);

            WeeklyCell[i].transform.FindChild("PanelDone/Label5Content").GetComponent<UILabel>().text = item[i];
            WeeklyCell[i].transform.FindChild("PanelUndone/Label5Content").GetComponent<UILabel>().text = item[i];
            WeeklyCell[i].transform.FindChild("LabelProgress").GetComponent<UILabel>().text = (cur[i] > goal[i] ? goal[i] : cur[i]) + " / " + goal[i];
		}
	}

	/// <summary>
	/// Only switches a cell to done; it never switches one back to undone.
	/// </summary>
	public void setWeeklyProcess(int index, int cur, int goal){
		WeeklyCell [index].transform.FindChild ("SpriteBar").transform.GetComponent<UIaProgessBar>().SetValue ((double)cur / (double)goal);
		WeeklyCell [index].transform.FindChild ("LabelProgress").GetComponent<UILabel> ().text = cur > goal ? (goal + " / " + goal) : (cur + " / " + goal);
		if (cur >= goal) {
			WeeklyCell[index].transform.FindChild ("PanelDone").gameObject.SetActive (true);
			WeeklyCell[index].transform.FindChild ("PanelUndone").gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Each ratio is clamped to the range 0–1 in place before it drives the bar, the completed look
	/// (check, on sprite, dark red label) and the overall mean.
	/// </summary>
	public void initQuest(int[] cur, int[] goal, string[] item, int multiplier)
    {
        // questProgress shares this array, so the clamping below also changes questProgress.
        double[] val = { (double)cur[0]/(double)goal[0], (double)cur[1] / (double)goal[1], (double)cur[2] / (double)goal[2] };
		questProgress = val;
		for (int i = 0; i < 3; i ++) {
            if (val[i] > 1)
            {
                val[i] = 1;
            }
            if (val[i] < 0)
            {
                val[i] = 0;
            }
            QuestCell[i].transform.FindChild("SpriteBar").GetComponent<UIaProgessBar>().SetValue(val[i]);

            if (val[i] >= 1)
            {
                QuestCell[i].transform.FindChild("Sprite_ON").gameObject.SetActive(true);
                QuestCell[i].transform.FindChild("Sprite_OFF").gameObject.SetActive(false);
                QuestCell[i].transform.FindChild("SpriteCheck").gameObject.SetActive(true);
                QuestCell[i].transform.FindChild("Label").GetComponent<UILabel>().color = new Color(0.5f, 0.2f, 0.2f);
            }
            else
            {
                QuestCell[i].transform.FindChild("Sprite_ON").gameObject.SetActive(false);
                QuestCell[i].transform.FindChild("Sprite_OFF").gameObject.SetActive(true);
                QuestCell[i].transform.FindChild("SpriteCheck").gameObject.SetActive(false);
                QuestCell[i].transform.FindChild("Label").GetComponent<UILabel>().color = new Color(1f,1f,1f);
            }
            // cur is the caller's array, so raising a negative value to 0 here also changes what
            // the caller and InitPostQuest see.
            if (cur[i] < 0)
            {
                cur[i] = 0;
            }
            QuestCell[i].transform.FindChild("Label").transform.GetComponent<UILabel>().text = item[i];
            QuestCell[i].transform.FindChild("LabelProgress").GetComponent<UILabel>().text = (cur[i] > goal[i] ? goal[i] : cur[i]) + " / " + goal[i];
            
		}

		QuestMultiplier.GetComponent<UILabel> ().text = multiplier.ToString();
        // The overall bar is the mean of the three clamped ratios. For example, 1.0, 0.5 and 0
        // give 0.5.
        double process = (LimitInOne(val[0]) + LimitInOne(val[1]) + LimitInOne(val[2]))/3;
        QuestProcess.GetComponent<UIaProgessBar>().SetValue(process);
        UIDataMgr.instance.UIPost.InitPostQuest(cur, goal, item);
    }

	/// <summary>
	/// Requires initQuest to have run first, since it sets questProgress. The unclamped ratio is
	/// stored; only the overall mean is clamped.
	/// </summary>
	public void setQuestDone (int index, int cur, int goal){
		double val = (double)cur / (double)goal;
		questProgress [index] = val;
		double process = (LimitInOne (questProgress [0]) + LimitInOne (questProgress [1]) + LimitInOne (questProgress [2])) / 3;
		QuestCell [index].transform.FindChild ("SpriteBar").transform.GetComponent<UIaProgessBar>().SetValue (val);
		QuestCell [index].transform.FindChild ("LabelProgress").GetComponent<UILabel> ().text = (cur > goal ? goal : cur) + " / " + goal;
        UIDataMgr.instance.UIPost.SetQuestDone(index,cur,goal);
        // Completion only turns the on look and check on; a later lower value does not turn them
        // back off, and the label colour is left unchanged.
        if (val >= 1)
        {
            QuestCell[index].transform.FindChild("Sprite_ON").gameObject.SetActive(true);
            QuestCell[index].transform.FindChild("Sprite_OFF").gameObject.SetActive(false);
            QuestCell[index].transform.FindChild("SpriteCheck").gameObject.SetActive(true);
        }
		QuestProcess.transform.GetComponent<UIaProgessBar> ().SetValue (process);
	}

	public void setQuestMultiplier(int val){
		QuestMultiplier.transform.GetComponent<UILabel>().text = val.ToString ();
	}

}
