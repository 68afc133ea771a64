// Stand-in for the Welririx framework (which cannot be had): the page that holds the applets,
// keeps them in the session, re-creates their views on postback and carries out commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
    /// <summary>
    /// A change to a server control of the page, named by its ClientID.
    /// </summary>
    public abstract class ControlCommand
    {
        protected ControlCommand(string sClientID)
        {
            ClientID = sClientID;
        }

        public string ClientID { get; private set; }

        internal abstract void Execute(Control control);
    }

    /// <summary>
    /// Sets Required, RangeMin, Visible or checked of a control.
    /// </summary>
    public class CmdSetControlAttribute : ControlCommand
    {
        private readonly string m_Attribute;
        private readonly object m_Value;

        public CmdSetControlAttribute(string sClientID, string sAttribute, object objValue) : base(sClientID)
        {
            m_Attribute = sAttribute;
            m_Value = objValue;
        }

        internal override void Execute(Control control)
        {
            EditBox eb = control as EditBox;
            System.Web.UI.WebControls.CheckBox cb = control as System.Web.UI.WebControls.CheckBox;
            if (m_Attribute == "Visible")
                control.Visible = Convert.ToBoolean(m_Value);
            else if (m_Attribute == "checked" && cb != null)
                cb.Checked = Convert.ToBoolean(m_Value);
            else if (m_Attribute == "Required" && eb != null)
                eb.Required = Convert.ToBoolean(m_Value);
            else if (m_Attribute == "RangeMin" && eb != null)
                eb.RangeMinValid = Convert.ToString(m_Value);
        }
    }

    /// <summary>
    /// Sets the selection, the text or the check of a control.
    /// </summary>
    public class CmdSetControlValue : ControlCommand
    {
        private readonly object m_Value;

        public CmdSetControlValue(string sClientID, object objValue) : base(sClientID)
        {
            m_Value = objValue;
        }

        internal override void Execute(Control control)
        {
            IValueControl valueControl = control as IValueControl;
            if (valueControl != null)
                valueControl.Value = m_Value;
        }
    }

    /// <summary>
    /// The host page of applets. They live in the session; the page also carries each applet's
    /// class, container and view, so that a postback without its session re-creates them bare.
    /// </summary>
    public class AppletPage : Page
    {
        private const string m_AppletsField = "__WXAPPLETS";
        private List<ContainedVisualApplet> m_Applets = new List<ContainedVisualApplet>();
        private readonly List<string> m_Messages = new List<string>();

        private string SessionKey
        {
            get { return ("Welririx.Applets:" + Request.Path); }
        }

        /// <summary>
        /// The texts opened with OpenMessageBox in this request.
        /// </summary>
        public IList<string> Messages
        {
            get { return (m_Messages); }
        }

        /// <summary>
        /// Takes an applet into the page and lets it set its default values.
        /// </summary>
        public Result AddApplet(ContainedVisualApplet applet)
        {
            applet.Attach(this);
            m_Applets.Add(applet);
            return (applet.SetDefaultValues());
        }

        /// <summary>
        /// The applet that shows its view in the container of that ID or ClientID, or null.
        /// </summary>
        public ContainedVisualApplet GetApplet(string sUserControlContainerID)
        {
            UserControlContainer ucc = FindContainer(sUserControlContainerID);
            return (m_Applets.Find(applet => ucc != null && applet.ContainerID == ucc.ClientID));
        }

        public Result AddCommand(ControlCommand cmd)
        {
            Control control = Descendants(this).FirstOrDefault(target => target.ClientID == cmd.ClientID);
            if (control != null)
                cmd.Execute(control);
            return (Result.Success);
        }

        internal void RemoveApplet(ContainedVisualApplet applet)
        {
            m_Applets.Remove(applet);
        }

        internal UserControlContainer FindContainer(string sID)
        {
            return (Descendants(this).OfType<UserControlContainer>().FirstOrDefault(ucc => ucc.ID == sID || ucc.ClientID == sID));
        }

        /// <summary>
        /// Calls the public method of that name on the applet whose view holds the control.
        /// </summary>
        internal static void CallAppletMethod(Control control, string sMethod)
        {
            AppletPage page = (AppletPage)control.Page;
            foreach (ContainedVisualApplet applet in page.m_Applets.ToArray())
            {
                for (Control parent = control.Parent; parent != null; parent = parent.Parent)
                {
                    if (parent == applet.View)
                    {
                        applet.GetType().GetMethod(sMethod, Type.EmptyTypes).Invoke(applet, null);
                        return;
                    }
                }
            }
        }

        internal static Type FindType(string sFullName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(sFullName, false);
                if (type != null)
                    return (type);
            }
            return (null);
        }

        internal static IEnumerable<Control> Descendants(Control root)
        {
            if (root == null)
                yield break;
            foreach (Control control in root.Controls)
            {
                yield return control;
                foreach (Control child in Descendants(control))
                    yield return child;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (!IsPostBack)
                return;
            List<ContainedVisualApplet> applets = Session[SessionKey] as List<ContainedVisualApplet>;
            if (applets != null)
                m_Applets = applets;
            else
                RecreateApplets(Request.Form[m_AppletsField] ?? "");
            foreach (ContainedVisualApplet applet in m_Applets)
            {
                applet.Attach(this);
                applet.ReloadView();
            }
        }

        /// <summary>
        /// Each bound control's value goes into its component before any control event runs.
        /// </summary>
        protected override void OnPreLoad(EventArgs e)
        {
            base.OnPreLoad(e);
            foreach (ContainedVisualApplet applet in m_Applets)
                applet.CopyValues();
        }

        protected override void OnLoadComplete(EventArgs e)
        {
            base.OnLoadComplete(e);
            foreach (ContainedVisualApplet applet in m_Applets.ToArray())
                applet.RunInitialLoad();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Session[SessionKey] = m_Applets;
            List<string> asApplets = new List<string>();
            foreach (ContainedVisualApplet applet in m_Applets)
                asApplets.Add(applet.GetType().FullName + "|" + applet.ContainerID + "|" + applet.ViewUrl);
            ClientScript.RegisterHiddenField(m_AppletsField, string.Join(";", asApplets.ToArray()));
            foreach (string sMessage in m_Messages)
                Form.Controls.Add(new LiteralControl("<p class=\"message\">" + HttpUtility.HtmlEncode(sMessage) + "</p>"));
        }

        /// <summary>
        /// Without its session the applets come back from what the page carries: no components,
        /// no state.
        /// </summary>
        private void RecreateApplets(string sApplets)
        {
            foreach (string sApplet in sApplets.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] asParts = sApplet.Split('|');
                Type type = FindType(asParts[0]);
                if (type == null || !type.IsSubclassOf(typeof(ContainedVisualApplet)) || asParts.Length < 3)
                    continue;
                ContainedVisualApplet applet = (ContainedVisualApplet)Activator.CreateInstance(type);
                applet.ContainerID = asParts[1];
                applet.ViewUrl = asParts[2];
                m_Applets.Add(applet);
            }
        }
    }
}
