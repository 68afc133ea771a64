/*
 * Manages editing of one time-schedule business component through swappable user-control views:
 * daily, weekly, monthly, yearly and repeat tasks. SetDefaultValues registers the component in
 * CompList. An InitViewEx overload then calls CustomInit, which loads the schedule by key, picks
 * the view path and stores the container ID, schedule type number, preload flag and date/time flag
 * as state values. InitialLoad reads those values to preset the server controls, so an init call
 * has to come first. Selection handlers queue client commands that switch which boxes are
 * required. OnValidate runs SaveTimeSchedule, which copies control values into the component by
 * schedule type, checks them and saves.
 */
using System;
using System.Collections;
using System.Web;
using Welririx.Core;
using Welririx.Core.Utility;
using Welririx.Core.Business;
using Welririx.Core.ServerApplication;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Grids;
using Converter = Welririx.Core.Converter;
using Welririx.Core.Logging;
using Welririx.Core.Security;


namespace Welririx.Resources
{
    /// <summary>
    /// Applet that edits a single time schedule. All state it keeps goes through SaveStateValue
    /// under the key constants below, and CleanUpStateSettings clears the same keys.
    /// </summary>
    public class TimeSchedulingApplet : ContainedVisualApplet
    {
        #region Private Constants

        /// <summary>
        /// ID under which the schedule component is added to CompList and later fetched by GetByID;
        /// a null lookup result is treated as an expired session.
        /// </summary>
        private const string m_TimeSchedule = "TimeSchedule";
        /// <summary>
        /// State key for the integer key passed at init; it is saved even when the key is 0 or
        /// less.
        /// </summary>
        private const string m_TimeScheduleKey = "TimeScheduleKey";
        /// <summary>
        /// Suffix of the schedule type drop-down; it is prefixed with ControlDecorator before
        /// reading its value.
        /// </summary>
        private const string m_DDB_ScheduleType = "ddbScheduleType";
        /// <summary>
        /// Moniker passed to NewComponent to create the schedule component.
        /// </summary>
        private const string m_Moniker_TimeSchedule = "Welririx.Resources.TimeSchedule";
        /// <summary>
        /// State key for the user control container client ID, which OnScheduleTypeSelect passes to
        /// SwapView.
        /// </summary>
        private const string m_UCC_ID = "UserControlContainerID";
        /// <summary>
        /// Holds the loaded schedule's type number, or 0 when no schedule was loaded.
        /// </summary>
        private const string m_ScheduleType = "ScheduleType";       // The type selected in DropDownBox
        /// <summary>
        /// True only right after a successful load; InitialLoad resets it to false so the loaded
        /// values are applied to the controls once.
        /// </summary>
        private const string m_Preload = "Preload";
        /// <summary>
        /// Set from whether the container ID ends with "DateTime".
        /// </summary>
        private const string m_ShowDateTime = "ShowDateTime";   // Flag for EditBox - Date or Date/Time
        /// <summary>
        /// Set by OnValidate(bool); SaveTimeSchedule treats a missing value as true.
        /// </summary>
        private const string m_UsesSkipEditBox = "UsesSkipEditBox";
        /// <summary>
        /// A missing value counts as shown.
        /// </summary>
        private const string m_ShowStartDate = "ShowStartDate"; // Flag to hide or show Starting Date edit box
        /// <summary>
        /// State key for the view path; when it is missing, URL falls back to the daily view.
        /// </summary>
        private const string m_URL = "URL";

        /// <summary>
        /// Day-of-week bits, one power of two per day; the drop-down values "1" to "7" map to them,
        /// so "4" gives 8 (Wednesday).
        /// </summary>
        private const int m_Sunday = 1;
        private const int m_Monday = 2;
        private const int m_Tuesday = 4;
        private const int m_Wednesday = 8;
        private const int m_Thursday = 16;
        private const int m_Friday = 32;
        private const int m_Saturday = 64;
        /// <summary>
        /// Week-exclusion bits. Each is a distinct power of two, so summing them equals OR-ing
        /// them: excluding the first and third weeks gives 1 + 4 = 5.
        /// </summary>
        private const int m_ExcludeFirst = 1;
        private const int m_ExcludeSecond = 2;
        private const int m_ExcludeThird = 4;
        private const int m_ExcludeFourth = 8;
        private const int m_ExcludeFifth = 16;
        #endregion

        #region Public Overrides
        /// <summary>
        /// The base applet takes the view path from the URL property, which is state-backed and set
        /// by the InitViewEx overload that takes a string container ID.
        /// </summary>
        protected override string PageUrl
        {
            get
            {
                return URL;
            }
        }
        /// <summary>
        /// A missing state value reads as true, so the starting date stays shown unless false was
        /// stored through InitViewEx or the setter.
        /// </summary>
        protected bool ShowStartingDate
        {
            get
            {
                return ((GetStateValue(m_ShowStartDate) == null) || ((bool)GetStateValue(m_ShowStartDate)));
            }
            set
            {
                SaveStateValue(m_ShowStartDate, value);
            }
        }
        /// <summary>
        /// Returns the stored path when there is one; otherwise it returns the daily view under
        /// PagePath.
        /// </summary>
        protected string URL
        {
            get
            {
                if (GetStateValue(m_URL) != null)
                {
                    return ((string)GetStateValue(m_URL));
                }
                else
                    return PagePath + "/ScheduleDaily.ascx";
            }
            set
            {
                SaveStateValue(m_URL, value);
            }

        }


        /// <summary>
        /// Set the _CompList collection to automatically create Component instances from the object monikers, and reference these instances by id.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            // Each step runs only if the previous one succeeded. The schedule component is added
            // under its ID only after the base defaults and the clear of CompList both succeed.
            Result _res = Result.Success;

            _res = base.SetDefaultValues();
            if (_res.IsSuccess) _res = this.CompList.Clear();

            if (_res.IsSuccess)
            {
                // The component is created for the current user.
                this.CompList.Add(this.NewComponent(m_Moniker_TimeSchedule, this.Context.CurrentUser), m_TimeSchedule);
            }

            return (_res);
        }

