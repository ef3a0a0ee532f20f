/*
 * Builds one quest's data from the JSON quest list. The entry at a given position supplies the
 * keyword and a sentence template, and the level fills the template's placeholders and becomes the
 * quest's goal.
 */
using UnityEngine;

public class QuestSet
{
    JsonQuest[] jsonQuests = new JsonQuest[57];
    
    public QuestSet()
	{
        
	    
	}
    public System.Collections.Generic.List<object> loadJsonFile(string url, string name) 
    {
        UnityEngine.TextAsset file = (UnityEngine.TextAsset)Resources.Load(url);
        string text = file.ToString();
        System.Collections.Generic.Dictionary<string, object> sysDic = ZHMiniJSON.Json.Deserialize(text) as System.Collections.Generic.Dictionary<string, object>;
        System.Collections.Generic.List<object> quest_list = sysDic[name] as System.Collections.Generic.List<object>;
        return quest_list;
    }
    /// <summary>
    /// The JSON file is reloaded and parsed on every call. Lookup uses the array position, not the
    /// parsed index field, and a list longer than 57 entries would overrun jsonQuests.
    /// </summary>
    public AData getQuest(int index, int level)
	{
	    AData data;

        int i = 0;
        //读Json
        System.Collections.Generic.List<object> quest_list = loadJsonFile("JsonFile/Quests_1", "quests");
        for (i = 0; i < quest_list.Count; i++)
        {
            System.Collections.Generic.Dictionary<string, object> quest = quest_list[i] as System.Collections.Generic.Dictionary<string, object>;
            jsonQuests[i].index = int.Parse(quest["index"].ToString());
            jsonQuests[i].sentence = quest["sentence"].ToString();
            jsonQuests[i].keyword = quest["keyword"].ToString();
        }


	    data.active = true;
		
		data.index = index;
		
		data.keyword = jsonQuests[index].keyword;
        string str = jsonQuests[index].sentence;
        // With level 3, the template "collect #num coin#alter(:s)" becomes "COLLECT 3 COINS".
        // Level 1 drops the suffix, giving "COLLECT 1 COIN".
        str = str.Replace("#num", level.ToString());
		if(level == 1){
			str = str.Replace("#alter(:s)",string.Empty);
		}
		else{
			str = str.Replace("#alter(:s)","s");
		}
        str = str.ToUpper();
	    data.quest = new AQuestType(level, str);
		
        return data;
	}
	
}
