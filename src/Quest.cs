/*
 * Tracks one quest's level and goal, and stores the level through SPPrefs under the quest type's
 * name. Initialize must run first. CheckGoal latches completion, UpdateQuest advances to the next
 * goal and clears the latch, and SaveQuset stores the level.
 */
using System;
using UnityEngine;

public class Quest
{
    public QuestType type;
    private int level;
    public int goal;
    public Array goals;
    private Boolean isComplete;

    public Quest()
    {
    }

    public int GetLevel()
    {
        return level;
    }

    public void Initialize(QuestType type, Array arr)
    {
        goals = arr;

        this.type = type;
        level = SPPrefs.GetInt(type.ToString(), 0);

        if (goals.Length > 0)
        {
            if (level < goals.Length)
            {
                goal = (int)goals.GetValue(level);
            }
            else
            {
                // Past the last listed goal, each level adds 500 per level to the last goal: goals
                // {100, 200, 300} at level 5 give 300 + 5 * 500 = 2800.
                goal = (int)goals.GetValue(goals.Length-1) + level * 500;
            }
        }
        else
        {
            goal = 1000000;
        }
    }

    public Boolean IsComplete()
    {
        return isComplete;
    }

    public void CheckGoal(int currentGoal)
    {
        // Completion stays set when a later value is lower; only UpdateQuest clears it.
        if (goal <= currentGoal)
        {
            isComplete = true;

        }

        return;
    }

    public void UpdateQuest()
    {
        level++;
        if (level < goals.Length)
        {
            goal = (int)goals.GetValue(level);
        }
        else
        {
            goal = (int)goals.GetValue(goals.Length - 1) + level * 500;
        }
        
        isComplete = false;

        if (Debug.isDebugBuild)
        {
            Logger.log("QUEST UPDATED !!!!! now level " + level);
        }


    }

    public void SaveQuset()
    {
        SPPrefs.SetInt(type.ToString(), level);

    }

    public void ResetQuest()
    {
        SPPrefs.SetInt(type.ToString(), 0);

    }
}