        protected override void CleanUpStateSettings()
        {
            // Clearing these keys makes the getters fall back to their defaults on the next use:
            // starting date shown, daily view path.
            base.CleanUpStateSettings();
            ClearStateValue(m_UCC_ID);
            ClearStateValue(m_ScheduleType);
            ClearStateValue(m_Preload);
            ClearStateValue(m_TimeScheduleKey);
            ClearStateValue(m_ShowDateTime);
            ClearStateValue(m_UsesSkipEditBox);
            ClearStateValue(m_ShowStartDate);
            ClearStateValue(m_URL);
        }
        #endregion
        /// <summary>
        ///Initializes this applet with any user defined key object and user control container.  
        ///This Initialization can display the starting date or hide it, depending upon the use of this
        ///Applet.  This method calls the overloaded Init with key object and ucc.
        /// </summary>
        public Result InitViewEx(object objKey, string ucc, bool bShowStartingDate)
        {
            // Stored before CustomInit so that InitialLoad can later hide the starting date box.
            this.ShowStartingDate = bShowStartingDate;
            Result _res = Result.Success;

            string sUrl = "";
            // sUrl always comes back set, with the daily path as the default.
            _res = CustomInit(objKey, ucc, out sUrl);
            // Stored in state even if CustomInit failed; this overload gives the base call no
            // path, so the base call can reach it only through PageUrl.
            URL = sUrl;
            if (_res.IsSuccess)
                _res = base.InitViewEx(objKey, ucc);

            return (_res);
        }
        /// <summary>
        /// Uses the container's ClientID as the container ID and passes the chosen path straight to
        /// the base call without storing it in URL state. ShowStartingDate is not set here, so it
        /// keeps its earlier state value or defaults to shown.
        /// </summary>
        public override Result InitViewEx(object objKey, UserControlContainer ucc)
        {
            Result _res = Result.Success;
            string sUrl;
            string sUserControlContainerID = ucc.ClientID;
            _res = CustomInit(objKey, sUserControlContainerID, out sUrl);
            if (_res.IsSuccess)
                _res = base.InitViewEx(objKey, ucc, sUrl);
            return (_res);
        }
        /// <summary>
        /// Resets the view state to a new schedule, then loads the schedule named by an integer key
        /// above zero, records its type and preload flag, and picks the view path from the type. A
        /// container ID ending in "TaskRepeat" overrides the path at the end.
        /// </summary>
        private Result CustomInit(object objKey, string sUserControlContainerID, out string sUrl)
        {
            Result _res = Result.Success;

            // Daily view unless a loaded type or the container ID chooses another view.
            sUrl = PagePath + "/ScheduleDaily.ascx";
            // Kept so later view swaps target the same container.
            SaveStateValue(m_UCC_ID, sUserControlContainerID);
            // The container ID suffix alone decides date/time mode, which InitialLoad and the type
            // initializers read to widen the starting date box and show the expiry date.
            if (sUserControlContainerID.EndsWith("DateTime"))
            {
                SaveStateValue(m_ShowDateTime, true);
            }
            else
                SaveStateValue(m_ShowDateTime, false);

            // Start as a new schedule: type 0 and no preload. A failed or empty load leaves these
            // values as they are.
            bool bNewSchedule = true;
            SaveStateValue(m_ScheduleType, 0);
            SaveStateValue(m_Preload, false);

            if (_res.IsSuccess)
            {
                // A missing component is handled as an expired session, which shows a message and
                // closes the view.
                ITimeSchedule _ItimeSchedule = (ITimeSchedule)this.CompList.GetByID(m_TimeSchedule);
                if (_ItimeSchedule != null)
                {
                    // Only a boxed int counts as a key; any other key type is treated as a new
                    // schedule and is not saved to state.
                    if (objKey != null && objKey is int)
                    {
                        int nTimeScheduleKey = Converter.CastToInt(objKey);
                        SaveStateValue(m_TimeScheduleKey, nTimeScheduleKey);
                        // Keys of 0 or less are treated as a new schedule: nothing is loaded and
                        // the defaults below are applied.
                        if (nTimeScheduleKey > 0)
                        {
                            // The key must be set on the component before LoadByKey.
                            _ItimeSchedule.TimeScheduleKey = nTimeScheduleKey;
                            _res = _ItimeSchedule.LoadByKey();
                            // A lookup that succeeds but finds no row leaves bNewSchedule true, so
                            // the new-schedule defaults below apply.
                            if (_res.IsSuccess && !_res.IsNoDataFound)
                            {
                                // InitialLoad and the view choice below depend on the number of
                                // the schedule type (1 to 7).
                                int nType = (int)_ItimeSchedule.ScheduleType;
                                // Together these make InitialLoad apply the loaded values to the
                                // view's controls.
                                SaveStateValue(m_ScheduleType, nType);
                                SaveStateValue(m_Preload, true);
                                // A stored zero day of week or month becomes 1, the same value a
                                // new schedule gets.
                                if (_ItimeSchedule.DayofWeek == 0) _ItimeSchedule.DayofWeek = 1;
                                if (_ItimeSchedule.MonthOfYear == 0) _ItimeSchedule.MonthOfYear = 1;
                                bNewSchedule = false;

                                // Type numbers map to views: 1 and 2 to daily, 3 to weekly, 4 and
                                // 5 to monthly, 6 and 7 to yearly. For example, a loaded type 5
                                // opens the monthly view. Any other number keeps the daily
                                // default.
                                if (nType == 1 || nType == 2)
                                {
                                    sUrl = PagePath + "/ScheduleDaily.ascx";
                                }
                                else if (nType == 3)
                                {
                                    sUrl = PagePath + "/ScheduleWeekly.ascx";
                                }
                                else if (nType == 4 || nType == 5)
                                {
                                    sUrl = PagePath + "/ScheduleMonthly.ascx";
                                }
                                else if (nType == 6 || nType == 7)
                                {
                                    sUrl = PagePath + "/ScheduleYearly.ascx";
                                }
                            }
                        }
                    }
                    // New schedules, and keys that loaded nothing, start in the first week on day
                    // 1 of month 1.
                    if (bNewSchedule)
                    {
                        _ItimeSchedule.WeekOfMonth = WeekOfMonth.FirstWeek;
                        _ItimeSchedule.DayofWeek = 1;
                        _ItimeSchedule.MonthOfYear = 1;
                    }
                    // Checked last, so it replaces any path chosen from the schedule type, even
                    // for a loaded schedule.
                    if (sUserControlContainerID.EndsWith("TaskRepeat"))
                    {
                        sUrl = PagePath + "/RepeatTasks.ascx";
                    }



                }
                else
                    _res = HandleSessionExpiration();
            }
            return (_res);
        }

