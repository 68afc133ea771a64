/*
 * Declares a stored time schedule: its recurrence, dates, skip and repeat settings as read-write
 * properties, plus loading by key, saving and a dirty check.
 */
using System;
using Welririx.Core;

namespace Welririx.Resources
{
    /// <summary>
    /// A stored time schedule, as TimeSchedulingApplet uses it.
    /// </summary>
    public interface ITimeSchedule
    {
        int TimeScheduleKey { get; set; }
        TimeScheduleType ScheduleType { get; set; }
        DateTime StartingDate { get; set; }
        DateTime EffectiveDate { get; set; }
        DateTime ExpireDate { get; set; }
        int MinDaysInAdvance { get; set; }
        int MaxDaysInAdvance { get; set; }
        int SkipDays { get; set; }
        int SkipWeeks { get; set; }
        int SkipMonths { get; set; }
        int DaysOftheWeekFlags { get; set; }
        int ExcludeWeekFlags { get; set; }
        int DayofWeek { get; set; }
        short DayOfMonth { get; set; }
        WeekOfMonth WeekOfMonth { get; set; }
        short MonthOfYear { get; set; }
        /// <summary>
        /// "Y" when the task repeats within the day, else "N".
        /// </summary>
        string TaskRepeat { get; set; }
        int RepeatHours { get; set; }
        int RepeatMinutes { get; set; }
        DateTime RepeatUntilTime { get; set; }
        int RepeatUntilHours { get; set; }
        int RepeatUntilMin { get; set; }

        /// <summary>
        /// Set TimeScheduleKey before LoadByKey, since TimeSchedule reads the row of that key;
        /// SaveTimeSchedule there inserts a new row and fills in the key unless the schedule was
        /// loaded or saved before.
        /// </summary>
        Result LoadByKey();
        Result SaveTimeSchedule();
        bool IsDirty();
    }
}
