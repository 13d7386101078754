/*
 * Formats a time span as the countdown text the daily-mission labels show, "hh:mm:ss"; hours past
 * 24 are kept in the hour field and a negative span shows as 00:00:00.
 */
using System;

public static class TimeTool
{
    public static string GetTimeStrByTimeSpan(TimeSpan span)
    {
        if (span < TimeSpan.Zero)
        {
            span = TimeSpan.Zero;
        }
        int hours = (int)span.TotalHours;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, span.Minutes, span.Seconds);
    }
}
