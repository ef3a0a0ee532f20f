/*
 * Shows a countdown to the end of the week on the prize page, refreshed every frame from the local
 * clock. When enabled, it fills deadline either from _Data.WeeklyRankDeadline or from the start of
 * the coming Sunday.
 */
using UnityEngine;
using System;

public class PanelProfilePrize : MonoBehaviour {
    DateTime deadline;
    string timeleft;

	// Update is called once per frame
	void Update () {
        DateTime CurTime = DateTime.Now;
        // DayOfWeek counts Sunday as 0. For example, Wednesday (3) gives 4 days, and Sunday's 7
        // becomes 0. The clock part counts down to the coming midnight: at 22:15:30 it shows
        // 01:44:29.
        int daysLeft = 7 - (int)CurTime.DayOfWeek;
        string dayLabel = daysLeft.ToString() + " DAYS AND ";
        if (daysLeft == 7)
        {
            daysLeft = 0;
            dayLabel = daysLeft.ToString() + " DAY AND ";
        }
        else if (daysLeft == 1)
        {
            dayLabel = daysLeft.ToString() + " DAY AND ";
        }
        string timeLeftText = dayLabel + (23 - CurTime.Hour).ToString().PadLeft(2, '0') + ":" + (59 - CurTime.Minute).ToString().PadLeft(2, '0') + ":" + (59 - CurTime.Second).ToString().PadLeft(2, '0') + " REMAINS!";
        transform.FindChild("Panel/PanelBody/PanelItem/A_Desc").GetComponent<UILabel>().text = timeLeftText;
	}

    void OnEnable()
    {
        if (_Data.WeeklyRankDeadline!= null)
        {
            deadline = Convert.ToDateTime(_Data.WeeklyRankDeadline);
        }
        else
        {
            DateTime CurTime = DateTime.Now;
            int daysLeft = 7 - (int)CurTime.DayOfWeek;
            daysLeft = daysLeft == 7 ? 0 : daysLeft;
            // Moves forward daysLeft days, then strips the hours, minutes and seconds, giving
            // 00:00:00 on that day; on a Sunday this is the start of today.
            DateTime CurDeadline = CurTime.AddDays(daysLeft);
            CurDeadline = CurDeadline.AddHours(-CurDeadline.Hour);
            CurDeadline = CurDeadline.AddMinutes(-CurDeadline.Minute);
            CurDeadline = CurDeadline.AddSeconds(-CurDeadline.Second);
            deadline = CurDeadline;
        }
    }
}
