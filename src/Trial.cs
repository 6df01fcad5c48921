using System;
using System.Globalization;

static class Trial
{
    public const int trialDays = 30;

    /// <summary>
    /// Days left of the trial that started on the stored date: 0 on the last day, negative after.
    /// A missing or unreadable start counts as expired.
    /// </summary>
    public static int GetDaysLeft()
    {
        DateTime start;
        if (!DateTime.TryParseExact(MyRegistry.GetValue(MyRegistry.trialStartName), MyRegistry.dateFormat,
                CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
            return -1;
        return trialDays - (int)(DateTime.Today - start).TotalDays;
    }
}
