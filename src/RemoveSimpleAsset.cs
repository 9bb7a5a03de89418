/*
 * Declares the protected control fields of a removal page and, during initialization, subscribes
 * an empty Page_Load handler to the Load event before the base page initializes.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.DynamicControls;

namespace Welririx.AssetManagement.AgencyDefined
{
	public class RemoveSimpleAsset : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// ASP.NET fills these protected fields with the page's declared controls whose IDs match
		/// the field names.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebRemovalDate;
		protected Welririx.UI.Web.Controls.EditBox ebAssetID;
		protected Welririx.UI.Web.Controls.NavigationBar nbRemoveAsset;
		protected Welririx.UI.Web.Controls.EditBox ebPosition;
		protected Welririx.UI.Web.Controls.EditBox ebAddress;
		protected Welririx.UI.Web.Controls.EditBox ebInstalledDate;
		protected Welririx.UI.Web.Controls.GroupArea gaAssetInformation;
		protected Welririx.UI.Web.Controls.EditBox ebServiceStatus;
		protected Welririx.UI.Web.Controls.GroupArea gaAssetInventory;
		protected Welririx.UI.Web.Controls.EditBox ebReading;
		protected Welririx.UI.Web.Controls.TextTemplate ttRecordZeroReading;
		protected Welririx.UI.Web.Controls.CheckBox chkZeroReading;
		protected Welririx.UI.Web.Controls.GroupArea gaUsageReading;
		protected Welririx.UI.Web.Controls.GroupArea GroupArea1;

		/// <summary>
		/// The handler is empty, so loading adds nothing to the base page's behavior.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

#region Web Form Designer generated code
		/// <summary>
		/// The Load subscription is made during Init, so it exists before Load fires later in the
		/// page lifecycle.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
#endregion
	}
}
