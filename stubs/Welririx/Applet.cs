// Stand-in for the Welririx framework (which cannot be had): the applet that shows its views
// in a container of the host page and binds their controls to its components.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
    /// <summary>
    /// The components of an applet, by ID.
    /// </summary>
    public class ComponentList
    {
        private readonly Hashtable m_Components = new Hashtable();

        public Result Clear()
        {
            m_Components.Clear();
            return (Result.Success);
        }

        public Result Add(object objComponent, string sID)
        {
            m_Components[sID] = objComponent;
            return (Result.Success);
        }

        public object GetByID(string sID)
        {
            return (m_Components[sID]);
        }
    }

    public class AppletContext
    {
        internal AppletContext(IPrincipal user)
        {
            CurrentUser = user;
        }

        public IPrincipal CurrentUser { get; private set; }
    }

    public class VisualContext
    {
        internal VisualContext(IDictionary controlValues)
        {
            ControlValues = controlValues;
        }

        /// <summary>
        /// Every value control of the page by ClientID, with its current value.
        /// </summary>
        public IDictionary ControlValues { get; private set; }
    }

    /// <summary>
    /// A place on the host page where an applet shows its view.
    /// </summary>
    public class UserControlContainer : System.Web.UI.WebControls.PlaceHolder, INamingContainer
    {
    }

    public abstract class ContainedVisualApplet
    {
        private const string m_ViewID = "View";
        private readonly Hashtable m_State = new Hashtable();
        private readonly ComponentList m_CompList = new ComponentList();
        private AppletPage m_Page;
        private Control m_View;
        private bool m_bInitialLoadDue;

        /// <summary>
        /// The ClientID of the container and the url of the view that the applet shows.
        /// </summary>
        internal string ContainerID { get; set; }
        internal string ViewUrl { get; set; }
        internal Control View { get { return (m_View); } }

        public object PrimaryKey { get; set; }
        public AppletPage Page { get { return (m_Page); } }
        protected internal abstract string PageUrl { get; }
        protected string PagePath { get { return ("~"); } }
        protected ComponentList CompList { get { return (m_CompList); } }
        protected AppletContext Context { get { return (new AppletContext(m_Page.User)); } }

        protected VisualContext VContext
        {
            get
            {
                Hashtable controlValues = new Hashtable();
                foreach (Control control in AppletPage.Descendants(m_Page))
                {
                    if (control is IValueControl)
                        controlValues[control.ClientID] = ((IValueControl)control).Value;
                }
                return (new VisualContext(controlValues));
            }
        }

        /// <summary>
        /// The prefix of the ClientIDs of the controls in this applet's view.
        /// </summary>
        protected string ControlDecorator
        {
            get { return ((m_View == null) ? "" : m_View.ClientID + "_"); }
        }

        protected internal virtual Result SetDefaultValues()
        {
            return (Result.Success);
        }

        protected internal virtual Result InitialLoad()
        {
            return (Result.Success);
        }

        protected internal virtual void CleanUpStateSettings()
        {
        }

        protected object GetStateValue(string sKey)
        {
            return (m_State[sKey]);
        }

        protected void SaveStateValue(string sKey, object objValue)
        {
            m_State[sKey] = objValue;
        }

        protected void ClearStateValue(string sKey)
        {
            m_State.Remove(sKey);
        }

        /// <summary>
        /// Creates the component class whose full name is the moniker.
        /// </summary>
        protected object NewComponent(string sMoniker, IPrincipal user)
        {
            Type type = AppletPage.FindType(sMoniker);
            return ((type == null) ? null : Activator.CreateInstance(type));
        }

        public virtual Result InitViewEx(object objKey, UserControlContainer ucc)
        {
            return (InitViewEx(objKey, ucc, PageUrl));
        }

        public Result InitViewEx(object objKey, string sUserControlContainerID)
        {
            return (SwapView(sUserControlContainerID, PageUrl));
        }

        /// <summary>
        /// Loads the view at the url into the container and fills its bound controls;
        /// InitialLoad follows once every applet of the page has its view.
        /// </summary>
        public Result InitViewEx(object objKey, UserControlContainer ucc, string sUrl)
        {
            LoadView(ucc, sUrl);
            FillView();
            m_bInitialLoadDue = true;
            return (Result.Success);
        }

        /// <summary>
        /// Replaces the view in the container of that ID or ClientID.
        /// </summary>
        public Result SwapView(string sUserControlContainerID, string sUrl)
        {
            UserControlContainer ucc = m_Page.FindContainer(sUserControlContainerID);
            if (ucc == null)
                return (new Result(3L, ResultSeverity.Error, "No container " + sUserControlContainerID));
            return (InitViewEx(null, ucc, sUrl));
        }

        public Result CloseView()
        {
            CleanUpStateSettings();
            if (m_View != null)
                m_View.Parent.Controls.Remove(m_View);
            m_Page.RemoveApplet(this);
            return (Result.Success);
        }

        public Result OpenMessageBox(string sText)
        {
            m_Page.Messages.Add(sText);
            return (Result.Success);
        }

        /// <summary>
        /// Checks the visible, enabled edit boxes of this applet's view: a required one has a
        /// value, and none is below its RangeMinValid.
        /// </summary>
        public virtual Result OnValidate()
        {
            Result _res = Result.Success;
            foreach (Control control in AppletPage.Descendants(m_View))
            {
                EditBox eb = control as EditBox;
                if (eb == null || !eb.Visible || !eb.Enabled)
                    continue;
                object objValue = eb.Value;
                if (eb.Required && objValue == null)
                    _res += new Result(4L, ResultSeverity.Error, eb.ID + " needs a value");
                else if (objValue is int && !string.IsNullOrEmpty(eb.RangeMinValid) && (int)objValue < Converter.CastToInt(eb.RangeMinValid))
                    _res += new Result(5L, ResultSeverity.Error, eb.ID + " must not be below " + eb.RangeMinValid);
            }
            return (_res);
        }

        public Control FindControl(string sID)
        {
            return (AppletPage.Descendants(m_Page).FirstOrDefault(control => control.ID == sID));
        }

        public object GetControlValue(string sName)
        {
            return (VContext.ControlValues[sName]);
        }

        public object GetControlValueContaining(string sPart)
        {
            IValueControl control = FindValueControlContaining(sPart);
            return ((control == null) ? null : control.Value);
        }

        public Result SetControlValueContaining(string sPart, object objValue)
        {
            IValueControl control = FindValueControlContaining(sPart);
            if (control != null)
                control.Value = objValue;
            return (Result.Success);
        }

        private IValueControl FindValueControlContaining(string sPart)
        {
            return ((IValueControl)AppletPage.Descendants(m_Page).FirstOrDefault(control => control is IValueControl && control.ClientID.Contains(sPart)));
        }

        internal void Attach(AppletPage page)
        {
            m_Page = page;
            m_View = null;
        }

        /// <summary>
        /// Puts the view back into its container on a postback, before post data is loaded.
        /// </summary>
        internal void ReloadView()
        {
            UserControlContainer ucc = m_Page.FindContainer(ContainerID);
            if (ucc != null && ViewUrl != null)
                LoadView(ucc, ViewUrl);
        }

        internal void RunInitialLoad()
        {
            if (m_bInitialLoadDue)
            {
                m_bInitialLoadDue = false;
                InitialLoad();
            }
        }

        private void LoadView(UserControlContainer ucc, string sUrl)
        {
            ucc.Controls.Clear();
            m_View = m_Page.LoadControl(sUrl);
            m_View.ID = m_ViewID;
            ucc.Controls.Add(m_View);
            ContainerID = ucc.ClientID;
            ViewUrl = sUrl;
        }

        /// <summary>
        /// Sets each bound control of the view from its component's property.
        /// </summary>
        private void FillView()
        {
            foreach (Control control in AppletPage.Descendants(m_View))
            {
                object objComponent;
                PropertyInfo property = FindBinding(control, out objComponent);
                if (property != null)
                {
                    object objValue = property.GetValue(objComponent, null);
                    ((IValueControl)control).Value = (objValue is Enum) ? Convert.ToInt32(objValue) : objValue;
                }
            }
        }

        /// <summary>
        /// Copies the value of each bound control of the view into its component's property.
        /// </summary>
        internal void CopyValues()
        {
            foreach (Control control in AppletPage.Descendants(m_View))
            {
                object objComponent;
                PropertyInfo property = FindBinding(control, out objComponent);
                if (property == null)
                    continue;
                object objValue = ((IValueControl)control).Value;
                Type type = property.PropertyType;
                if (type == typeof(DateTime))
                    objValue = (objValue == null) ? NullDefault.DateTimeDefault : Convert.ToDateTime(objValue);
                else if (type.IsEnum)
                    objValue = Enum.ToObject(type, Converter.CastToInt(objValue));
                else if (type != typeof(string))
                    objValue = Convert.ChangeType(Converter.CastToInt(objValue), type);
                property.SetValue(objComponent, objValue, null);
            }
        }

        private PropertyInfo FindBinding(Control control, out object objComponent)
        {
            objComponent = null;
            IValueControl valueControl = control as IValueControl;
            if (valueControl == null || string.IsNullOrEmpty(valueControl.Binding))
                return (null);
            string[] asParts = valueControl.Binding.Split('.');
            objComponent = m_CompList.GetByID(asParts[0]);
            return ((objComponent == null) ? null : objComponent.GetType().GetProperty(asParts[1]));
        }
    }
}
