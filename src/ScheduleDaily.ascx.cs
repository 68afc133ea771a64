using System;
using System.ComponentModel;
using Welririx.Data;
using Welririx.Utility;
using Welririx.UI.Web.Controls;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Resources;
using Welririx.Exceptions;
using Welririx.Logging;
using Welririx.Web.Expression;
using Welririx.Web.Controls;

namespace Welririx.Resources
{
	/// <summary>
	/// User control for daily schedules. Each field name must match a control ID in the markup, or
	/// the field stays null. Start, effective and expiry dates and min/max days sit beside the two
	/// day-pattern radio buttons.
	/// </summary>
	public class ScheduleDaily : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.RadioButton rbEveryXDays;
		protected Welririx.UI.Web.Controls.Label Label1;
		protected Welririx.UI.Web.Controls.EditBox ebSkipDays;
		protected Welririx.UI.Web.Controls.EditBox ebStartingDate;
		protected Welririx.UI.Web.Controls.DropDownBox ddbScheduleType;
		protected Welririx.UI.Web.Controls.EditBox ebEffectiveDate;
		protected Welririx.UI.Web.Controls.EditBox ebMinDays;
		protected Welririx.UI.Web.Controls.EditBox ebExpireDate;
		protected Welririx.UI.Web.Controls.EditBox ebMaxDays;
		protected Welririx.UI.Web.Controls.RadioButton rbEveryWeekday;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}


		#region Web Form Designer generated code
		/// <summary>
		/// Handlers are wired before base.OnInit raises Init, and so before Load fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
