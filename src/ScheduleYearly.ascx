<%@ Control Language="C#" Inherits="Welririx.Resources.ScheduleYearly" %>
<wx:DropDownBox ID="ddbScheduleType" runat="server" AppletMethod="OnScheduleTypeSelect">
    <wx:DropDownItem runat="server" Text="Daily" />
    <wx:DropDownItem runat="server" Text="Weekly" />
    <wx:DropDownItem runat="server" Text="Monthly" />
    <wx:DropDownItem runat="server" Text="Yearly" Selected="true" />
</wx:DropDownBox>
<wx:EditBox ID="ebStartingDate" runat="server" placeholder="Starting date" FormatType="Date" Required="true" Binding="TimeSchedule.StartingDate" />
<wx:EditBox ID="ebExpireDate" runat="server" placeholder="Expiry date" FormatType="DateNull" Enabled="false" Visible="false" Binding="TimeSchedule.ExpireDate" /><br />
<wx:RadioButton ID="rbEveryXMonthYDay" runat="server" GroupName="Years" Text="Every" Checked="true" AppletMethod="OnEveryXMonthYDaySelected" />
<wx:DropDownBox ID="ddbMonthOfYear" runat="server" Binding="TimeSchedule.MonthOfYear">
    <wx:DropDownItem ID="dropDownItem1" runat="server" Value="1" Text="January" />
    <wx:DropDownItem runat="server" Value="2" Text="February" />
    <wx:DropDownItem runat="server" Value="3" Text="March" />
    <wx:DropDownItem runat="server" Value="4" Text="April" />
    <wx:DropDownItem runat="server" Value="5" Text="May" />
    <wx:DropDownItem runat="server" Value="6" Text="June" />
    <wx:DropDownItem runat="server" Value="7" Text="July" />
    <wx:DropDownItem runat="server" Value="8" Text="August" />
    <wx:DropDownItem runat="server" Value="9" Text="September" />
    <wx:DropDownItem runat="server" Value="10" Text="October" />
    <wx:DropDownItem runat="server" Value="11" Text="November" />
    <wx:DropDownItem runat="server" Value="12" Text="December" />
</wx:DropDownBox>
<wx:EditBox ID="ebDayOfMonth2" runat="server" FormatType="Integer" Required="true" RangeMinValid="1" Binding="TimeSchedule.DayOfMonth" /><br />
<wx:RadioButton ID="rbNumberXWeekOfYMonth" runat="server" GroupName="Years" Text="The" AppletMethod="OnNumberXWeekOfYMonthSelected" />
<wx:DropDownBox ID="ddbWeekOfMonth2" runat="server" Binding="TimeSchedule.WeekOfMonth">
    <wx:DropDownItem runat="server" Value="1" Text="first" />
    <wx:DropDownItem runat="server" Value="2" Text="second" />
    <wx:DropDownItem runat="server" Value="3" Text="third" />
    <wx:DropDownItem runat="server" Value="4" Text="fourth" />
    <wx:DropDownItem runat="server" Value="5" Text="last" />
</wx:DropDownBox>
<wx:DropDownBox ID="ddbDayOfWeek2" runat="server" Binding="TimeSchedule.DayofWeek">
    <wx:DropDownItem runat="server" Value="1" Text="Sunday" />
    <wx:DropDownItem runat="server" Value="2" Text="Monday" />
    <wx:DropDownItem runat="server" Value="3" Text="Tuesday" />
    <wx:DropDownItem runat="server" Value="4" Text="Wednesday" />
    <wx:DropDownItem runat="server" Value="5" Text="Thursday" />
    <wx:DropDownItem runat="server" Value="6" Text="Friday" />
    <wx:DropDownItem runat="server" Value="7" Text="Saturday" />
</wx:DropDownBox>
<wx:Label ID="Label2" runat="server" Text="of" />
<wx:DropDownBox ID="ddbMonthOfYear2" runat="server" Binding="TimeSchedule.MonthOfYear">
    <wx:DropDownItem runat="server" Value="1" Text="January" />
    <wx:DropDownItem runat="server" Value="2" Text="February" />
    <wx:DropDownItem runat="server" Value="3" Text="March" />
    <wx:DropDownItem runat="server" Value="4" Text="April" />
    <wx:DropDownItem runat="server" Value="5" Text="May" />
    <wx:DropDownItem runat="server" Value="6" Text="June" />
    <wx:DropDownItem runat="server" Value="7" Text="July" />
    <wx:DropDownItem runat="server" Value="8" Text="August" />
    <wx:DropDownItem runat="server" Value="9" Text="September" />
    <wx:DropDownItem runat="server" Value="10" Text="October" />
    <wx:DropDownItem runat="server" Value="11" Text="November" />
    <wx:DropDownItem runat="server" Value="12" Text="December" />
</wx:DropDownBox>
<br />
<wx:EditBox ID="ebMinDays" runat="server" placeholder="Min days in advance" FormatType="Integer" Binding="TimeSchedule.MinDaysInAdvance" />
<wx:EditBox ID="ebMaxDays" runat="server" placeholder="Max days in advance" FormatType="Integer" Binding="TimeSchedule.MaxDaysInAdvance" />
