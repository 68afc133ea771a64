/*
 * Tests the time scheduling page end to end through Browser. Each test opens the page, fills
 * fields by control ID, posts, and checks either the page that comes back or the schedule reopened
 * by its saved key. xUnit builds FirstSchedule once, before the class's first test, and the tests
 * expect it to get key 1, so the run must start on an empty database. The other tests save their
 * own schedules and reopen them with ?key=, so they share the database but not each other's rows.
 * The query options mode, showstart and repeat change how the page is laid out.
 */
using Xunit;

namespace Welririx.Resources.Tests
{
    /// <summary>
    /// Saves the first schedule of the test run's new database, which gets the key 1.
    /// </summary>
    public sealed class FirstSchedule
    {
        public FirstSchedule()
        {
            // A daily schedule every 6 days, with a date in ISO form.
            Key = Browser.Open().Set("ebStartingDate", "2027-01-04").Set("ebSkipDays", "6").Ok().SavedKey;
        }

        public int Key { get; }
    }

    /// <summary>
    /// The jobs of TimeSchedulingApplet, run from the host page over HTTP, then the rules they rest on.
    /// </summary>
    public class TimeSchedulingTests : IClassFixture<FirstSchedule>
    {
        private readonly FirstSchedule m_First;

        public TimeSchedulingTests(FirstSchedule first)
        {
            m_First = first;
        }

        /// <summary>
        /// Every week on Saturday but the first and third week, repeated every 3 hours for 4:15.
        /// </summary>
        private static int SaveWeekly()
        {
            // The type is chosen first so that the weekly fields exist on the page before Set
            // looks up their tags.
            Browser b = Browser.Open().Select("ddbScheduleType", "Weekly").Set("ebStartingDate", "2027-02-01").Set("ebSkipWeeks", "1");
            b.Set("ddbDayOfWeek3", "7").Click("cbExcludeFirstWeek").Click("cbExcludeThirdWeek");
            // cbRepeatTask posts back, since it changes which fields are required, so it is
            // clicked before the repeat fields are set; fields already set travel with that post.
            b.Click("cbRepeatTask").Set("ebSkipTime", "3").Set("ddbSkipMinHours", "Hours");
            // An interval of 3 in Hours with 4 hours 15 minutes gives the summary's "every 3 hours
            // for 4:15".
            return b.Click("rbDuration").Set("ebDurationHours", "4").Set("ebDurationMin", "15").Ok().SavedKey;
        }

        /// <summary>
        /// The second Tuesday of November, every year.
        /// </summary>
        private static int SaveYearlyOnWeekday()
        {
            // The option is chosen before its lists are set, because its postback renders the page
            // those lists are looked up on.
            Browser b = Browser.Open().Select("ddbScheduleType", "Yearly").Click("rbNumberXWeekOfYMonth").Set("ebStartingDate", "2027-03-01");
            // These are the values the summary describes, and the reload tests compare these same
            // strings.
            return b.Set("ddbWeekOfMonth2", "2").Set("ddbDayOfWeek2", "3").Set("ddbMonthOfYear2", "11").Ok().SavedKey;
        }

        [Fact]
        public void NewScheduleOpensTheDailyViewBesideTheRepeatView()
        {
            Browser b = Browser.Open();
            // A new page defaults to Daily with every X days; the repeat view is shown, while the
            // expiry date appears only in DateTime mode.
            Assert.Equal("Daily", b.Value("ddbScheduleType"));
            Assert.True(b.Checked("rbEveryXDays"));
            Assert.True(b.Shows("cbRepeatTask"));
            Assert.False(b.Shows("ebExpireDate"));
        }

        [Fact]
        public void DateTimeModeWidensTheStartingDateAndShowsTheExpiryDate()
        {
            Browser b = Browser.Open("?mode=DateTime");
            // The widening shows as an inline width on the rendered tag.
            Assert.Contains("width:238px", b.Tag("ebStartingDate"));
            Assert.True(b.Shows("ebExpireDate"));
            // Must be enabled as well as shown, since disabled inputs are never posted.
            Assert.DoesNotContain("disabled", b.Tag("ebExpireDate"));
        }

