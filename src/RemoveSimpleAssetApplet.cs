using System;

using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Business;
using static Welririx.Core.ServerApplication;

namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>
    /// Screen for taking an installed simple asset out of service. The user picks the asset (typed
    /// or through the asset popup), gives the removal date and the final reading, and the asset's
    /// own removal, the one an exchange performs for the old asset, stores it.
    /// </summary>
    public class RemoveSimpleAssetApplet : VisualApplet
    {
        public new struct ResultCodesApplet
        {
            public const long NULLCompList = 0;
            public const long MissingInitParam = 7;
        }

        #region Constants
        private const string m_SimpleAgencyAsset = "SimpleAgencyAsset";
        private const string m_ASSET = "Asset";
        private const string _assetType = "AssetType";
        private const string _currAssetType = "CurrentAssetType";
        private const string m_AgencyAssetMoniker = "Welririx.AssetManagement.AgencyDefined.SimpleAgencyAsset";
        private const string m_ASSETMoniker = "Welririx.AssetManagement.Asset";
        private const string m_ASSETIdPopUpApplet = "Welririx.AssetManagement.AssetControl_GenericApplet";
        private const string m_REMOVEASSETPageUrl = "/Simple/RemoveSimpleAsset.aspx";

        private const string m_AssetId = "ebAssetID";
        private const string m_Address = "ebAddress";
        private const string m_RemovalDate = "ebRemovalDate";
        private const string m_Reading = "ebReading";
        private const string m_ZeroReading = "chkZeroReading";
        #endregion

        #region Properties
        private int CurrentAssetType
        {
            get { return (int)GetStateValue(_currAssetType); }
            set { SaveStateValue(_currAssetType, value); }
        }

        protected override string PageUrl
        {
            get { return base.PagePath + m_REMOVEASSETPageUrl; }
        }

        private IAsset Asset { get { return CompList.GetById<IAsset>(m_ASSET); } }
        private ISimpleAgencyAsset SimpleAsset { get { return CompList.GetById<ISimpleAgencyAsset>(m_SimpleAgencyAsset); } }
        private IAssetType AssetType { get { return CompList.GetById<IAssetType>(_assetType); } }
        #endregion

        #region Override Methods
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(_currAssetType);
        }

        protected override Result SetDefaultValues()
        {
            Result result = base.SetDefaultValues();
            if (result.IsSuccess)
            {
                PageValidationMode = PageValidationMode.Both;
                CompList.Add(m_AgencyAssetMoniker, m_SimpleAgencyAsset);
                CompList.Add(m_ASSETMoniker, m_ASSET);
                IAssetType assetType = NewComponent<IAssetType>();
                if (assetType != null)
                {
                    CompList.Add(assetType, _assetType);
                }
                if (SimpleAsset == null || Asset == null || AssetType == null)
                {
                    result += new Result(this, ResultCodesApplet.NULLCompList, ResultSeverity.Error, "Could not create the components of RemoveSimpleAssetApplet.");
                }
            }
            return result;
        }

        /// <summary>
        /// Types without a "Usage" attribute take no reading: the reading box is disabled and the
        /// zero-reading box ticked, as on the install and exchange screens.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = base.InitialLoad();
            result += SetViewTabTitle("Remove " + AssetType.Description);
            if (!AssetType.HasAttribute("Usage"))
            {
                ((EditBox)FindControl(m_Reading)).Enabled = false;
                ((TextTemplate)FindControl("ttRecordZeroReading")).Visible = false;
            }
            result += SetInitialValues();
            return result;
        }

        public override Result InitView()
        {
            return SetViewPage(PageUrl);
        }

        /// <summary>Opens the screen for the asset type initParams[0].</summary>
        public Result InitView(params object[] initParams)
        {
            Result result = Result.Success;
            if (initParams != null && initParams.Length > 0)
            {
                AssetType.AssetType = Converter.CastToInt(initParams[0]);
                result += AssetType.LoadByKey();
                // An unknown type opens no page.
                if (result.IsSuccess && !result.IsNoDataFound)
                {
                    CurrentAssetType = AssetType.AssetType;
                    result += SetViewPage(PageUrl);
                }
            }
            else
            {
                string message = NullDefault.StringDefault;
                Strings.LoadLocalString(ref message, this, "MissingAssetTypeParam");
                result += new Result(this, ResultCodesApplet.MissingInitParam, ResultSeverity.Error, message);
            }
            return result;
        }
        #endregion

        #region Rules
        public Result OnTextChangeAssetId()
        {
            bool installed;
            return LoadInstalledAsset(out installed);
        }

        /// <summary>Opens the asset popup on the installed assets of the type.</summary>
        public Result OnClickAssetPopup()
        {
            return CallChildApplet(m_ASSETIdPopUpApplet, new EventDelegate(OnAssetPopupClose), Asset.ID, "Installed", CurrentAssetType);
        }

        /// <summary>A picked row becomes the asset; a cancel leaves the form as it is.</summary>
        public Result OnAssetPopupClose(params object[] selected)
        {
            Result result = Result.Success;
            GridState grid = selected != null && selected.Length > 0 ? selected[0] as GridState : null;
            if (grid != null)
            {
                Asset.ID = Converter.CastToString(grid.SelectedRows[0].Cells["Asset.ID"].Value);
                bool installed;
                result += LoadInstalledAsset(out installed);
            }
            return result;
        }

        public Result OnClickSetZeroReading()
        {
            Result result = SetControlAttribute(m_ZeroReading, "checked", true);
            result += SetControlValue(m_Reading, "0");
            return result;
        }

        /// <summary>
        /// Checks that the asset is installed, that the removal date is not before its installed
        /// date and that a reading of 0 has its zero box ticked, then stores the removal.
        /// </summary>
        public Result OnClickSave()
        {
            Result result = Result.Success;
            if (!ValidatePageControls())
            {
                return result;
            }
            double reading = Converter.CastToDouble(GetControlValue(m_Reading));
            bool zeroReading = Converter.StringToBoolean(Converter.CastToString(GetControlValue(m_ZeroReading)));
            DateTime removalDate;
            bool installed;
            result += LoadInstalledAsset(out installed);
            if (!result.IsSuccess || !installed)
            {
                return result;
            }
            if (!DateTime.TryParse(Converter.CastToString(GetControlValue(m_RemovalDate)), out removalDate)
                || removalDate.Date < SimpleAsset.InstalledDate.Date)
            {
                return result + DisplayMessage("InvalidRemovalDate", m_RemovalDate);
            }
            if (reading == 0 && !zeroReading)
            {
                return result + DisplayMessage("InvalidZeroReading", m_Reading);
            }
            SimpleAsset.TotalUsage = reading;
            result += SimpleAsset.RemoveAsset(removalDate);
            if (result.IsSuccess)
            {
                IsClean = true;
                result += DisplayMessage("RemoveSuccessful", NullDefault.StringDefault);
                result += ClearForm();
            }
            return result;
        }

        public Result OnClickClear()
        {
            return ClearForm();
        }

        public Result OnClickClose()
        {
            return CloseView(false);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Loads the asset of the typed ID and the current type, and, when it is installed, its
        /// simple asset; otherwise shows InvalidAssetId or NotInstalled at the ID.
        /// </summary>
        private Result LoadInstalledAsset(out bool installed)
        {
            installed = false;
            Result result = SimpleAsset.Clear();
            Asset.AssetType.AssetType = CurrentAssetType;
            Result load = Asset.LoadAssetByIDandType();
            result += load;
            if (!load.IsSuccess)
            {
                return result;
            }
            if (load.IsNoDataFound)
            {
                result += DisplayMessage("InvalidAssetId", m_AssetId);
            }
            else if (Asset.Address.AddressKey <= 1)
            {
                result += DisplayMessage("NotInstalled", m_AssetId);
            }
            else
            {
                SimpleAsset.AssetKey = Asset.AssetKey;
                Result simple = SimpleAsset.LoadByKey();
                result += simple;
                installed = simple.IsSuccess && !simple.IsNoDataFound;
            }
            return result + ShowAddress();
        }

        private Result ShowAddress()
        {
            string address = NullDefault.StringDefault;
            Result result = Result.Success;
            if (SimpleAsset.IsLoaded)
            {
                result += SimpleAsset.Address.AsString(ref address);
            }
            // Before the first render the page has no controls yet; InitialLoad shows it then.
            if (GetDecoratedName(m_Address) != null)
            {
                result += SetControlValue(m_Address, address);
            }
            return result;
        }

        private Result SetInitialValues()
        {
            Result result = SetControlValue(m_RemovalDate, DateTime.Today);
            result += SetControlAttribute(m_ZeroReading, "checked", !AssetType.HasAttribute("Usage"));
            return result + ShowAddress();
        }

        private Result ClearForm()
        {
            Result result = Asset.Clear();
            result += SimpleAsset.Clear();
            return result + SetInitialValues();
        }

        /// <summary>Shows the local string msgId at the control, or in a message box when no control is given.</summary>
        private Result DisplayMessage(string msgId, string controlId)
        {
            string text = NullDefault.StringDefault;
            Result result = Strings.LoadLocalString(ref text, this, msgId);
            if (result.IsSuccess)
            {
                result += controlId.Length == 0
                    ? OpenMessageBox(text, CmdShowMessageBox.MessageBoxType.OK)
                    : Page.AddCommand(new CmdSetValidationMsg(controlId, text));
            }
            return result;
        }
        #endregion
    }
}
