namespace Welririx.AssetManagement.AgencyDefined
{
	/// <summary>
	/// This is applet to perform Exchange asset process.
	/// </summary>
	public class ExchangeSimpleAssetApplet : Welririx.UI.Web.VisualApplet
	{
		#region Result Codes
 
		/// <summary>
		/// Defines the Result Codes for this Applet
		/// </summary>
		public new struct ResultCodesApplet
		{
			/// <summary>
			/// The Component List is null
			/// </summary>
			public const long NULLCompList = 0;

			/// <summary>
			/// The system has insefficient memory
			/// </summary>
			public const long NOMEMORYAllocation= 1;

			/// <summary>
			/// Attempted Operation is unsuccessful
			/// </summary>
			public const long FAILEDOperation = 2;

			/// <summary>
			/// The Control requested does not exist
			/// </summary>
			public const long NOCONTROLFound = 3;

			/// <summary>
			/// Unable to read Resource File
			/// </summary>
			public const long UNABLEToReadResource = 4;

			/// <summary>
			/// No Data Found
			/// </summary>
			public const long NODATAFound = 5;

			/// <summary>
			/// Load Operation failed
			/// </summary>
			public const long FAILEDLoad = 6;
			
			/// <summary>
			/// Missing Init Params
			/// </summary>
			public const long MissingInitParam = 7;
		}

		#endregion
        /// <summary>
        /// Binded SimpleAgencyAsset Moniker
        /// </summary>
        private const string m_BIND_INSTALLABLEASSET = "BindedInstallableSimpleAgencyAsset";

        /// <summary>
        /// Binded SimpleAgencyAsset Moniker
        /// </summary>
        private const string m_BIND_REMOVABLEASSET = "BindedRemovableSimpleAgencyAsset";

        /// <summary>
        /// InstallableAsset Moniker
        /// </summary>
        private const string m_INSTALLABLEASSET = "InstallableAsset";

        /// <summary>
        /// RemovableAsset Moniker
        /// </summary>
        private const string m_REMOVABLEASSET = "RemovableAsset";
                
        /// <summary>
        /// Asset Type Moniker
        /// </summary>
        private const string _assetType = "AssetType";

        /// <summary>
        /// Simple Agency Asset Moniker
        /// </summary>
        private const string m_SimpleAgencyAssetMoniker = "Welririx.AssetManagement.AgencyDefined.SimpleAgencyAsset";
        
        /// <summary>
        /// Asset Moniker
        /// </summary>
        private const string m_ASSETMoniker = "Welririx.AssetManagement.Asset";
        
        /// <summary>
        /// Asset Id Moniker
        /// </summary>
        private const string m_ASSETIDMoniker = "Welririx.AssetManagement.AssetControl_GenericApplet";
        
        /// <summary>
        /// Exchange Asset Page url
        /// </summary>
        private const string m_EXCHANGEASSETPAGEURL = "/Simple/ExchangeSimpleAsset.aspx";
        
        /// <summary>
        /// State variable name for Selected Removable Asset ID
        /// </summary>
        private const string m_SVSelectedRemovableAssetId = "SelectedRemovableAssetId";

        /// <summary>
        /// State variable name for Selected InstallableAsset ID
        /// </summary>
        private const string m_SVSelectedInstallableAssetId = "SelectedInstallableAssetId";

        /// <summary>
        /// Current Asset Type is stored session-wise
        /// </summary>
        private const string _currAssetType = "CurrentAssetType";

        /// <summary>
        /// Control on the page for Installable asset reading
        /// </summary>
        private const string m_InstallableAssetReading = "ebInstallableAssetReading";

        /// <summary>
        /// Checkbox control on the page for setting Installable asset zero reading
        /// </summary>
        private const string m_InstallableAssetZeroReading = "chkInstallableAssetZeroReading";
 
        /// <summary>
        /// CheckBox control on the page which indicates whether the reading for the RemovableAsset is zero or not
        /// </summary>
        private const string m_RemovableAssetZeroReading = "chkRemovableAssetZeroReading";

        /// <summary>
        /// This is control id for Installable Asset-id
        /// </summary>
        private const string m_InstallableAssetId = "ebInstallableAssetId";
        
        /// <summary>
        /// This is control id for Removable Asset-id
        /// </summary>
        private const string m_RemovableAssetId = "ebRemovableAssetId";
        
        /// <summary>
        /// Removable asset's reading control on the page
        /// </summary>
        private const string m_RemovableAssetReading = "ebRemovableAssetReading";
        
        /// <summary>
        /// This is exchange date control on the page
        /// </summary>
        private const string m_ExchangeDate = "ebExchangeDate";

        /// <summary>
        /// This is Installed Date control on the page
        /// </summary>
        private const string m_InstalledDate = "ebInstalledDate";
        
        /// <summary>
        /// This is Removable asset's Position control on the page
        /// </summary>
        private const string m_RemovableAssetPosition = "ebRemovableAssetPosition";
        
        /// <summary>
        /// This is Removable asset's Address control on the page
        /// </summary>
        private const string m_RemovableAssetAddress = "ebRemovableAssetAddress";
        
        /// <summary>
        /// This is Removable Asset's service status control on the page
        /// </summary>
        private const string m_RemovableAssetServiceStatus = "ebRemovableAssetServiceStatus";
        
        /// <summary>
        /// This is Installable Asset's service status control on the page
        /// </summary>
        private const string m_InstallableAssetServiceStatus = "ebInstallableServiceStatus";

        /// <summary>
        /// CheckBox control for expire Asset checkbox
        /// </summary>
        private const string m_EXPIREASSETCheckBox = "chkExpireAsset";
        
        /// <summary>
        /// EditBox control for "Expired By"
        /// </summary>
        private const string m_EXPIREDBYEditBox = "ebExpiredBy";

        /// <summary>
        /// EditBox control for "Expired Date"
        /// </summary>
        private const string m_EXPIREDDATEEditBox = "ebExpiredDate";

        #region Properties

        /// <summary>
        /// Get/Set Current Asset Type
        /// </summary>
        private int CurrentAssetType
        {
            // Throws if no asset type was stored, so the page needs one of the InitView overloads
            // that set it.
            get { return (int)GetStateValue(_currAssetType); }
            set { SaveStateValue(_currAssetType, value); }
        }

        /// <summary>
        /// Page url for the applet
        /// </summary>
        protected override string PageUrl
		{
			get{return base.PagePath + m_EXCHANGEASSETPAGEURL;}
		}
        
        #endregion

        #region Methods

        /// <summary>
        /// Function will removed the SessionWise generated values.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(m_SVSelectedRemovableAssetId);
            ClearStateValue(m_SVSelectedInstallableAssetId);
            ClearStateValue(_currAssetType);
            ClearStateValue("InPopup");
        }

        /// <summary>
        /// Function will set defaults
        /// </summary>
        /// <returns>Success all go well else error message</returns>
        protected override Welririx.Core.Result SetDefaultValues()
		{
			Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            enmResult += base.SetDefaultValues();
            if (enmResult.IsSuccess)
            {
                PageValidationMode = Welririx.UI.Web.PageValidationMode.Both;
                
                //Setting boolean flag "InPopup", which distinguishes popup activity from other server activities
                SaveStateValue("InPopup", false);

                // create new reference of asset and add into comp list for Removable asset
                Welririx.AssetManagement.IAsset objRemovableAsset = NewComponent(m_ASSETMoniker, CurrentUser) as Welririx.AssetManagement.IAsset;
                if (objRemovableAsset != null)
                {
                    CompList.Add(objRemovableAsset, m_REMOVABLEASSET);
                }

                // create new reference of asset and add into comp list for Installable asset            
                Welririx.AssetManagement.IAsset objInstallableAsset = NewComponent(m_ASSETMoniker, CurrentUser) as Welririx.AssetManagement.IAsset;
                if (objInstallableAsset != null)
                {
                    CompList.Add(objInstallableAsset, m_INSTALLABLEASSET);
                }

                // create new reference of SimpleAgencyAsset and add into comp list
                Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset objInstallableSimpleAgencyAsset = NewComponent(m_SimpleAgencyAssetMoniker, CurrentUser) as Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset;
                if (objInstallableSimpleAgencyAsset != null)
                {
                    CompList.Add(objInstallableSimpleAgencyAsset, m_BIND_INSTALLABLEASSET);
                }

                // create new reference of SimpleAgencyAsset and add into comp list
                Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset objRemovableSimpleAgencyAsset = NewComponent(m_SimpleAgencyAssetMoniker, CurrentUser) as Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset;
                if (objRemovableSimpleAgencyAsset != null)
                {
                    CompList.Add(objRemovableSimpleAgencyAsset, m_BIND_REMOVABLEASSET);
                }

                // create new reference of Complist object AssetType
                Welririx.AssetManagement.IAssetType objAssetType = NewComponent<Welririx.AssetManagement.IAssetType>();

                if (objAssetType != null)
                {
                    CompList.Add(objAssetType, _assetType);
                }
            }
			return enmResult;
		}

        /// <summary>
        /// Initialize Visual Applet in Applet mode.
        /// </summary>
        /// <returns>Success all goes well else error message. </returns>
        public override Welririx.Core.Result InitView()
		{
			Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
			// Open the generic page dependent on the information in the viewcontext.
			enmResult += SetViewPage(PageUrl);
			return enmResult;
		}
		
