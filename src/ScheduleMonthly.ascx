<%@ Control Language="C#" Inherits="Welririx.Resources.ScheduleMonthly" %>
<wx:DropDownBox ID="ddbScheduleType" runat="server" AppletMethod="OnScheduleTypeSelect">
    <wx:DropDownItem runat="server" Text="Daily" />
    <wx:DropDownItem runat="server" Text="Weekly" />
    <wx:DropDownItem runat="server" Text="Monthly" Selected="true" />
    <wx:DropDownItem runat="server" Text="Yearly" />
</wx:DropDownBox>
<wx:EditBox ID="ebStartingDate" runat="server" placeholder="Starting date" FormatType="Date" Required="true" Binding="TimeSchedule.StartingDate" />
<wx:EditBox ID="ebExpireDate" runat="server" placeholder="Expiry date" FormatType="DateNull" Enabled="false" Visible="false" Binding="TimeSchedule.ExpireDate" /><br />
<wx:RadioButton ID="rbDayXOfEveryYMonths" runat="server" GroupName="Months" Text="Day" Checked="true" AppletMethod="OnDayXOfEveryYMonthsSelected" />
<wx:EditBox ID="ebDayOfMonth" runat="server" FormatType="Integer" Required="true" RangeMinValid="1" Binding="TimeSchedule.DayOfMonth" />
<wx:Label ID="Label1" runat="server" Text="of every" />
<wx:EditBox ID="ebSkipMonths" runat="server" FormatType="Integer" Required="true" Binding="TimeSchedule.SkipMonths" />
<wx:Label ID="Label2" runat="server" Text="month(s)" /><br />
<wx:RadioButton ID="rbWeekXOfEveryYMonths" runat="server" GroupName="Months" Text="The" AppletMethod="OnWeekXOfEveryYMonthsSelected" />
<wx:DropDownBox ID="ddbWeekOfMonth" runat="server" Binding="TimeSchedule.WeekOfMonth">
    <wx:DropDownItem runat="server" Value="1" Text="first" />
    <wx:DropDownItem runat="server" Value="2" Text="second" />
    <wx:DropDownItem runat="server" Value="3" Text="third" />
    <wx:DropDownItem runat="server" Value="4" Text="fourth" />
    <wx:DropDownItem runat="server" Value="5" Text="last" />
</wx:DropDownBox>
<wx:DropDownBox ID="ddbDayOfWeek" runat="server" Binding="TimeSchedule.DayofWeek">
    <wx:DropDownItem runat="server" Value="1" Text="Sunday" />
    <wx:DropDownItem runat="server" Value="2" Text="Monday" />
    <wx:DropDownItem runat="server" Value="3" Text="Tuesday" />
    <wx:DropDownItem runat="server" Value="4" Text="Wednesday" />
    <wx:DropDownItem runat="server" Value="5" Text="Thursday" />
    <wx:DropDownItem runat="server" Value="6" Text="Friday" />
    <wx:DropDownItem runat="server" Value="7" Text="Saturday" />
</wx:DropDownBox>
<wx:Label ID="Label3" runat="server" Text="of every" />
<wx:EditBox ID="ebSkipMonths2" runat="server" FormatType="Integer" Binding="TimeSchedule.SkipMonths" />
<wx:Label ID="Label4" runat="server" Text="month(s)" /><br />
<wx:EditBox ID="ebMinDays" runat="server" placeholder="Min days in advance" FormatType="Integer" Binding="TimeSchedule.MinDaysInAdvance" />
<wx:EditBox ID="ebMaxDays" runat="server" placeholder="Max days in advance" FormatType="Integer" Binding="TimeSchedule.MaxDaysInAdvance" />
