using UnityEngine;

public class AQuestType
{
	private int goal;//目标
	private string sentence;//对应的字符串
	private bool isDone;//任务是否完成
	private double percent;//完成过程中的百分比 
	private int cur;
	
	
	public AQuestType(int GoalValue, string Sentence)
	{
	    goal = GoalValue;
		sentence = Sentence;
	}
	public int getGoal()
	{
	    return goal;
	}
	public void setGoal(int val)
	{
	    this.goal = val;
	}
	public string getSentence()
	{
	    return sentence;
	}
	public void setSentence(string s)
	{
	    this.sentence = s;
	}
	
	public bool isQuestDone()
	{
	    return this.isDone;	
	}
	public void setQuestDone()
	{
	    // Completion pins the current value to the goal.
	    this.isDone = true;
		this.cur = goal;
	}
	
	public double percentageComplished()
	{
	    return this.percent;
	}
	public void setPercentageComplished(double percentage)
	{
	    percent = percentage;
		if(percentage >= 1)		
			setQuestDone();
			
	}


    public int GetValue()
    {
        return this.cur;
    }

    public void setValue(int val)
    {
        this.cur = val;
    }

    /// <summary>
    /// Progress is the fraction cur / goal, and the check returns true once cur reaches goal, as
    /// the quest is then marked done.
    /// </summary>
    public bool check(string keyword)
    {
        //分类统计 暂时不用keyword 来做分类统计
        this.setPercentageComplished((double)cur / goal);
        if (goal > cur)
        {
            return false;
        }
        else
		{
			return true; 
		}
    }

}
