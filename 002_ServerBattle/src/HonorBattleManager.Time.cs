using System;

public partial class HonorBattleManager
{
    /// <summary>
    /// Turns one weekly session of CampHonorBattleConfig into dates. Each time is "day|HH:MM"
    /// (day 1 to 7, Sunday 7, as AddDeltaDay counts); a time without a day uses the start's day.
    /// The dates fall on the next such weekday, today included; once this week's session has
    /// stopped, every date moves a week later.
    /// </summary>
    void GetDay(string startStr, string stopStr, string firstStr, string secondStr, string thirdStr,
        out DateTime start, out DateTime stop, out DateTime first, out DateTime second, out DateTime third)
    {
        DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
        int startDay = ParseDay(startStr, 1);

        start = ParseTime(now, startStr, startDay);
        stop = ParseTime(now, stopStr, startDay);
        first = ParseTime(now, firstStr, startDay);
        second = ParseTime(now, secondStr, startDay);
        third = ParseTime(now, thirdStr, startDay);

        // A stop earlier in the week than the start belongs to the following week.
        if (stop < start)
            stop = stop.AddDays(7);

        if (now > stop)
        {
            start = start.AddDays(7);
            stop = stop.AddDays(7);
            first = first.AddDays(7);
            second = second.AddDays(7);
            third = third.AddDays(7);
        }
    }

    static int ParseDay(string str, int defaultDay)
    {
        if (string.IsNullOrEmpty(str))
            return defaultDay;
        int bar = str.IndexOf('|');
        if (bar < 0)
            return defaultDay;
        int day;
        if (!int.TryParse(str.Substring(0, bar).Trim(), out day))
            return defaultDay;
        // 0 is also taken as Sunday.
        return day == 0 ? 7 : day;
    }

    DateTime ParseTime(DateTime now, string str, int defaultDay)
    {
        int day = ParseDay(str, defaultDay);
        string time = str == null ? string.Empty : str.Substring(str.IndexOf('|') + 1).Trim();
        TimeSpan span;
        if (!TimeSpan.TryParse(time, out span))
            span = TimeSpan.Zero;
        DateTime date = now.Date.AddDays(AddDeltaDay(now, day));
        return date.Add(span);
    }
}
