/*
 * Code-behind for an ASP.NET Web Forms page that declares the page's controls as protected fields
 * and attaches an empty Page_Load handler to the Load event during initialization. Nothing in this
 * class reads or writes the controls, so all of the page's behaviour comes from the markup and the
 * base Page class.
 */
using System;

namespace Welririx.AssetManagement.AgencyDefined {
    public class InstallSimpleAsset : Welririx.UI.Web.Controls.Page {

        /// <summary>
        /// ASP.NET assigns each of these fields to the markup control whose ID matches the field
        /// name, so renaming one field without its markup ID leaves that field null.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebInstalledDate;

        protected Welririx.UI.Web.Controls.EditBox ebAssetId;

        protected Welririx.UI.Web.Controls.GroupArea gaAssetInformation;

        protected Welririx.UI.Web.Controls.EditBox ebServiceStatus;

        protected Welririx.UI.Web.Controls.EditBox ebAddressKey;

        protected Welririx.UI.Web.Controls.GroupArea GroupArea1;

        protected Welririx.UI.Web.Controls.GroupArea gaAssetInventory;

        protected Welririx.UI.Web.Controls.EditBox ebReading;

        protected Welririx.UI.Web.Controls.TextTemplate ttRecordZeroReading;

        protected Welririx.UI.Web.Controls.CheckBox chkZeroReading;

        protected Welririx.UI.Web.Controls.GroupArea gaUsageReading;

        protected Welririx.UI.Web.Controls.EditBox ebPosition;

        protected Welririx.UI.Web.Controls.Label lblAddress;

        protected Welririx.Property.AddressControl AddressControl;

        protected Welririx.UI.Web.Controls.NavigationBar nbInstallValve;

        protected Welririx.UI.Web.Controls.GroupArea gaContainer;

        private void Page_Load(object sender, System.EventArgs e) {
            
        }

        /// <summary>
        /// The Load handler is attached here, during Init, which comes before Load in the page
        /// lifecycle, so it is registered before the Load event is raised.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
