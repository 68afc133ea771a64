/*
 * Exposes the checkboxes, edit boxes, labels and drop-down boxes of a user control's markup to
 * server code as protected fields. ASP.NET fills each field from the markup control that shares
 * its ID, and OnInit must call InitializeComponent so that Page_Load is subscribed to the Load
 * event.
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
	public class ScheduleWeekly : System.Web.UI.UserControl
	{
		/// <summary>
		/// The five week checkboxes are separate fields rather than a collection, so code that
		/// treats them as a set has to name each one.
		/// </summary>
		protected Welririx.UI.Web.Controls.CheckBox cbExcludeFirstWeek;
		protected Welririx.UI.Web.Controls.CheckBox cbExcludeSecondWeek;
		protected Welririx.UI.Web.Controls.CheckBox cbExcludeThirdWeek;
		protected Welririx.UI.Web.Controls.CheckBox cbExcludeFourthWeek;
		protected Welririx.UI.Web.Controls.CheckBox cbExcludeFifthWeek;
		protected Welririx.UI.Web.Controls.EditBox ebSkipWeeks;
		protected Welririx.UI.Web.Controls.Label Label3;
		protected Welririx.UI.Web.Controls.Label lExcludeWeek;
		protected Welririx.UI.Web.Controls.Label Label2;
		protected Welririx.UI.Web.Controls.Label Label1;
		protected Welririx.UI.Web.Controls.EditBox ebStartingDate;
		protected Welririx.UI.Web.Controls.DropDownBox ddbScheduleType;
		protected Welririx.UI.Web.Controls.EditBox ebMinDays;
		protected Welririx.UI.Web.Controls.DropDownBox ddbDayOfWeek3;
		protected Welririx.UI.Web.Controls.EditBox ebExpireDate;
		protected Welririx.UI.Web.Controls.EditBox ebMaxDays;

		/// <summary>
		/// Runs on every request, first load or postback alike, because InitializeComponent
		/// attaches it to the Load event.
		/// </summary>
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