        #region Validation
        /// <summary>
        /// Perform inital load of business component collection, and prepare page for initial rendering.
        /// </summary>
        protected override Result InitialLoad()
        {
            // Presets the controls from the loaded schedule only once, right after a load. The
            // starting date, date/time and until-time formatting run on every call.
            Result _res = Result.Success;

            _res = base.InitialLoad();
            if (_res.IsSuccess)
            {
                // These direct casts depend on CustomInit having stored the Preload flag earlier.
                bool bPreload = (bool)GetStateValue(m_Preload);
                int nScheduleType = Converter.CastToInt(GetStateValue(m_ScheduleType));
                // A type of 0 means nothing was loaded. The flag is cleared at once so the loaded
                // values are not applied a second time.
                if (bPreload && nScheduleType != 0)
                {
                    SaveStateValue(m_Preload, false);
                    ITimeSchedule itimschedule = (ITimeSchedule)this.CompList.GetByID(m_TimeSchedule);
                    if (itimschedule != null)
                    {
                        // Types 1, 4 and 6 have no case here. Types 2, 5 and 7 select the second
                        // radio option of their view, and type 3 sets the weekday and exclusion
                        // boxes.
                        switch (nScheduleType)
                        {
                            case 2: { ScheduleType2Initialize(); break; }
                            case 3: { ScheduleType3Initialize(itimschedule.DaysOftheWeekFlags, itimschedule.ExcludeWeekFlags); break; }
                            case 5: { ScheduleType5Initialize(); break; }
                            case 7: { ScheduleType7Initialize(); break; }
                        }
                    }
                    else
                    {
                        _res = HandleSessionExpiration();
                        return (_res);
                    }

                    // The repeat fields are filled in for any loaded schedule, whatever its type.
                    if (itimschedule.TaskRepeat == "Y")
                    {
                        CheckBox cbTaskRepeat = FindControl("cbRepeatTask") as CheckBox;
                        cbTaskRepeat.Checked = true;
                    }


                    // The interval box is required, with a minimum of 1, only when repeat is on;
                    // otherwise its minimum is 0.
                    DropDownBox ddbType = FindControl("ddbSkipMinHours") as DropDownBox;
                    EditBox ebMinHour = FindControl("ebSkipTime") as EditBox;
                    if (ebMinHour != null && ddbType != null)
                    {
                        ebMinHour.Required = (itimschedule.TaskRepeat == "Y");
                        ebMinHour.RangeMinValid = (itimschedule.TaskRepeat == "Y") ? "1" : "0";

                        // Hours are checked after minutes, so hours win if both are positive: 30
                        // minutes and 2 hours shows "Hours" and "2". SaveTimeSchedule zeroes the
                        // other unit, so normally only one is set.
                        if (itimschedule.RepeatMinutes > 0)
                        {
                            ddbType.SelectedItem = "Minutes";
                            ebMinHour.Text = itimschedule.RepeatMinutes.ToString();

                        }
                        if (itimschedule.RepeatHours > 0)
                        {
                            ddbType.SelectedItem = "Hours";
                            ebMinHour.Text = itimschedule.RepeatHours.ToString();

                        }
                    }


                    RadioButton rbUntilTime = FindControl("rbTime") as RadioButton;
                    RadioButton rbDuration = FindControl("rbDuration") as RadioButton;
                    System.DateTime dtNullDateTime = Welririx.Core.Business.NullDefault.DateTimeDefault;
                    // An until time counts only when it is neither DateTime.MinValue nor the null
                    // default value.
                    if (itimschedule.RepeatUntilTime != System.DateTime.MinValue)
                    {
                        if (itimschedule.RepeatUntilTime.CompareTo(dtNullDateTime) != 0)
                        {
                            rbUntilTime.Checked = true;
                            EditBox ebTime = FindControl("ebTime") as EditBox; ebTime.Text = itimschedule.RepeatUntilTime.ToString();
                        }
                    }

                    // Either a positive hours part or a positive minutes part selects the duration
                    // option and fills both boxes.
                    if ((itimschedule.RepeatUntilHours > 0 || itimschedule.RepeatUntilMin > 0))
                    {
                        rbDuration.Checked = true;
                        EditBox ebMin = FindControl("ebDurationMin") as EditBox;
                        EditBox ebHour = FindControl("ebDurationHours") as EditBox;

                        ebMin.Text = itimschedule.RepeatUntilMin.ToString();
                        ebHour.Text = itimschedule.RepeatUntilHours.ToString();
                    }
                }
                // Runs whether or not a schedule was loaded; a hidden box is also made optional so
                // validation does not demand it.
                EditBox ebDate = FindControl("ebStartingDate") as EditBox;
                if (ebDate != null && !this.ShowStartingDate)
                {
                    ebDate.Visible = false;
                    ebDate.Required = false;
                }
                // Runs after the type initializers, so its width of 238 replaces the 210 they set
                // in date/time mode.
                bool bDateTime = (bool)GetStateValue(m_ShowDateTime);
                if (bDateTime)
                {
                    ebDate.Width = 238;
                    ebDate.FormatType = EditBox.TextFormats.DateNull;
                    EditBox ebExpiryDate = FindControl("ebExpireDate") as EditBox;
                    ebExpiryDate.Enabled = true;
                    ebExpiryDate.Visible = true;
                }
                // The until-time box always gets the nullable time format.
                EditBox ebUntilTime = FindControl("ebTime") as EditBox;
                if (ebUntilTime != null)
                {
                    ebUntilTime.Width = 90;
                    ebUntilTime.FormatType = EditBox.TextFormats.TimeNull;

                }

            }


            return (_res);
        }
        /// <summary>
        /// Swaps the container's view to match the drop-down. For "Weekly" it also queues commands
        /// that restore the day and exclusions from the component. Any other value leaves the view
        /// alone and returns success.
        /// </summary>
        public Result OnScheduleTypeSelect()
        {
            Result _res = Result.Success;
            // The container ID stored by CustomInit; SwapView needs it to know where to load the
            // new view.
            string sUCCID = GetStateValue(m_UCC_ID) as string;
            string sScheduleType = GetControlValue(this.ControlDecorator + m_DDB_ScheduleType) as string;
            switch (sScheduleType)
            {
                case "Daily":
                    {
                        _res = this.SwapView(sUCCID, PagePath + "/ScheduleDaily.ascx");
                        break;
                    }
                case "Weekly":
                    {
                        _res = this.SwapView(sUCCID, PagePath + "/ScheduleWeekly.ascx");
                        // The weekly controls are set by queued commands because the view was only
                        // just swapped in.
                        _res += SetWeeklyFlags();
                        break;
                    }
                case "Monthly":
                    {
                        _res = this.SwapView(sUCCID, PagePath + "/ScheduleMonthly.ascx");
                        break;
                    }
                case "Yearly":
                    {
                        _res = this.SwapView(sUCCID, PagePath + "/ScheduleYearly.ascx");
                        break;
                    }
            }
            ITimeSchedule itimschedule = (ITimeSchedule)this.CompList.GetByID(m_TimeSchedule);
            if (itimschedule != null)
            {
                // A starting date whose date part equals the null default date is shown as an
                // empty box after the swap.
                if (itimschedule.StartingDate.Date == Welririx.Core.Business.NullDefault.DateTimeDefault.Date)
                {
                    this.SetControlValueContaining("ebStartingDate", null);
                }
            }
            return (_res);
        }
        /// <summary>
        /// Does through queued client commands what InitialLoad does on the server controls when
        /// ShowStartingDate is false: the starting date becomes optional and hidden.
        /// </summary>
        public Result HideStartDate()
        {
            Result _res = Result.Success;
            _res += this.Page.AddCommand(new CmdSetControlAttribute(ControlDecorator + "ebStartingDate", "Required", false));
            _res += this.Page.AddCommand(new CmdSetControlAttribute(ControlDecorator + "ebStartingDate", "Visible", false));
            return (_res);
        }
        /// <summary>
        /// Copies the schedule-type controls and the repeat controls into the component, then saves
        /// it. It returns success without saving when the component is not dirty. It shows a
        /// message and returns the message box result, without saving, when the day range or the
        /// expiry date fails its check.
        /// </summary>
        public Result SaveTimeSchedule()
        {
            Result _res = Result.Success;
            string sMessage = "";

            ITimeSchedule itimschedule = (ITimeSchedule)this.CompList.GetByID(m_TimeSchedule);
            if (itimschedule != null)
            {
                if (!itimschedule.IsDirty()) return (_res);

                System.DateTime dtNullDateTime = Welririx.Core.Business.NullDefault.DateTimeDefault;
                System.DateTime dtEffectiveDate = itimschedule.EffectiveDate;
                System.DateTime dtExpireDate = itimschedule.ExpireDate;
                // The range check runs only when both limits are nonzero: 10 and 5 shows the
                // "CheckValue" message, while 0 and 5 passes.
                int nMinDaysInAdvance = itimschedule.MinDaysInAdvance;
                int nMaxDaysInAdvance = itimschedule.MaxDaysInAdvance;
                if (nMinDaysInAdvance != 0 && nMaxDaysInAdvance != 0)
                {
                    if (nMinDaysInAdvance > nMaxDaysInAdvance)
                    {
                        ServerApplication.Strings.LoadLocalString(ref sMessage, this, "CheckValue");
                        _res = OpenMessageBox(sMessage);
                        return (_res);
                    }
                }
                // An expiry date equal to the null default is treated as none; any other expiry
                // date before the effective date is rejected.
                if (dtExpireDate != dtNullDateTime && dtExpireDate < dtEffectiveDate)
                {
                    ServerApplication.Strings.LoadLocalString(ref sMessage, this, "ExpireDate");
                    _res = this.OpenMessageBox(sMessage);
                    return (_res);
                }

                // The drop-down decides which view's controls are read; a value other than the
                // four known names changes no type fields.
                string sScheduleTypeButton = GetControlValue(ControlDecorator + m_DDB_ScheduleType) as string;
                switch (sScheduleTypeButton)
                {
                    case "Daily":
                        {
                            // Every Days keeps SkipDays as bound, while Every Weekday saves a
                            // Weekly type with SkipDays zeroed. If neither radio is set, nothing
                            // in this case changes.
                            bool bEveryXDays = (bool)GetControlValue(ControlDecorator + "rbEveryXDays");
                            bool bEveryWeekday = (bool)GetControlValue(ControlDecorator + "rbEveryWeekday");
                            if (bEveryXDays)
                            {
                                itimschedule.ScheduleType = TimeScheduleType.Daily;
                                itimschedule.SkipWeeks = 0;
                                itimschedule.SkipMonths = 0;
                                itimschedule.DaysOftheWeekFlags = 0;
                                itimschedule.ExcludeWeekFlags = 0;
                                itimschedule.DayofWeek = 0;
                                itimschedule.DayOfMonth = 0;
                                itimschedule.WeekOfMonth = WeekOfMonth.FirstWeek;
                                itimschedule.MonthOfYear = 0;
                            }
                            else if (bEveryWeekday)
                            {
                                itimschedule.ScheduleType = TimeScheduleType.Weekly;
                                itimschedule.SkipDays = 0;
                                itimschedule.SkipWeeks = 0;
                                itimschedule.SkipMonths = 0;
                                itimschedule.DaysOftheWeekFlags = 0;
                                itimschedule.ExcludeWeekFlags = 0;
                                itimschedule.DayofWeek = 0;
                                itimschedule.DayOfMonth = 0;
                                itimschedule.WeekOfMonth = WeekOfMonth.FirstWeek;
                                itimschedule.MonthOfYear = 0;
                            }

                            break;
                        }
                    case "Weekly":
                        {
                            // The drop-down number becomes one day bit, so "3" gives 4 (Tuesday);
                            // an empty or unknown value gives 0.
                            string sDaysOfWeek = GetControlValue(ControlDecorator + "ddbDayOfWeek3") as string;
                            int nDayFlags = 0;
                            switch (sDaysOfWeek)
                            {
                                case "1": { nDayFlags = m_Sunday; break; }
                                case "2": { nDayFlags = m_Monday; break; }
                                case "3": { nDayFlags = m_Tuesday; break; }
                                case "4": { nDayFlags = m_Wednesday; break; }
                                case "5": { nDayFlags = m_Thursday; break; }
                                case "6": { nDayFlags = m_Friday; break; }
                                case "7": { nDayFlags = m_Saturday; break; }
                            }

                            // Checked boxes are summed into the exclusion mask: first and fifth
                            // give 1 + 16 = 17.
                            bool bExcludeFirst = (bool)GetControlValue(ControlDecorator + "cbExcludeFirstWeek");
                            bool bExcludeSecond = (bool)GetControlValue(ControlDecorator + "cbExcludeSecondWeek");
                            bool bExcludeThird = (bool)GetControlValue(ControlDecorator + "cbExcludeThirdWeek");
                            bool bExcludeFourth = (bool)GetControlValue(ControlDecorator + "cbExcludeFourthWeek");
                            bool bExcludeFifth = (bool)GetControlValue(ControlDecorator + "cbExcludeFifthWeek");
                            int nWeekFlags = 0;
                            if (bExcludeFirst) nWeekFlags += m_ExcludeFirst;
                            if (bExcludeSecond) nWeekFlags += m_ExcludeSecond;
                            if (bExcludeThird) nWeekFlags += m_ExcludeThird;
                            if (bExcludeFourth) nWeekFlags += m_ExcludeFourth;
                            if (bExcludeFifth) nWeekFlags += m_ExcludeFifth;

                            // SkipWeeks is not set in this branch, so the exclusion check after
                            // the repeat section sees the component's current value.
                            itimschedule.ScheduleType = TimeScheduleType.OccuringWeeklyOnDayOfWeek;
                            itimschedule.SkipDays = 0;
                            itimschedule.SkipMonths = 0;
                            itimschedule.DaysOftheWeekFlags = nDayFlags;
                            itimschedule.ExcludeWeekFlags = nWeekFlags;
                            itimschedule.DayofWeek = 0;
                            itimschedule.DayOfMonth = 0;
                            itimschedule.WeekOfMonth = WeekOfMonth.FirstWeek;
                            itimschedule.MonthOfYear = 0;
                            break;
                        }
                    case "Monthly":
                        {
                            // All values are read before a branch is chosen. Day-of-month uses
                            // ebSkipMonths and week-of-month uses ebSkipMonths2, and the selection
                            // handlers make the matching box required.
                            bool bDayXOfEveryYMonths = (bool)GetControlValue(ControlDecorator + "rbDayXOfEveryYMonths");
                            bool bWeekXOfEveryYMonths = (bool)GetControlValue(ControlDecorator + "rbWeekXOfEveryYMonths");
                            int nDayOfMonth = Converter.CastToInt(GetControlValue(ControlDecorator + "ebDayOfMonth"));
                            int nSkipMonths = Converter.CastToInt(GetControlValue(ControlDecorator + "ebSkipMonths"));
                            int nWeekOfMonth = Converter.CastToInt(GetControlValue(ControlDecorator + "ddbWeekOfMonth"));
                            int nDayOfWeek = Converter.CastToInt(GetControlValue(ControlDecorator + "ddbDayOfWeek"));
                            int nSkipMonths2 = Converter.CastToInt(GetControlValue(ControlDecorator + "ebSkipMonths2"));
                            if (bDayXOfEveryYMonths)
                            {

                                itimschedule.ScheduleType = TimeScheduleType.OccuringMonthlyDayXOfMonth;
                                itimschedule.SkipDays = 0;
                                itimschedule.SkipWeeks = 0;
                                itimschedule.SkipMonths = nSkipMonths;
                                itimschedule.DaysOftheWeekFlags = 0;
                                itimschedule.ExcludeWeekFlags = 0;
                                itimschedule.DayofWeek = 0;
                                // The day of month is narrowed to short for the component
                                // property.
                                itimschedule.DayOfMonth = (short)nDayOfMonth;
                                itimschedule.WeekOfMonth = WeekOfMonth.FirstWeek;
                                itimschedule.MonthOfYear = 0;
                            }
                            else if (bWeekXOfEveryYMonths)
                            {

                                itimschedule.ScheduleType = TimeScheduleType.OccuringMonthlyWeekXofMonthOnDayOfWeek;
                                itimschedule.SkipDays = 0;
                                itimschedule.SkipWeeks = 0;
                                itimschedule.SkipMonths = nSkipMonths2;
                                itimschedule.DaysOftheWeekFlags = 0;
                                itimschedule.ExcludeWeekFlags = 0;
                                itimschedule.DayofWeek = nDayOfWeek;
                                itimschedule.DayOfMonth = 0;
                                // Drop-down values 1 to 5 map to first through final week; any
                                // other value leaves WeekOfMonth as it was.
                                switch (nWeekOfMonth)
                                {
                                    case 1: { itimschedule.WeekOfMonth = WeekOfMonth.FirstWeek; break; }
                                    case 2: { itimschedule.WeekOfMonth = WeekOfMonth.SecondWeek; break; }
                                    case 3: { itimschedule.WeekOfMonth = WeekOfMonth.ThirdWeek; break; }
                                    case 4: { itimschedule.WeekOfMonth = WeekOfMonth.FourthWeek; break; }
                                    case 5: { itimschedule.WeekOfMonth = WeekOfMonth.FinalWeek; break; }
                                }
                                itimschedule.MonthOfYear = 0;
                            }
                            break;
                        }
                    case "Yearly":
                        {
                            // The two yearly options read separate month drop-downs:
                            // ddbMonthOfYear for the day option and ddbMonthOfYear2 for the week
                            // option.
                            bool bEveryXMonthYDay = (bool)GetControlValue(ControlDecorator + "rbEveryXMonthYDay");
                            bool bNumberXWeekOfYMonth = (bool)GetControlValue(ControlDecorator + "rbNumberXWeekOfYMonth");
                            int nMonthOfYear = Converter.CastToInt(GetControlValue(ControlDecorator + "ddbMonthOfYear"));
                            int nDayOfMonth = Converter.CastToInt(GetControlValue(ControlDecorator + "ebDayOfMonth2"));
                            int nWeekOfMonth = Converter.CastToInt(GetControlValue(ControlDecorator + "ddbWeekOfMonth2"));
                            int nDayOfWeek = Converter.CastToInt(GetControlValue(ControlDecorator + "ddbDayOfWeek2"));
                            int nMonthOfYear2 = Converter.CastToInt(GetControlValue(ControlDecorator + "ddbMonthOfYear2"));

                            if (bEveryXMonthYDay)
                            {
                                itimschedule.ScheduleType = TimeScheduleType.OccuringMonthlyDayXofMonthEveryYearOnMonth;
                                itimschedule.SkipDays = 0;
                                itimschedule.SkipWeeks = 0;
                                itimschedule.SkipMonths = 0;
                                itimschedule.DaysOftheWeekFlags = 0;
                                itimschedule.ExcludeWeekFlags = 0;
                                itimschedule.DayofWeek = 0;
                                itimschedule.DayOfMonth = (short)nDayOfMonth;
                                itimschedule.WeekOfMonth = WeekOfMonth.FirstWeek;
                                itimschedule.MonthOfYear = (short)nMonthOfYear;
                            }
                            else if (bNumberXWeekOfYMonth)
                            {
                                itimschedule.ScheduleType = TimeScheduleType.OccuringMonthlyWeekXofMonthOnDayOfWeekEveryYearOnMonth;
                                itimschedule.SkipDays = 0;
                                itimschedule.SkipWeeks = 0;
                                itimschedule.SkipMonths = 0;
                                itimschedule.DaysOftheWeekFlags = 0;
                                itimschedule.ExcludeWeekFlags = 0;
                                itimschedule.DayofWeek = nDayOfWeek;
                                itimschedule.DayOfMonth = 0;
                                // Same 1 to 5 week mapping as the monthly case, with 5 meaning the
                                // final week.
                                switch (nWeekOfMonth)
                                {
                                    case 1: { itimschedule.WeekOfMonth = WeekOfMonth.FirstWeek; break; }
                                    case 2: { itimschedule.WeekOfMonth = WeekOfMonth.SecondWeek; break; }
                                    case 3: { itimschedule.WeekOfMonth = WeekOfMonth.ThirdWeek; break; }
                                    case 4: { itimschedule.WeekOfMonth = WeekOfMonth.FourthWeek; break; }
                                    case 5: { itimschedule.WeekOfMonth = WeekOfMonth.FinalWeek; break; }
                                }

                                itimschedule.MonthOfYear = (short)nMonthOfYear2;
                            }
                            break;
                        }
                }

                // Callers that never set the flag get the skip interval box read as usual.
                bool usesSkipEditbox = true;
                if (this.GetStateValue(m_UsesSkipEditBox) != null)
                    usesSkipEditbox = (bool)(this.GetStateValue(m_UsesSkipEditBox));



                int nRepeatHoursBetweenRuns = 0;
                // With the flag false the interval stays 0, so the block below clears every repeat
                // field.
                if (usesSkipEditbox)
                {
                    // The control value is unboxed directly as an int, so the box must hold an
                    // integer when it has a value.
                    object oRepeatHoursBetweenRuns = this.GetControlValueContaining("ebSkipTime");
                    if ((oRepeatHoursBetweenRuns != null))
                        nRepeatHoursBetweenRuns = (int)oRepeatHoursBetweenRuns;
                }

                // A zero or absent interval, or an unchecked repeat box, clears every repeat
                // field.
                if (nRepeatHoursBetweenRuns == 0 || !(bool)GetControlValueContaining("cbRepeatTask"))
                {
                    itimschedule.TaskRepeat = "N";
                    itimschedule.RepeatHours = 0;
                    itimschedule.RepeatMinutes = 0;
                    itimschedule.RepeatUntilTime = Welririx.Core.Business.NullDefault.DateTimeDefault;
                    itimschedule.RepeatUntilHours = 0;
                    itimschedule.RepeatUntilMin = 0;
                }
                else
                {
                    // In this branch the interval is nonzero and the repeat box is checked.
                    bool bTaskRepeat = (bool)GetControlValueContaining("cbRepeatTask");
                    bool bTime = (bool)GetControlValueContaining("rbTime");
                    bool bDuration = (bool)GetControlValueContaining("rbDuration");
                    string sType = GetControlValueContaining("ddbSkipMinHours") as string;
                    int nHoursOrMin = (int)GetControlValueContaining("ebSkipTime");
                    DateTime dtValue = Welririx.Core.Business.NullDefault.DateTimeDefault;

                    if (bTaskRepeat)
                    {
                        itimschedule.TaskRepeat = "Y";
                        // Only "Minutes" stores into RepeatMinutes; any other unit counts as
                        // hours. For example, Minutes with 15 stores 15 minutes and 0 hours.
                        if (sType == "Minutes")
                        {
                            itimschedule.RepeatMinutes = nHoursOrMin;
                            itimschedule.RepeatHours = 0;
                        }
                        else
                        {
                            itimschedule.RepeatHours = nHoursOrMin;
                            itimschedule.RepeatMinutes = 0;
                        }
                        // An until time is parsed with Convert.ToDateTime and clears the duration;
                        // a duration clears the until time to the null default. If neither radio
                        // is set, the until fields keep their previous values.
                        if (bTime)
                        {
                            DateTime dUntilTime = Convert.ToDateTime(GetControlValueContaining("ebTime"));
                            itimschedule.RepeatUntilTime = dUntilTime;
                            itimschedule.RepeatUntilHours = 0;
                            itimschedule.RepeatUntilMin = 0;

                        }

                        if (bDuration)
                        {
                            int nUntilHr = (int)GetControlValueContaining("ebDurationHours");
                            int nUntilMin = (int)GetControlValueContaining("ebDurationMin");

                            itimschedule.RepeatUntilHours = nUntilHr;
                            itimschedule.RepeatUntilMin = nUntilMin;
                            itimschedule.RepeatUntilTime = dtValue;

                        }
                    }


                }
                // Week exclusions are allowed only when SkipWeeks is exactly 1. Otherwise an error
                // result is added and the save below is skipped.
                if (sScheduleTypeButton == "Weekly" && itimschedule.ExcludeWeekFlags != 0 && itimschedule.SkipWeeks != 1)
                {

                    _res = _res.Add(new Result(3858999L, ResultSeverity.Error, "Exclusions cannot be entered unless scheduling is for every week"));
                }
                if (_res.IsSuccess)
                {
                    // Saves only when no check above added an error.
                    _res = itimschedule.SaveTimeSchedule();
                }
            }
            else
                _res = HandleSessionExpiration();
            return (_res);
        }
        /// <summary>
        /// Records whether SaveTimeSchedule should read the skip interval box, then runs the normal
        /// validation.
        /// </summary>
        public Result OnValidate(bool bUsesSkipEditBox)
        {
            this.SaveStateValue(m_UsesSkipEditBox, bUsesSkipEditBox);
            return this.OnValidate();
        }
        public override Result OnValidate()
        {
            // Saving runs only after base validation succeeds.
            Result _res = base.OnValidate();
            if (_res.IsSuccess)
            {
                ITimeSchedule itimschedule = (ITimeSchedule)this.CompList.GetByID(m_TimeSchedule);
                if (itimschedule != null)
                {
                    // On success PrimaryKey takes the component's key as it stands after
                    // SaveTimeSchedule returns.
                    _res += this.SaveTimeSchedule();
                    if (_res.IsSuccess)
                        PrimaryKey = itimschedule.TimeScheduleKey;
                }
                else
                    _res = HandleSessionExpiration();
            }
            return (_res);
        }

