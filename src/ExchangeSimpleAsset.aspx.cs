/*
 * Declares the page's controls for the installable asset (ID, reading, zero-reading check box and
 * service status), the removable asset (ID, reading, service status, address, position, installed
 * date and zero-reading check box), the exchange date and a navigation bar, and at initialization
 * subscribes a load handler and a text-changed handler on ebInstallableServiceStatus.
 */
using System;
using Welririx.Core;
using Welririx.OEMessageBuilder;
using Welririx.OEXML;
using Welririx.UI.Web.Base;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.Base;
using Welririx.UI.Web.Thread;
using Welririx.UI.Web.Thread.Executors;
using Welririx.ISWSProxy;
using Welririx.AssetManagement;


namespace Welririx.AssetManagement.AgencyDefined
{
	/// <summary>
	/// Marked as not CLS-compliant, so the compiler does not check the class's public and protected
	/// surface against CLS rules.
	/// </summary>
	[CLSCompliant(false)]
	public class ExchangeSimpleAsset : Welririx.UI.Web.Controls.Page
	{
        /// <summary>
        /// ASP.NET fills these protected fields with the markup controls that have the same ID, so
        /// renaming a field also means changing the ID in the page markup.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebInstallableAssetId;
        protected Welririx.UI.Web.Controls.EditBox ebInstallableAssetReading;
        protected Welririx.UI.Web.Controls.CheckBox chkInstallableAssetZeroReading;
        protected Welririx.UI.Web.Controls.TextTemplate ttRecordZeroReading;
        protected Welririx.UI.Web.Controls.GroupArea ExchangeAssetInformationGroupArea;
        protected Welririx.UI.Web.Controls.EditBox ebRemovableAssetId;
        protected Welririx.UI.Web.Controls.EditBox ebRemovableAssetReading;
        protected Welririx.UI.Web.Controls.TextTemplate ttEstimateReading;
        protected Welririx.UI.Web.Controls.EditBox ebRemovableAssetServiceStatus;
        protected Welririx.UI.Web.Controls.EditBox ebRemovableAssetAddress;
        protected Welririx.UI.Web.Controls.EditBox ebRemovableAssetPosition;
        protected Welririx.UI.Web.Controls.EditBox ebInstalledDate;
        protected Welririx.UI.Web.Controls.TextTemplate ttOldAssetRecordZeroReading;
        protected Welririx.UI.Web.Controls.CheckBox chkRemovableAssetZeroReading;
        protected Welririx.UI.Web.Controls.GroupArea ExchangeRemovedAssetGroupArea;
        protected Welririx.UI.Web.Controls.EditBox ebExchangeDate;
        protected Welririx.UI.Web.Controls.NavigationBar nbExchangeWaterValve;
        protected Welririx.UI.Web.Controls.EditBox ebInstallableServiceStatus;
        protected Welririx.UI.Web.Controls.GroupArea ExchangeInstalledAssetGroupArea;

        private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the handlers are attached before the
		/// base class raises Init and well before the Load stage.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

        private void InitializeComponent()
        {
            ebInstallableServiceStatus.TextChanged += new System.EventHandler(this.ebInstallableServiceStatus_TextChanged);
            this.Load += new System.EventHandler(Page_Load);
            
        }

        private void ebInstallableServiceStatus_TextChanged(object sender, EventArgs e)
        {
        }
	}
}