		/// <summary>
		/// Called from Context Menu
		/// </summary>
		/// <param name="initParams">AssetType</param>
		/// <returns>Success all goes well else error message.</returns>
		public Welririx.Core.Result InitView(params object[] initParams)
		{
			Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            // The first parameter is the asset type; without it a MissingInitParam error is
            // returned and no page opens.
            if (initParams != null && initParams.Length > 0)
            {
                // Get initial parameters
                int iAssetType = Welririx.Core.Converter.CastToInt(initParams[0]);

                Welririx.AssetManagement.IAssetType objAssetType = (Welririx.AssetManagement.IAssetType)CompList.GetByID(_assetType);
                if (objAssetType != null)
                {
                    // Using the AssetType do a Load By Key on the AssetType, to get the description to dsplay
                    objAssetType.AssetType = iAssetType;
                    enmResult += objAssetType.LoadByKey();
                    // The page opens only when the asset type exists; a no-data load returns
                    // without a view or error.
                    if (enmResult.IsSuccess && !enmResult.IsNoDataFound)
                    {
                        // Set the Current AssetType
                        CurrentAssetType = objAssetType.AssetType;

                        // Open the generic page dependent on the information in the viewcontext
                        enmResult += SetViewPage(PageUrl);
                    }
                }
            }
            else
            {
                string strMessage = string.Empty;
                Welririx.Core.ServerApplication.Strings.LoadLocalString(ref strMessage, this, "MissingAssetTypeParam");
                enmResult += new Welririx.Core.Result(ResultCodesApplet.MissingInitParam, Welririx.Core.ResultSeverity.Error, strMessage);
            }
            
			return enmResult;
		}
		
