namespace Welririx.Resources
{
    /// <summary>
    /// How a schedule recurs; the applet reads these numbers.
    /// </summary>
    public enum TimeScheduleType
    {
        Daily = 1,
        Weekly = 2,
        OccuringWeeklyOnDayOfWeek = 3,
        OccuringMonthlyDayXOfMonth = 4,
        OccuringMonthlyWeekXofMonthOnDayOfWeek = 5,
        OccuringMonthlyDayXofMonthEveryYearOnMonth = 6,
        OccuringMonthlyWeekXofMonthOnDayOfWeekEveryYearOnMonth = 7
    }
}
