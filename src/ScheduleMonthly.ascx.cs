/*
 * Gives server code typed access to the labels, radio buttons, edit boxes and drop-down boxes
 * declared in a user control's markup. ASP.NET assigns each protected field from the markup
 * control with the same ID, and OnInit wires Page_Load to the control's Load event before the base
 * initialisation runs.
 */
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
	public class ScheduleMonthly : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.Label Label1;
		/// <summary>
		/// Field names must match the markup IDs exactly, because ASP.NET binds them by ID; a field
		/// whose ID is missing from the markup stays null at run time.
		/// </summary>
		protected Welririx.UI.Web.Controls.RadioButton rbDayXOfEveryYMonths;
		protected Welririx.UI.Web.Controls.EditBox ebDayOfMonth;
		protected Welririx.UI.Web.Controls.EditBox ebSkipMonths;
		protected Welririx.UI.Web.Controls.RadioButton rbWeekXOfEveryYMonths;
		protected Welririx.UI.Web.Controls.DropDownBox ddbWeekOfMonth;
		protected Welririx.UI.Web.Controls.DropDownBox ddbDayOfWeek;
		protected Welririx.UI.Web.Controls.EditBox ebSkipMonths2;
		protected Welririx.UI.Web.Controls.Label Label3;
		protected Welririx.UI.Web.Controls.Label Label4;
		protected Welririx.UI.Web.Controls.EditBox ebStartingDate;
		protected Welririx.UI.Web.Controls.DropDownBox ddbScheduleType;
		protected Welririx.UI.Web.Controls.EditBox ebMinDays;
		protected Welririx.UI.Web.Controls.EditBox ebMaxDays;
		protected Welririx.UI.Web.Controls.EditBox ebExpireDate;
		protected Welririx.UI.Web.Controls.Label Label2;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#region Web Form Designer generated code

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Calling the base method raises the Init event for any other subscribers, so it must
			// stay in place after InitializeComponent.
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
