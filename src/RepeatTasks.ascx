<%@ Control Language="C#" Inherits="Welririx.Resources.RepeatTasks" %>
<wx:CheckBox ID="cbRepeatTask" runat="server" Text="Repeat the task" AppletMethod="OnTaskRepeatSelected" />
<wx:Label ID="lbEvery" runat="server" Text="every" />
<wx:EditBox ID="ebSkipTime" runat="server" FormatType="Integer" />
<wx:DropDownBox ID="ddbSkipMinHours" runat="server">
    <wx:DropDownItem runat="server" Text="Minutes" />
    <wx:DropDownItem runat="server" Text="Hours" />
</wx:DropDownBox><br />
<wx:RadioButton ID="rbTime" runat="server" GroupName="Until" Text="until" AppletMethod="OnUntilTimeSelected" />
<wx:EditBox ID="ebTime" runat="server" FormatType="TimeNull" />
<wx:Label ID="Label1" runat="server" Text="(time)" /><br />
<wx:RadioButton ID="rbDuration" runat="server" GroupName="Until" Text="for" />
<wx:EditBox ID="ebDurationHours" runat="server" FormatType="Integer" />
<wx:Label ID="Label2" runat="server" Text="hour(s)" />
<wx:EditBox ID="ebDurationMin" runat="server" FormatType="Integer" />
<wx:Label ID="Label3" runat="server" Text="minute(s)" />
