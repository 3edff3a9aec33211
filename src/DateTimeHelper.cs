/*
 * Turns a number of seconds, or the gap between a DateTime and TimeManager.GetCurrentTime(), into
 * either colon-separated digital text or "1d 2h 3m 4s" countdown text. Both formatters start at
 * the largest non-zero unit and leave out the leading units that are zero.
 */
using UnityEngine;
using Assets.Main.src.app.utils;
using Nordedor.Framework.Utils.TimeManazment;
using System;

public class DateTimeHelper
{
    public static string FormatTimeIntervalDigital(DateTime time)
    {
        // The interval is the argument minus the current time, so a future time gives positive
        // seconds.
        return FormatTimeIntervalDigital((float)(time.Subtract(TimeManager.GetCurrentTime()).TotalSeconds));
    }

    public static string FormatTimeIntervalCountDown(DateTime endTime)
    {
        return FormatTimeIntervalCountdown((float)(endTime.Subtract(TimeManager.GetCurrentTime()).TotalSeconds));
    }

    /// <summary>
    /// Example: 3725 seconds is 0 days, 1 h 2 m 5 s, giving "01:02:05". For 59.9 seconds,
    /// TimeSpan.Seconds is the whole part, giving "0:59".
    /// </summary>
    public static string FormatTimeIntervalDigital(float secs)
    {
        TimeSpan time = TimeSpan.FromSeconds(secs);

        if (time.Days > 0)
        {
            return string.Format("{0:00}:{1:00}:{2:00}:{3:00}", time.Days, time.Hours, time.Minutes, time.Seconds);
        }
        else if (time.Days == 0 && time.Hours > 0)
        {

            return string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
        }
        else if (time.Hours == 0 && time.Minutes > 0)
        {

            return string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
        }
        else
        {
            // Under a minute the minutes field is a bare "0" rather than "00", so 7 seconds gives
            // "0:07".
            return string.Format("0:{0:00}", time.Seconds);
        }
    }

    /// <summary>
    /// Example: 90061 seconds is 1 day plus 3661 seconds, giving "1d 1h 1m 1s". No field is
    /// zero-padded.
    /// </summary>
    public static string FormatTimeIntervalCountdown(float secs)
    {
        TimeSpan time = TimeSpan.FromSeconds(secs);

        if (time.Days > 0)
        {
            return string.Format("{0}d {1}h {2}m {3}s", time.Days, time.Hours, time.Minutes, time.Seconds);
        }
        else if (time.Days == 0 && time.Hours > 0)
        {

            return string.Format("{0}h {1}m {2}s", time.Hours, time.Minutes, time.Seconds);
        }
        else if (time.Hours == 0 && time.Minutes > 0)
        {

            return string.Format("{0}m {1}s", time.Minutes, time.Seconds);
        }
        else
        {
            return string.Format("{0}s", time.Seconds);
        }
    }
}