        [Fact]
        public void DateTimeModeKeepsTheTimeAndExpiryOfAStoredSchedule()
        {
            // The time of day matches the yyyy-MM-dd HH:mm form that EditBox renders for a nonzero
            // time, so it can come back unchanged.
            Browser b = Browser.Open("?mode=DateTime").Set("ebStartingDate", "2027-03-01 08:30").Set("ebSkipDays", "2");
            // rbEveryWeekday posts last and carries the fields already set, so Ok sends them again
            // from the reloaded page.
            int nKey = b.Set("ebExpireDate", "2027-12-31").Click("rbEveryWeekday").Ok().SavedKey;
            b = Browser.Open("?mode=DateTime&key=" + nKey);
            Assert.True(b.Checked("rbEveryWeekday"));
            Assert.Equal("2027-03-01 08:30", b.Value("ebStartingDate"));
            // A date with no time comes back in the date-only form.
            Assert.Equal("2027-12-31", b.Value("ebExpireDate"));
        }

        [Fact]
        public void StoredScheduleOpensItsViewWithItsValuesAndRepeat()
        {
            Browser b = Browser.Open("?key=" + SaveWeekly());
            Assert.Equal("Weekly", b.Value("ddbScheduleType"));
            // Values are compared as posted strings; for example ddbSkipMinHours is compared by
            // its option value Hours.
            Assert.Equal("1", b.Value("ebSkipWeeks"));
            Assert.Equal("7", b.Value("ddbDayOfWeek3"));
            Assert.True(b.Checked("cbExcludeFirstWeek") && b.Checked("cbExcludeThirdWeek"));
            // The unchecked second week shows that each week's exclusion is stored on its own.
            Assert.False(b.Checked("cbExcludeSecondWeek"));
            Assert.True(b.Checked("cbRepeatTask"));
            Assert.Equal("3", b.Value("ebSkipTime"));
            Assert.Equal("Hours", b.Value("ddbSkipMinHours"));
            Assert.True(b.Checked("rbDuration"));
            Assert.Equal("4", b.Value("ebDurationHours"));
            Assert.Equal("15", b.Value("ebDurationMin"));
        }

        [Fact]
        public void TheFirstScheduleOpensAgainByKeyOne()
        {
            // Holds only if the fixture saved first on an empty database.
            Assert.Equal(1, m_First.Key);
            Browser b = Browser.Open("?key=1");
            Assert.Equal("6", b.Value("ebSkipDays"));
            Assert.Equal("2027-01-04", b.Value("ebStartingDate"));
            // Saving the reopened schedule updates key 1 instead of adding a row.
            Assert.Equal(1, b.Ok().SavedKey);
        }

        [Fact]
        public void ChangingTheTypeSwapsTheViewAndKeepsTheValues()
        {
            // ebMinDays goes with the swap's post and still holds 3 on the Monthly page, while the
            // starting date stays empty on a new page.
            Browser b = Browser.Open().Set("ebMinDays", "3").Select("ddbScheduleType", "Monthly");
            Assert.True(b.Checked("rbDayXOfEveryYMonths"));
            Assert.Equal("3", b.Value("ebMinDays"));
            Assert.Equal("", b.Value("ebStartingDate"));
        }

        [Fact]
        public void SwappingToWeeklySetsTheStoredDayAndExclusions()
        {
            // The weekly fields are absent from the Daily page, so the values found after swapping
            // back cannot come from the posted form.
            Browser b = Browser.Open("?key=" + SaveWeekly()).Select("ddbScheduleType", "Daily").Select("ddbScheduleType", "Weekly");
            Assert.Equal("7", b.Value("ddbDayOfWeek3"));
            Assert.True(b.Checked("cbExcludeFirstWeek") && b.Checked("cbExcludeThirdWeek"));
            Assert.False(b.Checked("cbExcludeSecondWeek"));
        }

        [Fact]
        public void DailyOptionsSetWhichFieldsAreRequired()
        {
            // Every weekday needs no interval, so ebSkipDays loses required and its min drops to
            // 0; every X days brings back both, with min 1.
            Browser b = Browser.Open().Click("rbEveryWeekday");
            Assert.False(b.Required("ebSkipDays") || b.Required("ebStartingDate"));
            Assert.Equal("0", b.Min("ebSkipDays"));
            b.Click("rbEveryXDays");
            Assert.True(b.Required("ebSkipDays") && b.Required("ebStartingDate"));
            Assert.Equal("1", b.Min("ebSkipDays"));
        }

