/*
 * Acts as an HTTP client that drives the host page the way a browser does. Each response replaces
 * Html, and Load reads the form's action and the values a browser would submit into m_Fields. Set,
 * Click and Select edit those fields: they find a control's input or select tag through Tag and
 * post under its name attribute. Post copies the fields, adds __EVENTTARGET and an optional
 * button, and sends them to the form action, and Load handles the response again. Every call works
 * on the page loaded before it, so fields that are set but not yet posted are lost when the next
 * response arrives.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.Resources.Tests
{
    /// <summary>
    /// Drives the host page as a browser does: the form's fields, __EVENTTARGET for a control
    /// that posts back, and the session cookie. Controls are named by their IDs in the views.
    /// </summary>
    public sealed class Browser
    {
        /// <summary>
        /// SITE_URL overrides the address; the relative requests and the form action resolve
        /// against it.
        /// </summary>
        private static readonly Uri m_Site = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8081/");
        /// <summary>
        /// Each Browser has its own cookie container, so the session cookie from the first response
        /// goes with each later post.
        /// </summary>
        private HttpClient m_Client = NewClient();
        private Dictionary<string, string> m_Fields = new Dictionary<string, string>();
        private string m_Action = "";

        public string Html { get; private set; } = "";
        /// <summary>
        /// Empty when the page has no lbResult span; the lazy match stops at the first closing
        /// span.
        /// </summary>
        public string Result => Regex.Match(Html, "<span id=\"lbResult\">(.*?)</span>").Groups[1].Value;
        public string Messages => string.Join(" ", Regex.Matches(Html, "<p class=\"message\">(.*?)</p>").Select(m => m.Groups[1].Value));

        public int SavedKey
        {
            get
            {
                // Expects a result such as "Saved schedule 12"; without one, the assertion fails
                // and shows the result and messages.
                Match m = Regex.Match(Result, @"Saved schedule (\d+)");
                Assert.True(m.Success, Result + Messages);
                return int.Parse(m.Groups[1].Value);
            }
        }

        public static Browser Open(string sQuery = "")
        {
            Browser b = new Browser();
            // The first GET starts the session; queries such as ?key= or ?mode=DateTime choose
            // what the page opens.
            b.Load(b.m_Client.GetAsync("Default.aspx" + sQuery).Result);
            return b;
        }

        public Browser Set(string sId, string sValue)
        {
            // Fields are keyed by the rendered name, not the ID; an ID with no tag yields a null
            // name, which the dictionary indexer rejects with an exception.
            m_Fields[Attribute(Tag(sId), "name")] = sValue;
            return this;
        }

        /// <summary>
        /// Chooses a radio button or toggles a check box, posting back when the control does.
        /// </summary>
        public Browser Click(string sId)
        {
            string sTag = Tag(sId), sName = Attribute(sTag, "name");
            // A radio button puts its own value under the group's name; a check box is removed if
            // present and otherwise added as "on", which toggles it.
            if (sTag.Contains("type=\"radio\""))
                m_Fields[sName] = Attribute(sTag, "value");
            else if (!m_Fields.Remove(sName))
                m_Fields[sName] = "on";
            // Only controls that post back carry __doPostBack; the target is taken from the
            // still-encoded onclick text, from after the escaped quote to the next backslash.
            if (sTag.Contains("__doPostBack"))
                Post(Regex.Match(sTag, @"__doPostBack\(\\&#39;([^\\]*)").Groups[1].Value);
            return this;
        }

        public Browser Select(string sId, string sValue)
        {
            // Posts even when the list itself would not post back, with the list's name as the
            // event target.
            Set(sId, sValue).Post(Attribute(Tag(sId), "name"));
            return this;
        }

        public Browser Press(string sButton)
        {
            // The button is sent as a field named after itself, with an empty event target.
            Post("", sButton);
            return this;
        }

        public Browser Ok() => Press("btnOK");

        /// <summary>
        /// The next request goes without the session cookie, as after the session expired.
        /// </summary>
        public Browser ForgetSession()
        {
            // The new handler has an empty cookie container, so the server sees no session, while
            // the fields and action stay from the last page.
            m_Client = NewClient();
            return this;
        }

        /// <summary>
        /// Null for an unchecked box, a disabled input or an ID not on the page.
        /// </summary>
        public string Value(string sId) => m_Fields.GetValueOrDefault(Attribute(Tag(sId), "name") ?? "");
        public bool Shows(string sId) => Tag(sId).Length > 0;
        /// <summary>
        /// Reads the tag as served, not m_Fields, so it does not reflect a Click that did not post.
        /// </summary>
        public bool Checked(string sId) => Tag(sId).Contains("checked=\"checked\"");
        public bool Required(string sId) => Tag(sId).Contains("required=\"required\"");
        public string Min(string sId) => Attribute(Tag(sId), "min");

        /// <summary>
        /// Nested controls render IDs prefixed by their containers, so the match is on an
        /// underscore plus the ID at the end of the id; an empty string means the control is not
        /// shown.
        /// </summary>
        public string Tag(string sId) => Regex.Match(Html, "<(input|select) [^>]*id=\"[^\"]*_" + sId + "\"[^>]*>").Value;

        private static HttpClient NewClient()
        {
            return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
            {
                BaseAddress = m_Site,
                Timeout = TimeSpan.FromMinutes(3)
            };
        }

        private void Post(string sTarget, string sButton = null)
        {
            // Works on a copy, so m_Fields keeps no event target; __EVENTARGUMENT is always empty.
            Dictionary<string, string> fields = new Dictionary<string, string>(m_Fields) { ["__EVENTTARGET"] = sTarget, ["__EVENTARGUMENT"] = "" };
            if (sButton != null)
                fields[sButton] = sButton;
            Load(m_Client.PostAsync(m_Action, new FormUrlEncodedContent(fields)).Result);
        }

        private void Load(HttpResponseMessage response)
        {
            // Html is set before the status check so that a failing assertion shows the error
            // page.
            Html = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, Html);
            m_Action = Attribute(Regex.Match(Html, "<form [^>]*>").Value, "action");
            m_Fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input [^>]*>"))
            {
                string sName = Attribute(m.Value, "name"), sType = Attribute(m.Value, "type");
                // Unnamed, submit and disabled inputs are not sent, as in a browser.
                if (sName == null || sType == "submit" || m.Value.Contains("disabled="))
                    continue;
                // Radios and check boxes count only when checked; a checked one with no value
                // attribute posts "on".
                if (sType != "radio" && sType != "checkbox")
                    m_Fields[sName] = Attribute(m.Value, "value") ?? "";
                else if (m.Value.Contains("checked="))
                    m_Fields[sName] = Attribute(m.Value, "value") ?? "on";
            }
            // A select posts its selected option, or its first option when none is marked; the
            // patterns expect name first on the select and selected before value on the option.
            foreach (Match m in Regex.Matches(Html, "<select name=\"([^\"]*)\".*?</select>", RegexOptions.Singleline))
            {
                Match selected = Regex.Match(m.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                m_Fields[m.Groups[1].Value] = (selected.Success ? selected : Regex.Match(m.Value, "<option value=\"([^\"]*)\"")).Groups[1].Value;
            }
        }

        private static string Attribute(string sTag, string sName)
        {
            // The leading space keeps, for example, "name" from matching within "data-name"; null
            // tells a missing attribute from an empty one.
            Match m = Regex.Match(sTag, " " + sName + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }
    }
}
