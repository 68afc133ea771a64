<%-- A short example of the host application's part, not of the module: it opens a
     TimeSchedulingApplet in each container on the same key, and saves with OK.
     ?key=N opens schedule N; ?mode=DateTime, ?showstart=0 and ?repeat=0 try the other ways in. --%>
<%@ Page Language="C#" Inherits="Welririx.UI.Web.AppletPage" %>
<%@ Import Namespace="Welririx.Core" %>
<%@ Import Namespace="Welririx.Resources" %>
<script runat="server">
    private bool UsesRepeat
    {
        get { return (Request.QueryString["repeat"] != "0"); }
    }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (Request.QueryString["mode"] == "DateTime")
            uccSchedule.ID = "uccScheduleDateTime";
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
            return;
        object objKey = null;
        int nKey;
        if (int.TryParse(Request.QueryString["key"], out nKey))
            objKey = nKey;
        TimeSchedulingApplet _schedule = new TimeSchedulingApplet();
        Result _res = AddApplet(_schedule);
        if (_res.IsSuccess && Request.QueryString["showstart"] == "0")
            _res = _schedule.InitViewEx(objKey, uccSchedule.ID, false);
        else if (_res.IsSuccess)
            _res = _schedule.InitViewEx(objKey, uccSchedule);
        if (_res.IsSuccess && UsesRepeat)
        {
            TimeSchedulingApplet _repeat = new TimeSchedulingApplet();
            _res = AddApplet(_repeat);
            if (_res.IsSuccess)
                _res = _repeat.InitViewEx(objKey, uccTaskRepeat);
        }
        if (!_res.IsSuccess)
            lbResult.Text = _res.Message;
    }

    protected void OnOK(object sender, EventArgs e)
    {
        TimeSchedulingApplet _schedule = GetApplet(uccSchedule.ID) as TimeSchedulingApplet;
        if (_schedule == null)
            return;
        Result _res = UsesRepeat ? _schedule.OnValidate() : _schedule.OnValidate(false);
        if (!_res.IsSuccess)
            lbResult.Text = _res.Message;
        else if (Messages.Count == 0)
            lbResult.Text = "Saved schedule " + _schedule.PrimaryKey;
    }

    protected void OnHideStartDate(object sender, EventArgs e)
    {
        TimeSchedulingApplet _schedule = GetApplet(uccSchedule.ID) as TimeSchedulingApplet;
        if (_schedule != null)
            _schedule.HideStartDate();
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Time schedule</title></head>
<body>
    <form id="form1" runat="server">
        <wx:UserControlContainer ID="uccSchedule" runat="server" />
        <hr />
        <wx:UserControlContainer ID="uccTaskRepeat" runat="server" />
        <hr />
        <asp:Button ID="btnOK" runat="server" Text="OK" OnClick="OnOK" />
        <asp:Button ID="btnHideStartDate" runat="server" Text="Hide starting date" OnClick="OnHideStartDate" />
        <asp:Label ID="lbResult" runat="server" />
    </form>
</body>
</html>
