/*
 * Holds a calendar date with a day count and weekday, and checks for the month's end.
 */
using UnityEngine;

public struct TimeInfo
{
    public int totalDay;
    public int year;
    public int month;
    public int day;
    public int weekDay;

    /// <summary>
    /// 是不是月底
    /// </summary>
    public bool IsMonthEnd()
    {
        return day == GlobaleData.MonthNum;
    }
}