        [Fact]
        public void MonthlyAndYearlyOptionsSetWhichFieldsAreRequired()
        {
            // Each monthly option makes only its own fields required: the week option needs
            // ebSkipMonths2, and the day option needs ebDayOfMonth and ebSkipMonths with min 1.
            Browser b = Browser.Open().Select("ddbScheduleType", "Monthly").Click("rbWeekXOfEveryYMonths");
            Assert.False(b.Required("ebDayOfMonth") || b.Required("ebSkipMonths"));
            Assert.True(b.Required("ebSkipMonths2"));
            Assert.Equal("0", b.Min("ebDayOfMonth"));
            b.Click("rbDayXOfEveryYMonths");
            Assert.True(b.Required("ebDayOfMonth") && b.Required("ebSkipMonths"));
            Assert.False(b.Required("ebSkipMonths2"));
            Assert.Equal("1", b.Min("ebDayOfMonth"));
            // The yearly options follow the same rule for ebDayOfMonth2.
            b.Select("ddbScheduleType", "Yearly").Click("rbNumberXWeekOfYMonth");
            Assert.False(b.Required("ebDayOfMonth2"));
            Assert.Equal("0", b.Min("ebDayOfMonth2"));
            b.Click("rbEveryXMonthYDay");
            Assert.True(b.Required("ebDayOfMonth2"));
            Assert.Equal("1", b.Min("ebDayOfMonth2"));
        }

        [Fact]
        public void RepeatBoxAndUntilTimeSetWhichFieldsAreRequired()
        {
            Browser b = Browser.Open().Click("cbRepeatTask");
            Assert.True(b.Required("ebSkipTime"));
            Assert.Equal("1", b.Min("ebSkipTime"));
            // The second Click unchecks the box and posts again, which lifts required and sets min
            // back to 0.
            b.Click("cbRepeatTask");
            Assert.False(b.Required("ebSkipTime"));
            Assert.Equal("0", b.Min("ebSkipTime"));
            // ebSkipDays keeps the Daily minimum of 1 whatever the repeat box does.
            Assert.Equal("1", b.Min("ebSkipDays"));
            Assert.True(b.Click("rbTime").Required("ebTime"));
        }

        [Fact]
        public void HideStartDateHidesTheStartingDateAndSavesWithoutIt()
        {
            // btnHideStartDate is pressed as a button, with no event target.
            Browser b = Browser.Open().Press("btnHideStartDate");
            Assert.False(b.Shows("ebStartingDate"));
            // The save succeeds without a starting date, and the new key comes after the
            // fixture's.
            Assert.True(b.Set("ebSkipDays", "2").Ok().SavedKey > 1);
        }

        [Fact]
        public void OpeningWithTheStartingDateHiddenKeepsItHiddenAfterASwap()
        {
            Browser b = Browser.Open("?showstart=0");
            Assert.False(b.Shows("ebStartingDate"));
            // The hidden date stays hidden after the Weekly swap renders a new view.
            Assert.False(b.Select("ddbScheduleType", "Weekly").Shows("ebStartingDate"));
        }

        [Fact]
        public void OkSavesANewScheduleAndReturnsItsKey()
        {
            Browser b = Browser.Open().Set("ebStartingDate", "2027-03-01").Set("ebSkipDays", "5").Set("ebMinDays", "2").Set("ebMaxDays", "8");
            b = Browser.Open("?key=" + b.Ok().SavedKey);
            Assert.True(b.Checked("rbEveryXDays"));
            Assert.Equal("2027-03-01", b.Value("ebStartingDate"));
            Assert.Equal("5", b.Value("ebSkipDays"));
            Assert.Equal("2", b.Value("ebMinDays"));
            Assert.Equal("8", b.Value("ebMaxDays"));
        }

        [Fact]
        public void EveryWeekdayIsStoredWithoutSkipDays()
        {
            // ebSkipDays holds 4 when every weekday is chosen, yet the schedule reopens with 0.
            Browser b = Browser.Open().Set("ebStartingDate", "2027-03-01").Set("ebSkipDays", "4").Click("rbEveryWeekday");
            b = Browser.Open("?key=" + b.Ok().SavedKey);
            Assert.True(b.Checked("rbEveryWeekday"));
            Assert.False(b.Required("ebSkipDays"));
            Assert.Equal("0", b.Value("ebSkipDays"));
        }

