<%@ Control Language="C#" Inherits="Welririx.Resources.ScheduleWeekly" %>
<wx:DropDownBox ID="ddbScheduleType" runat="server" AppletMethod="OnScheduleTypeSelect">
    <wx:DropDownItem runat="server" Text="Daily" />
    <wx:DropDownItem runat="server" Text="Weekly" Selected="true" />
    <wx:DropDownItem runat="server" Text="Monthly" />
    <wx:DropDownItem runat="server" Text="Yearly" />
</wx:DropDownBox>
<wx:EditBox ID="ebStartingDate" runat="server" placeholder="Starting date" FormatType="Date" Required="true" Binding="TimeSchedule.StartingDate" />
<wx:EditBox ID="ebExpireDate" runat="server" placeholder="Expiry date" FormatType="DateNull" Enabled="false" Visible="false" Binding="TimeSchedule.ExpireDate" /><br />
<wx:Label ID="Label1" runat="server" Text="Every" />
<wx:EditBox ID="ebSkipWeeks" runat="server" FormatType="Integer" Binding="TimeSchedule.SkipWeeks" />
<wx:Label ID="Label2" runat="server" Text="week(s) on" />
<wx:DropDownBox ID="ddbDayOfWeek3" runat="server">
    <wx:DropDownItem runat="server" Value="1" Text="Sunday" />
    <wx:DropDownItem runat="server" Value="2" Text="Monday" />
    <wx:DropDownItem runat="server" Value="3" Text="Tuesday" />
    <wx:DropDownItem runat="server" Value="4" Text="Wednesday" />
    <wx:DropDownItem runat="server" Value="5" Text="Thursday" />
    <wx:DropDownItem runat="server" Value="6" Text="Friday" />
    <wx:DropDownItem runat="server" Value="7" Text="Saturday" />
</wx:DropDownBox><br />
<wx:Label ID="lExcludeWeek" runat="server" Text="Exclude the" />
<wx:CheckBox ID="cbExcludeFirstWeek" runat="server" Text="first" />
<wx:CheckBox ID="cbExcludeSecondWeek" runat="server" Text="second" />
<wx:CheckBox ID="cbExcludeThirdWeek" runat="server" Text="third" />
<wx:CheckBox ID="cbExcludeFourthWeek" runat="server" Text="fourth" />
<wx:CheckBox ID="cbExcludeFifthWeek" runat="server" Text="fifth" />
<wx:Label ID="Label3" runat="server" Text="week of the month" /><br />
<wx:EditBox ID="ebMinDays" runat="server" placeholder="Min days in advance" FormatType="Integer" Binding="TimeSchedule.MinDaysInAdvance" />
<wx:EditBox ID="ebMaxDays" runat="server" placeholder="Max days in advance" FormatType="Integer" Binding="TimeSchedule.MaxDaysInAdvance" />
