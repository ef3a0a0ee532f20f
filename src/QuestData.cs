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

        // ToShortTimeString normally has no seconds part, so the quests reset reliably only if a
        // frame lands exactly on 02:00:00.
        if (strToday.Equals("00:00:00") || (currentTime.Hour == 2 && currentTime.Minute == 0 && currentTime.Second == 0))
        {
            DQuest.InitDailyQuest();
            
            //每周一 （周一为星期第一天）
            if (currentTime.DayOfWeek == System.DayOfWeek.Monday)
            {
                WQuest.InitWeeklyQuest();
                // Weekly quests and the weekly rank reset on Monday only.
                SPPrefs.SetInt("highestCurWeekRank", 0); 
            }
        }
    }
	
	void UIInitQuest()
	{
        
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
        // The JSON must have at least 56 quests, or indexing past its end throws. Missing keys are
        // created as 0 so GetInt always finds a stored value.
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
        SPPrefs.SetInt(szAllQuests[index], value);
    }

    public void CheckQuests( bool shouldCheck = true)
    {
        int[] temp = QuestDataMgr.Instance.GetDataFromAssignArray();
        string logdata = string.Empty;
        // Slots map as follows: 0 is daily, 1–3 are weekly, and 4–6 are regular. Negative progress
        // is stored as 0, but the daily, weekly and regular objects are refreshed on every pass of
        // the loop. An iCurIndex entry still at -1 makes SetValue throw.
        for (int i = 0; i < 7; i++)
        {
            logdata +=  temp[i] + "\t\t";
            if (temp[i] < 0)
            {
                temp[i] = 0;
            }
            SetValue(iCurIndex[i], temp[i]);
            DQuest.SetCurrentData(temp[0]);
            WQuest.SetCurrentData(new int[3] { temp[1], temp[2], temp[3] });
            RQuest.SetCurrentData(new int[3] { temp[4], temp[5], temp[6] });
        }
        Logger.logError(logdata);
        if (shouldCheck)
        {
            DQuest.CheckDailyQuest();
            WQuest.CheckWeeklyQuest();
            RQuest.CheckQuestDone();
        }
    }

    public void CheckRegularQuests()
    {
        int[] temp = QuestDataMgr.Instance.GetDataFromAssignArray();
        for (int i = 4; i < 7; i++)
        {
            Transform temptra = UIDataMgr.instance.UIPost.PostQuestCell[i - 4].transform.FindChild("OFF");
            if (temptra.gameObject.activeSelf)
            {
                if (temp[i] < 0)
                {
                    temp[i] = 0;
                }
                string str = temptra.FindChild("PanelBar/LabelProgress").GetComponent<UILabel>().text;
                // The label reads "cur / goal". After splitting on spaces and slashes, value[1] is
                // the goal.
                string[] value = str.Split(new char[] { ' ', '/' }, System.StringSplitOptions.RemoveEmptyEntries);
                int temple = int.Parse(value[1]);

                temptra.FindChild("PanelBar/SpriteBar").GetComponent<UIaProgessBar>().SetValue((double)temp[i] / temple);
                // The label value is clamped to 0..goal, but the bar receives the raw ratio.
                temptra.FindChild("PanelBar/LabelProgress").GetComponent<UILabel>().text = Mathf.Clamp(temp[i], 0, temple) + " / " + temple;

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
