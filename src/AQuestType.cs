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
    /// Progress uses integer division, so the percentage is 0 until cur reaches goal, then 1 or
    /// more. A goal of 0 throws. The check returns true only when cur is strictly greater than
    /// goal.
    /// </summary>
    public bool check(string keyword)
    {
        //分类统计 暂时不用keyword 来做分类统计
        this.setPercentageComplished(cur / goal);
        if (goal >= cur)
        {
            return false;
        }
        else
		{
			return true; 
		}
    }

}