        [Fact]
        public void MonthlyOptionsAreStoredWithTheirValues()
        {
            Browser b = Browser.Open().Select("ddbScheduleType", "Monthly").Set("ebStartingDate", "2027-03-01");
            b = Browser.Open("?key=" + b.Set("ebDayOfMonth", "15").Set("ebSkipMonths", "2").Ok().SavedKey);
            Assert.True(b.Checked("rbDayXOfEveryYMonths"));
            Assert.Equal("15", b.Value("ebDayOfMonth"));
            Assert.Equal("2", b.Value("ebSkipMonths"));
            b = Browser.Open().Select("ddbScheduleType", "Monthly").Click("rbWeekXOfEveryYMonths").Set("ebStartingDate", "2027-03-01");
            // The week option saves ebDayOfMonth as 0, not the value of the day option.
            b = Browser.Open("?key=" + b.Set("ddbWeekOfMonth", "5").Set("ddbDayOfWeek", "3").Set("ebSkipMonths2", "4").Ok().SavedKey);
            Assert.True(b.Checked("rbWeekXOfEveryYMonths"));
            Assert.Equal("5", b.Value("ddbWeekOfMonth"));
            Assert.Equal("3", b.Value("ddbDayOfWeek"));
            Assert.Equal("4", b.Value("ebSkipMonths2"));
            Assert.Equal("0", b.Value("ebDayOfMonth"));
        }

        [Fact]
        public void YearlyOptionsAreStoredWithTheirValues()
        {
            Browser b = Browser.Open().Select("ddbScheduleType", "Yearly").Set("ebStartingDate", "2027-03-01");
            // The yearly day option, June 21.
            b = Browser.Open("?key=" + b.Set("ddbMonthOfYear", "6").Set("ebDayOfMonth2", "21").Ok().SavedKey);
            Assert.True(b.Checked("rbEveryXMonthYDay"));
            Assert.Equal("6", b.Value("ddbMonthOfYear"));
            Assert.Equal("21", b.Value("ebDayOfMonth2"));
            b = Browser.Open("?key=" + SaveYearlyOnWeekday());
            Assert.True(b.Checked("rbNumberXWeekOfYMonth"));
            Assert.Equal("2", b.Value("ddbWeekOfMonth2"));
            Assert.Equal("3", b.Value("ddbDayOfWeek2"));
            Assert.Equal("11", b.Value("ddbMonthOfYear2"));
            // The weekday option stores the day of month as 0.
            Assert.Equal("0", b.Value("ebDayOfMonth2"));
        }

        [Fact]
        public void SavingAnotherTypeZeroesTheFieldsItDoesNotUse()
        {
            Browser b = Browser.Open().Select("ddbScheduleType", "Monthly").Set("ebStartingDate", "2027-03-01");
            int nKey = b.Set("ebDayOfMonth", "15").Set("ebSkipMonths", "2").Ok().SavedKey;
            // The same key is saved again as Daily; swapping back to Monthly afterwards shows that
            // this save zeroed the monthly fields.
            Browser.Open("?key=" + nKey).Select("ddbScheduleType", "Daily").Set("ebSkipDays", "3").Ok();
            b = Browser.Open("?key=" + nKey);
            Assert.Equal("3", b.Value("ebSkipDays"));
            b.Select("ddbScheduleType", "Monthly");
            Assert.Equal("0", b.Value("ebDayOfMonth"));
            Assert.Equal("0", b.Value("ebSkipMonths"));
        }

        [Fact]
        public void RepeatInMinutesUntilATimeIsStored()
        {
            // ddbSkipMinHours is left at its default, Minutes.
            Browser b = Browser.Open().Set("ebStartingDate", "2027-03-01").Set("ebSkipDays", "1").Click("cbRepeatTask");
            b = Browser.Open("?key=" + b.Set("ebSkipTime", "20").Click("rbTime").Set("ebTime", "17:45").Ok().SavedKey);
            Assert.Equal("20", b.Value("ebSkipTime"));
            Assert.Equal("Minutes", b.Value("ddbSkipMinHours"));
            Assert.True(b.Checked("rbTime"));
            // Checks only that the time appears within the field's value.
            Assert.Contains("17:45", b.Value("ebTime"));
            Assert.False(b.Checked("rbDuration"));
        }

