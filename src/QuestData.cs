/*
 * Loads one progress value per quest keyword from the JSON quest list. It keeps the values in
 * iAllQuests and the matching SPPrefs keys in szAllQuests, then starts the daily, weekly and
 * regular quest sets at Start. CheckQuests takes the seven active values from QuestDataMgr, stores
 * them at the indexes held in iCurIndex, and passes them on to the three quest sets.
 * CheckRegularQuests redraws the regular-quest progress bars, and Update re-creates the daily
 * quests at fixed times and the weekly ones on Mondays.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestData : MonoBehaviour {
	
    /// <summary>
    /// Slots of iCurIndex after the daily quest in slot 0.
    /// </summary>
    public enum QuestType
    {
        WeeklyQuest_1 = 1,
        WeeklyQuest_2,
        WeeklyQuest_3,
        RegulerQuest_1,
        RegulerQuest_2,
        RegulerQuest_3
    }

    public static QuestData instance;
    public bool isDailyQuestDone = false;
    public bool isDailyRewarded = false;

    public bool isWeeklyQuestDone = false;
    public bool isWeeklyRewarded = false;

    public bool isRegularQuestDone = false;
    public bool isRegularRewarded = false;

    public int[] iAllQuests = new int[56];
    public string[] szAllQuests = new string[56];

    /// <summary>
    /// Slot 0 is the daily quest, slots 1 to 3 are weekly and slots 4 to 6 are regular, each
    /// holding an index into iAllQuests. They must be set before CheckQuests runs, because SetValue
    /// with -1 is out of range.
    /// </summary>
    public int[] iCurIndex = new int[7] { -1, -1, -1, -1, -1, -1, -1 };

    private DailyQuest DQuest = DailyQuest.GetInstance();
    private WeeklyQuest WQuest = WeeklyQuest.GetInstance();
    private RegularQuest RQuest = RegularQuest.GetInstance();


    private static QuestData _instance = null;
    void Awake()
    {
        instance = this;
        
    } 

	// Use this for initialization
    void Start()
    {
        UIInitQuest();

        UIDataMgr.instance.UIProfile.initStatistics();
    }

    // Update is called once per frame
    void Update()
    {
        System.DateTime currentTime = System.DateTime.Now;
        string strToday = System.DateTime.Now.ToShortTimeString();

        // The condition holds on every frame within that exact second, so the reset can run
        // several times. On a Monday it also resets the weekly quests and the stored
        // highestCurWeekRank.
        if (strToday.Equals("00:00:00") || (currentTime.Hour == 2 && currentTime.Minute == 0 && currentTime.Second == 0))
        {
            DQuest.InitDailyQuest();
            
            //每周一 （周一为星期第一天）
            if (currentTime.DayOfWeek == System.DayOfWeek.Monday)
            {
                WQuest.InitWeeklyQuest();
                SPPrefs.SetInt("highestCurWeekRank", 0); 
            }
        }
    }
	
	void UIInitQuest()
	{
        
        // Saved values are loaded before the three quest sets are initialised.
        InitQuestData();
        DQuest.InitDailyQuest();
        WQuest.InitWeeklyQuest();
        RQuest.InitRegularQuest();
        
	}
	
    void InitQuestData()
    {
        TextAsset file = (TextAsset)Resources.Load("JsonFile/Quests_1");
        string text = file.ToString();

        Dictionary<string, object> sysDic = ZHMiniJSON.Json.Deserialize(text) as Dictionary<string, object>;

        List<object> quest_list = sysDic["quests"] as List<object>;
        // The JSON list needs at least 56 entries. A keyword seen for the first time is stored
        // with the value 0.
        for (int i = 0; i < iAllQuests.Length; i++)
        {
            Dictionary<string, object> quest = quest_list[i] as Dictionary<string, object>;

            string key = quest["keyword"].ToString();

            if (!SPPrefs.HasKey(key))
                SPPrefs.SetInt(key, 0);

            iAllQuests[i] = SPPrefs.GetInt(key);
            szAllQuests[i] = key;
        }
    }

    void SetValue(int index, int value)
    {

        iAllQuests[index] = value;
        // The in-memory value and its saved key are updated together.
        SPPrefs.SetInt(szAllQuests[index], value);
    }

    public void CheckQuests( bool shouldCheck = true)
    {
        int[] questValues = QuestDataMgr.Instance.GetDataFromAssignArray();
        string logdata = string.Empty;
        for (int i = 0; i < 7; i++)
        {
            logdata +=  questValues[i] + "\t\t";
            // Negative values are stored as 0.
            if (questValues[i] < 0)
            {
                questValues[i] = 0;
            }
            SetValue(iCurIndex[i], questValues[i]);
            // These calls sit inside the loop, so they run seven times, and only the last pass
            // hands over values that have all been clamped.
            DQuest.SetCurrentData(questValues[0]);
            WQuest.SetCurrentData(new int[3] { questValues[1], questValues[2], questValues[3] });
            RQuest.SetCurrentData(new int[3] { questValues[4], questValues[5], questValues[6] });
        }
        Logger.logError(logdata);
        // With shouldCheck false, the values are stored and passed on without running the quest
        // checks.
        if (shouldCheck)
        {
            DQuest.CheckDailyQuest();
            WQuest.CheckWeeklyQuest();
            RQuest.CheckQuestDone();
        }
    }

    public void CheckRegularQuests()
    {
        int[] questValues = QuestDataMgr.Instance.GetDataFromAssignArray();
        // Slots 4 to 6 map to post cells 0 to 2. Cells whose OFF child is inactive are left
        // unchanged.
        for (int i = (int)QuestType.RegulerQuest_1; i < 7; i++)
        {
            Transform offCell = UIDataMgr.instance.UIPost.PostQuestCell[i - (int)QuestType.RegulerQuest_1].transform.FindChild("OFF");
            if (offCell.gameObject.activeSelf)
            {
                if (questValues[i] < 0)
                {
                    questValues[i] = 0;
                }
                string str = offCell.FindChild("PanelBar/LabelProgress").GetComponent<UILabel>().text;
                // The label reads "cur / goal". After splitting on spaces and slashes, parts[1] is
                // the goal.
                string[] parts = str.Split(new char[] { ' ', '/' }, System.StringSplitOptions.RemoveEmptyEntries);
                int goal = int.Parse(parts[1]);

                // The bar gets cur / goal and the label is clamped to the goal. For example, a
                // value of 14 with the label "3 / 10" sets the bar to 1.4 and the text to "10 /
                // 10".
                offCell.FindChild("PanelBar/SpriteBar").GetComponent<UIaProgessBar>().SetValue((double)questValues[i] / goal);
                offCell.FindChild("PanelBar/LabelProgress").GetComponent<UILabel>().text = Mathf.Clamp(questValues[i], 0, goal) + " / " + goal;

            }
        }
    }

    public int GetDailyReward()
    {
        return DQuest.GetReward();
    }

    public void UpdateRegularQuest()
    {
        RQuest.UpdateRegularQuest();
    }


}