        /// <summary>
        /// Called from the Context Menu for an asset; the given asset becomes the Removable Asset.
        /// </summary>
        /// <param name="assetKey">asset key of the assetType</param>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result InitView(int assetKey)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            Welririx.AssetManagement.IAsset objRemovableAsset = CompList.GetByID(m_REMOVABLEASSET) as Welririx.AssetManagement.IAsset;
            // Assumes the component from SetDefaultValues exists; the asset becomes the removable
            // one and its ID is kept so the text change handler sees no change.
            objRemovableAsset.AssetKey = assetKey;
            enmResult += objRemovableAsset.LoadByKey();
            if (enmResult.IsSuccess && !enmResult.IsNoDataFound)
            {
                //Setting the Current AssetType.
                CurrentAssetType = objRemovableAsset.AssetType.AssetType;
                //Loading the "AssetType" component that InitialLoad reads.
                enmResult += InitView(new object[] { CurrentAssetType });

                //Retaining the AssetID of the loaded RemovableAsset
                string strKey = objRemovableAsset.ID.ToUpper().Trim();
                SaveStateValue(m_SVSelectedRemovableAssetId, strKey);

                // Load the SimpleAgencyAsset for the Removable asset.
                Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset objSimpleAgencyAsset = CompList.GetByID(m_BIND_REMOVABLEASSET) as Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset;
                objSimpleAgencyAsset.AssetKey = assetKey;
                enmResult += objSimpleAgencyAsset.LoadByKey();
                if (enmResult.IsSuccess && !enmResult.IsNoDataFound)
                {
                    // Loading the view after binding SimpleAgencyAsset component.
                    enmResult += OpenWindow(PageUrl, 1000, 636);
                }
            }
            return enmResult;
        }
        #region User Methods
        /// <summary>
        /// This Function does the initial bindingon pageload.
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        protected override Welririx.Core.Result InitialLoad()
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            enmResult += base.InitialLoad();
            if (enmResult.IsSuccess)
            {
                Welririx.AssetManagement.IAssetType objAssetType = (Welririx.AssetManagement.IAssetType)CompList.GetByID(_assetType);
                if (objAssetType != null)
                {
                    //The following line sets the Title in thr Tab 
                    enmResult += SetViewTabTitle("Exchange " + objAssetType.Description);
                    // Get controls by Control ID and bind to component Properties
                    enmResult += GetControlsAndSetBindProperty();
                    // Asset types without a "Usage" attribute take no readings: both reading boxes
                    // are disabled and forced to zero so validation passes.
                    if (!objAssetType.HasAttribute("Usage"))
                    {
                        //** Disabling the Reading Text box and checking Zero reading checkbox for InstallableAsset if attribute "Usage" does not exists.
                        Welririx.UI.Web.Controls.EditBox txtInstallableAssetReading = (Welririx.UI.Web.Controls.EditBox)FindControl(m_InstallableAssetReading);
                        txtInstallableAssetReading.Enabled = false;

                        Welririx.UI.Web.Controls.CheckBox chkInstallableAssetZeroReading = (Welririx.UI.Web.Controls.CheckBox)FindControl(m_InstallableAssetZeroReading);
                        chkInstallableAssetZeroReading.Checked = true;

                        //** Disabling the Reading Text box and checking Zero reading checkbox for RemovableAsset if attribute "Usage" does not exists.
                        Welririx.UI.Web.Controls.EditBox txtRemovableAssetReading = (Welririx.UI.Web.Controls.EditBox)FindControl(m_RemovableAssetReading);
                        txtRemovableAssetReading.Enabled = false;

                        Welririx.UI.Web.Controls.CheckBox chkRemovableAssetZeroReading = (Welririx.UI.Web.Controls.CheckBox)FindControl(m_RemovableAssetZeroReading);
                        chkRemovableAssetZeroReading.Checked = true;

                        //** Hiding Zero reading text from message area if attribute "Usage" does not exists.
                        Welririx.UI.Web.Controls.TextTemplate ttRecordZeroReading = (Welririx.UI.Web.Controls.TextTemplate)FindControl("ttRecordZeroReading");
                        ttRecordZeroReading.Visible = false;

                        Welririx.UI.Web.Controls.TextTemplate ttOldAssetRecordZeroReading = (Welririx.UI.Web.Controls.TextTemplate)FindControl("ttOldAssetRecordZeroReading");
                        ttOldAssetRecordZeroReading.Visible = false;
                    }

                    // Initial values are skipped when any binding or control step failed.
                    if (enmResult.IsSuccess)
                    {
                        enmResult += SetInitialValues();
                    }
                }
            }
            return enmResult;
        }

        /// <summary>
        /// This function does the clear operation of the controls on the page.
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnClickClear()
		{
			Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
			enmResult += ClearControlValues(true);
			return enmResult;
		}

        /// <summary>
        /// Function will close the Navigator screen
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnClickClose()
		{
			Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
			// calling close view
			enmResult += CloseView(false);
			return enmResult;
		}

        /// <summary>
        /// Function will handle the Save control click event of the page.
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnClickSave()
		{
			Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            // Page-level checks run first; business validation runs only when they pass.
            if (ValidatePageControls())
            {
                bool bValid = false;
                enmResult += ValidateUserInput(out bValid);
                if (enmResult.IsSuccess)
                {
                    // Invalid input adds no error here; messages were already shown by the
                    // validators.
                    if (bValid)
                    {
                        //** Start the actual operation        
                        enmResult += ExchangeAsset();

                        if (enmResult.IsSuccess)
                        {
                            if (enmResult.IsSuccess)
                            {
                                // Marks the form unchanged after a successful exchange.
                                IsClean = true;
                            }
                            enmResult += DisplayMessage("ExchangeSuccessful", Welririx.Core.Business.NullDefault.StringDefault);
                            //Reset all the controls on page
                            enmResult += ClearControlValues(false);
                            enmResult += Page.AddCommand(new Welririx.UI.Web.Controls.CmdSetFocus(m_ExchangeDate));
                        }
                        else
                        {
                            enmResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDOperation, Welririx.Core.ResultSeverity.Error, "Error occurred while calling ExchangeAsset() from OnClickSave().");
                        }
                    }
                }
                else
                {
                    enmResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDOperation, Welririx.Core.ResultSeverity.Error, "Error occurred while calling ValidateUserInput() from OnClickSave().");
                }
            }
			return enmResult;
		}

        #region Popups
        /// <summary>
        /// Open Removable Asset Generic Popup and start search.
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnClickRemovableAssetPopup()
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            //Open a popup, so setting it to true, will reset it in the popup close method, which distinguishes popup activity from other server activities
            SaveStateValue("InPopup", true);
            string strRemovableAssetID = Welririx.Core.Business.NullDefault.StringDefault;
            enmResult += GetFormControlValue(m_RemovableAssetId, ref strRemovableAssetID);
            if (enmResult.IsSuccess)
            {
                // The search popup is limited to installed assets of the current type; the
                // installable search asks for uninstalled ones.
                enmResult += CallChildApplet(m_ASSETIDMoniker, new Welririx.UI.Web.Events.EventDelegate(OnRemovableAssetPopupClose), strRemovableAssetID, "Installed", CurrentAssetType); 
            }
            return enmResult;
        }

        /// <summary>
        /// Function called on close of Removable Asset Popup
        /// </summary>
        /// <param name="p_SelectedAsset">Selected Asset</param>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnRemovableAssetPopupClose(params object[] p_SelectedAsset)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;

            //Resetting the boolean flag, "InPopup", which distinguishes popup activity from other server activities. As the operation is completed.
            SaveStateValue("InPopup", false);
           
            if (p_SelectedAsset != null)
            {
                int iAssetKey = Welririx.Core.Business.NullDefault.IntDefault;
                // A close without a grid selection is treated as cancel: fields are cleared only
                // if the ID box is empty.
                if (p_SelectedAsset.Length > 0 && p_SelectedAsset[0] is Welririx.UI.Web.Controls.GridState)
                {
                    Welririx.UI.Web.Controls.GridState objSelectedAsset = p_SelectedAsset[0] as Welririx.UI.Web.Controls.GridState;
                    if (objSelectedAsset != null)
                    {
                        // Set the ID and Data on the open component using it's current ID.  This forces it to be treated as a new ID
                        Welririx.UI.Web.Controls.GridState.GridRow objGridRow = objSelectedAsset.SelectedRows[0];
                        object objAssetId = objGridRow.Cells["Asset.ID"].Value;
                        object objAssetKey = objGridRow.Cells["Asset.AssetKey"].Value;
                        
                        // Both ID and key must come back from the grid, otherwise the selection is
                        // ignored.
                        if (objAssetId != null && objAssetKey != null)
                        {
                            string strRemovableAssetID = Welririx.Core.Converter.CastToString(objAssetId);
                            iAssetKey = Welririx.Core.Converter.CastToInt(objAssetKey);

                            //Selected Removable Asset ID is retained in this variable
                            SaveStateValue(m_SVSelectedRemovableAssetId, strRemovableAssetID);

                            //Setting the ID ot the RemovableAsset retrieved from the popup.
                            Welririx.AssetManagement.IAsset objRemovableAsset = CompList.GetByID(m_REMOVABLEASSET) as Welririx.AssetManagement.IAsset;
                            if (objRemovableAsset != null)
                                objRemovableAsset.ID = strRemovableAssetID;

                            // do any required validations
                            if (!ValidatePageControls())
                            {
                                enmResult += Page.AddCommand(new Welririx.UI.Web.Controls.CmdSetFocus(VContext.SourceID));
                                return enmResult;
                            }

                            //setting RemovableAsset information on UI
                            enmResult += SetRemovableAssetInformation(iAssetKey);
                        }
                    }
                }
                else
                {
                    string strControlValue = Welririx.Core.Business.NullDefault.StringDefault;
                    enmResult += GetFormControlValue(m_RemovableAssetId, ref strControlValue);
                    if (strControlValue.Equals(Welririx.Core.Business.NullDefault.StringDefault))
                    {
                        enmResult += ClearAssetInformation(false);
                    }
                }
                // Only a picked asset is loaded; a cancel keeps the asset already shown.
                if (enmResult.IsSuccess && iAssetKey != Welririx.Core.Business.NullDefault.IntDefault)
                {
                    enmResult += LoadAsset(iAssetKey);
                }
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDOperation, Welririx.Core.ResultSeverity.Error, "Failed to get reference while reading selected values in OnRemovableAssetPopupClose().");
            }
            return enmResult;
        }
        
        /// <summary>
        /// Function to open Installable Asset Popup
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnClickInstallableAssetPopup()
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            //Open a popup, so setting it to true, will reset it in the popup close method, which distinguishes popup activity from other server activities
            SaveStateValue("InPopup", true);
            string strInstallableAssetID = Welririx.Core.Business.NullDefault.StringDefault;
            enmResult += GetFormControlValue(m_InstallableAssetId, ref strInstallableAssetID);
            if (enmResult.IsSuccess)
            {
                enmResult += CallChildApplet(m_ASSETIDMoniker, new Welririx.UI.Web.Events.EventDelegate(OnInstallableAssetPopupClose), strInstallableAssetID, "UnInstalled",CurrentAssetType);  
            }
            return enmResult;
        }

        /// <summary>
        /// Function called on close of Installable Asset Popup
        /// </summary>
        /// <param name="p_SelectedAsset">Selected Asset</param>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnInstallableAssetPopupClose(params object[] p_SelectedAsset)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;

            //Resetting the boolean flag, "InPopup", which distinguishes popup activity from other server activities. As the operation is completed.
            SaveStateValue("InPopup", false);
           
            if (p_SelectedAsset != null)
            {
                if (p_SelectedAsset.Length > 0 && p_SelectedAsset[0] is Welririx.UI.Web.Controls.GridState)
                {
                    Welririx.UI.Web.Controls.GridState objSelectedAsset = p_SelectedAsset[0] as Welririx.UI.Web.Controls.GridState;
                    if (objSelectedAsset != null)
                    {
                        // Set the ID and Data on the open component using it's current ID.  This forces it to be treated as a new ID
                        Welririx.UI.Web.Controls.GridState.GridRow objGridRow = objSelectedAsset.SelectedRows[0];
                        object objAssetId = objGridRow.Cells["Asset.ID"].Value;
                        object objAssetKey = objGridRow.Cells["Asset.AssetKey"].Value;
                        
                        if (objAssetId != null && objAssetKey != null)
                        {
                            string strInstallableAssetID = Welririx.Core.Converter.CastToString(objAssetId);
                            int iAssetKey = Welririx.Core.Converter.CastToInt(objAssetKey);

                            //Selected Installable Asset ID is retained in this variable
                            SaveStateValue(m_SVSelectedInstallableAssetId, strInstallableAssetID);

                            //Setting the ID ot the InstallableAsset retrieved from the popup.
                            Welririx.AssetManagement.IAsset objInstallableAsset = CompList.GetByID(m_INSTALLABLEASSET) as Welririx.AssetManagement.IAsset;
                            if (objInstallableAsset != null)
                                objInstallableAsset.ID = strInstallableAssetID;

                            // do any required validations
                            if (!ValidatePageControls())
                            {
                                enmResult += Page.AddCommand(new Welririx.UI.Web.Controls.CmdSetFocus(VContext.SourceID));
                                return enmResult;
                            }

                            //Setting InstallableAsset informtion on UI
                            enmResult += SetInstallableAssetInformation(iAssetKey);
                        }
                    }
                }
                else
                {
                    string strControlValue = Welririx.Core.Business.NullDefault.StringDefault;
                    enmResult += GetFormControlValue(m_InstallableAssetId, ref strControlValue);
                    if (strControlValue.Equals(Welririx.Core.Business.NullDefault.StringDefault))
                    {
                        enmResult += ClearAssetInformation(true);
                    }
                }
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDOperation, Welririx.Core.ResultSeverity.Error, "Failed to get reference while reading selected values in OnInstallableAssetPopupClose().");
            }
            return enmResult;
        }        

        #endregion

        #region Reading Functions
        /// <summary>
        /// Fucntion is called if user clicks on zero reading for installable asset
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnClickSetZeroReadingForInstallableAsset()
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            // Ticking zero sets the reading text to "0" so both controls agree.
            enmResult += SetControlAttribute(m_InstallableAssetZeroReading, "checked", true);
            enmResult += SetControlValueContaining(m_InstallableAssetReading, "0");
            return enmResult;
        }

        /// <summary>
        /// Function is called if user clicl on zero reading for removable asset
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnClickSetZeroReadingForRemovableAsset()
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            enmResult += SetControlAttribute(m_RemovableAssetZeroReading, "checked", true);
            enmResult += SetControlValueContaining(m_RemovableAssetReading, "0");
            return enmResult;
        }
        #endregion

        /// <summary>
        /// Fucntion is called when text has been changed in the Installable Asset Id 
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnTextChangeInstallableAssetId()
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            
            //If in a popup, return as performing the operation only on text change event
            if ((bool)(GetStateValue("InPopup")))
                return enmResult;

            string strCurrentUserEnteredAssetID = Welririx.Core.Business.NullDefault.StringDefault;
            string strInSessionAssetID = Welririx.Core.Business.NullDefault.StringDefault;            
            
            // Getting the Asset object from the complist
            Welririx.AssetManagement.IAsset objInstallableAsset = CompList.GetByID(m_INSTALLABLEASSET) as Welririx.AssetManagement.IAsset;
            if (objInstallableAsset != null)
            {
                //Installable Asset id retieved from the booked component
                strCurrentUserEnteredAssetID = objInstallableAsset.ID.ToUpper().Trim();

                //Selected Installable Asset ID is retained in this variable
                object objInSessionAssetID = GetStateValue(m_SVSelectedInstallableAssetId);
                if(objInSessionAssetID != null)
                    strInSessionAssetID = Welririx.Core.Converter.CastToString(objInSessionAssetID); 
                
                //if User entered AssetID value differs from the Already selected asset
                if (!strCurrentUserEnteredAssetID.Equals(strInSessionAssetID))
                {
                    enmResult += ClearAssetInformation(true);

                    //save the text box value in the state
                    SaveStateValue(m_SVSelectedInstallableAssetId, strCurrentUserEnteredAssetID); 

                    // An empty ID only clears the shown information; nothing is loaded.
                    if (!strCurrentUserEnteredAssetID.Equals(Welririx.Core.Business.NullDefault.StringDefault))
                    {
                        bool bValidInstallableAssetUnitId;
                        enmResult += ValidateInstallableAssetUnitId(out bValidInstallableAssetUnitId);

                        if (enmResult.IsSuccess)
                        {
                            if (bValidInstallableAssetUnitId)
                            {
                                //setting InstallableAsset information on UI
                                enmResult += SetInstallableAssetInformation(objInstallableAsset.AssetKey);
                            }
                        }
                        else
                        {
                            enmResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDOperation, Welririx.Core.ResultSeverity.Error, "Operation get failed while calling ValidateRemovableAssetUnitId function in OnTextChangeInstallableAssetId(). ");
                        }
                    }
                }
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLCompList, Welririx.Core.ResultSeverity.Error, "Failed to get Asset object's reference from Complist in OnTextChangeInstallableAssetId(). ");
            }
            return enmResult;
        }

        /// <summary>
        /// Fucntion is called when text has been changed in the Removable Asset Id 
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnTextChangeRemovableAssetId()
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;

            //If in a popup, return as performing the operation only on text change event
            if ((bool)(GetStateValue("InPopup")))
                return enmResult;

            string strCurrentUserEnteredAssetID = Welririx.Core.Business.NullDefault.StringDefault;
            string strInSessionAssetID = Welririx.Core.Business.NullDefault.StringDefault;

            // Getting the Asset object from the complist
            Welririx.AssetManagement.IAsset objRemovableAsset = CompList.GetByID(m_REMOVABLEASSET) as Welririx.AssetManagement.IAsset;
            if (objRemovableAsset != null)
            {
                //Removable Asset id retieved from the booked component
                strCurrentUserEnteredAssetID = objRemovableAsset.ID.ToUpper().Trim();

                //Selected Removable Asset ID is retained in this variable
                object objInSessionAssetID = GetStateValue(m_SVSelectedRemovableAssetId);
                if (objInSessionAssetID != null)
                    strInSessionAssetID = Welririx.Core.Converter.CastToString(objInSessionAssetID);

                //if User entered AssetID value differs from the Already selected asset
                if (!strCurrentUserEnteredAssetID.Equals(strInSessionAssetID))
                {
                    //Removing the vlaues of the controls bound to RemovableAsset Address, Position and Installed Date
                    enmResult += ClearAssetInformation(false);

                    //save the text box value in the state
                    SaveStateValue(m_SVSelectedRemovableAssetId, strCurrentUserEnteredAssetID); 

                    // Empty input clears the removable component so no stale key is used by the
                    // exchange.
                    if (!strCurrentUserEnteredAssetID.Equals(Welririx.Core.Business.NullDefault.StringDefault))
                    {
                        bool bValidRemovableAssetUnitId;
                        enmResult += ValidateRemovableAssetUnitId(out bValidRemovableAssetUnitId);

                        if (enmResult.IsSuccess)
                        {
                            if (bValidRemovableAssetUnitId)
                            {
                                //loading RemovableAsset
                                enmResult += LoadAsset(objRemovableAsset.AssetKey);

                                //setting RemovableAsset information on UI
                                enmResult += SetRemovableAssetInformation(objRemovableAsset.AssetKey);
                            }
                        }
                        else
                        {
                            enmResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDOperation, Welririx.Core.ResultSeverity.Error, "Operation get failed while calling ValidateRemovableAssetUnitId function in OnTextChangeRemovableAssetId().");
                        }
                    }
                    else
                    {
                        //If the user gave empty input in the RemovableAsset UI, clear component    
                        enmResult += objRemovableAsset.Clear();
                    }
                }
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLCompList, Welririx.Core.ResultSeverity.Error, "Failed to get Asset object's reference from Complist in OnTextChangeRemovableAssetId().");
            }
            return enmResult;
        }

        #region Private User Methods
        /// <summary>
        /// This function displays messages for a particular control.
        /// </summary>
        /// <param name="p_strMsgID">Message ID defined in Resource file</param>
        /// <param name="p_strControlID">Control ID</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result DisplayMessage(string p_strMsgID, string p_strControlID)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            string strResourceString = Welririx.Core.Business.NullDefault.StringDefault;

            enmResult += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref strResourceString, this, p_strMsgID);
            if (enmResult.IsSuccess)
            {
                // An empty control ID shows a message box; otherwise the text is attached to that
                // control as a validation message.
                if (p_strControlID.Equals(Welririx.Core.Business.NullDefault.StringDefault))
                {
                    enmResult += OpenMessageBox(strResourceString, Welririx.UI.Web.Controls.CmdShowMessageBox.MessageBoxType.OK);
                }
                else
                {
                    enmResult += Page.AddCommand(new Welririx.UI.Web.Controls.CmdSetValidationMsg(p_strControlID, strResourceString));
                }
 
                if (!enmResult.IsSuccess)
                {
                    enmResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDOperation, Welririx.Core.ResultSeverity.Error, "DisplayMessage() failed.");
                }
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.UNABLEToReadResource, Welririx.Core.ResultSeverity.Error, "Unable to read resource file in DisplayMessage().");
            }
            return enmResult;
        }
        
        /// <summary>
        /// This function exchanges installable and removeable assets
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result ExchangeAsset()
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;

            // Creating new reference of SimpleAgencyAsset for installable asset.
            Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset objInstallableSimpleAgencyAsset =
            NewComponent(m_SimpleAgencyAssetMoniker, CurrentUser) as Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset;
            if (objInstallableSimpleAgencyAsset != null)
            {
                //Load SimpleAgencyAsset of installable asset
                enmResult += LoadInstallableAssetByAssetKey(objInstallableSimpleAgencyAsset);
                if (enmResult.IsSuccess)
                {
                    // Getting Removable SimpleAgencyAsset reference
                    Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset objRemovableSimpleAgencyAsset = CompList.GetByID(m_BIND_REMOVABLEASSET) as Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset;
                    if (objRemovableSimpleAgencyAsset != null)
                    {
                        // Get the values for expired control and assigning into SimpleAgencyAsset
                        enmResult += GetExpireValuesFromControls(objRemovableSimpleAgencyAsset);

                        if (enmResult.IsSuccess)
                        {
                            // Perform the Exchanging
                            enmResult += objRemovableSimpleAgencyAsset.ExchangeAsset(objInstallableSimpleAgencyAsset);
                        }
                    }
                    else
                    {
                        enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLCompList, Welririx.Core.ResultSeverity.Error, "Failed while reading from Complist in ExchangeAsset().");
                    }
                }
            }
            return enmResult;
        }

        /// <summary>
        /// This function loads installable asset
        /// </summary>
        /// <param name="p_objInstallableSimpleAgencyAsset">Installable SimpleAgencyAsset object</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result LoadInstallableAssetByAssetKey(Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset p_objInstallableSimpleAgencyAsset)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            // Getting Installable Asset reference.
            Welririx.AssetManagement.IAsset objInstallableAsset = CompList.GetByID(m_INSTALLABLEASSET) as Welririx.AssetManagement.IAsset;
            if (objInstallableAsset != null)
            {
                // A new component is loaded here rather than the bound one, so the database values
                // do not overwrite what the form bound to the installable component.
                p_objInstallableSimpleAgencyAsset.AssetKey = objInstallableAsset.AssetKey;
                enmResult += p_objInstallableSimpleAgencyAsset.LoadByKey();
                if (enmResult.IsSuccess)
                {
                    if(!enmResult.IsNoDataFound)
                    {
                        // Getting Simple Agency Asset references
                        Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset objInstallableSimpleAgencyAsset =
                        CompList.GetByID(m_BIND_INSTALLABLEASSET) as Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset;
                        if (objInstallableSimpleAgencyAsset != null)
                        {
                            // Bound component's parameters are passed to the loaded component
                            p_objInstallableSimpleAgencyAsset.InstalledDate = objInstallableSimpleAgencyAsset.InstalledDate;
                            p_objInstallableSimpleAgencyAsset.ServiceStatus.Code = objInstallableSimpleAgencyAsset.ServiceStatus.Code;
                            p_objInstallableSimpleAgencyAsset.TotalUsage = objInstallableSimpleAgencyAsset.TotalUsage;
                        }
                        else
                        {
                            enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLCompList, Welririx.Core.ResultSeverity.Error, "Failed to get Simple Agency Asset object's reference from Complist in LoadInstallableAssetByAssetKey().");
                        }
                    }
                    else
                    {
                        enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NODATAFound, Welririx.Core.ResultSeverity.Error, "No data found against" + objInstallableAsset.AssetKey + " in LoadInstallableAssetByAssetKey().");
                    }
                }
                else
                {
                    enmResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDLoad, Welririx.Core.ResultSeverity.Error, "Failed while loading Simple Agency Asset object in LoadInstallableAssetByAssetKey().");
                }
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLCompList, Welririx.Core.ResultSeverity.Error, "Failed to get Asset object's reference from Complist in LoadInstallableAssetByAssetKey().");
            }
            return enmResult;
        }

        /// <summary>
        /// This function gets form control values, only if control has value present else it sets flag passed.
        /// </summary>
        /// <param name="p_strControlName">Control Id</param>
        /// <param name="p_bControlValue">Value</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result GetFormControlValue(string p_strControlName, ref bool p_bControlValue)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            object objControlValue = GetControlValue(GetDecoratedName(p_strControlName));
            if (objControlValue != null)
            {
                // An empty value leaves the caller's default in place instead of being parsed.
                if (Welririx.Core.Converter.CastToString(objControlValue).Length > 0)
                {
                    p_bControlValue = Welririx.Core.Converter.StringToBoolean(Welririx.Core.Converter.CastToString(objControlValue));
                }
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NOCONTROLFound, Welririx.Core.ResultSeverity.Error, "GetFormControlValue:- Unable to get " + p_strControlName + " control value in GetFormControlValue.");
            }
            return enmResult;
        }

        /// <summary>
        /// This function gets form control values, only if control has value present else it sets flag passed.
        /// </summary>
        /// <param name="p_strControlName">Control Id</param>
        /// <param name="p_dbControlValue">Value</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result GetFormControlValue(string p_strControlName, ref double p_dbControlValue)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            object objControlValue = GetControlValue(GetDecoratedName(p_strControlName));
            if (objControlValue != null)
            {
                if (Welririx.Core.Converter.CastToString(objControlValue).Length > 0)
                {
                    p_dbControlValue = Welririx.Core.Converter.CastToDouble(objControlValue);
                }
            }
            else
            {
                Welririx.UI.Web.Controls.EditBox objEditBox = this.FindControl(GetDecoratedName(p_strControlName)) as Welririx.UI.Web.Controls.EditBox;
                if (objEditBox != null)
                {
                    // Reached when the form value is null; the edit box text is converted even if
                    // empty.
                    p_dbControlValue = Welririx.Core.Converter.CastToDouble(objEditBox.Text);
                }
                else
                {
                    enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NOCONTROLFound, Welririx.Core.ResultSeverity.Error, "GetFormControlValue:- Unable to get " + p_strControlName + " control value in GetFormControlValue.");
                }
            }
            return enmResult;
        }

        /// <summary>
        /// This function gets form control values, only if control has value present else it sets flag passed.
        /// </summary>
        /// <param name="p_strControlName">Control Id</param>
        /// <param name="p_strControlValue">Value</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result GetFormControlValue(string p_strControlName, ref string p_strControlValue)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            // Text values are read by partial control name; when the value is null the edit box
            // text is used directly and can be empty.
            object objControlValue = GetControlValueContaining(p_strControlName);
            if (objControlValue != null)
            {
                if (Welririx.Core.Converter.CastToString(objControlValue).Length > 0)
                {
                    p_strControlValue = Welririx.Core.Converter.CastToString(objControlValue);
                }
            }
            else
            {
                Welririx.UI.Web.Controls.EditBox objEditBox = this.FindControl(GetDecoratedName(p_strControlName)) as Welririx.UI.Web.Controls.EditBox;
                if (objEditBox != null)
                {
                    p_strControlValue = objEditBox.Text;
                }
                else
                {
                    enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NOCONTROLFound, Welririx.Core.ResultSeverity.Error, "GetFormControlValue:- Unable to get " + p_strControlName + " control value in GetFormControlValue().");
                }
            }
            return enmResult;
        }

        /// <summary>
        /// This function gets form control values, only if control has value present else it sets flag passed.
        /// </summary>
        /// <param name="p_strControlName">Control Id</param>
        /// <param name="p_dtControlValue">Value</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result GetFormControlValue(string p_strControlName, ref System.DateTime p_dtControlValue)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            object objControlValue = GetControlValue(GetDecoratedName(p_strControlName));
            if (objControlValue != null)
            {
                if (Welririx.Core.Converter.CastToString(objControlValue).Length > 0)
                {
                    // An unparsable date text throws here rather than returning an error result.
                    p_dtControlValue = System.Convert.ToDateTime(objControlValue);
                }
            }
            else
            {
                Welririx.UI.Web.Controls.EditBox objEditBox = this.FindControl(GetDecoratedName(p_strControlName)) as Welririx.UI.Web.Controls.EditBox;
                if (objEditBox != null)
                {
                    // Called with empty text this throws, since only the first branch skips empty
                    // values.
                    p_dtControlValue = System.Convert.ToDateTime(objEditBox.Text);
                }
                else
                {
                    enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NOCONTROLFound, Welririx.Core.ResultSeverity.Error, "GetFormControlValue:- Unable to get " + p_strControlName + " control value. in GetFormControlValue().");
                }
            }
            return enmResult;
        }

        /// <summary>
        /// Function is called to clear Removable asset information
        /// </summary>
        /// <param name="p_bStatusOnly">If true nothing is cleared else false clears all values</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result ClearAssetInformation(bool p_bStatusOnly)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            // A true argument clears nothing; only the removable side (false) has address,
            // position, installed date and expire fields to reset.
            if (!p_bStatusOnly)
            {
                enmResult += SetControlValueContaining(m_InstalledDate, Welririx.Core.Business.NullDefault.StringDefault);
                enmResult += SetControlValueContaining(m_RemovableAssetPosition, Welririx.Core.Business.NullDefault.StringDefault);
                enmResult += SetControlValueContaining(m_RemovableAssetAddress, Welririx.Core.Business.NullDefault.StringDefault);
                enmResult += SetControlAttribute(m_EXPIREASSETCheckBox, "checked", false);
                // Resets the expire asset controls.
                enmResult += SetExpireAssetControlValues(false, Welririx.Core.Business.NullDefault.StringDefault, Welririx.Core.Business.NullDefault.DateTimeDefault);
            }
            return enmResult;
        }

        /// <summary>
        /// Fucntion is called to clear control values.
        /// </summary>
        /// <param name="p_bClear">If true clears all values else false clears partial</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result ClearControlValues(bool p_bClear)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;            
            // Readings reset to "0" rather than empty so a later numeric read yields zero instead
            // of failing.
            enmResult += SetControlValueContaining(m_InstallableAssetReading, "0");
            enmResult += SetControlValueContaining(m_InstallableAssetId, Welririx.Core.Business.NullDefault.StringDefault);            
            enmResult += SetControlAttribute(m_InstallableAssetZeroReading, "checked", false);
            enmResult += SetControlValueContaining(m_RemovableAssetId, Welririx.Core.Business.NullDefault.StringDefault);
            enmResult += SetControlValueContaining(m_RemovableAssetReading, "0");  
            enmResult += SetControlValueContaining(m_InstalledDate, Welririx.Core.Business.NullDefault.StringDefault);
            enmResult += SetControlValueContaining(m_RemovableAssetPosition, Welririx.Core.Business.NullDefault.StringDefault);
            enmResult += SetControlValueContaining(m_RemovableAssetAddress, Welririx.Core.Business.NullDefault.StringDefault);
            enmResult += SetControlAttribute(m_RemovableAssetZeroReading, "checked", false);
            
            // The bound removable components are cleared only when every control reset succeeded.
            if (enmResult.IsSuccess)
            {
                enmResult += SetControlAttribute(m_EXPIREASSETCheckBox, "checked", false);
                //** Clearing the Removable Simple Agnecy Asset
                Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset objBindSimpleAgencyAsset = 
                CompList.GetByID(m_BIND_REMOVABLEASSET) as Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset;
                if (objBindSimpleAgencyAsset != null)
                {
                    //Backing up the Status Value, which the status box is bound to
                    string strServiceStatusCode = objBindSimpleAgencyAsset.ServiceStatus.Code;
                    enmResult += objBindSimpleAgencyAsset.Clear();
                    //Restoring it unless the Clear button asked for all
                    if (!p_bClear)
                        objBindSimpleAgencyAsset.ServiceStatus.Code = strServiceStatusCode;
                }

                //** Clearing the Removable Asset
                Welririx.AssetManagement.IAsset objBindedAsset = CompList.GetByID(m_REMOVABLEASSET) as Welririx.AssetManagement.IAsset;
                if (objBindedAsset != null)
                {
                    enmResult += objBindedAsset.Clear();
                }
            }
            // Service statuses and the copy checkbox are reset only by the Clear button; after a
            // save they are kept for the next exchange.
            if (p_bClear)
            {
                enmResult += SetControlAttribute("chkCopyInformation", "checked", false);
                //** Clearing the information even when user clicking clear button
                enmResult += SetControlValueContaining(m_RemovableAssetServiceStatus, Welririx.Core.Business.NullDefault.StringDefault);
                enmResult += SetControlValueContaining(m_InstallableAssetServiceStatus, Welririx.Core.Business.NullDefault.StringDefault);
            }
            if (enmResult.IsSuccess)
            {
                // Re-applies today's date as the exchange date after the reset.
                enmResult += SetInitialValues();
            }
            //Reseting a state variable, because no longer there will be a selected control.
            SaveStateValue(m_SVSelectedRemovableAssetId, Welririx.Core.Business.NullDefault.StringDefault);
            SaveStateValue(m_SVSelectedInstallableAssetId, Welririx.Core.Business.NullDefault.StringDefault);
            return enmResult;
        }

        /// <summary>
        /// This function gets controls and set bind property
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result GetControlsAndSetBindProperty()
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            string strBindProperty = Welririx.Core.Business.NullDefault.StringDefault;
                        
            // The exchange date control edits the installable asset's InstalledDate, which is why
            // validation reads that property as the exchange date.
            strBindProperty = m_BIND_INSTALLABLEASSET + ".InstalledDate";
            enmResult += SetBindPropertyForEditBox(m_ExchangeDate, strBindProperty, m_SimpleAgencyAssetMoniker);

            strBindProperty = m_INSTALLABLEASSET + ".ID";
            enmResult += SetBindPropertyForEditBox(m_InstallableAssetId, strBindProperty, m_ASSETMoniker);

            strBindProperty = m_REMOVABLEASSET + ".ID";
            enmResult += SetBindPropertyForEditBox(m_RemovableAssetId, strBindProperty, m_ASSETMoniker);
            
            strBindProperty = m_BIND_REMOVABLEASSET + ".TotalUsage";
            enmResult += SetBindPropertyForEditBox(m_RemovableAssetReading, strBindProperty, m_SimpleAgencyAssetMoniker);

            strBindProperty = m_BIND_REMOVABLEASSET + ".ServiceStatus.Code";
            enmResult += SetBindPropertyForEditBox(m_RemovableAssetServiceStatus, strBindProperty, m_SimpleAgencyAssetMoniker);

            strBindProperty = m_BIND_REMOVABLEASSET + ".InstalledDate";
            enmResult += SetBindPropertyForEditBox(m_InstalledDate, strBindProperty, m_SimpleAgencyAssetMoniker);
            
            strBindProperty = m_BIND_REMOVABLEASSET + ".Position";
            enmResult += SetBindPropertyForEditBox(m_RemovableAssetPosition, strBindProperty, m_SimpleAgencyAssetMoniker);

            strBindProperty = m_BIND_INSTALLABLEASSET + ".TotalUsage";
            enmResult += SetBindPropertyForEditBox(m_InstallableAssetReading, strBindProperty, m_SimpleAgencyAssetMoniker);

            strBindProperty = m_BIND_INSTALLABLEASSET + ".ServiceStatus.Code";
            enmResult += SetBindPropertyForEditBox(m_InstallableAssetServiceStatus, strBindProperty, m_SimpleAgencyAssetMoniker);

            return enmResult;
        }

        /// <summary>
        /// This function sets bind property
        /// </summary>
        /// <param name="p_strControlId">Control Id</param>
        /// <param name="p_strBindProperty">Property</param>
        /// <param name="p_strMoniker">moniker name</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result SetBindPropertyForEditBox(string p_strControlId, string p_strBindProperty, string p_strMoniker)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            Welririx.UI.Web.Controls.EditBox objEditBox = this.FindControl(p_strControlId) as Welririx.UI.Web.Controls.EditBox;
            if (objEditBox != null)
            {
                //setting bind properties
                objEditBox.Bind = p_strBindProperty; 
                objEditBox.Moniker = p_strMoniker;
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NOCONTROLFound, Welririx.Core.ResultSeverity.Error, p_strControlId + " Control not found in SetBindPropertyForEditBox().");
            }
            return enmResult;
        }

        /// <summary>
        /// This function sets bind property
        /// </summary>
        /// <param name="p_strControlId">Control Id</param>
        /// <param name="p_strBindProperty">Property</param>
        /// <param name="p_strMoniker">moniker name</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result SetBindPropertyForCheckBox(string p_strControlId, string p_strBindProperty, string p_strMoniker)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            Welririx.UI.Web.Controls.CheckBox chkCheckBox = this.FindControl(p_strControlId) as Welririx.UI.Web.Controls.CheckBox;
            if (chkCheckBox != null)
            {
                //setting bind properties
                chkCheckBox.Bind = p_strBindProperty;
                chkCheckBox.Moniker = p_strMoniker;
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NOCONTROLFound, Welririx.Core.ResultSeverity.Error, p_strControlId + " Control not found in SetBindPropertyForCheckBox.");
            }
            return enmResult;
        }

        /// <summary>
        /// This function sets inital values on UI.
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result SetInitialValues()
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset objSimpleAgencyAsset = CompList.GetByID(m_BIND_INSTALLABLEASSET) as Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset;
            if (objSimpleAgencyAsset != null)
            {
                // The exchange date defaults to the current server time; it is bound to the
                // installable component's InstalledDate.
                objSimpleAgencyAsset.InstalledDate = System.DateTime.Now;
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLCompList, Welririx.Core.ResultSeverity.Error, "NULL SimpleAgencyAsset object in CompList() in SetInitialValues.");
            }
            Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset objRemovableSimpleAgencyAsset = CompList.GetByID(m_BIND_REMOVABLEASSET) as Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset;
            // The address control is only filled when a removable asset is already loaded, for
            // example when opened from the context menu for an asset.
            if (objRemovableSimpleAgencyAsset.IsLoaded)
            {
                string strRemovableAssetAddress = Welririx.Core.Business.NullDefault.StringDefault;
                enmResult += objRemovableSimpleAgencyAsset.Address.AsString(ref strRemovableAssetAddress);
                enmResult += SetControlValue(m_RemovableAssetAddress, strRemovableAssetAddress);
            }
            return enmResult;
        }

        /// <summary>
        /// This function sets installable asset's information on UI
        /// </summary>
        /// <param name="p_iAssetKey">asset key</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result SetInstallableAssetInformation(int p_iAssetKey)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset objNewSimpleAgency =
            NewComponent(m_SimpleAgencyAssetMoniker, CurrentUser) as Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset;
            if (objNewSimpleAgency != null)
            {
                objNewSimpleAgency.AssetKey = p_iAssetKey;
                enmResult += objNewSimpleAgency.LoadByKey();
                if (enmResult.IsSuccess)
                {
                    if(!enmResult.IsNoDataFound)
                    {
                        Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset objSimpleAgencyAsset = CompList.GetByID(m_BIND_INSTALLABLEASSET) as Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset;
                        if (objSimpleAgencyAsset != null)
                        {
                            // Only TotalUsage is copied into the bound component; the installed
                            // date and service status the user entered on the bound component stay
                            // as they are.
                            objSimpleAgencyAsset.TotalUsage = objNewSimpleAgency.TotalUsage;
                        }
                        else
                        {
                            enmResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDOperation, Welririx.Core.ResultSeverity.Error, "Failed to get Simple Agency Asset object's reference from Complist in SetInstallableAssetInformation().");
                        }
                    }
                    else
                    {
                        enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NODATAFound, Welririx.Core.ResultSeverity.Error, "No data found against Asset Key " + objNewSimpleAgency.AssetKey + " in SetInstallableAssetInformation().");
                    }
                }
                else
                {
                    enmResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDLoad, Welririx.Core.ResultSeverity.Error, "Failed while loading Simple Agency Asset object in SetInstallableAssetInformation()");
                }
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NOMEMORYAllocation, Welririx.Core.ResultSeverity.Error, "SimpleAgencyAsset New Object is not Created in SetInstallableAssetInformation().");

            }
            return enmResult;
        }

        /// <summary>
        /// This function sets removable asset's information on UI
        /// </summary>
        /// <param name="p_iAssetKey">asset key</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result SetRemovableAssetInformation(int p_iAssetKey)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset objSimpleAgencyAsset = CompList.GetByID(m_BIND_REMOVABLEASSET) as Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset;
            if (objSimpleAgencyAsset != null)
            {
                //Backing up the Status Value
                string strServiceStatusCode = objSimpleAgencyAsset.ServiceStatus.Code;

                // Clear comes before setting the key so no field from the previously bound asset
                // survives into the new load.
                enmResult += objSimpleAgencyAsset.Clear();

                if (enmResult.IsSuccess)
                {
                    objSimpleAgencyAsset.AssetKey = p_iAssetKey;
                    enmResult += objSimpleAgencyAsset.LoadByKey();
                    if (enmResult.IsSuccess)
                    {
                        if(!enmResult.IsNoDataFound)
                        {
                            string strRemovableAssetAddress = Welririx.Core.Business.NullDefault.StringDefault;
                            enmResult += objSimpleAgencyAsset.Address.AsString(ref strRemovableAssetAddress);
                            enmResult += SetControlValue(m_RemovableAssetAddress, strRemovableAssetAddress);
                            enmResult += SetControlValue(m_RemovableAssetPosition, objSimpleAgencyAsset.Position);
                            enmResult += SetControlValue(m_InstalledDate, objSimpleAgencyAsset.InstalledDate);

                            //Restoring the Status Value
                            objSimpleAgencyAsset.ServiceStatus.Code = strServiceStatusCode;
                        }
                        else
                        {
                            enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NODATAFound, Welririx.Core.ResultSeverity.Error, "No data found against Asset Key" + objSimpleAgencyAsset.AssetKey + " in SetRemovableAssetInformation().");
                        }
                    }
                    else
                    {
                        enmResult += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDLoad, Welririx.Core.ResultSeverity.Error, "Failed while loading Simple Agency Asset object in SetRemovableAssetInformation()");
                    }
                }
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NOMEMORYAllocation, Welririx.Core.ResultSeverity.Error, "Failed to get Simple Agency Asset object's reference from Complist in SetRemovableAssetInformation().");
            }
            return enmResult;
        }

        /// <summary>
        /// This function validates exchange date
        /// </summary>
        /// <param name="p_bValidExchangeDate">Valid flag</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result ValidateExchangeDate(out bool p_bValidExchangeDate)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            bool bValidExchangeDate = false;
            Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset objSimpleAgencyAsset = CompList.GetByID(m_BIND_INSTALLABLEASSET) as Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset;
            if (objSimpleAgencyAsset != null)
            {
                // get the data from UI after binding 
                System.DateTime dtExchangeDate = objSimpleAgencyAsset.InstalledDate;
                System.DateTime dtRemovableInstalledDate = Welririx.Core.Business.NullDefault.DateTimeDefault;
                enmResult += GetFormControlValue(m_InstalledDate, ref dtRemovableInstalledDate);
                if (enmResult.IsSuccess)
                {
                    // The form field read here is the removable asset's installed date, while
                    // dtExchangeDate holds the exchange date bound to the installable component;
                    // the check passes only when the exchange date is strictly later (CompareTo
                    // returns 1), so an exchange on the very same instant as the install is
                    // rejected.
                    int iComparison = dtExchangeDate.CompareTo(dtRemovableInstalledDate);
                    if (iComparison == 1)
                    {
                        bValidExchangeDate = true;
                    }
                    else
                    {
                        enmResult += DisplayMessage("InvalidExchangedate", m_ExchangeDate);
                    }
                }
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLCompList, Welririx.Core.ResultSeverity.Error, "Failed to get Simple Agency Asset object's reference from Complist in ValidateExchangeDate().");
            }

            p_bValidExchangeDate = bValidExchangeDate;
            return enmResult;
        }
        
        /// <summary>
        /// This function validates/loads Installable asset id
        /// </summary>
        /// <param name="p_bValidInstallableAssetUnitId">Valid flag</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result ValidateInstallableAssetUnitId(out bool p_bValidInstallableAssetUnitId)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            bool bValidInstallableAssetUnitId = false;
            Welririx.AssetManagement.IAsset objInstallableAsset = CompList.GetByID(m_INSTALLABLEASSET) as Welririx.AssetManagement.IAsset;
            if (objInstallableAsset != null)
            {
                objInstallableAsset.AssetType.AssetType = CurrentAssetType;
                enmResult += objInstallableAsset.LoadAssetByIDandType();
                if (enmResult.IsSuccess)
                {
                    if (!enmResult.IsNoDataFound)
                    {
                        // An AddressKey of 1 or below is treated as "not installed anywhere"; the
                        // removable check uses the mirror test (above 1), so an asset can satisfy
                        // at most one of the two checks.
                        if (objInstallableAsset.Address.AddressKey <= 1)
                        {
                            //validate with exchange date
                            System.DateTime dtExchangeDate = Welririx.Core.Business.NullDefault.DateTimeDefault;
                            enmResult += GetFormControlValue(m_ExchangeDate, ref dtExchangeDate);

                            //Checking expiredate
                            if (objInstallableAsset.ExpireDate > dtExchangeDate || objInstallableAsset.ExpireDate == Welririx.Core.Business.NullDefault.DateTimeDefault)
                            {
                                bValidInstallableAssetUnitId = true;
                            }
                            else
                            {
                                enmResult += DisplayMessage("ExpiredAsset", m_InstallableAssetId);
                            }
                        }
                        else
                        {
                            enmResult += DisplayMessage("InstalledAsset", m_InstallableAssetId);
                        }
                    }
                    else
                    {
                        enmResult += DisplayMessage("InvalidAssetId", m_InstallableAssetId);
                    }
                }
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLCompList, Welririx.Core.ResultSeverity.Error, "Failed while loading from Complist in ValidateInstallableAssetUnitId().");
            }
            p_bValidInstallableAssetUnitId = bValidInstallableAssetUnitId;
            return enmResult;
        }

        /// <summary>
        /// This function validates/loads removable asset id
        /// </summary>
        /// <param name="p_bValidRemovableAssetUnitId">Valid flag</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result ValidateRemovableAssetUnitId(out bool p_bValidRemovableAssetUnitId)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            bool bValidRemovableAssetUnitId = false;
            Welririx.AssetManagement.IAsset objRemovableAsset = CompList.GetByID(m_REMOVABLEASSET) as Welririx.AssetManagement.IAsset;
            if (objRemovableAsset != null)
            {
                objRemovableAsset.AssetType.AssetType = CurrentAssetType;
                enmResult += objRemovableAsset.LoadAssetByIDandType();
                if (enmResult.IsSuccess)
                {
                    if (!enmResult.IsNoDataFound)
                    {
                        // Only an asset with an AddressKey above 1 is accepted as the one being
                        // removed, the mirror of the installable test.
                        if (objRemovableAsset.Address.AddressKey > 1)
                        {
                            bValidRemovableAssetUnitId = true;
                        }
                        else
                        {
                            enmResult += DisplayMessage("NotInstalled", m_RemovableAssetId);
                        }
                    }
                    else
                    {
                        enmResult += DisplayMessage("InvalidAssetId", m_RemovableAssetId);
                    }
                }
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLCompList, Welririx.Core.ResultSeverity.Error, "Failed while loading from Complist in ValidatesRemovableAssetUnitId().");
            }
            p_bValidRemovableAssetUnitId = bValidRemovableAssetUnitId;
            return enmResult;
        }

        /// <summary>
        /// This function validates user input.
        /// </summary>
        /// <param name="p_bValid">Valid flag</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result ValidateUserInput(out bool p_bValid)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;

            bool bValid = true;
            bool bCheckValid = false;
            
            //** Validate if Exchange Date is later than Installed Date.
            enmResult += ValidateExchangeDate(out bCheckValid);
            // Every check reuses bCheckValid as its out flag; bValid is ANDed after each so
            // a single false keeps the whole input invalid.
            bValid &= bCheckValid;
            
            //** Validate Zero reading for installable asset if checkbox not checked then zero reading should be there othgerwise error meaasge.
            if (enmResult.IsSuccess)
            {
                enmResult += ValidateZeroReading(m_InstallableAssetReading, out bCheckValid);
                bValid &= bCheckValid;
            }

            //** Validate Zero readign for Removable asset if checkbox is not checked then zero reading should be there otherwise error message.
            if (enmResult.IsSuccess)
            {
                enmResult += ValidateZeroReading(m_RemovableAssetReading, out bCheckValid);
                bValid &= bCheckValid;
            }

            //** Validate Removable asset id
            if (enmResult.IsSuccess)
            {
                enmResult += ValidateRemovableAssetUnitId(out bCheckValid);
                bValid &= bCheckValid;
            }

            //** Validate Installable asset id if not expired then error message.
            if (enmResult.IsSuccess)
            {
                enmResult += ValidateInstallableAssetUnitId(out bCheckValid);
                bValid &= bCheckValid;
            }

            //** Check Expired asset if checked then perform below operation            
            if (enmResult.IsSuccess)
            {
                bool bExpireAsset = false;
                enmResult += GetFormControlValue(m_EXPIREASSETCheckBox, ref bExpireAsset);
                if (enmResult.IsSuccess)
                {
                    if (bExpireAsset)
                    {
                        enmResult += ValidateExpireDate(out bCheckValid);
                        bValid &= bCheckValid;
                    }
                }
            }
            p_bValid = bValid;
            return enmResult;
        }

        /// <summary>
        /// This function validates if expired date is later than installement dates
        /// </summary>
        /// <param name="bValid">Valid flag</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result ValidateExpireDate(out bool bValid)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            bValid = false;
            System.DateTime dtExpiredDate = Welririx.Core.Business.NullDefault.DateTimeDefault;
            System.DateTime dtExchangeDate = Welririx.Core.Business.NullDefault.DateTimeDefault;
            // The expiry date is compared against the exchange date.
            enmResult += GetFormControlValue(m_ExchangeDate, ref dtExchangeDate);
            enmResult += GetFormControlValue(m_EXPIREDDATEEditBox, ref dtExpiredDate);
            if (enmResult.IsSuccess)
            {
                // Only the date parts are compared, so an expiry on the same calendar day as the
                // exchange is valid whatever the time of day.
                if (dtExpiredDate.Date.CompareTo(dtExchangeDate.Date) >= 0)
                {
                    bValid = true;
                }
                else
                {
                    bValid = false;
                    enmResult += DisplayMessage("InvalidExpireDate", m_EXPIREDDATEEditBox);
                }
            }
            return enmResult;
        }
        /// <summary>
        /// This function validates zero reading.
        /// </summary>
        /// <param name="p_strControlId">Control Id</param>
        /// <param name="p_bValidZeroReading">Valid flag</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result ValidateZeroReading(string p_strControlId, out bool p_bValidZeroReading)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            double dbAssetReading = Welririx.Core.Business.NullDefault.DoubleDefault;
            bool bValidZeroReading = false;
            bool bZeroReading = false;
            if (p_strControlId.Equals(m_InstallableAssetReading))
            {
                enmResult += GetFormControlValue(m_InstallableAssetZeroReading, ref bZeroReading);
                enmResult += GetFormControlValue(m_InstallableAssetReading, ref dbAssetReading);
            }
            else
            {
                enmResult += GetFormControlValue(m_RemovableAssetZeroReading, ref bZeroReading);
                enmResult += GetFormControlValue(m_RemovableAssetReading, ref dbAssetReading);
            }
            if (enmResult.IsSuccess)
            {
                // A zero reading is accepted only when its checkbox is ticked; any non-zero value
                // passes regardless of the box, for example 0 with the box clear fails and 12.5
                // with it clear passes.
                if (bZeroReading || dbAssetReading != 0)
                {
                    bValidZeroReading = true;
                }
                else
                {
                    enmResult += DisplayMessage("InvalidZeroReading", p_strControlId);
                }
            }
            p_bValidZeroReading = bValidZeroReading;
            return enmResult;
        }
        /// <summary>
        /// This fucntion is called when the checkbox value is changed
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnCheckChangeExpireAsset()
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            bool bControlValue = Welririx.Core.Business.NullDefault.BoolDefault;
            string strExpireBy = Welririx.Core.Business.NullDefault.StringDefault;
            System.DateTime dExpireDate = Welririx.Core.Business.NullDefault.DateTimeDefault;
            enmResult += GetFormControlValue(m_EXPIREASSETCheckBox, ref bControlValue);
            if (enmResult.IsSuccess)
            {
                if (bControlValue)
                {
                    // This reads the removable asset, the one whose expiry the checkbox controls.
                    Welririx.AssetManagement.IAsset objRemovableAsset = CompList.GetByID(m_REMOVABLEASSET) as Welririx.AssetManagement.IAsset;
                    if (objRemovableAsset != null)
                    {
                        //** Checking whether Expire By field is blank and DateTime field is empty
                        if (objRemovableAsset.ExpiredBy.EmployeeID.Trim().Equals(Welririx.Core.Business.NullDefault.StringDefault)
                            && objRemovableAsset.ExpireDate.CompareTo(Welririx.Core.Business.NullDefault.DateTimeDefault) == 0)
                        {                            
                            strExpireBy = CurrentUser.Employee.EmployeeID;
                            enmResult += GetFormControlValue(m_ExchangeDate, ref dExpireDate);
                        }
                        else
                        {
                            strExpireBy = objRemovableAsset.ExpiredBy.EmployeeID;
                            dExpireDate = objRemovableAsset.ExpireDate;
                        }
                    }
                    else
                    {
                        enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLCompList, Welririx.Core.ResultSeverity.Error, "Unable to load Asset object from Complist in OnCheckChangeExpireAsset(). ");
                    }
                }
            }
            if (enmResult.IsSuccess)
            {
                enmResult += SetExpireAssetControlValues(bControlValue, strExpireBy, dExpireDate);
            }
            return enmResult;            
        }
        /// <summary>
        /// This function is called when user clicks on expire by editbox
        /// </summary>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnClickExpiredBy()
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            string strExpireBy = Welririx.Core.Business.NullDefault.StringDefault;
            enmResult += GetFormControlValue(m_EXPIREDBYEditBox, ref strExpireBy);
            if (enmResult.IsSuccess)
            {
                // Opens an employee search; the typed value is read but not passed on.
                enmResult += OpenGenericSearchWindow(new Welririx.UI.Web.Events.EventDelegate(OnCloseExpiredBy), true, true, "Welririx.Resources.Employee", "Employee.EmployeeID");
            }
            return enmResult;
        }
        /// <summary>
        /// This function sets expireby control value
        /// </summary>
        /// <param name="p_objEmployee">Employee Object</param>
        /// <returns>Success all goes well else error message.</returns>
        public Welririx.Core.Result OnCloseExpiredBy(params object[] p_objEmployee)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;

            string strExpireBy = Welririx.Core.Business.NullDefault.StringDefault;
            // A close without a grid selection leaves the Expired By box unchanged; a selection
            // without an ID clears it.
            if (p_objEmployee != null && p_objEmployee.Length > 0 && p_objEmployee[0] is Welririx.UI.Web.Controls.GridState )
            {
                Welririx.UI.Web.Controls.GridState objGrid =(Welririx.UI.Web.Controls.GridState)p_objEmployee[0];
                Welririx.UI.Web.Controls.GridState.GridRow objGridRow =  objGrid.SelectedRows[0];    
                object objEmployeeID = objGridRow.Cells["Employee.EmployeeID"].Value;
                if (objEmployeeID != null)
                {
                    strExpireBy = Welririx.Core.Converter.CastToString(objEmployeeID);
                }
                enmResult += SetControlValue(m_EXPIREDBYEditBox, strExpireBy);   
            }
            return enmResult;
        }

        /// <summary>
        /// Function for getting "Expire By" and "ExpireDate" control values and assigning into SimpleAgencyAsset.
        /// </summary>
        /// <param name="p_objSimpleAgencyAsset">SimpleAgenceyAsset</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result GetExpireValuesFromControls(Welririx.AssetManagement.AgencyDefined.ISimpleAgencyAsset p_objSimpleAgencyAsset)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            string strExpireBy = Welririx.Core.Business.NullDefault.StringDefault;
            System.DateTime dExpireDate = Welririx.Core.Business.NullDefault.DateTimeDefault;

            // Getting "Expire By" and "ExpireDate" control values.
            enmResult += GetFormControlValue(m_EXPIREDBYEditBox, ref strExpireBy);
            enmResult += GetFormControlValue(m_EXPIREDDATEEditBox, ref dExpireDate);
            if (enmResult.IsSuccess)
            {
                //Assign Expireby and ExpireDate into SimpleAgencyAsset.
                p_objSimpleAgencyAsset.Asset.ExpiredBy.EmployeeID = strExpireBy;
                p_objSimpleAgencyAsset.Asset.ExpireDate = dExpireDate;
            }
            if (enmResult.IsSuccess)
            {
                p_objSimpleAgencyAsset.ExpireDate = p_objSimpleAgencyAsset.Asset.ExpireDate;
                enmResult += p_objSimpleAgencyAsset.ExpiredBy.CopyFrom(p_objSimpleAgencyAsset.Asset.ExpiredBy);

            }

            return enmResult;
        }
        /// <summary>
        /// This function gets asset based on a asset key
        /// </summary>
        /// <param name="p_iAssetKey">asset key</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result LoadAsset(int p_iAssetKey)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            Welririx.AssetManagement.IAsset objRemovableAsset = CompList.GetByID(m_REMOVABLEASSET) as Welririx.AssetManagement.IAsset;
            if (objRemovableAsset != null)
            {
                // Loads by primary key, not AssetKey as the other loaders do, then shows its
                // expire details.
                objRemovableAsset.PrimaryKey = p_iAssetKey;
                enmResult += objRemovableAsset.LoadByKey();
                if (enmResult.IsSuccess)
                {
                    enmResult += SetAssetInformation(objRemovableAsset);
                }
            }
            else
            {
                enmResult += new Welririx.Core.Result(this, ResultCodesApplet.NULLCompList, Welririx.Core.ResultSeverity.Error, "Unable to load Asset object from Complist in LoadAsset().");
            }
            return enmResult;
        }

        /// <summary>
        /// This function sets Expire Asset Control values
        /// </summary>
        /// <param name="p_bEnable">enable flag</param>
        /// <param name="p_sExpiredBy">Expire by string</param>
        /// <param name="p_dExpiredDate">Expire date</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result SetExpireAssetControlValues(bool p_bEnable, string p_sExpiredBy, System.DateTime p_dExpiredDate)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            // Enabled and Required follow the same flag, so the expire fields are mandatory
            // exactly when they are editable.
            enmResult += SetControlAttribute(m_EXPIREDBYEditBox, "enabled", p_bEnable);
            enmResult += SetControlAttribute(m_EXPIREDBYEditBox, "Required", p_bEnable);
            enmResult += SetControlValue(m_EXPIREDBYEditBox, p_sExpiredBy);
            enmResult += SetControlAttribute(m_EXPIREDDATEEditBox, "enabled", p_bEnable);
            enmResult += SetControlAttribute(m_EXPIREDDATEEditBox, "Required", p_bEnable);
            // A default date shows as an empty box instead of its short date text.
            enmResult += SetControlValue(m_EXPIREDDATEEditBox,p_dExpiredDate == Welririx.Core.Business.NullDefault.DateTimeDefault ? Welririx.Core.Business.NullDefault.StringDefault : p_dExpiredDate.ToShortDateString() );
            return enmResult;
        }

        /// <summary>
        /// This function sets Asset Informatiob
        /// </summary>
        /// <param name="p_objAsset">Asset Object</param>
        /// <returns>Success all goes well else error message.</returns>
        private Welririx.Core.Result SetAssetInformation(Welririx.AssetManagement.IAsset p_objAsset)
        {
            Welririx.Core.Result enmResult = Welririx.Core.Result.Success;
            
            bool bControlValue = Welririx.Core.Business.NullDefault.BoolDefault;
            string strExpireBy = Welririx.Core.Business.NullDefault.StringDefault;
            System.DateTime dExpireDate = Welririx.Core.Business.NullDefault.DateTimeDefault;
            
            //** Checking whether Expire By field and DateTime field are both filled
            if (!p_objAsset.ExpiredBy.EmployeeID.Trim().Equals(Welririx.Core.Business.NullDefault.StringDefault))
            {
                if (p_objAsset.ExpireDate.CompareTo(Welririx.Core.Business.NullDefault.DateTimeDefault) != 0)
                {
                    bControlValue = true;
                    strExpireBy = p_objAsset.ExpiredBy.EmployeeID;
                    dExpireDate = p_objAsset.ExpireDate;
                }                
            }
            enmResult += SetControlValue(m_EXPIREASSETCheckBox, bControlValue);
            if (enmResult.IsSuccess)
            {
                enmResult += SetExpireAssetControlValues(bControlValue, strExpireBy, dExpireDate);
            }
            return enmResult;
        }
        #endregion

        #endregion

        #endregion
    }
}
