namespace Welririx.AssetManagement.AgencyDefined
{
using System;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web;
	
	/// <summary>
	/// Page for creating a network agency asset.
	/// </summary>
	public class CreateNetworkAsset : Page
	{
		#region Page Load
		/// <summary>
		/// Nothing runs on load; the page title is set in InitializeComponent.
		/// </summary>
		private void Page_Load(object sender, EventArgs e)
		{
		}
		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// Raises OnInit event
		/// </summary>
		/// <param name="e">Event argument</param>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so the title and load handler are set before base
			// initialisation.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.HeaderTitle = "Create Agency Asset";
			this.Load+=new EventHandler(Page_Load);
		}
		#endregion
	}
}
