/*
 * Checks each current quest against the matching run or lifetime counter in PlayerStats, records
 * completed quests and advances them to their next level. Restart drives the end-of-run sequence:
 * assign per-run values, evaluate quests, reset temporary data, then store every quest's level.
 */
using UnityEngine;
using System.Collections;

public class QuestManager : MonoBehaviour
{
    public PlayerStats playerStats;

	public ArrayList currentQuests = new ArrayList();
	/// <summary>
	/// UpdateQuests only appends here, so the same Quest object is added once per completion.
	/// </summary>
	public ArrayList completedQuests = new ArrayList();



    public QuestManager()
    {
    }

    public void UpdateQuests(PlayerStats player)
    {
        foreach (Quest quest in currentQuests)
        {
            // A type without a case here is not checked, so that quest keeps its earlier
            // completion state.
            switch(quest.type)
            {
                case QuestType.Coin:
                    quest.CheckGoal(PlayerStats.currentCoins);
                    break;
                case QuestType.Distance:
                    quest.CheckGoal(PlayerStats.currentDistance);
                    break;
                case QuestType.Kill:
                    quest.CheckGoal(PlayerStats.currentZombieKills);
                    break;
                case QuestType.Coin_total:
                    quest.CheckGoal(PlayerStats.totalCoins);
                    break;
                case QuestType.Distance_total:
                    quest.CheckGoal(PlayerStats.totalDistance);
                    break;
                case QuestType.Kill_total:
                    quest.CheckGoal(PlayerStats.totalZombieKills);
                    break;
            }
            if(quest.IsComplete())
            {
                completedQuests.Add(quest);
                // Advancing right after recording clears the completion flag and raises the goal,
                // so the next UpdateQuests call measures against the new goal.
                quest.UpdateQuest();

                if (Debug.isDebugBuild)
                {
                    Logger.log("Updating Quest:  " + quest.type.ToString() + "   level: " + quest.GetLevel());

                }
            }        
        }
    }

    /// <summary>
    /// Writes level 0 to storage for each quest; each Quest's in-memory level and goal stay
    /// unchanged until it is initialized again.
    /// </summary>
    public void ResetQuests()
    {
        foreach (Quest quest in currentQuests)
        {
            quest.ResetQuest();

            if (Debug.isDebugBuild)
            {
                Logger.log("Quest Reseted");
            }
        }        
    }

    public void Restart()
    {
        // Quests are evaluated after assignPerRunValue and before resetTempData, then saved so
        // advanced levels are stored.
        playerStats.assignPerRunValue();
        UpdateQuests(playerStats);
        playerStats.resetTempData();
        SaveQuests();


    }

    public void SaveQuests()
    {
        foreach (Quest quest in currentQuests)
        {
            quest.SaveQuset();

            if (Debug.isDebugBuild)
            {
                Logger.log("Quest Saved");
            }
        }        
    }

    public void Start()
    {
		
    }

    public void OnApplicationQuit()
    {
    }
    
}
