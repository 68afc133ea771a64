// Stand-in for the Welririx framework (which cannot be had): the web controls of the views,
// built on the System.Web ones.
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core.Business;
using Welririx.UI.Web;

namespace Welririx.UI.Web.Controls
{
    /// <summary>
    /// A control whose value the applets read and set. Binding names the component ID and
    /// property it is bound to, e.g. "TimeSchedule.SkipDays".
    /// </summary>
    public interface IValueControl
    {
        string Binding { get; set; }
        object Value { get; set; }
    }

    public class Label : System.Web.UI.WebControls.Label
    {
    }

    public class CheckBox : System.Web.UI.WebControls.CheckBox, IValueControl
    {
        public string Binding { get; set; }
        /// <summary>
        /// The applet method called when the box changes; it then posts back.
        /// </summary>
        public string AppletMethod { get; set; }

        public object Value
        {
            get { return (Checked); }
            set { Checked = Convert.ToBoolean(value); }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (!string.IsNullOrEmpty(AppletMethod))
            {
                AutoPostBack = true;
                CheckedChanged += delegate { AppletPage.CallAppletMethod(this, AppletMethod); };
            }
        }
    }

    public class RadioButton : System.Web.UI.WebControls.RadioButton, IValueControl
    {
        public string Binding { get; set; }
        /// <summary>
        /// The applet method called when the button is chosen; it then posts back.
        /// </summary>
        public string AppletMethod { get; set; }

        public object Value
        {
            get { return (Checked); }
            set { Checked = Convert.ToBoolean(value); }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (!string.IsNullOrEmpty(AppletMethod))
            {
                AutoPostBack = true;
                CheckedChanged += delegate { if (Checked) AppletPage.CallAppletMethod(this, AppletMethod); };
            }
        }
    }

    /// <summary>
    /// An item of a DropDownBox in markup; Value defaults to Text.
    /// </summary>
    public class DropDownItem : Control
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public bool Selected { get; set; }
    }

    [ParseChildren(false)]
    public class DropDownBox : DropDownList, IValueControl
    {
        public string Binding { get; set; }
        /// <summary>
        /// The applet method called when the selection changes; it then posts back.
        /// </summary>
        public string AppletMethod { get; set; }

        /// <summary>
        /// Selects the item of that value; an unknown value changes nothing.
        /// </summary>
        public new string SelectedItem
        {
            set
            {
                ListItem item = (value == null) ? null : Items.FindByValue(value);
                if (item != null)
                    SelectedIndex = Items.IndexOf(item);
            }
        }

        public object Value
        {
            get { return (SelectedValue); }
            set { SelectedItem = Convert.ToString(value, CultureInfo.InvariantCulture); }
        }

        protected override void AddParsedSubObject(object obj)
        {
            DropDownItem item = obj as DropDownItem;
            if (item != null)
                Items.Add(new ListItem(item.Text, item.Value) { Selected = item.Selected });
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (!string.IsNullOrEmpty(AppletMethod))
            {
                AutoPostBack = true;
                SelectedIndexChanged += delegate { AppletPage.CallAppletMethod(this, AppletMethod); };
            }
        }
    }

    /// <summary>
    /// A text box whose value is read and shown by its format; the Null formats show "no date"
    /// as empty. Required and RangeMinValid are checked by the applet's OnValidate and rendered
    /// as the HTML required and min.
    /// </summary>
    public class EditBox : TextBox, IValueControl
    {
        public enum TextFormats
        {
            Text,
            Integer,
            Date,
            DateNull,
            TimeNull
        }

        public string Binding { get; set; }

        public bool Required
        {
            get { return ((ViewState["Required"] as bool?) ?? false); }
            set { ViewState["Required"] = value; }
        }

        public string RangeMinValid
        {
            get { return (ViewState["RangeMinValid"] as string); }
            set { ViewState["RangeMinValid"] = value; }
        }

        public TextFormats FormatType
        {
            get { return ((ViewState["FormatType"] as TextFormats?) ?? TextFormats.Text); }
            set { ViewState["FormatType"] = value; }
        }

        /// <summary>
        /// An int, a DateTime or a string by the format; null when empty or not of the format.
        /// </summary>
        public object Value
        {
            get
            {
                string sText = Text.Trim();
                int nValue;
                DateTime dtValue;
                if (sText.Length == 0)
                    return (null);
                if (FormatType == TextFormats.Integer)
                    return (int.TryParse(sText, out nValue) ? (object)nValue : null);
                if (FormatType == TextFormats.Text)
                    return (sText);
                return (DateTime.TryParse(sText, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue) ? (object)dtValue : null);
            }
            set
            {
                bool bNullFormat = (FormatType == TextFormats.DateNull || FormatType == TextFormats.TimeNull);
                if (value == null || (bNullFormat && NullDefault.DateTimeDefault.Equals(value)))
                    Text = "";
                else if (value is DateTime)
                {
                    DateTime dtValue = (DateTime)value;
                    string sFormat = (dtValue.TimeOfDay == TimeSpan.Zero) ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm";
                    Text = dtValue.ToString((FormatType == TextFormats.TimeNull) ? "HH:mm" : sFormat, CultureInfo.InvariantCulture);
                }
                else
                    Text = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            if (Required)
                writer.AddAttribute("required", "required");
            if (!string.IsNullOrEmpty(RangeMinValid))
                writer.AddAttribute("min", RangeMinValid);
        }
    }
}
