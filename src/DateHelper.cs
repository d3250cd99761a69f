/// <summary>
/// Formats a month and day as a four-character MMDD string, zero-padding values below 10, so 3 and
/// 7 give "0307".
/// </summary>
public static class DateHelper
{
    public static string MonthAndDayToString(int month, int day)
    {
        string mStr = (month >= 10) ? month.ToString() : "0" + month.ToString();
        string dStr = (day >= 10) ? day.ToString() : "0" + day.ToString();
        return mStr + dStr;
    }
}
