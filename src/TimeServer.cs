/*
 * The game's clock for box timers. instance.Now is the machine's local time plus offset; offset is
 * zero in play and lets a test move the clock forward (TimeServer.instance.offset += ...).
 * SecondToHour formats a countdown in seconds as "hh:mm:ss".
 */
using System;

public class TimeServer
{
    public static readonly TimeServer instance = new TimeServer();

    /// <summary>
    /// 时间偏移，测试用
    /// </summary>
    public TimeSpan offset = TimeSpan.Zero;

    public DateTime Now
    {
        get { return DateTime.Now + offset; }
    }

    /// <summary>
    /// 秒数转 "hh:mm:ss"; a negative count shows 00:00:00.
    /// </summary>
    public static string SecondToHour(float second)
    {
        int total = second > 0 ? (int)second : 0;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", total / 3600, total / 60 % 60, total % 60);
    }
}
