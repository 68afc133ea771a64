namespace Welririx.Resources
{
    /// <summary>
    /// The week of a month, as the drop-down values 1 to 5.
    /// </summary>
    public enum WeekOfMonth
    {
        FirstWeek = 1,
        SecondWeek = 2,
        ThirdWeek = 3,
        FourthWeek = 4,
        FinalWeek = 5
    }
}
