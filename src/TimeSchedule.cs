/*
 * Keeps one TimeSchedule row as a table of column values and moves it between memory and a SQLite
 * file. Every property but TimeScheduleKey reads and writes that table, and setters go through
 * SetValue, which marks the schedule dirty only on a real change. LoadByKey fills the table from
 * the row of TimeScheduleKey and SaveTimeSchedule writes it back. Both build their SQL from
 * m_Columns and open a fresh connection through OpenConnection. A successful load or save switches
 * later saves from INSERT to UPDATE and clears the dirty mark.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Web.Hosting;
using Mono.Data.Sqlite;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>
    /// Business component of a time schedule: a row of the TimeSchedule table, in the SQLite
    /// database that the web.config setting TimeScheduleDatabase names.
    /// </summary>
    public class TimeSchedule : ITimeSchedule
    {
        /// <summary>
        /// Key of the appSettings entry whose value OpenConnection maps, as a virtual path, to the
        /// database file.
        /// </summary>
        private const string m_DatabaseSetting = "TimeScheduleDatabase";
        /// <summary>
        /// Result code for every exception caught in LoadByKey or SaveTimeSchedule; the message
        /// comes from the exception.
        /// </summary>
        private const long m_DatabaseError = 3858100L;
        private static readonly string[] m_Columns = { "ScheduleType", "StartingDate", "EffectiveDate", "ExpireDate",
            "MinDaysInAdvance", "MaxDaysInAdvance", "SkipDays", "SkipWeeks", "SkipMonths", "DaysOftheWeekFlags",
            "ExcludeWeekFlags", "DayofWeek", "DayOfMonth", "WeekOfMonth", "MonthOfYear", "TaskRepeat", "RepeatHours",
            "RepeatMinutes", "RepeatUntilTime", "RepeatUntilHours", "RepeatUntilMin" };

        // The value of each column; its default also gives the column's type.
        private readonly Hashtable m_Values = new Hashtable();
        private bool m_bDirty;
        /// <summary>
        /// Set by a successful load or save; it makes SaveTimeSchedule update the row of
        /// TimeScheduleKey instead of inserting a new one.
        /// </summary>
        private bool m_bLoaded;

        /// <summary>
        /// Each column needs a default of its property's exact type, because getters unbox to that
        /// type and LoadByKey converts to it. DayOfMonth therefore gets (short)0, not 0, and any
        /// column not named here gets an int 0.
        /// </summary>
        public TimeSchedule()
        {
            m_Values["ScheduleType"] = TimeScheduleType.Daily;
            m_Values["StartingDate"] = NullDefault.DateTimeDefault;
            m_Values["EffectiveDate"] = NullDefault.DateTimeDefault;
            m_Values["ExpireDate"] = NullDefault.DateTimeDefault;
            m_Values["RepeatUntilTime"] = NullDefault.DateTimeDefault;
            m_Values["DayOfMonth"] = (short)0;
            m_Values["MonthOfYear"] = (short)0;
            m_Values["WeekOfMonth"] = WeekOfMonth.FirstWeek;
            m_Values["TaskRepeat"] = "N";
            foreach (string sColumn in m_Columns)
            {
                if (!m_Values.ContainsKey(sColumn))
                    m_Values[sColumn] = 0;
            }
        }

        /// <summary>
        /// Kept outside m_Values, so changing it neither marks the schedule dirty nor takes part in
        /// the column lists.
        /// </summary>
        public int TimeScheduleKey { get; set; }

        public TimeScheduleType ScheduleType
        {
            get { return ((TimeScheduleType)m_Values["ScheduleType"]); }
            set { SetValue("ScheduleType", value); }
        }
        public DateTime StartingDate
        {
            get { return ((DateTime)m_Values["StartingDate"]); }
            set { SetValue("StartingDate", value); }
        }
        public DateTime EffectiveDate
        {
            get { return ((DateTime)m_Values["EffectiveDate"]); }
            set { SetValue("EffectiveDate", value); }
        }
        public DateTime ExpireDate
        {
            get { return ((DateTime)m_Values["ExpireDate"]); }
            set { SetValue("ExpireDate", value); }
        }
        public int MinDaysInAdvance
        {
            get { return ((int)m_Values["MinDaysInAdvance"]); }
            set { SetValue("MinDaysInAdvance", value); }
        }
        public int MaxDaysInAdvance
        {
            get { return ((int)m_Values["MaxDaysInAdvance"]); }
            set { SetValue("MaxDaysInAdvance", value); }
        }
        public int SkipDays
        {
            get { return ((int)m_Values["SkipDays"]); }
            set { SetValue("SkipDays", value); }
        }
        public int SkipWeeks
        {
            get { return ((int)m_Values["SkipWeeks"]); }
            set { SetValue("SkipWeeks", value); }
        }
        public int SkipMonths
        {
            get { return ((int)m_Values["SkipMonths"]); }
            set { SetValue("SkipMonths", value); }
        }
        public int DaysOftheWeekFlags
        {
            get { return ((int)m_Values["DaysOftheWeekFlags"]); }
            set { SetValue("DaysOftheWeekFlags", value); }
        }
        public int ExcludeWeekFlags
        {
            get { return ((int)m_Values["ExcludeWeekFlags"]); }
            set { SetValue("ExcludeWeekFlags", value); }
        }
        public int DayofWeek
        {
            get { return ((int)m_Values["DayofWeek"]); }
            set { SetValue("DayofWeek", value); }
        }
        public short DayOfMonth
        {
            get { return ((short)m_Values["DayOfMonth"]); }
            set { SetValue("DayOfMonth", value); }
        }
        public WeekOfMonth WeekOfMonth
        {
            get { return ((WeekOfMonth)m_Values["WeekOfMonth"]); }
            set { SetValue("WeekOfMonth", value); }
        }
        public short MonthOfYear
        {
            get { return ((short)m_Values["MonthOfYear"]); }
            set { SetValue("MonthOfYear", value); }
        }
        public string TaskRepeat
        {
            get { return ((string)m_Values["TaskRepeat"]); }
            set { SetValue("TaskRepeat", value); }
        }
        public int RepeatHours
        {
            get { return ((int)m_Values["RepeatHours"]); }
            set { SetValue("RepeatHours", value); }
        }
        public int RepeatMinutes
        {
            get { return ((int)m_Values["RepeatMinutes"]); }
            set { SetValue("RepeatMinutes", value); }
        }
        public DateTime RepeatUntilTime
        {
            get { return ((DateTime)m_Values["RepeatUntilTime"]); }
            set { SetValue("RepeatUntilTime", value); }
        }
        public int RepeatUntilHours
        {
            get { return ((int)m_Values["RepeatUntilHours"]); }
            set { SetValue("RepeatUntilHours", value); }
        }
        public int RepeatUntilMin
        {
            get { return ((int)m_Values["RepeatUntilMin"]); }
            set { SetValue("RepeatUntilMin", value); }
        }

        /// <summary>
        /// True once a property was given another value than it held since creation, load or save.
        /// </summary>
        public bool IsDirty()
        {
            return (m_bDirty);
        }

        /// <summary>
        /// Reads the row of TimeScheduleKey; without one, a success whose IsNoDataFound is true.
        /// </summary>
        public Result LoadByKey()
        {
            Result _res = Result.Success;
            try
            {
                using (SqliteConnection connection = OpenConnection())
                using (SqliteCommand command = new SqliteCommand("SELECT " + string.Join(", ", m_Columns) +
                    " FROM TimeSchedule WHERE TimeScheduleKey = @TimeScheduleKey", connection))
                {
                    command.Parameters.AddWithValue("@TimeScheduleKey", TimeScheduleKey);
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            for (int nColumn = 0; nColumn < m_Columns.Length; nColumn++)
                            {
                                // The default's runtime type picks the conversion: a stored 2 for
                                // ScheduleType is rebuilt as TimeScheduleType.Weekly through
                                // Enum.ToObject, and DayOfMonth's stored number is narrowed to a
                                // short.
                                Type type = m_Values[m_Columns[nColumn]].GetType();
                                object objValue = reader.GetValue(nColumn);
                                if (type.IsEnum)
                                    objValue = Enum.ToObject(type, Convert.ToInt32(objValue));
                                // A NULL in a numeric, enum or date column makes the conversion
                                // throw; the catch below returns that as an error Result.
                                m_Values[m_Columns[nColumn]] = Convert.ChangeType(objValue, type);
                            }
                            // Loading counts as the saved state: the values now match the row, so
                            // nothing is dirty, and later saves update this row.
                            m_bDirty = false;
                            m_bLoaded = true;
                        }
                        else
                            _res = Result.NoDataFound;
                    }
                }
            }
            catch (Exception ex)
            {
                _res = new Result(m_DatabaseError, ResultSeverity.Error, ex.Message);
            }
            return (_res);
        }

        /// <summary>
        /// Inserts a schedule that was not loaded and takes its new key, or updates the loaded one.
        /// </summary>
        public Result SaveTimeSchedule()
        {
            Result _res = Result.Success;
            // Built for the insert case first, e.g. INSERT INTO TimeSchedule (ScheduleType,
            // StartingDate, …) VALUES (@ScheduleType, @StartingDate, …) followed by a SELECT of
            // the new rowid in the same command.
            string sSql = "INSERT INTO TimeSchedule (" + string.Join(", ", m_Columns) + ") VALUES (@" +
                string.Join(", @", m_Columns) + "); SELECT last_insert_rowid();";
            // A loaded schedule instead gets UPDATE TimeSchedule SET ScheduleType = @ScheduleType,
            // … WHERE TimeScheduleKey = @TimeScheduleKey.
            if (m_bLoaded)
            {
                string[] asAssignments = new string[m_Columns.Length];
                for (int nColumn = 0; nColumn < m_Columns.Length; nColumn++)
                    asAssignments[nColumn] = m_Columns[nColumn] + " = @" + m_Columns[nColumn];
                sSql = "UPDATE TimeSchedule SET " + string.Join(", ", asAssignments) + " WHERE TimeScheduleKey = @TimeScheduleKey";
            }
            try
            {
                using (SqliteConnection connection = OpenConnection())
                using (SqliteCommand command = new SqliteCommand(sSql, connection))
                {
                    foreach (string sColumn in m_Columns)
                    {
                        object objValue = m_Values[sColumn];
                        // Enums go in as their numbers, e.g. WeekOfMonth.FinalWeek as 5, matching
                        // how LoadByKey reads them back.
                        command.Parameters.AddWithValue("@" + sColumn, (objValue is Enum) ? Convert.ToInt32(objValue) : objValue);
                    }
                    command.Parameters.AddWithValue("@TimeScheduleKey", TimeScheduleKey);
                    // For the insert, the scalar is last_insert_rowid() of this connection, which
                    // becomes TimeScheduleKey so that the next save updates this row; for the
                    // update it is not read.
                    object objKey = command.ExecuteScalar();
                    if (!m_bLoaded)
                        TimeScheduleKey = Convert.ToInt32(objKey);
                    // Every column was written whatever the dirty mark said, so both flags change
                    // only after the command succeeds.
                    m_bDirty = false;
                    m_bLoaded = true;
                }
            }
            catch (Exception ex)
            {
                _res = new Result(m_DatabaseError, ResultSeverity.Error, ex.Message);
            }
            return (_res);
        }

        /// <summary>
        /// Compares with object.Equals, which for boxed values checks both type and value, so
        /// setting StartingDate to the date it already holds leaves the dirty mark as it was.
        /// </summary>
        private void SetValue(string sColumn, object objValue)
        {
            if (!object.Equals(m_Values[sColumn], objValue))
            {
                m_Values[sColumn] = objValue;
                m_bDirty = true;
            }
        }

        private static SqliteConnection OpenConnection()
        {
            // Each call opens a new connection on the physical path MapPath gives for the
            // configured setting; callers dispose it through using.
            string sPath = HostingEnvironment.MapPath(ConfigurationManager.AppSettings[m_DatabaseSetting]);
            SqliteConnection connection = new SqliteConnection("Data Source=" + sPath);
            connection.Open();
            return (connection);
        }
    }
}
