/*
 * Drives the web page that installs one uninstalled asset of a chosen asset type at an address.
 * InitView stores the asset type, and optionally a preselected asset and address. SetDefaultValues
 * registers three components in CompList, and InitialLoad adapts the page to the loaded type. An
 * asset ID reaches the Asset component through the picker popup or by typing; it is then validated
 * and its reading filled in. OnClickSave repeats the asset, address and zero-reading checks, then
 * installs a freshly loaded copy carrying the form's values. State values carry the selected ID,
 * the asset type and an in-popup flag between requests.
 */
using System;
using System.Collections;
using System.Windows;
using System.Web;

using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Windows;
using Welririx.Core;
using Welririx.Core.Business;
using static Welririx.Core.ServerApplication;
using Welririx.Core.This;
using Welririx.Security;
using Welririx.Core.Criteria;
using Welririx.Security.This;
using Welririx.Property;
using Welririx.AssetManagement;
using Welririx.AssetManagement.This;
using AgencyAsset = Welririx.AssetManagement.AgencyDefined;

namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>
    /// Page applet for installing an asset. Each handler returns a Result that collects failures,
    /// and most steps run only while the collected result still reports success.
    /// </summary>
    public class InstallSimpleAssetApplet : VisualApplet
    {
        /// <summary>
        /// Codes placed on the error Results this applet raises itself, so the failing step can be
        /// told apart. Each such Result also carries severity Error and a text naming the method.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NULLCompList = 0;
            public const long NOMEMORYAllocation = 1;
            public const long FAILEDOperation = 2;
            public const long NOCONTROLFound = 3;
            public const long UNABLEToReadResource = 4;
            public const long NODATAFound = 5;
            public const long FAILEDLoad = 6;
            public const long MissingInitParam = 7;
        }

        #region Constants
        /// <summary>
        /// Keys under which SetDefaultValues stores the three page components in CompList. Every
        /// later GetByID lookup uses these same keys; a lookup under any other key returns null and
        /// is reported as NULLCompList.
        /// </summary>
        private const string m_SimpleAgencyAsset = "SimpleAgencyAsset";
        private const string m_ASSET = "Asset";
        private const string _assetType = "AssetType";
        /// <summary>
        /// Monikers passed to NewComponent and, for bound controls, set as the control's Moniker so
        /// the binding reaches the matching component.
        /// </summary>
        private const string m_AgencyAssetMoniker = "Welririx.AssetManagement.AgencyDefined.SimpleAgencyAsset";
        private const string m_ASSETLOCATIONMoniker = "Welririx.AssetManagement.AssetLocation";
        private const string m_LOCATIONHISTORYMoniker = "Welririx.AssetManagement.LocationHistory";
        private const string m_ASSETMoniker = "Welririx.AssetManagement.Asset";
        private const string m_ADDRESSMoniker = "Welririx.Property.Address";

        /// <summary>
        /// Child applet opened as the asset picker, and the page path that PageUrl appends to
        /// PagePath.
        /// </summary>
        private const string m_ASSETIdPopUpApplet = "Welririx.AssetManagement.AssetControl_GenericApplet";
        private const string m_INSTALLASSETPageUrl = "/Simple/InstallSimpleAsset.aspx";

        /// <summary>
        /// State keys for the asset ID last accepted and the asset type stored by InitView.
        /// OnTextChangeInstallableAssetId compares against the stored ID so it can skip repeated
        /// work.
        /// </summary>
        private const string m_SVSelectedAssetId = "SelectedAssetId";
        private const string _currAssetType = "CurrentAssetType";

        /// <summary>
        /// Control IDs on the install page. GetFormControlValue, SetControlValueContaining and the
        /// bind helpers all look controls up by these names.
        /// </summary>
        private const string m_AssetId = "ebAssetId";
        private const string m_InstalledDate = "ebInstalledDate";
        private const string m_Address = "AddressControl";
        private const string m_AddressKey = "ebAddressKey";
        private const string m_Position = "ebPosition";
        private const string m_Reading = "ebReading";
        private const string m_ZeroReading = "chkZeroReading";
        private const string m_ServiceStatus = "ebServiceStatus";
        #endregion

        #region Properties
        /// <summary>
        /// Asset type number stored by InitView. The getter unboxes the state value to int, so it
        /// may only be read after a set; CleanUpStateSettings clears it.
        /// </summary>
        private int CurrentAssetType
        {
            get { return (int)GetStateValue(_currAssetType); }
            set { SaveStateValue(_currAssetType, value); }
        }
        
        /// <summary>
        /// Full page path: the base PagePath followed by the relative install page.
        /// </summary>
        protected override String PageUrl
        {
            get { return base.PagePath + m_INSTALLASSETPageUrl; }
        }
        #endregion

        #region Methods

        #region Override Methods
        /// <summary>
        /// Removes the three state values this applet writes, so none of them carries over into a
        /// later use of the applet.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            this.ClearStateValue(m_SVSelectedAssetId);
            this.ClearStateValue(_currAssetType);
            this.ClearStateValue("InPopup");
        }

        /// <summary>
        /// Prepares the page: full-page validation, popup flag off, and new SimpleAgencyAsset,
        /// Asset and AssetType components registered in CompList under their keys. A component that
        /// NewComponent cannot create is not added, and each later lookup of that key then gets
        /// null.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            result += base.SetDefaultValues();
            if (result.IsSuccess)
            {
                this.PageValidationMode = PageValidationMode.FullPageRequestValidation; //Added for ValidatePageControls
                // Starts false because OnTextChangeInstallableAssetId unboxes this value to bool
                // on every text change.
                this.SaveStateValue("InPopup", false);
                
                ISimpleAgencyAsset simpleAsset = this.NewComponent(m_AgencyAssetMoniker, this.CurrentUser) as ISimpleAgencyAsset;
                if (simpleAsset != null)
                {
                    this.CompList.Add(simpleAsset, m_SimpleAgencyAsset);
                }

                IAsset AssetToInstall = this.NewComponent(m_ASSETMoniker, this.CurrentUser) as IAsset;
                if (AssetToInstall != null)
                {
                    this.CompList.Add(AssetToInstall, m_ASSET);
                }

                IAssetType assetType = this.NewComponent<IAssetType>();
                if (assetType != null)
                {
                    this.CompList.Add(assetType, _assetType);
                }
              
            }

            return result;
        }

        /// <summary>
        /// Runs after InitView has loaded the AssetType component and reads that loaded type.
        /// SetInitialValues then sets the install date.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            result += base.InitialLoad();

            if (result.IsSuccess)
            {

                IAssetType assetType = this.CompList.GetByID(_assetType) as IAssetType;
                if (assetType != null)
                {
                    // An asset type without the Usage attribute takes no meter reading. The
                    // reading box is disabled and Zero Reading is pre-checked and hidden, so
                    // ValidateZeroReading accepts a reading of 0 for such an install.
                    if (!assetType.HasAttribute("Usage"))
                    {
                        EditBox readingBox = (EditBox)FindControl(m_Reading);
                        readingBox.Enabled = false;
                        CheckBox zeroReadingBox = (CheckBox)FindControl(m_ZeroReading);
                        zeroReadingBox.Checked = true; 
                        TextTemplate ttRecordZeroReading = (TextTemplate)FindControl("ttRecordZeroReading");
                        ttRecordZeroReading.Visible = false;

                    }
                    // Tab title built from the type's description; for example, a description of
                    // Valve gives Install Valve.
                    result += base.SetViewTabTitle("Install " + assetType.Description);
                }
            }

             // Runs even when the AssetType component is missing, as long as no earlier step
             // failed.
             if (result.IsSuccess)
            {
                result += SetInitialValues();
            }

            return result;
        }

        /// <summary>
        /// Only shows the page; this form stores no asset type itself.
        /// </summary>
        public override Result InitView()
        {
            Result result = Result.Success;
            result += base.SetViewPage(PageUrl);
            return result;
        }

        /// <summary>
        /// Opens the page for the asset type number in initParams[0]; any further parameters are
        /// ignored. The number is loaded into the AssetType component. Only when a row is found is
        /// it saved as CurrentAssetType and the page shown. An unknown type returns the successful
        /// no-data result, and the page is not set. With no parameters, a localized
        /// MissingAssetTypeParam error with code MissingInitParam is returned.
        /// </summary>
        public Result InitView(params object[] initParams)
        {
            Result result = Result.Success;

            if (initParams != null && initParams.Length > 0)
            {

                int assetType = Converter.CastToInt(initParams[0]);
                IAssetType aType = CompList.GetByID(_assetType) as IAssetType;
                if (aType != null)
                {

                    aType.AssetType = assetType;

                    result += aType.LoadByKey();

                    if (result.IsSuccess && !(result.IsNoDataFound))
                    {
                        CurrentAssetType = aType.AssetType;                      
                        result += base.SetViewPage(PageUrl);
                    }

                }

            }
            else
            {

                string sMessage = "";

                // The load result is not folded into result; the error below is returned either
                // way, with whatever text was loaded.
                Strings.LoadLocalString(ref sMessage, this, "MissingAssetTypeParam");

              
                    result = result + new Result(ResultCodesApplet.MissingInitParam,
                            ResultSeverity.Error, sMessage);


            }

            return result;

        }

        /// <summary>
        /// This method will be called when user clicked on Install asset next to address located in asset search grid.
        /// </summary>
        /// <param name="assetKey"></param>
        /// <param name="addressKey"></param>
        /// <returns></returns>
        public Result InitView(int assetKey, int addressKey)
        {
            // Entry from an address row in the asset search. It loads the asset by key, reuses
            // InitView(params) for the asset's type, then opens the page in a 1000 by 636 window.
            // The Asset component must be in CompList, since it is used without a null check.
            Result result = Result.Success;

            IAsset asset = CompList.GetByID(m_ASSET) as IAsset;
            asset.AssetKey = assetKey;
            result += asset.LoadByKey();

            if (result.IsSuccess && !(result.IsNoDataFound))
            {
                CurrentAssetType = asset.AssetType.AssetType;
                // Loads the "AssetType" component that InitialLoad reads.
                result += InitView(new object[] { CurrentAssetType });

                // Storing the upper-cased, trimmed ID makes OnTextChangeInstallableAssetId see no
                // change for this asset and skip revalidating it. For example, an ID of ' v10 ' is
                // stored as 'V10'.
                string assetId = asset.ID.ToUpper().Trim();
                SaveStateValue(m_SVSelectedAssetId, assetId);
                ISimpleAgencyAsset simpleAsset = CompList.GetById<ISimpleAgencyAsset>(m_SimpleAgencyAsset);
                // Only a key above 1 counts as a real address, matching the > 1 tests in
                // ValidateInstallableAsset and DisplaySelectedAddress. Any other key leaves the
                // component's address untouched.
                if (addressKey > 1)
                {
                    simpleAsset.Address.AddressKey = addressKey;
                }
                result += base.OpenWindow(PageUrl, 1000, 636);
            }

            return result;
        }
        #endregion

        #region User defined Methods
        public Result OnClickAddressInfoviewer()
        {
            // Opens the address viewer for the address held by the child address applet, but only
            // when ValidateAddress accepts it. An invalid address just leaves the message
            // ValidateAddress posted. When the viewer closes, OnAddressPopupClosed sets whether
            // Position is required.
            Result result = Result.Success;
            bool bValidAddress = NullDefault.BoolDefault;
            result += ValidateAddress(out bValidAddress);
            if (result.IsSuccess)
            {
                if (bValidAddress)
                {
                    int aKey = NullDefault.IntDefault;
                    result += GetAddressKey(out aKey);
                    if (result.IsSuccess)
                    {
                        result += CallChildApplet("Welririx.Property.AddressViewerApplet", new EventDelegate(OnAddressPopupClosed), aKey);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// This method Clears all the controls.
        /// </summary>
        /// <returns></returns>
        public Result OnClickClear()
        {
            // Full clear: passing true also empties the address, the address key and the service
            // status, unlike the partial clear after a successful install.
            Result result = Result.Success;
            result += ClearControlValues(true);
            return result;
        }

        /// <summary>
        /// This Method opens a pop up page showing all installable asset ids.
        /// </summary>
        /// <returns></returns>
        public Result OnClickInstallableAssetPopUp()
        {
            // Opens the asset picker filtered to uninstalled assets of CurrentAssetType, seeded
            // with the ID already typed. The picker's choice comes back through
            // OnInstallableAssetPopUpClose, which resets the popup flag.
            Result result = Result.Success;
            // set flag to be check later in onTextChange
            this.SaveStateValue("InPopup", true);
            
            // An empty box leaves the filter as the default string, since GetFormControlValue only
            // overwrites on a non-empty value.
            string sInstallableAssetId = NullDefault.StringDefault;
            result += GetFormControlValue(m_AssetId, ref sInstallableAssetId);

            if (result.IsSuccess)
            {
                result += this.CallChildApplet(m_ASSETIdPopUpApplet, new EventDelegate(OnInstallableAssetPopUpClose),
                    sInstallableAssetId, "UnInstalled", CurrentAssetType);
            }
            

          
            return result;
        }

        /// <summary>
        /// This method will be called when a popup window "AssetControl_GenericApplet"
        /// is about to be closed and it contains data.
        /// </summary>
        /// <param name="p_SelectedAsset"></param>
        /// <returns></returns>
        public Result OnInstallableAssetPopUpClose(params object[] p_SelectedAsset)
        {
            // Takes the picker's GridState and copies the first selected row's Asset.ID and
            // Asset.AssetKey into state and the Asset component. A null argument is an error. An
            // argument that is not a GridState, or a row with either cell null, changes nothing
            // beyond clearing the popup flag.
            Result result = Result.Success;

            //flag for onTextchange
            this.SaveStateValue("InPopup", false);
            if (p_SelectedAsset != null)
            {
                if (p_SelectedAsset.Length > 0 && p_SelectedAsset[0] is GridState)
                {
                    GridState gridUsed = p_SelectedAsset[0] as GridState;
                    if (gridUsed != null)
                    {
                        // Only the first selected row is read, and the cell names must match the
                        // picker's grid columns.
                        GridState.GridRow gridRow = gridUsed.SelectedRows[0];
                        object oAssetID = gridRow.Cells["Asset.ID"].Value;
                        object oAssetKey = gridRow.Cells["Asset.AssetKey"].Value;

                        if (oAssetID != null && oAssetKey != null)
                        {

                            string assetId = Converter.CastToString(oAssetID);
                            int assetKey = Converter.CastToInt(oAssetKey);
                            // Saved before anything else, so a text-change event for the filled-in
                            // ID finds it already selected and does nothing.
                            SaveStateValue(m_SVSelectedAssetId, assetId);
                            IAsset assetObject = CompList.GetByID(m_ASSET) as IAsset;
                            if (assetObject != null)
                            {
                                assetObject.ID = assetId;
                            }
                            // If page validation fails, focus returns to the control that raised
                            // the event and the reading is not loaded; the result still reports
                            // success.
                            if (!ValidatePageControls())
                            {
                                result += Page.AddCommand(new CmdSetFocus(this.VContext.SourceID));
                                return result;
                            }
                            // The key comes straight from the grid row, so the reading is loaded
                            // without the ID-and-type lookup that ValidateInstallableAsset does
                            // for typed IDs.
                            result += SetInstallableAssetInformation(assetKey);
                        }
                    
                    }
                }

            }
            else
            {
                result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Failed to get reference while reading selected values in OnInstallableAssetPopupClose().");
            }
            return result;
        }

        /// <summary>
        /// This Flash Applet Method will be called when user clicks on Save button. It will continue to install
        /// the instAssetId.
        /// </summary>
        /// <returns></returns>
        public Result OnClickSave()
        {
            // Saves only after ValidatePageControls passes; InstallAsset then repeats the asset,
            // address and zero-reading checks before writing.
            Result result = Result.Success;
        
            if (ValidatePageControls())
            {
                result += InstallAsset();

                if (result.IsSuccess)
                {
                    IsClean = true;
                }

                // Position failures from the install become localized messages on the Position
                // box; for example, a PositionIsOccupied code shows AlreadyInstalledAtPosition.
                // The message outcome then replaces result, so a shown message leaves a successful
                // result. Other failure codes are returned unchanged.
                if (result.HasFailed)
                {
                    string sMsgID = NullDefault.StringDefault;
                    switch (result.Code)
                    {
                        case SimpleAgencyAsset.PositionCodes.NoPositionFound:
                            sMsgID = "NoPositionFound";
                            break;
                        case SimpleAgencyAsset.PositionCodes.PositionExceedsMax:
                            sMsgID = "MaxPositionExceeded";
                            break;
                        case SimpleAgencyAsset.PositionCodes.PositionIsOccupied:
                            sMsgID = "AlreadyInstalledAtPosition";
                            break;
                        case SimpleAgencyAsset.PositionCodes.PositionNotValid:
                            sMsgID = "PositionNotValid";
                            break;
                        default:
                            break;
                    }
                    if (sMsgID != NullDefault.StringDefault)
                    {
                        result = DisplayMessage(sMsgID, m_Position);
                    }                  
                }
            }
            return result;
        }

        /// <summary>
        /// This method will be called when user checks on Zero Reading check box
        /// </summary>
        /// <returns></returns>
        public Result OnClickSetZeroReading()
        {
            // Checks the box and writes 0 into the reading, the pair that ValidateZeroReading
            // treats as an intended zero reading.
            Result result = Result.Success;
            result += SetControlAttribute(m_ZeroReading, "checked", true);
            result += SetControlValueContaining(m_Reading, "0");
            return result;
        }

        /// <summary>
        /// This method will be called on OnTextChange event.
        /// </summary>
        /// <returns></returns>
        public Result OnTextChangeInstallableAssetId()
        {
            // Revalidates the asset ID after the user edits it. Nothing happens while the picker
            // is open, or when the upper-cased, trimmed ID equals the stored one; for example,
            // stored 'A7' and typed 'a7 ' are equal. A new ID is stored first. If it is not empty,
            // it is validated and, when valid, its reading is filled in.
            Result result = Result.Success;

            // Unboxed directly, so SetDefaultValues must have saved the flag before the first text
            // change.
            if ((bool)this.GetStateValue("InPopup"))
            {
                return result;
            }
            string installableAssetId = NullDefault.StringDefault;
            string prevSelectedAssetId = NullDefault.StringDefault;
            IAsset asset = CompList.GetByID(m_ASSET) as IAsset;
            if (asset != null)
            {
                installableAssetId = asset.ID.ToUpper().Trim();
                object oAssetId = GetStateValue(m_SVSelectedAssetId);
                if (oAssetId != null)
                {
                    prevSelectedAssetId = Converter.CastToString(oAssetId);
                }
                if (!installableAssetId.Equals(prevSelectedAssetId))
                {
                    this.SaveStateValue(m_SVSelectedAssetId, installableAssetId);
                    // An emptied box only resets the stored ID; no lookup runs for it.
                    if (!installableAssetId.Equals(NullDefault.StringDefault))
                    {
                        bool bValid = false;
                        result += ValidateInstallableAsset(out bValid);
                        if (result.IsSuccess)
                        {
                            if (bValid)
                            {
                                // The asset has just been loaded by ID and type inside
                                // ValidateInstallableAsset, and its AssetKey is passed on to fetch
                                // the reading.
                                result += SetInstallableAssetInformation(asset.AssetKey);
                            }
                        }
                    }
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLCompList, ResultSeverity.Error,
                    "Failed while retrieving the Reference of Asset Object from Complist in OnTextChangeInstallableAssetId(). " );
            }
            return result;
        }
        #endregion

        #region Local/Private methods
        /// <summary>
        /// This method is used to display messages on the screen depending on 
        /// whether the control id is null or not null.
        /// </summary>
        /// <param name="p_strMsgID"></param>
        /// <param name="p_strControlID"></param>
        /// <returns></returns>
        private Result DisplayMessage(string p_strMsgID, string p_strControlID)
        {
            // Loads the localized text for p_strMsgID and shows it. An empty control ID gives a
            // warning message box; any other ID gives a validation message on that control. A
            // text-load failure adds UNABLEToReadResource, and a display failure adds
            // FAILEDOperation.
            Result result = Result.Success;

            string strMessage = NullDefault.StringDefault;
            result += Strings.LoadLocalString(ref strMessage, this, p_strMsgID);

            if (result.IsSuccess)
            {
                if (p_strControlID.Equals(NullDefault.StringDefault))
                {
                    result += OpenMessageBox(strMessage, CmdShowMessageBox.MessageBoxType.Warning);
                }
                else
                {

                    result += Page.AddCommand(new CmdSetValidationMsg(p_strControlID, strMessage));
                }

                if (!result.IsSuccess)
                {
                    result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Display Message failed in DisplayMessage().");
                }
            }

            else
            {
                result += new Result(this, ResultCodesApplet.UNABLEToReadResource,
                            ResultSeverity.Error, "Unable to read resource file in DisplayMessage().");

            }

            return result;
        }

        /// <summary>
        /// This Method reads the values of the bool control from the form
        /// and assigns it to the controlValue variable.
        /// </summary>
        /// <param name="p_strControlName"></param>
        /// <param name="p_bControlValue"></param>
        /// <returns></returns>
        private Result GetFormControlValue(string p_strControlName, ref bool p_bControlValue)
        {
            // Bool read: looks up the decorated control name and converts non-empty text with
            // StringToBoolean. Empty text leaves the caller's value. A missing value is a
            // NOCONTROLFound error, with no edit-box fallback as in the other overloads.
            Result result = Result.Success;
            object oValue = GetControlValue(GetDecoratedName(p_strControlName));
            if (oValue != null)
            {
                if (Converter.CastToString(oValue).Length > 0)
                {
                    p_bControlValue = Converter.StringToBoolean(Converter.CastToString(oValue));
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NOCONTROLFound,
                            ResultSeverity.Error, "GetFormControlValue:- Unable to get " + p_strControlName + " control in GetFormControlValue().");
            }

            return result;
        }

        /// <summary>
        /// This Method reads the values of the double control from the form
        /// and assigns it to the controlValue variable.
        /// </summary>
        /// <param name="p_strControlName"></param>
        /// <param name="p_dControlValue"></param>
        /// <returns></returns>
        private Result GetFormControlValue(string p_strControlName, ref double p_dControlValue)
        {
            // Double read: like the bool form, but with no posted value it falls back to the Text
            // of the edit box found under the decorated name. NOCONTROLFound is returned only if
            // that control is also missing.
            Result result = Result.Success;
            object oValue = GetControlValue(GetDecoratedName(p_strControlName));
            if (oValue != null)
            {
                if (Converter.CastToString(oValue).Length > 0)
                {
                    p_dControlValue = Converter.CastToDouble(oValue);

                }
            }
            else
            {
                EditBox editBox = FindControl(GetDecoratedName(p_strControlName)) as EditBox;
                if (editBox != null)
                {
                    p_dControlValue = Converter.CastToDouble(editBox.Text);
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NOCONTROLFound,
                            ResultSeverity.Error, "GetFormControlValue:- Unable to get " + p_strControlName + " control in GetFormControlValue().");
                }
            }

            return result;
        }

        /// <summary>
        /// This Method reads the values of the string control from the form
        /// and assigns it to the controlValue variable.
        /// </summary>
        /// <param name="p_strControlName"></param>
        /// <param name="p_strControlValue"></param>
        /// <returns></returns>
        private Result GetFormControlValue(string p_strControlName, ref string p_strControlValue)
        {
            // String read: looks the value up with GetControlValueContaining on the bare name, not
            // the decorated name, and empty text keeps the caller's value. With no value it falls
            // back to the edit box, otherwise it returns FAILEDOperation.
            Result result = Result.Success;
            object oValue = GetControlValueContaining(p_strControlName);
            if (oValue != null)
            {
                if (Converter.CastToString(oValue).Length > 0)
                {
                    p_strControlValue = Converter.CastToString(oValue);
                }
            }
            else
            {
                EditBox editBox = FindControl(GetDecoratedName(p_strControlName)) as EditBox;
                if (editBox != null)
                {
                    p_strControlValue = editBox.Text;
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.FAILEDOperation,
                            ResultSeverity.Error, "GetFormControlValue:- Unable to get " + p_strControlName + " control in GetFormControlValue().");
                }
            }

            return result;
        }

        /// <summary>
        /// This Method reads the values of the integer control from the form
        /// and assigns it to the controlValue variable.
        /// </summary>
        /// <param name="p_strControlName"></param>
        /// <param name="p_iControlValue"></param>
        /// <returns></returns>
        private Result GetFormControlValue(string p_strControlName, ref int p_iControlValue)
        {
            // Integer read following the string form, applying CastToInt to the posted value or to
            // the edit box text; a missing control gives FAILEDOperation.
            Result result = Result.Success;
            object oValue = GetControlValueContaining(p_strControlName);
            if (oValue != null)
            {
                if (Converter.CastToString(oValue).Length > 0)
                {
                    p_iControlValue = Converter.CastToInt(oValue);

                }
            }
            else
            {
                EditBox editBox = FindControl(GetDecoratedName(p_strControlName)) as EditBox;
                if (editBox != null)
                {
                    p_iControlValue = Converter.CastToInt(editBox.Text);
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.FAILEDOperation,
                            ResultSeverity.Error, "GetFormControlValue:- Unable to get " + p_strControlName + " control in GetFormControlValue().");
                }
            }

            return result;
        }


        /// <summary>
        /// This Method reads the values of the datetime control from the form
        /// and assigns it to the controlValue variable.
        /// </summary>
        /// <param name="p_strControlName"></param>
        /// <param name="p_dtControlValue"></param>
        /// <returns></returns>
        private Result GetFormControlValue(string p_strControlName, ref DateTime p_dtControlValue)
        {
            // Date read, used for the install date. Convert.ToDateTime parses text with the
            // current culture and throws FormatException on text it cannot parse, so a badly typed
            // date raises an exception rather than a failed Result.
            Result result = Result.Success;
            object oValue = GetControlValueContaining(p_strControlName);
            if (oValue != null)
            {
                if (Converter.CastToString(oValue).Length > 0)
                {
                    p_dtControlValue = Convert.ToDateTime(oValue);
                }

            }
            else
            {
                EditBox editBox = FindControl(GetDecoratedName(p_strControlName)) as EditBox;
                if (editBox != null)
                {
                    p_dtControlValue = Convert.ToDateTime(editBox.Text);
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NOCONTROLFound,
                            ResultSeverity.Error, "GetFormControlValue:- Unable to get " + p_strControlName + " control value. in GetFormControlValue().");
                }
            }

            return result;
        }

        /// <summary>
        /// This Method is used for validating all the values entered by the user
        /// and updating the database.
        /// </summary> 
        /// <returns></returns>
        private Result InstallAsset()
        {
            // Install pipeline: validate the input, load a fresh SimpleAgencyAsset by the Asset
            // component's key, copy the form-bound values from the page's SimpleAgencyAsset, then
            // call its InstallAsset. On success a message box confirms it, and a partial clear
            // keeps the address and service status on the page.
            Result result = Result.Success;
            bool bValidInput = false;

            result += ValidateUserInput(out bValidInput);
            if (result.IsSuccess)
            {
                // Invalid input returns a successful result without installing; the failing check
                // has already posted its message.
                if (bValidInput)
                {
                    int iAssetKey = NullDefault.IntDefault;
                    IAsset assetToInstall = CompList.GetByID(m_ASSET) as IAsset;
                    // reading value for Asset to be Install
                    if (assetToInstall != null)
                    {
                        iAssetKey = assetToInstall.AssetKey;
                    }
                    else
                    {
                        // Recording the failure here also stops the install below, because the
                        // later IsSuccess test sees it.
                        result += new Result(this, ResultCodesApplet.NULLCompList, ResultSeverity.Error, "Failed while retrieving the Reference of Asset Object from CompList() in InstallAsset().");
                    }

                    ISimpleAgencyAsset simpleAssetToInstall = this.NewComponent(m_AgencyAssetMoniker, this.CurrentUser) as ISimpleAgencyAsset;
                    if (simpleAssetToInstall != null)
                    {
                        // The load's own result is kept apart so its no-data flag is tested alone,
                        // not mixed with earlier results.
                        Result res = Result.Success;
                        res += LoadInstallableAssetbyAssetKey(simpleAssetToInstall, iAssetKey);

                        result += res;
                        if (result.IsSuccess)
                        {
                            if (!(res.IsNoDataFound))
                            {
                                ISimpleAgencyAsset objSimpleAsset = CompList.GetByID(m_SimpleAgencyAsset) as ISimpleAgencyAsset;
                                if (objSimpleAsset != null)
                                {
                                    // These values come from the form-bound page component; the
                                    // rest of simpleAssetToInstall stays as LoadByKey left it.
                                    simpleAssetToInstall.InstalledDate = objSimpleAsset.InstalledDate;
                                    simpleAssetToInstall.Asset.Address.AddressKey = objSimpleAsset.Asset.Address.AddressKey;
                                    simpleAssetToInstall.ServiceStatus.Code = objSimpleAsset.ServiceStatus.Code;

                                    simpleAssetToInstall.Position = objSimpleAsset.Position;
                                    simpleAssetToInstall.TotalUsage = objSimpleAsset.TotalUsage;

                                    result += simpleAssetToInstall.InstallAsset();

                                    if (result.IsSuccess)
                                    {
                                        // An empty control ID makes DisplayMessage use a message
                                        // box rather than a field message.
                                        result += DisplayMessage("InstallSuccessful", NullDefault.StringDefault);
                                        result += this.ClearControlValues(false);
                                        result += Page.AddCommand(new CmdSetFocus(m_AssetId));
                                    }
                                }
                                else
                                {
                                    result += new Result(this, ResultCodesApplet.NULLCompList, ResultSeverity.Error, "Failed while retrieving the Reference of Water Valve Object from CompList() in InstallAsset().");
                                }
                            }
                            else
                            {
                                result += new Result(this, ResultCodesApplet.NODATAFound, ResultSeverity.Error, "No Record found to install Asset in InstallAsset().");
                            }
                        }
                    }
                    else
                    {
                        result += new Result(this, ResultCodesApplet.NOMEMORYAllocation, ResultSeverity.Error, "Unable to create WaterValve object in InstallAsset().");
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// This Method is responsible for Loading the values from database with respect to AssetKey 
        /// of selected asset to be installed. 
        /// </summary>
        /// <param name="p_objSimpleAgencyAssetToInstall"></param>
        /// <param name="p_iAssetKey"></param>
        /// <returns></returns>
        private Result LoadInstallableAssetbyAssetKey(ISimpleAgencyAsset p_objSimpleAgencyAssetToInstall, int p_iAssetKey)
        {
            // Sets the key, then calls LoadByKey, adding a FAILEDLoad error if the load fails. A
            // no-data load is not a failure here; the caller tests for it.
            Result result = Result.Success;
            p_objSimpleAgencyAssetToInstall.AssetKey = p_iAssetKey;

            result += p_objSimpleAgencyAssetToInstall.LoadByKey();
            if (!result.IsSuccess)
            {
                result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Unable to load WaterValve object to Install Asset in LoadInstallableAssetbyAssetKey().");
            }

            return result;
        }

        /// <summary>
        /// This method clears all the child controls under Address Control and
        /// their values.
        /// </summary>
        /// <returns></returns>
        private Result ClearAddressControl()
        {
            // Empties the address sub-controls by matching posted control keys. Keys containing
            // SearchEdit_, Block, Isect, Range or Street anywhere are gathered first, then set to
            // the empty default after the enumeration ends, so no value is set while the
            // enumerator over ControlValues is live. Every branch below makes the same call, so
            // branch order only decides which test matches.
            Result result = Result.Success;
            IDictionaryEnumerator it = VContext.ControlValues.GetEnumerator();

            System.Collections.ArrayList arrMatches = new System.Collections.ArrayList();

            while (it.MoveNext())
            {
                if (Converter.CastToString(it.Key).IndexOf("SearchEdit_") != -1
                    || Converter.CastToString(it.Key).IndexOf("Block") != -1
                    || Converter.CastToString(it.Key).IndexOf("Isect") != -1
                    || Converter.CastToString(it.Key).IndexOf("Range") != -1
                    || Converter.CastToString(it.Key).IndexOf("Street") != -1)
                {
                    arrMatches.Add(Converter.CastToString(it.Key));
                }
            }
            foreach (Object obj in arrMatches)
            {
                if (Converter.CastToString(obj).IndexOf("SearchEdit_") != -1)
                {
                    result += SetControlValueContaining(Converter.CastToString(obj), NullDefault.StringDefault);

                }
                else if (Converter.CastToString(obj).IndexOf("Block") != -1)
                {
                    result += SetControlValueContaining(Converter.CastToString(obj), NullDefault.StringDefault);

                }
                else if (Converter.CastToString(obj).IndexOf("Isect") != -1)
                {
                    result += SetControlValueContaining(Converter.CastToString(obj), NullDefault.StringDefault);

                }
                else if (Converter.CastToString(obj).IndexOf("Range") != -1)
                {
                    result += SetControlValueContaining(Converter.CastToString(obj), NullDefault.StringDefault);

                }
                else if (Converter.CastToString(obj).IndexOf("Street") != -1)
                {
                    result += SetControlValueContaining(Converter.CastToString(obj), NullDefault.StringDefault);

                }
            }

            return result;
        }

        /// <summary>
        /// Clears the control values of each control depending upon the passed parameter.
        /// </summary>
        /// <param name="p_bClear"></param>
        /// <returns></returns>
        private Result ClearControlValues(bool p_bClear)
        {
            // Resets the asset ID, position, reading and Zero Reading box, forgets the stored ID,
            // clears the SimpleAgencyAsset and Asset components, and resets the install date. With
            // p_bClear true, the address key, service status and address control are emptied too;
            // with false they stay. The component steps run only while the control steps
            // succeeded.
            Result result = Result.Success;
            result += SetControlValueContaining(m_AssetId, NullDefault.StringDefault);
            result += SetControlValueContaining(m_Position, NullDefault.IntDefault);
            result += SetControlValueContaining(m_Reading, 0);
            result += SetControlAttribute(m_ZeroReading, "checked", false);

            if (p_bClear)
            {
                result += SetControlValueContaining(m_AddressKey, NullDefault.StringDefault);
                result += SetControlValueContaining(m_ServiceStatus, NullDefault.StringDefault);

                result += ClearAddressControl(); // clearing address control       
            }
            // Runs whatever the control results were, so the next non-empty ID typed is seen as a
            // change.
            SaveStateValue(m_SVSelectedAssetId, NullDefault.StringDefault);

            if (result.IsSuccess)
            {
                ISimpleAgencyAsset installableAsset = CompList.GetByID(m_SimpleAgencyAsset) as ISimpleAgencyAsset;
                if (installableAsset != null)
                {
                    // The status box is bound to this component, so a kept status is put back
                    // after the Clear.
                    string strServiceStatusCode = installableAsset.ServiceStatus.Code;
                    result += installableAsset.Clear();
                    if (!p_bClear)
                    {
                        installableAsset.ServiceStatus.Code = strServiceStatusCode;
                    }
                }
            }

            if (result.IsSuccess)
            {
                IAsset assetObject = CompList.GetByID(m_ASSET) as IAsset;
                if (assetObject != null)
                {
                    result += assetObject.Clear();
                }
            }

            if (result.IsSuccess)
            {
                result += SetInitialValues();
            }
            return result;
        }

        /// <summary>
        /// This method binds all the controls on the page to the respective
        /// master database.
        /// </summary>
        /// <returns></returns>
        private Result GetControlsAndSetBindProperty()
        {
            // Binds each edit box and the address control to a property path and a moniker. The
            // address key is bound twice, to the address control and to the ebAddressKey box, so
            // both reflect the same component value. The reading box is bound to TotalUsage, which
            // SetInstallableAssetInformation fills.
            Result result = Result.Success;
            string sBindProperty = NullDefault.StringDefault;


            sBindProperty = "Asset.ID";
            result += SetBindPropertyForEditBox(m_AssetId, sBindProperty, m_ASSETMoniker);

            sBindProperty = "SimpleAgencyAsset.InstalledDate";
            result += SetBindPropertyForEditBox(m_InstalledDate, sBindProperty, m_AgencyAssetMoniker);

            sBindProperty = "SimpleAgencyAsset.Address.AddressKey";
            result += SetBindPropertyForAddressControl(m_Address, sBindProperty, m_AgencyAssetMoniker);

            sBindProperty = "SimpleAgencyAsset.Address.AddressKey";
            result += SetBindPropertyForEditBox(m_AddressKey, sBindProperty, m_AgencyAssetMoniker);

            sBindProperty = "SimpleAgencyAsset.Position";
            result += SetBindPropertyForEditBox(m_Position, sBindProperty, m_AgencyAssetMoniker);

            sBindProperty = "SimpleAgencyAsset.ServiceStatus.Code";
            result += SetBindPropertyForEditBox(m_ServiceStatus, sBindProperty, m_AgencyAssetMoniker);

            sBindProperty = "SimpleAgencyAsset.TotalUsage";
            result += SetBindPropertyForEditBox(m_Reading, sBindProperty, m_AgencyAssetMoniker);

          

            return result;
        }

        /// <summary>
        /// This method sets the bind property for a particular control.
        /// </summary>
        /// <param name="p_strControlId"></param>
        /// <param name="p_strBindProperty"></param>
        /// <param name="p_strMoniker"></param>
        /// <returns></returns>
        private Result SetBindPropertyForEditBox(string p_strControlId, string p_strBindProperty, string p_strMoniker)
        {
            // Looks the control up by plain ID; a missing control, or one that is not an EditBox,
            // gives NOCONTROLFound.
            Result result = Result.Success;
            EditBox editBox = FindControl(p_strControlId) as EditBox;
            if (editBox != null)
            {
                editBox.Bind = p_strBindProperty;
                editBox.Moniker = p_strMoniker; //used to access controller depending upon moniker name.
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NOCONTROLFound,
                              ResultSeverity.Error, p_strControlId + " Control not found in SetBindPropertyForEditBox().");
            }
            return result;
        }

        /// <summary>
        /// This method sets all the control to their initial values.
        /// </summary>
        /// <returns></returns>
        private Result SetInitialValues()
        {
            // Sets the SimpleAgencyAsset install date to the local time of the machine running the
            // applet; called on first load and after each clear.
            Result result = Result.Success;
            ISimpleAgencyAsset objSimpleAsset = CompList.GetByID(m_SimpleAgencyAsset) as ISimpleAgencyAsset;
            if (objSimpleAsset != null)
            {
                objSimpleAsset.InstalledDate = DateTime.Now;
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLCompList, ResultSeverity.Error, "Failed while retrieving the Reference of WaterValve object from CompList() in SetInitialValues().");
            }
            return result;
        }

        /// <summary>
        /// Seting Asset information if Asset is valid and user has selected
        /// from pop up
        /// </summary>
        /// <param name="p_iAssetKey"></param>
        private Result SetInstallableAssetInformation(int p_iAssetKey)
        {
            // Fetches an asset's reading by key: loads a new SimpleAgencyAsset, copies its
            // TotalUsage to the page component and writes it into the reading box. A load with no
            // data gives NODATAFound with the key in the text. A failed load gives FAILEDLoad, and
            // a component that cannot be created gives NOMEMORYAllocation.
            Result result = Result.Success;
            ISimpleAgencyAsset objSimpleAsset = NewComponent(m_AgencyAssetMoniker, CurrentUser) as ISimpleAgencyAsset;
            if (objSimpleAsset != null)
            {
                objSimpleAsset.AssetKey = p_iAssetKey;
                result += objSimpleAsset.Load();
                if (result.IsSuccess)
                {
                    if (!(result.IsNoDataFound))
                    {
                        ISimpleAgencyAsset simpleAssetToInstall = CompList.GetByID(m_SimpleAgencyAsset) as ISimpleAgencyAsset;
                        if (simpleAssetToInstall != null)
                        {
                            simpleAssetToInstall.TotalUsage = objSimpleAsset.TotalUsage;
                            result += SetControlValueContaining(m_Reading, objSimpleAsset.TotalUsage);
                        }
                        else
                        {
                            result += new Result(this, ResultCodesApplet.NULLCompList, ResultSeverity.Error, "Failed while retrieving the Reference of Water Valve object from Complist() in SetInstallableAssetInformation().");
                        }
                    }
                    else
                    {
                        result += new Result(this, ResultCodesApplet.NODATAFound, ResultSeverity.Error, "No data found against Asset Key " + objSimpleAsset.AssetKey + " in SetInstallableAssetInformation().");
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Failed while loading Water Valve object in SetInstallableAssetInformation().");
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NOMEMORYAllocation, ResultSeverity.Error, "WaterValve New Object is not Created in SetInstallableAssetInformation().");
            }
            return result;
        }

        /// <summary>
        /// This function set the address control attributes.
        /// </summary>
        /// <param name="p_strControlId"></param>
        /// <param name="p_strBindProperty"></param>
        /// <param name="p_strMoniker"></param>
        /// <returns></returns>
        private Result SetBindPropertyForAddressControl(string p_strControlId, string p_strBindProperty, string p_strMoniker)
        {
            // Same as SetBindPropertyForEditBox, but for an AddressControl; a missing control or
            // one of another type gives NOCONTROLFound.
            Result result = Result.Success;
            AddressControl addressControl = FindControl(p_strControlId) as AddressControl;
            if (addressControl != null)
            {
                addressControl.Bind = p_strBindProperty;
                addressControl.Moniker = p_strMoniker;
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NOCONTROLFound,
                             ResultSeverity.Error, p_strControlId + " Control not found in SetBindPropertyForAddressControl().");
            }
            return result;
        }

        /// <summary>
        /// This method is called to check if the Asset id is a valid one.
        /// </summary>
        /// <param name="p_bValidInstallableAsset"></param>
        /// <returns></returns>
        private Result ValidateInstallableAsset(out bool p_bValidInstallableAsset)
        {
            // Checks the entered ID against CurrentAssetType by loading the Asset component by ID
            // and type; an unknown ID is invalid (InvalidAssetID). A found asset is invalid if its
            // expire date is set and the form's install date is later, for example one day past
            // expiry. It is also invalid if its address key is above 1, reported as
            // InstalledAsset. Both messages can fire for one asset. A failed load reports
            // FAILEDLoad with the out value still true, so callers test the result first.
            Result result = Result.Success;
            bool bValid = true;
            IAsset asset = CompList.GetByID(m_ASSET) as IAsset;
            if (asset != null)
            {
                string assetId = asset.ID;
                // The type is set before the load, so the lookup matches only assets of the page's
                // type.
                asset.AssetType.AssetType = CurrentAssetType;
                result += asset.LoadAssetByIDandType();
                if (result.IsSuccess)
                {
                    if (!(result.IsNoDataFound))
                    {
                        DateTime dInstallDate = NullDefault.DateTimeDefault;
                        // The install date comes from the form, so the expiry test uses the date
                        // the user entered.
                        result += GetFormControlValue(m_InstalledDate, ref dInstallDate);
                        if (result.IsSuccess)
                        {
                            if (asset.ExpireDate != NullDefault.DateTimeDefault)
                            {
                                if (dInstallDate > asset.ExpireDate)
                                {
                                    result += DisplayMessage("ExpiredAsset", m_AssetId);
                                    bValid = false;
                                }
                            }

                            if (asset.Address.AddressKey > 1)
                            {

                                result += DisplayMessage("InstalledAsset", m_AssetId);
                                bValid = false;
                            }
                        }
                    }
                    else
                    {
                        result += DisplayMessage("InvalidAssetID", m_AssetId);
                        if (result.IsSuccess)
                        {
                            bValid = false;
                        }
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Unable to load Asset object to Install Asset in ValidateInstallableAsset().");
                }

            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLCompList, ResultSeverity.Error, "Failed while retrieving the Reference of Asset Object from CompList() in ValidateInstallableAsset().");
            }

            p_bValidInstallableAsset = bValid;
            return result;
        }

        private Result ValidateUserInput(out bool p_bValid)
        {
            // Runs the three checks in order and ANDs their verdicts. Each later check runs only
            // while result is still successful. Example: a valid asset with an empty address gives
            // false. The address check still succeeded as a Result, so the zero-reading check also
            // runs and can post its own message.
            Result result = Result.Success;

            bool bValid = true;
            bool bTempValid = true;
           
            result += ValidateInstallableAsset(out bTempValid);

            bValid = bValid && bTempValid;

            if (result.IsSuccess)
            {
                result += ValidateAddress(out bTempValid);
                bValid = bValid && bTempValid;
            }

            if (result.IsSuccess)
            {
                result += ValidateZeroReading(out bTempValid);
                bValid = bValid && bTempValid;
            }

            p_bValid = bValid;
            return result;
        }

        /// <summary>
        /// This method is called to check if the user has intended to enter a 0 reading.
        /// </summary>
        /// <param name="p_bValidZeroReading"></param>
        /// <returns></returns>
        private Result ValidateZeroReading(out bool p_bValidZeroReading)
        {
            // Rejects a reading of exactly 0 unless Zero Reading is checked. Example: box
            // unchecked and reading 0 gives InvalidZeroReading on the reading box; a checked box,
            // or a reading of 12.5, passes. The out value turns false only if the message was
            // shown.
            Result result = Result.Success;
            bool bValid = true;
            bool bZeroReading = NullDefault.BoolDefault;
            result += GetFormControlValue(m_ZeroReading, ref bZeroReading);
            if (result.IsSuccess)
            {
           
                double dReading = NullDefault.DoubleDefault;
                result += GetFormControlValue(m_Reading, ref dReading);
                if (result.IsSuccess)
                {
                    if (!bZeroReading && dReading == 0)
                    {
                        result += DisplayMessage("InvalidZeroReading", m_Reading);
                        if (result.IsSuccess)
                        {
                            bValid = false;
                        }
                    }
                }
            }

            p_bValidZeroReading = bValid;
            return result;
        }

        /// <summary>
        /// This method is called to check if the valid address.
        /// </summary>
        /// <param name="p_bValidSelectedAddress"></param>
        /// <returns></returns>
        private Result DisplaySelectedAddress(out bool p_bValidSelectedAddress)
        {
            // Finishes address validation after ValidateAddress has put the key on the component's
            // Asset address. ValidateChildApplets must succeed; then a key above 1 is written to
            // the address key box and counts as valid, and any other key is invalid.
            Result result = Result.Success;
            bool bValidSelectedAddress = true;
            
            ISimpleAgencyAsset objSimpleAsset = CompList.GetByID(m_SimpleAgencyAsset) as ISimpleAgencyAsset;
            if (objSimpleAsset != null)
            {
                result += ValidateChildApplets();
                if (result.IsSuccess)
                {
                    // reading value for address from child comp list
                    if (objSimpleAsset.Asset.Address.AddressKey > 1)
                    {
                        result += SetControlValue(m_AddressKey, objSimpleAsset.Address.AddressKey);
                    }
                    else
                    {
                        bValidSelectedAddress = false;
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Failed while retrieving the Reference of WaterValve calling ValidateChildApplets() method in DisplaySelectedAddress(). ");
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLCompList, ResultSeverity.Error, "Failed while retrieving the Reference of WaterValve Object from Complist in DisplaySelectedAddress(). ");
            }
            p_bValidSelectedAddress = bValidSelectedAddress;
            return result;
        }

        /// <summary>
        /// This method is called to validate if the address entered is valid.
        /// </summary>
        /// <param name="p_bValidSelectedAddress"></param>
        /// <returns></returns>
        private Result ValidateAddress(out bool p_bValidSelectedAddress)
        {
            // Reads the key and the total address length from the child address applet and decides
            // validity. Length 0 shows SelectAddress. A length above 0 with key 1 shows
            // InvalidAddress; for example, length 20 with key 1 is invalid. Otherwise the key goes
            // on the component and DisplaySelectedAddress gives the verdict. On every other path
            // the out value stays false.
            Result result = Result.Success;
            p_bValidSelectedAddress = false;
            int nAddressKey = 1;
            int nAddressLen = 0;
            // The child's GetExistingAddress runs before the key and length are read; a failure
            // there skips both reads.
            result = ValidateChildControl("Welririx.Property.AddressFullApplet");
            if (result.IsSuccess)
            {
                result = GetAddressKey(out nAddressKey);
                if (result.IsSuccess)
                {
                    result = GetAddressLength(out nAddressLen);
                }
            }

            if (result.IsSuccess)
            {                
                if (nAddressLen == 0)
                {
                    result += DisplayMessage("SelectAddress", m_AddressKey);
                }
                if (result.IsSuccess && nAddressLen > 0)
                {
                    if (nAddressKey == 1)
                    {
                        result += DisplayMessage("InvalidAddress", m_AddressKey);
                    }
                    else
                    {
                        ISimpleAgencyAsset objSimpleAsset = CompList.GetByID(m_SimpleAgencyAsset) as ISimpleAgencyAsset;
                        if (objSimpleAsset != null)
                        {
                            objSimpleAsset.Asset.Address.AddressKey = nAddressKey;
                            result += DisplaySelectedAddress(out p_bValidSelectedAddress);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// This method is used to get the address length.
        /// </summary>
        /// <param name="nAddressLen"></param>
        /// <returns></returns>
        private Result GetAddressLength(out int nAddressLen)
        {
            // Defaults to 0, which ValidateAddress treats as no address entered, when the child or
            // its TotalLengthAddress property is missing.
            Result result = Result.Success;
            nAddressLen = 0;
            object output = GetChildDelegateProperty("Welririx.Property.AddressFullApplet", "TotalLengthAddress");
            if (output != null)
            {
                nAddressLen = Converter.CastToInt(output);
            }

            return result;
        }

        /// <summary>
        /// This event is invoked when user has selected an Address from the address popup window.
        /// It will mark the Position as required or not for the selected address.
        /// </summary>
        /// <returns></returns>
        public Result OnAddressPopupClosed(params object[] addrKeys)
        {
            // Callback after the address viewer closes. It loads the address whose key the child
            // address applet holds. It then asks the SimpleAgencyAsset, set to CurrentAssetType,
            // whether that address needs a position, and sets the Required attribute on the
            // Position box to match.
            Result result = Result.Success;
            bool bPosnRequired = false;

            ISimpleAgencyAsset objSimpleAsset = (ISimpleAgencyAsset)CompList.GetByID(m_SimpleAgencyAsset);
            // The type is set before IsPositionRequired, which is called on this same component.
            objSimpleAsset.AssetType.AssetType = CurrentAssetType;

            int aKey = NullDefault.IntDefault;
            GetAddressKey(out aKey);
            IAddress objAddress = (IAddress)ServerApplication.NewComponent(m_ADDRESSMoniker, CurrentUser);
            objAddress.AddressKey = aKey;
            result += objAddress.LoadByKey();

            if (result.IsSuccess)
            {
                result += objSimpleAsset.IsPositionRequired(objAddress, ref bPosnRequired);

                if (result.IsSuccess)
                {
                    Page.AddCommand(new CmdSetControlAttribute(m_Position, "Required", bPosnRequired));
                }
            }
            return result;
        }

        /// <summary>
        /// The method reads the address key from the child applet and returns it.
        /// </summary>
        /// <param name="nAddressKey"></param>
        /// <returns></returns>
        private Result GetAddressKey(out int nAddressKey)
        {
            // Defaults to 1, the value the rest of the applet treats as no address, when the child
            // applet or its PrimaryKey is missing.
            Result result = Result.Success;
            nAddressKey = 1;
            object output = GetChildDelegateProperty("Welririx.Property.AddressFullApplet", "PrimaryKey");
            if (output != null)
            {
                nAddressKey = Converter.CastToInt(output);
            }
            return result;
        }


        protected object GetChildDelegateProperty(string strChildDelegateMoniker,
                                                  string strPropertyName)
        {
            // Finds a child delegate by moniker and reads a named property from it; a missing
            // child or property gives null. Any exception is shown in an error box and also yields
            // null, so callers fall back to their defaults.
            object output = null;
            try
            {
                VisualDelegate child = FindChild(strChildDelegateMoniker);
                if (child != null)
                {
                    object childProperty = GetDelegateProperty(child, strPropertyName);
                    if (childProperty != null)
                    {
                        output = childProperty;
                    }
                }
            }
            catch (Exception e)
            {
                OpenErrorBox(e);
            }

            return output;
        }


        /// <summary>
        ///  Method to validate the child control.
        /// </summary>
        /// <param name="sChildMoniker"></param>
        /// <returns></returns>
        private Result ValidateChildControl(string sChildMoniker)
        {
            // Runs GetExistingAddress on the child when present and returns its Result in place of
            // success; with no child it returns success without running anything.
            Result result = Result.Success;
            VisualDelegate child = FindChild(sChildMoniker);

            if (child != null)
            {
                result = CallChildApplet(child, "GetExistingAddress");
            }
            return result;
        }

        #endregion
        #endregion
    }
}