        /// <summary>
        ///  The following method is added to the TimeSchedulingApplet to validate repeat task segment.
        /// </summary>
        public Result OnTaskRepeatSelected()
        {
            // Client-side version of what InitialLoad sets on the server for a loaded schedule:
            // the interval box is required with a minimum of 1 when repeat is checked, and
            // optional with a minimum of 0 when it is not.
            Result _res = Result.Success;
            bool repeatTask = (bool)GetControlValueContaining("cbRepeatTask");
            _res += this.Page.AddCommand(new CmdSetControlAttribute(ControlDecorator + "ebSkipTime", "Required", repeatTask));
            _res += this.Page.AddCommand(new CmdSetControlAttribute(ControlDecorator + "ebSkipTime", "RangeMin", repeatTask ? "1" : "0"));
            return (_res);
        }
        /// <summary>
        ///  The following method is added to the TimeSchedulingApplet to validate repeat task segment (rbTime)
        /// </summary>
        public Result OnUntilTimeSelected()
        {
            // Only makes the until-time box required; no handler in this class sets it back to
            // optional.
            Result _res = Result.Success;
            _res += this.Page.AddCommand(new CmdSetControlAttribute(ControlDecorator + "ebTime", "Required", true));
            return (_res);
        }
        #endregion
        #region EveryXDays
        /// <summary>
        /// Every Days needs a skip count of at least 1. The starting date becomes required only
        /// while it is shown, so a hidden box is never made required.
        /// </summary>
        public Result OnEveryXDaysSelected()
        {
            Result _res = Result.Success;
            _res += this.Page.AddCommand(new CmdSetControlAttribute(ControlDecorator + "ebSkipDays", "Required", true));
            _res += this.Page.AddCommand(new CmdSetControlAttribute(ControlDecorator + "ebSkipDays", "RangeMin", "1"));
            if (this.ShowStartingDate)
                _res += this.Page.AddCommand(new CmdSetControlAttribute(ControlDecorator + "ebStartingDate", "Required", true));
            return (_res);
        }
        /// <summary>
        /// Reverses OnEveryXDaysSelected: the skip count becomes optional with a minimum of 0.
        /// </summary>
        public Result OnEveryWeekdaySelected()
        {
            Result _res = Result.Success;
            _res += this.Page.AddCommand(new CmdSetControlAttribute(ControlDecorator + "ebSkipDays", "Required", false));
            _res += this.Page.AddCommand(new CmdSetControlAttribute(ControlDecorator + "ebSkipDays", "RangeMin", "0"));
            if (this.ShowStartingDate)
                _res += this.Page.AddCommand(new CmdSetControlAttribute(ControlDecorator + "ebStartingDate", "Required", false));
            return (_res);
        }
        /// <summary>
        /// Server-side setup for a loaded type 2 schedule: selects Every Weekday and relaxes the
        /// skip days and starting date boxes. In date/time mode its width of 210 is later replaced
        /// by InitialLoad.
        /// </summary>
        private void ScheduleType2Initialize()
        {
            RadioButton rbEveryXdays = FindControl("rbEveryXDays") as RadioButton;
            rbEveryXdays.Checked = false;
            RadioButton rbEveryWeekday = FindControl("rbEveryWeekday") as RadioButton;
            rbEveryWeekday.Checked = true;
            EditBox ebDays = FindControl("ebSkipDays") as EditBox;
            ebDays.Required = false;
            ebDays.RangeMinValid = "0";

            EditBox ebDate = FindControl("ebStartingDate") as EditBox;
            // The starting date is made optional here whatever ShowStartingDate holds.
            ebDate.Required = false;
            bool bDateTime = (bool)GetStateValue(m_ShowDateTime);
            if (bDateTime)
            {
                ebDate.Width = 210;
                ebDate.FormatType = EditBox.TextFormats.DateNull;
                EditBox ebExpiryDate = FindControl("ebExpireDate") as EditBox;
                ebExpiryDate.Enabled = true;
                ebExpiryDate.Visible = true;
            }
        }
        #endregion
        #region DayOfWeek
        /// <summary>
        /// Queues client commands that set the weekly view from the component's bits: the day
        /// drop-down gets "1" to "7" and each set exclusion bit checks its box.
        /// </summary>
        private Result SetWeeklyFlags()
        {
            Result _res = Result.Success;
            ITimeSchedule itimschedule = (ITimeSchedule)this.CompList.GetByID(m_TimeSchedule);
            if (itimschedule != null)
            {
                int nDayOfWeekFlags = itimschedule.DaysOftheWeekFlags;
                // Only a single known bit maps to its day; zero, or a mix such as 6 (Monday plus
                // Tuesday), falls back to "1".
                switch (nDayOfWeekFlags)
                {
                    case m_Sunday: { this.Page.AddCommand(new CmdSetControlValue(this.ControlDecorator + "ddbDayOfWeek3", "1")); break; }
                    case m_Monday: { this.Page.AddCommand(new CmdSetControlValue(this.ControlDecorator + "ddbDayOfWeek3", "2")); break; }
                    case m_Tuesday: { this.Page.AddCommand(new CmdSetControlValue(this.ControlDecorator + "ddbDayOfWeek3", "3")); break; }
                    case m_Wednesday: { this.Page.AddCommand(new CmdSetControlValue(this.ControlDecorator + "ddbDayOfWeek3", "4")); break; }
                    case m_Thursday: { this.Page.AddCommand(new CmdSetControlValue(this.ControlDecorator + "ddbDayOfWeek3", "5")); break; }
                    case m_Friday: { this.Page.AddCommand(new CmdSetControlValue(this.ControlDecorator + "ddbDayOfWeek3", "6")); break; }
                    case m_Saturday: { this.Page.AddCommand(new CmdSetControlValue(this.ControlDecorator + "ddbDayOfWeek3", "7")); break; }
                    default: { this.Page.AddCommand(new CmdSetControlValue(this.ControlDecorator + "ddbDayOfWeek3", "1")); break; }
                }

                // Only set bits produce commands; boxes for clear bits are left as they are.
                int nExcludeWeekFlags = itimschedule.ExcludeWeekFlags;
                if ((nExcludeWeekFlags & m_ExcludeFirst) == m_ExcludeFirst)
                    _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "cbExcludeFirstWeek", "checked", true));
                if ((nExcludeWeekFlags & m_ExcludeSecond) == m_ExcludeSecond)
                    _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "cbExcludeSecondWeek", "checked", true));
                if ((nExcludeWeekFlags & m_ExcludeThird) == m_ExcludeThird)
                    _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "cbExcludeThirdWeek", "checked", true));
                if ((nExcludeWeekFlags & m_ExcludeFourth) == m_ExcludeFourth)
                    _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "cbExcludeFourthWeek", "checked", true));
                if ((nExcludeWeekFlags & m_ExcludeFifth) == m_ExcludeFifth)
                    _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "cbExcludeFifthWeek", "checked", true));
            }
            else
                _res = HandleSessionExpiration();
            return (_res);

        }

        /// <summary>
        /// Server-side version of SetWeeklyFlags used by InitialLoad for a loaded type 3 schedule.
        /// The same bit-to-value mapping applies, with "1" as the fallback.
        /// </summary>
        private void ScheduleType3Initialize(int nDayFlags, int nWeekFlags)
        {
            DropDownBox ddbDayOfWeek = FindControl("ddbDayOfWeek3") as DropDownBox;
            switch (nDayFlags)
            {
                case m_Sunday: { ddbDayOfWeek.SelectedItem = "1"; break; }
                case m_Monday: { ddbDayOfWeek.SelectedItem = "2"; break; }
                case m_Tuesday: { ddbDayOfWeek.SelectedItem = "3"; break; }
                case m_Wednesday: { ddbDayOfWeek.SelectedItem = "4"; break; }
                case m_Thursday: { ddbDayOfWeek.SelectedItem = "5"; break; }
                case m_Friday: { ddbDayOfWeek.SelectedItem = "6"; break; }
                case m_Saturday: { ddbDayOfWeek.SelectedItem = "7"; break; }
                default: { ddbDayOfWeek.SelectedItem = "1"; break; }
            }

            // Each bit is tested on its own: flags of 10 (2 + 8) check the second and fourth week
            // boxes.
            if ((nWeekFlags & m_ExcludeFirst) == m_ExcludeFirst)
            {
                CheckBox cbExcFirst = FindControl("cbExcludeFirstWeek") as CheckBox;
                cbExcFirst.Checked = true;
            }
            if ((nWeekFlags & m_ExcludeSecond) == m_ExcludeSecond)
            {
                CheckBox cbExcSecond = FindControl("cbExcludeSecondWeek") as CheckBox;
                cbExcSecond.Checked = true;
            }
            if ((nWeekFlags & m_ExcludeThird) == m_ExcludeThird)
            {
                CheckBox cbExcThird = FindControl("cbExcludeThirdWeek") as CheckBox;
                cbExcThird.Checked = true;
            }
            if ((nWeekFlags & m_ExcludeFourth) == m_ExcludeFourth)
            {
                CheckBox cbExcFourth = FindControl("cbExcludeFourthWeek") as CheckBox;
                cbExcFourth.Checked = true;
            }
            if ((nWeekFlags & m_ExcludeFifth) == m_ExcludeFifth)
            {
                CheckBox cbExcFifth = FindControl("cbExcludeFifthWeek") as CheckBox;
                cbExcFifth.Checked = true;
            }


            // In date/time mode the expiry date is shown; the width set here is replaced later by
            // InitialLoad.
            EditBox ebDate = FindControl("ebStartingDate") as EditBox;
            bool bDateTime = (bool)GetStateValue(m_ShowDateTime);
            if (bDateTime)
            {
                ebDate.Width = 210;
                ebDate.FormatType = EditBox.TextFormats.DateNull;
                EditBox ebExpiryDate = FindControl("ebExpireDate") as EditBox;
                ebExpiryDate.Enabled = true;
                ebExpiryDate.Visible = true;
            }

        }
        #endregion
        #region OccurringMonthlyDayXOfMonth
        /// <summary>
        /// Day-of-month option: the day box is required with a minimum of 1, and ebSkipMonths is
        /// required instead of ebSkipMonths2. These are the boxes SaveTimeSchedule reads for this
        /// option.
        /// </summary>
        public Result OnDayXOfEveryYMonthsSelected()
        {
            Result _res = Result.Success;
            _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "ebDayOfMonth", "Required", true));
            _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "ebDayOfMonth", "RangeMin", "1"));

            _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "ebSkipMonths", "Required", true));
            _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "ebSkipMonths2", "Required", false));
            return (_res);
        }
        /// <summary>
        /// Week-of-month option: the day box becomes optional with a minimum of 0, and the
        /// requirement moves to ebSkipMonths2.
        /// </summary>
        public Result OnWeekXOfEveryYMonthsSelected()
        {
            Result _res = Result.Success;
            _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "ebDayOfMonth", "Required", false));
            _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "ebDayOfMonth", "RangeMin", "0"));
            _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "ebSkipMonths", "Required", false));
            _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "ebSkipMonths2", "Required", true));
            return (_res);
        }
        /// <summary>
        /// Server-side setup for a loaded type 5 schedule: selects the week-of-month option and
        /// sets the required flags the same way as OnWeekXOfEveryYMonthsSelected.
        /// </summary>
        private void ScheduleType5Initialize()
        {
            RadioButton rbDayXOfEveryYMonths = FindControl("rbDayXOfEveryYMonths") as RadioButton;
            rbDayXOfEveryYMonths.Checked = false;
            RadioButton rbWeekXOfEveryYMonths = FindControl("rbWeekXOfEveryYMonths") as RadioButton;
            rbWeekXOfEveryYMonths.Checked = true;
            EditBox ebDays = FindControl("ebDayOfMonth") as EditBox;
            ebDays.Required = false;
            ebDays.RangeMinValid = "0";
            EditBox ebSkipMonths = FindControl("ebSkipMonths") as EditBox;
            ebSkipMonths.Required = false;
            EditBox ebSkipMonths2 = FindControl("ebSkipMonths2") as EditBox;
            ebSkipMonths2.Required = true;
            EditBox ebDate = FindControl("ebStartingDate") as EditBox;
            bool bDateTime = (bool)GetStateValue(m_ShowDateTime);
            if (bDateTime)
            {
                ebDate.Width = 210;
                ebDate.FormatType = EditBox.TextFormats.DateNull;
                EditBox ebExpiryDate = FindControl("ebExpireDate") as EditBox;
                ebExpiryDate.Enabled = true;
                ebExpiryDate.Visible = true;
            }
        }
        #endregion
        #region OccurringMonthlyDayXofMonthEveryYearOnMonth
        /// <summary>
        /// Yearly day option: the second day-of-month box is required with a minimum of 1.
        /// </summary>
        public Result OnEveryXMonthYDaySelected()
        {
            Result _res = Result.Success;
            _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "ebDayOfMonth2", "Required", true));
            _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "ebDayOfMonth2", "RangeMin", "1"));
            return (_res);
        }
        /// <summary>
        /// Yearly week option: the second day-of-month box becomes optional with a minimum of 0.
        /// </summary>
        public Result OnNumberXWeekOfYMonthSelected()
        {
            Result _res = Result.Success;
            _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "ebDayOfMonth2", "Required", false));
            _res += this.Page.AddCommand(new CmdSetControlAttribute(this.ControlDecorator + "ebDayOfMonth2", "RangeMin", "0"));
            return (_res);
        }
        /// <summary>
        /// Server-side setup for a loaded type 7 schedule: selects the yearly week option and
        /// relaxes the day box the same way as OnNumberXWeekOfYMonthSelected.
        /// </summary>
        private void ScheduleType7Initialize()
        {
            RadioButton rbEveryXMonthYDay = FindControl("rbEveryXMonthYDay") as RadioButton;
            rbEveryXMonthYDay.Checked = false;
            RadioButton rbNumberXWeekOfMonth = FindControl("rbNumberXWeekOfYMonth") as RadioButton;
            rbNumberXWeekOfMonth.Checked = true;
            EditBox ebDays = FindControl("ebDayOfMonth2") as EditBox;
            ebDays.Required = false;
            ebDays.RangeMinValid = "0";
            EditBox ebDate = FindControl("ebStartingDate") as EditBox;
            bool bDateTime = (bool)GetStateValue(m_ShowDateTime);
            if (bDateTime)
            {
                ebDate.Width = 210;
                ebDate.FormatType = EditBox.TextFormats.DateNull;
                EditBox ebExpiryDate = FindControl("ebExpireDate") as EditBox;
                ebExpiryDate.Enabled = true;
                ebExpiryDate.Visible = true;
            }
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Returns the first posted control key that ends with sName, or an empty string when none
        /// matches; with several matches, the dictionary's enumeration order decides which one is
        /// returned.
        /// </summary>
        private string GetControlName(string sName)
        {
            string sControlName = "";
            IDictionaryEnumerator e = this.VContext.ControlValues.GetEnumerator();
            if (e != null)
            {
                while (e.MoveNext())
                {
                    if (e.Key.ToString().EndsWith(sName))
                    {
                        sControlName = e.Key.ToString();
                        break;
                    }
                }
            }
            return sControlName;
        }

        /// <summary>
        /// Used whenever the schedule component is missing from CompList. It shows the localized
        /// "SessionExpiry" message and closes the view only if the message box call succeeded.
        /// </summary>
        protected Result HandleSessionExpiration()
        {
            Result _res = Result.Success;
            string sMessage = "";
            ServerApplication.Strings.LoadLocalString(ref sMessage, this, "SessionExpiry");
            _res = this.OpenMessageBox(sMessage);
            if (_res.IsSuccess)
                _res = this.CloseView();
            return (_res);
        }
        #endregion


    }
}
