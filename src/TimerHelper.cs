/*
 * Static hour-of-day tests, each taking an hour as DateTime.Hour gives it (0–23) and answering
 * whether it falls in a named period. Manager_Light uses the day and night tests to pick its
 * lighting.
 */
using UnityEngine;

public static class TimerHelper
{
    /// <summary>
    /// Both fields are public and mutable, so changing either one moves the boundary for IsDayTime
    /// and IsNightTime together.
    /// </summary>
    public static int DAY_HOUR = 6;
    public static int NIGHT_HOUR = 18;

    public static bool IsDayTime(int hour)
    {
        return hour >= DAY_HOUR && hour < NIGHT_HOUR;
    }

    public static bool IsNightTime(int hour)
    {
        // This is the complement of IsDayTime over 0–23, so exactly one of the two holds; with the
        // defaults, hours 18 and 5 are night and hours 6 and 17 are day.
        return hour >= NIGHT_HOUR && hour < 24 || hour >= 0 && hour < DAY_HOUR;
    }

    public static bool IsLunchTime(int hour)
    {
        int LUNCH_START_HOUR = 11;
        int LUNCH_END_HOUR = 13;
        return hour >= LUNCH_START_HOUR && hour <= LUNCH_END_HOUR;
    }

    public static bool IsDinnerTime(int hour)
    {
        int DINNER_START_HOUR = 17;
        int DINNER_END_HOUR = 19;
        return hour >= DINNER_START_HOUR && hour <= DINNER_END_HOUR;
    }

    public static bool IsMorningTime(int hour)
    {
        int MORNING_START_HOUR = 6;
        int MORNING_END_HOUR = 12;
        return hour >= MORNING_START_HOUR && hour <= MORNING_END_HOUR;
    }

    public static bool IsAfternoonTime(int hour)
    {
        int AFTERNOON_START_HOUR = 13;
        int AFTERNOON_END_HOUR = 18;
        return hour >= AFTERNOON_START_HOUR && hour <= AFTERNOON_END_HOUR;
    }

    public static bool IsEveningTime(int hour)
    {
        int EVENING_START_HOUR = 19;
        int EVENING_END_HOUR = 24;
        return hour >= EVENING_START_HOUR && hour <= EVENING_END_HOUR;
    }

    public static bool IsGoodNightTime(int hour)
    {
        int GOOD_NIGHT_START_HOUR = 0;
        int GOOD_NIGHT_END_HOUR = 5;
        return hour >= GOOD_NIGHT_START_HOUR && hour <= GOOD_NIGHT_END_HOUR;
    }
}
