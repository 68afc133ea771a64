// Stand-in for the Welririx framework (which cannot be had): results, conversion, null
// defaults and local strings, as far as the module calls them.
using System;
using System.Resources;

namespace Welririx.Core
{
    public enum ResultSeverity
    {
        Success,
        Warning,
        Error
    }

    /// <summary>
    /// The outcome of a call; of two results the worse one stands.
    /// </summary>
    public class Result
    {
        private const long m_NoDataFound = 1L;

        public static readonly Result Success = new Result(0L, ResultSeverity.Success, "");
        public static readonly Result NoDataFound = new Result(m_NoDataFound, ResultSeverity.Warning, "No data found");

        public Result(long nCode, ResultSeverity severity, string sMessage)
        {
            Code = nCode;
            Severity = severity;
            Message = sMessage;
        }

        public long Code { get; private set; }
        public ResultSeverity Severity { get; private set; }
        public string Message { get; private set; }
        public bool IsSuccess { get { return (Severity != ResultSeverity.Error); } }
        public bool IsNoDataFound { get { return (Code == m_NoDataFound); } }

        public Result Add(Result res)
        {
            return ((res != null && res.Severity > Severity) ? res : this);
        }

        public static Result operator +(Result res1, Result res2)
        {
            return (res1.Add(res2));
        }
    }

    public static class Converter
    {
        public static int CastToInt(object objValue)
        {
            int nValue = 0;
            if (objValue is string)
                int.TryParse((string)objValue, out nValue);
            else if (objValue != null && objValue != DBNull.Value)
                nValue = Convert.ToInt32(objValue);
            return (nValue);
        }
    }
}

namespace Welririx.Core.Business
{
    public static class NullDefault
    {
        /// <summary>
        /// The date that stands for "no date".
        /// </summary>
        public static readonly DateTime DateTimeDefault = new DateTime(1900, 1, 1);
    }
}

namespace Welririx.Core.ServerApplication
{
    public static class ServerApplication
    {
        public static class Strings
        {
            /// <summary>
            /// Reads the string of that key from the resources of the applet's own class.
            /// </summary>
            public static Result LoadLocalString(ref string sText, object objApplet, string sKey)
            {
                Result _res = Result.Success;
                sText = new ResourceManager(objApplet.GetType()).GetString(sKey);
                if (sText == null)
                    _res = new Result(2L, ResultSeverity.Error, "No local string " + sKey);
                return (_res);
            }
        }
    }
}

// Namespaces that the module imports and uses nothing of.
namespace Welririx.Core.Utility { internal class NamespaceHolder { } }
namespace Welririx.Core.Logging { internal class NamespaceHolder { } }
namespace Welririx.Core.Security { internal class NamespaceHolder { } }
namespace Welririx.UI.Web.Grids { internal class NamespaceHolder { } }
namespace Welririx.Data { internal class NamespaceHolder { } }
namespace Welririx.Utility { internal class NamespaceHolder { } }
namespace Welririx.Exceptions { internal class NamespaceHolder { } }
namespace Welririx.Logging { internal class NamespaceHolder { } }
namespace Welririx.Web.Expression { internal class NamespaceHolder { } }
namespace Welririx.Web.Controls { internal class NamespaceHolder { } }
