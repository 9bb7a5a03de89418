using System;
using System.Web;
using static Welririx.Core.ServerApplication;
using Welririx.UI.Web.Controls;
namespace Welririx.AssetManagement.AgencyDefined
{
	/// <summary>
	///		Lookup control for network agency asset inspections.
	/// </summary>
	public class LookupNetworkAssetInspection : System.Web.UI.UserControl
	{
		#region Controls
		/// <summary>
		/// Each field name must match a control ID in the markup, or it stays null.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox inspTypeEditBox;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected Welririx.UI.Web.Controls.AssetControl acAsset;
		protected Welririx.UI.Web.Controls.SearchRange srSchedDate;
		protected Welririx.UI.Web.Controls.SearchRange srCompDate;
		/// <summary>
		/// Grid for the inspections found by the lookup.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid gLookupInsp;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.EditBox ebInspNum;
		protected Welririx.UI.Web.Controls.SearchGridLayout SearchGridLayout1;
		#endregion

		#region Page_Load
		private void Page_Load(object sender, EventArgs e)
		{
			
		}
		#endregion

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Handlers are wired before base initialisation so the Load event reaches Page_Load.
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
