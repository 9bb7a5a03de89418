using System;
using static Welririx.Core.ServerApplication;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement.AgencyDefined
{
	/// <summary>
	///		Lookup control for network agency assets.
	/// </summary>
	public abstract class LookupNetworkAsset : System.Web.UI.UserControl
	{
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
