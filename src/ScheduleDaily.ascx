<%@ Control Language="C#" Inherits="Welririx.Resources.ScheduleDaily" %>
<wx:DropDownBox ID="ddbScheduleType" runat="server" AppletMethod="OnScheduleTypeSelect">
    <wx:DropDownItem runat="server" Text="Daily" Selected="true" />
    <wx:DropDownItem runat="server" Text="Weekly" />
    <wx:DropDownItem runat="server" Text="Monthly" />
    <wx:DropDownItem runat="server" Text="Yearly" />
</wx:DropDownBox>
<wx:EditBox ID="ebStartingDate" runat="server" placeholder="Starting date" FormatType="Date" Required="true" Binding="TimeSchedule.StartingDate" />
<wx:EditBox ID="ebExpireDate" runat="server" placeholder="Expiry date" FormatType="DateNull" Enabled="false" Visible="false" Binding="TimeSchedule.ExpireDate" /><br />
<wx:RadioButton ID="rbEveryXDays" runat="server" GroupName="Days" Text="Every" Checked="true" AppletMethod="OnEveryXDaysSelected" />
<wx:EditBox ID="ebSkipDays" runat="server" FormatType="Integer" Required="true" RangeMinValid="1" Binding="TimeSchedule.SkipDays" />
<wx:Label ID="Label1" runat="server" Text="day(s)" /><br />
<wx:RadioButton ID="rbEveryWeekday" runat="server" GroupName="Days" Text="Every weekday" AppletMethod="OnEveryWeekdaySelected" /><br />
<wx:EditBox ID="ebEffectiveDate" runat="server" placeholder="Effective date" FormatType="DateNull" Binding="TimeSchedule.EffectiveDate" />
<wx:EditBox ID="ebMinDays" runat="server" placeholder="Min days in advance" FormatType="Integer" Binding="TimeSchedule.MinDaysInAdvance" />
<wx:EditBox ID="ebMaxDays" runat="server" placeholder="Max days in advance" FormatType="Integer" Binding="TimeSchedule.MaxDaysInAdvance" />
