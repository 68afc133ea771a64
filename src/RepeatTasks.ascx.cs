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
	/// User control for the "repeat task" options. These fields are filled in by ASP.NET from
	/// controls in the markup, so each name must match a control ID there, or the field stays null.
	/// </summary>
	public class RepeatTasks : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.CheckBox cbRepeatTask;
		protected Welririx.UI.Web.Controls.Label lbEvery;
		protected Welririx.UI.Web.Controls.EditBox ebSkipTime;
		protected Welririx.UI.Web.Controls.Label Label1;
		protected Welririx.UI.Web.Controls.RadioButton rbTime;
		protected Welririx.UI.Web.Controls.RadioButton rbDuration;
		protected Welririx.UI.Web.Controls.EditBox ebTime;
		protected Welririx.UI.Web.Controls.EditBox ebDurationHours;
		protected Welririx.UI.Web.Controls.EditBox ebDurationMin;
		protected Welririx.UI.Web.Controls.Label Label2;
		protected Welririx.UI.Web.Controls.Label Label3;
		protected Welririx.UI.Web.Controls.DropDownBox ddbSkipMinHours;

		/// <summary>
		/// Empty for now, but it is still attached to Load in InitializeComponent.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so its handlers are attached before the
		/// Init event is raised.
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