        [Fact]
        public void AZeroIntervalOrAnUncheckedBoxClearsTheRepeat()
        {
            int nKey = SaveWeekly();
            // The first path keeps the box checked with an interval of 0; the second unchecks the
            // box. Both reopen with the repeat cleared.
            Browser.Open("?key=" + nKey).Set("ebSkipTime", "0").Ok();
            Browser b = Browser.Open("?key=" + nKey);
            Assert.Equal("", b.Value("ebSkipTime"));
            Assert.False(b.Checked("rbDuration"));
            Assert.Equal("", b.Value("ebDurationHours"));
            Assert.False(b.Checked("cbRepeatTask"));
            nKey = SaveWeekly();
            Browser.Open("?key=" + nKey).Click("cbRepeatTask").Ok();
            b = Browser.Open("?key=" + nKey);
            Assert.False(b.Checked("cbRepeatTask"));
            Assert.Equal("", b.Value("ebSkipTime"));
        }

        [Fact]
        public void NothingIsWrittenWithoutChanges()
        {
            int nKey = SaveYearlyOnWeekday();
            // unchanged is opened before the other browser changes the weekday to 5; its Ok posts
            // the old value, yet the stored value stays 5 and the same key is reported.
            Browser unchanged = Browser.Open("?key=" + nKey);
            Browser.Open("?key=" + nKey).Set("ddbDayOfWeek2", "5").Ok();
            Assert.Equal(nKey, unchanged.Ok().SavedKey);
            Assert.Equal("5", Browser.Open("?key=" + nKey).Value("ddbDayOfWeek2"));
        }

        [Fact]
        public void WithoutTheRepeatViewOkSavesWithoutRepeat()
        {
            // With repeat=0 the repeat view is not rendered, so its fields are never posted.
            Browser b = Browser.Open("?repeat=0");
            Assert.False(b.Shows("cbRepeatTask"));
            b = Browser.Open("?key=" + b.Set("ebStartingDate", "2027-03-01").Set("ebSkipDays", "2").Ok().SavedKey);
            Assert.Equal("2", b.Value("ebSkipDays"));
            Assert.False(b.Checked("cbRepeatTask"));
        }

        [Fact]
        public void RefusesEmptyRequiredFieldsAndValuesBelowTheirMinimum()
        {
            // The refusal names the field's ID in Result, first for an empty starting date, then
            // for an interval of 0, below its min of 1.
            Browser b = Browser.Open().Set("ebStartingDate", "").Set("ebSkipDays", "3").Ok();
            Assert.Contains("ebStartingDate", b.Result);
            b.Set("ebStartingDate", "2027-03-01").Set("ebSkipDays", "0").Ok();
            Assert.Contains("ebSkipDays", b.Result);
        }

        [Fact]
        public void RefusesMinAboveMaxExpiryBeforeEffectiveAndExclusionsUnlessEveryWeek()
        {
            Browser b = Browser.Open("?mode=DateTime").Set("ebStartingDate", "2027-03-01").Set("ebSkipDays", "3");
            // Each rule that fails adds a message, and an empty Result shows that nothing was
            // saved.
            b.Set("ebMinDays", "9").Set("ebMaxDays", "2").Ok();
            Assert.Contains("minimum days in advance", b.Messages);
            b.Set("ebMaxDays", "10").Set("ebEffectiveDate", "2027-03-10").Set("ebExpireDate", "2027-03-05").Ok();
            Assert.Contains("expiry date", b.Messages);
            Assert.Equal("", b.Result);
            b = Browser.Open().Select("ddbScheduleType", "Weekly").Set("ebStartingDate", "2027-03-01").Set("ebSkipWeeks", "2");
            // With an interval of 2 weeks an exclusion is refused, since exclusions need every
            // week.
            Assert.Contains("every week", b.Click("cbExcludeSecondWeek").Ok().Result);
        }

        [Fact]
        public void AnExpiredSessionShowsSessionExpiryAndClosesTheView()
        {
            // Without the cookie, Ok reaches a server with no session; the page reports the expiry
            // and no longer renders the schedule fields.
            Browser b = Browser.Open().ForgetSession().Set("ebSkipDays", "3").Ok();
            Assert.Contains("session has expired", b.Messages);
            Assert.False(b.Shows("ebSkipDays"));
        }
    }
}
