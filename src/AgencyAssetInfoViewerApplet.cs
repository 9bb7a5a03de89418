/*
 * Shows an agency-defined asset in a viewer whose page and tab controls depend on the asset type's
 * class (Simple, Network or Segment). InitView loads the asset, stores a class path and page in
 * applet state and opens the window. InitialLoad then fills the tabs, adds optional tabs from the
 * type's attributes, configures the controls and sets button permissions. Components are shared
 * through CompList under fixed IDs. Saving starts at PreUpdateRule, which for Simple assets may
 * open one of two location popups whose buttons close the view passing the name of one of this
 * class's rule methods. DefaultUpdateRule turns known save failures into field messages.
 */
using System;
using System.Collections.Generic;

using System.Web.UI;

using Welririx.Core;
using Welririx.Core.Business;

using Welririx.AssetManagement;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.AssetManagement.AgencyDefined
{
	/// <summary>
	/// Viewer applet for agency-defined assets. It overrides the base viewer's paths, child applet
	/// names, state cleanup, loading and update rules, and it serves as the Moniker target for the
	/// tab pages it creates at runtime.
	/// </summary>
	public class AgencyAssetInfoViewerApplet :Welririx.AssetManagement.AssetInfoViewerApplet
	{
        /// <summary>
        /// CompList IDs. _agencyAsset and _assetLocation are added in SetDefaultValues. _segment is
        /// added only in InitView's Segment branch. _detailComponent is added only after
        /// LoadStructuralDetailPage has injected a page extension.
        /// </summary>
        const string _agencyAsset = "AgencyDefinedAsset";
        const string _assetLocation = "AssetLocation";
        const string _assetType = "AssetType";
        const string _segment = "Segment";
        const string _detailComponent = "detailComponent";

        /// <summary>
        /// Full class names of child applets, handed to the base viewer through the
        /// m_APP_CREATEASSET and m_APP_CREATESERVINSP overrides.
        /// </summary>
        const string _createAssetApplet = "Welririx.AssetManagement.AgencyDefined.AgencyAssetCreateApplet";
        const string _createInspection = "Welririx.AssetManagement.AgencyDefined.CreateInspectionApplet";

        /// <summary>
        /// Page file names. The viewer page name is joined to a class path to form CurrentPage. The
        /// confirm and location popup names are compared with Page.ViewPage in InitialLoad, so
        /// those pages skip tab setup.
        /// </summary>
        const string _assetInfoViewer = "AssetInfoViewer.aspx";
        const string _assetExpireConfirm = "AssetExpireConfirm.aspx";
        const string _assetActivateConfirm = "AssetActivateConfirm.aspx";
        const string _assetLocationPopup = "AssetLocationInfoPopup.aspx";
        const string _assetLocationPopup2 = "AssetLocationInfoPopup2.aspx";

        /// <summary>
        /// Tab pane and tab page IDs. The location, structural and associated IDs belong to pages
        /// that already exist in the pane and are matched in InitialLoad. The remaining IDs are
        /// given to the tabs built at runtime by the Create...Tab methods.
        /// </summary>
        const string _tabPane = "TPViewer";
        const string _tpLocation = "tpLocation";
        const string _tpStructural = "tpStructural";
        const string _tpAssociated = "tpAssociated";
        const string _tpNamePlate = "tpNamePlate";
        const string _tpAttachments = "tpAttachments";
        const string _tpComments = "tpComments";
        const string _tpSafetyMessages = "tpSafetyMessages";
        const string _tpInOutMains = "tpInOutMains";
        const string _tpComponents = "tpComponents";
        const string _tpSubunits = "tpSubunits";

        /// <summary>
        /// Class path fragments, chosen in InitView. Each is joined to a page or .ascx name, so a
        /// Simple asset gets CurrentPage "/Simple/Simple" + "AssetInfoViewer.aspx" =
        /// "/Simple/SimpleAssetInfoViewer.aspx".
        /// </summary>
        const string _simplePath = "/Simple/Simple";
        const string _networkPath = "/Network/Network";
        const string _segmentPath = "/Segment/Segment";
        /// <summary>
        /// Tab user control file names. Each is loaded as PagePath + ClassPath + name, for example
        /// PagePath + "/Network/Network" + "AssetInfoViewer_Location.ascx" for a Network asset's
        /// location tab.
        /// </summary>
        const string _assetAssociatedTab = "AssetInfoViewer_Associated.ascx";
        const string _assetStructuralTab = "AssetInfoViewer_Structural.ascx";
        const string _assetLocationTab = "AssetInfoViewer_Location.ascx";
        const string _assetCommentsTab = "AssetInfoViewer_Comments.ascx";
        const string _assetAttachmentTab = "AssetInfoViewer_Attachment.ascx";
        const string _assetNamePlateTab = "AssetInfoViewer_NamePlate.ascx";
        const string _assetSafetyMessagesTab = "AssetInfoViewer_SafetyMessages.ascx";
        const string _assetInOutMainsTab = "AssetInfoViewer_InOutMains.ascx";
        const string _assetComponentsTab = "AssetInfoViewer_Components.ascx";
        const string _assetSubunitsTab = "AssetInfoViewer_Subunits.ascx";

        /// <summary>
        /// Control IDs for the header group box, the action button and the action menu items that
        /// SetButtonPermissions hides.
        /// </summary>
        const string _groupBoxHeader = "gbHeader";
        const string _actionButton = "btnAction";
        const string _actionMenuItemActivate = "ActionActivate";
        const string _actionMenuItemExpire = "ActionExpire";
        const string _actionMenuItemDuplicate = "ActionDuplicate";
        const string _actionMenuItemCreateInsp = "ActionCreateInsp";

        /// <summary>
        /// Keys in applet state for the three state-backed properties below. CleanUpStateSettings
        /// clears all three keys.
        /// </summary>
        const string _currPageStateId = "CurrentPage";
        const string _classPath = "ClassPath";
        const string _accessId = "AccessID";

        /// <summary>
        /// Edit access ID of the asset type. SetButtonPermissions stores it at the end of
        /// InitialLoad, and the tab rules copy it into their grids' edit, delete and add access
        /// IDs, so those rules depend on InitialLoad having run first.
        /// </summary>
        private int EditAccessId
        {
            get { return (int)GetStateValue(_accessId); }
            set { SaveStateValue(_accessId, value); }
        }

        /// <summary>
        /// Full URL of the class-specific viewer page. It is valid only after InitView has stored
        /// CurrentPage.
        /// </summary>
        private string InfoViewerPageURL
        {
            get { return PagePath + CurrentPage; }
        }

        /// <summary>
        /// Class path fragment (for example "/Segment/Segment") set in InitView. It is read when
        /// building every tab control path in InitialLoad and the Rule_swp methods.
        /// </summary>
        private string ClassPath
        {
            get { return (string)GetStateValue(_classPath); }
            set { SaveStateValue(_classPath, value); }
        }

        /// <summary>
        /// Page under the class path, for example "/Simple/SimpleAssetInfoViewer.aspx". It is set
        /// in InitView next to ClassPath.
        /// </summary>
        private string CurrentPage
        {
            get { return (string)GetStateValue(_currPageStateId); }
            set { SaveStateValue(_currPageStateId, value); }
        }

        /// <summary>
        /// Applet folder, relative to PagePath. PreUpdateRule adds it to PagePath to build the
        /// location popup URLs.
        /// </summary>
        protected override string appletPath
        {
            get
            {
                return "/../../AssetManagementApplet/";
            }

        }

        protected override string m_APP_CREATESERVINSP
        {
            get
            {
                return _createInspection;
            }
        }

        protected override string m_APP_CREATEASSET
        {
            get
            {
                return _createAssetApplet;
            }
        }

        /// <summary>
        /// Gives the base viewer the class-specific page URL, so it depends on InitView having set
        /// CurrentPage.
        /// </summary>
        protected override string m_PAGE_INFOVIEWER
        {
            get
            {
                return InfoViewerPageURL;
            }
        }

        /// <summary>
        /// The base cleanup runs first, then the three keys this class adds are removed from applet
        /// state.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(_currPageStateId);
            ClearStateValue(_classPath);
            ClearStateValue(_accessId);
        }

        /// <summary>
        /// Runs the base defaults first. The new asset and location components are added to
        /// CompList only if that succeeded and only when creation returned a component.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            result += base.SetDefaultValues();
            if (result.IsSuccess)
            {
                IAgencyDefinedAsset newAsset = Welririx.Core.ServerApplication.NewComponent<IAgencyDefinedAsset>();

                if (null != newAsset)
                    CompList.Add(newAsset, _agencyAsset);

                IAssetLocation location = NewComponent<IAssetLocation>();
                if (null != location)
                    CompList.Add(location, _assetLocation);
            }

            return result;
        }

        /// <summary>
        /// Loads the asset for objKey, picks the class path and page from its type's class, and
        /// opens the viewer window sized by Width and Height.
        /// </summary>
        public override Result InitView(object objKey)
        {
            Result result = Result.Success;

            // The base viewer is initialised with the key and the CompList ID of the asset
            // component. Everything below runs only if that succeeds.
            result += this.InitInfoViewer(objKey, _agencyAsset);

            if (result.IsSuccess)
            {
                int assetKey = Converter.CastToInt(objKey);

                IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);
                asset.AssetKey = assetKey;
                result += asset.LoadByKey();

                // A key that matches no row gives a success result marked no-data-found. That case
                // goes to the message box, so the window opens only for an asset that actually
                // loaded.
                if (result.IsSuccess && !result.IsNoDataFound)
                {
                    // Any class other than Network and Segment, including values not listed here,
                    // uses the Simple path.
                    switch (asset.AssetType.Class)
                    {
                        case AssetTypeClass.Simple:
                            ClassPath = _simplePath;
                            CurrentPage = ClassPath + _assetInfoViewer;
                            break;
                        case AssetTypeClass.Network:
                            ClassPath = _networkPath;
                            CurrentPage = ClassPath + _assetInfoViewer;
                            break;
                        case AssetTypeClass.Segment:
                            // A Segment asset also gets its own segment component, loaded by the
                            // asset's ID and type. ReloadSegment and PopupClosed read it later
                            // through _segment.
                            ISegment segment = Welririx.Core.ServerApplication.NewComponent<ISegment>();

                            if (null != segment)
                            {
                                CompList.Add(segment, _segment);

                                segment.ID = asset.ID;
                                segment.AssetType = asset.AssetType;
                                // The segment load result is added to the total, but the window
                                // below still opens whatever that result is.
                                result += segment.LoadByID();
                            }

                            ClassPath = _segmentPath;
                            CurrentPage = ClassPath + _assetInfoViewer;
                            break;
                        default:
                            ClassPath = _simplePath;
                            CurrentPage = ClassPath + _assetInfoViewer;
                            break;
                    }

                    // ClassPath and CurrentPage must be stored before this call, because
                    // InfoViewerPageURL is built from them.
                    result += OpenWindow(InfoViewerPageURL, Width, Height);
                }
                else
                    OpenMessageBox("Could not open InfoViewer: failed to load Asset.");
            }
            return result;
        }

        /// <summary>
        /// Builds the opened page, and does so only for an asset that is already loaded. The tab,
        /// header, attribute and unit-of-measure setup is skipped on the confirm and location popup
        /// pages. The base load and the button permissions run for every page.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

            if (asset.IsLoaded)
            {
                // The expire and activate confirm pages and both location popup pages share this
                // applet but have no tab pane to set up.
                if (Page.ViewPage != _assetExpireConfirm
                    && Page.ViewPage != _assetActivateConfirm
                    && Page.ViewPage != _assetLocationPopup
                    && Page.ViewPage != _assetLocationPopup2)
                {
                    //Load the AssetType Atributes
                    if (AssetTypeAttributes == null)
                        result += LoadAssetTypeAttributes(asset.AssetType);

                    // The header shows the asset type's description as its title.
                    GroupBox gbHeader = (GroupBox)FindControl(_groupBoxHeader);
                    gbHeader.GroupBoxTitle = asset.AssetType.Description;

                    //Configure Tabs
                    TabPane tp = (TabPane)FindControl(_tabPane);
                    // Only the three fixed tab IDs get content here. Every page in the pane still
                    // gets this applet's instance ID.
                    if (null != tp)
                    {
                        foreach (TabPage page in tp.Controls)
                        {
                            page.AppletId = VContext.InstanceId;

                            switch (page.ID)
                            {
                                case _tpLocation:
                                    result += page.LoadContent(PagePath + ClassPath + _assetLocationTab);
                                    break;

                                case _tpAssociated:

                                    result += page.LoadContent(PagePath + ClassPath + _assetAssociatedTab);
                                    break;

                                case _tpStructural:

                                    // The structural tab loads its class-specific control first.
                                    // LoadStructuralDetailPage needs that content in place,
                                    // because it attaches the detail extension to the page's last
                                    // child control.
                                    result += page.LoadContent(PagePath + ClassPath + _assetStructuralTab);

                                    //See if the asset type has a detail component
                                    if (result.IsSuccess)
                                        result += LoadStructuralDetailPage(page);

                                    break;
                            }
                        }
                    }

                    // Sets type codes and lists on the asset controls before ConfigureViewer adds
                    // tabs and shows attribute controls.
                    SetAssetTypeCode(asset.AssetType);

                    //populate attributes specific to the asset type
                    if (result.IsSuccess)
                        result += ConfigureViewer(asset.AssetType, tp);


                    // The unit-of-measure boxes are loaded even when earlier steps failed.
                    result += InitializeUOMDDB(asset.AssetType);
                }

                // Only the second location popup shows the asset's stored location values in its
                // edit boxes.
                if (Page.ViewPage == _assetLocationPopup2)
                    SetLocationFieldsOnPopupApplet();

                // The base load gets the asset key and type code, and its result joins the total.
                result += base.InitialLoad(asset.AssetKey, asset.AssetType.AssetType);

                // Runs last. It also stores EditAccessId, which the tab rules read.
                result += SetButtonPermissions(asset);
            }

            return result;
        }

        /// <summary>
        /// Validates child applets, checks Network endpoints, runs the base update, and maps known
        /// save failures to a localized validation message on the offending field.
        /// </summary>
        public override Result DefaultUpdateRule()
        {
            Result result = Result.Success;

            // The validation result replaces the starting value. Only a success whose severity is
            // exactly Information goes on, so a success that carries a higher severity is returned
            // as it is, with no save.
            result = ValidateChildApplets();

            if (result.IsSuccess && result.Severity == ResultSeverity.Information)
            {
                IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

                if (null != asset)
                {
                    bool endPointUpdateSuccess = true;

                    //Check if buld from and to endpoints are the same
                    if (asset.AssetType.Class == AssetTypeClass.Network
                        && asset.UnitIDAsset.ID.Equals(asset.UnitID2Asset.ID))
                    {
                        if (asset.UnitIDAsset.AssetKey.Equals(asset.UnitID2Asset.AssetKey))
                        {
                            endPointUpdateSuccess = false;
                            string error = "ToFromSameEndpoints";

                            // error starts as the string ID, and the localized text is loaded into
                            // it before it is shown.
                            result += LoadLocalString(ref error, "ToFromSameEndpoints");

                            OpenMessageBox(error);
                        }
                    }

                    // The base update runs only when the endpoint check passed. Its result joins
                    // the validation result.
                    if (endPointUpdateSuccess)
                        result += base.DefaultUpdateRule();

                    //handle buld-specific database restraints
                    if (!result.IsSuccess)
                    {
                        // The mapping below applies only to failures of the base update, not to a
                        // failure while loading the endpoint message.
                        if (endPointUpdateSuccess)
                        {
                            string localeID = "";
                            string childCntrlID = "";

                            switch (result.Code)
                            {
                                // IDNotUnique means the ID already exists. The field it points to depends
                                // on the asset class. Any other class leaves localeID empty, so
                                // the original failure result is returned unchanged.
                                case AgencyBaseAsset.IDNotUnique:
                                    switch (asset.AssetType.Class)
                                    {
                                        case AssetTypeClass.Simple:
                                            childCntrlID = "EBUnitID";
                                            localeID = "IDExists";
                                            break;

                                        case AssetTypeClass.Network:
                                            childCntrlID = "EBParLineNo";
                                            localeID = "IDExists";
                                            break;

                                        case AssetTypeClass.Segment:
                                            childCntrlID = "EBSegmentID";
                                            localeID = "SegmentIDExists";
                                            break;
                                    }
                                    break;

                                // The position codes are install position failures, and all
                                // of them point to the EBPosition field.
                                case SimpleAgencyAsset.PositionCodes.NoPositionFound:
                                    localeID = "NoPositionFound";
                                    childCntrlID = "EBPosition";
                                    break;

                                case SimpleAgencyAsset.PositionCodes.PositionExceedsMax:
                                    localeID = "PositionExceedsMax";
                                    childCntrlID = "EBPosition";
                                    break;

                                case SimpleAgencyAsset.PositionCodes.PositionIsOccupied:
                                    localeID = "PositionIsOccupied";
                                    childCntrlID = "EBPosition";
                                    break;

                                case SimpleAgencyAsset.PositionCodes.PositionNotValid:
                                    localeID = "PositionNotValid";
                                    childCntrlID = "EBPosition";
                                    break;

                            }
                            // When a code is mapped, the failure is replaced: result is reset and
                            // holds only the message load. For example, a Segment asset with
                            // IDNotUnique puts the "SegmentIDExists" text on the decorated
                            // EBSegmentID control, and the method returns a success unless that
                            // text fails to load.
                            if (!String.IsNullOrEmpty(localeID))
                            {
                                result = Result.Success;
                                string error = "";
                                result += ServerApplication.Strings.LoadLocalString(ref error, this, localeID);

                                if (result.IsSuccess)
                                    SetValidationMessage(GetDecoratedName(childCntrlID), error);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// After the base viewer moves to the next asset, reloads the data that belongs to the new
        /// asset: the structural detail, the segment, and the in/out mains grid when that grid has
        /// state.
        /// </summary>
        public override Result InfoNextButtonClicked(object val, bool windowClosed)
        {
            Result result = Result.Success;

            // The base result is replaced by ReloadAssetTypeDetail's result, and each later step
            // runs only while the result is still a success.
            result = base.InfoNextButtonClicked(val, windowClosed);

            if (result.IsSuccess)
                result = ReloadAssetTypeDetail();

            if (result.IsSuccess)
                result += ReloadSegment();

            if (result.IsSuccess)
            {
                // The in/out mains grid is reloaded only when the decorated name resolves and a
                // grid state exists for it, so assets without that tab skip it.
                string gcInOutMainsSuffix = GetDecoratedName("gdInOutMains");
                if (null != gcInOutMainsSuffix)
                {
                    GridState gsInOutMains = (GridState)GetControlValue(gcInOutMainsSuffix);
                    if (null != gsInOutMains && result.IsSuccess)
                        result += LoadInOutMainsGrid();
                }
            }

            return result;
        }

        /// <summary>
        /// Reloads the structural detail component for the asset now shown and adds it to the
        /// default asset's children. It does nothing when the type has no detail page class or no
        /// page extension is found for it.
        /// </summary>
        private Result ReloadAssetTypeDetail()
        {
            Result result = Result.Success;

            IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

            //Load the structural detail if there is one
            if (!String.IsNullOrEmpty(asset.AssetType.DetailPageClass))
            {
                AgencyPageExtension extension = null;
                Welririx.Core.ServerApplication.GetPageExtension(asset.AssetType.DetailPageClass, ref extension);
                if (null == extension)
                    return result;

                // This is the component that LoadStructuralDetailPage stored. If none was stored,
                // the null fails both type checks below and the method returns the not-enhanced
                // error.
                IComponent childComponent = CompList.GetById<IComponent>(_detailComponent);

                // The parent key is read from the default asset through the extension's
                // ParentProperty name.
                object parentKeyValue = asset.GetDefaultAsset().GetProperty(extension.ParentProperty);

                if (childComponent is IEnhancedComponentCollection)
                {
                    // A collection is filtered by setting its ChildProperty to the parent key
                    // before it loads. An empty parent key gives a no-data result and leaves the
                    // collection unloaded.
                    if (!Component.IsEmptyValue(parentKeyValue))
                    {
                        result = childComponent.SetProperty(extension.ChildProperty, parentKeyValue);

                        result += childComponent.Load();
                    }
                    else
                        result = Result.NoDataFound;
                }
                else if (childComponent is IEnhancedComponent)
                {
                    // A single enhanced component loads itself from the parent key directly.
                    result = ((IEnhancedComponent)childComponent).LoadForParent(parentKeyValue);
                }
                else
                    result = new Result(21, "Structual detail type is not an enhanced component");

                // The child is attached only when it loaded real data, so a no-data result leaves
                // the children unchanged.
                if (result.IsSuccess && !result.IsNoDataFound)
                    asset.GetDefaultAsset().Children.Add(childComponent);
            }

            return result;
        }

        /// <summary>
        /// A segment asset's _segment item is loaded again for the asset now shown, so that the
        /// description beside its ID (ebIDDesc) is its own.
        /// </summary>
        private Result ReloadSegment()
        {
            Result result = Result.Success;

            // _segment is added to CompList only by InitView's Segment branch. The null check lets
            // assets of the other classes pass through.
            ISegment segment = (ISegment)CompList.GetByID(_segment);

            if (null != segment)
            {
                IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

                // The segment is reloaded by the current asset's ID. Its asset type is left as it
                // was.
                segment.ID = asset.ID;
                result += segment.LoadByID();
            }

            return result;
        }

        /// <summary>
        /// Reloads the detail, the segment and the in/out mains grid in the same order and under
        /// the same success checks as InfoNextButtonClicked, after the base viewer moves to the
        /// previous asset.
        /// </summary>
        public override Result InfoPreviousButtonClicked(object val, bool windowClosed)
        {
            Result result = Result.Success;

            result = base.InfoPreviousButtonClicked(val, windowClosed);

            if (result.IsSuccess)
                result = ReloadAssetTypeDetail();

            if (result.IsSuccess)
                result += ReloadSegment();

            if (result.IsSuccess)
            {
                string gcInOutMainsSuffix = GetDecoratedName("gdInOutMains");
                if (null != gcInOutMainsSuffix)
                {
                    GridState gsInOutMains = (GridState)GetControlValue(gcInOutMainsSuffix);
                    if (null != gsInOutMains && result.IsSuccess)
                        result += LoadInOutMainsGrid();
                }
            }

            return result;
        }

        /// <summary>
        /// Adds the optional tabs that the type's attributes call for, then shows the controls that
        /// belong to its attribute types. Tabs are appended in the order of these checks:
        /// Components, Safety Messages, Attachments, Nameplate, Subunits, In/Out Mains.
        /// </summary>
        private Result ConfigureViewer(IAssetType assetType, TabPane tp)
        {
            Result result = Result.Success;

            //Build Components Tabs
            if (AssetTypeAttributes.Contains("Components"))
                result += CreateComponentsTab(tp);

            //Build Safety Messages Tabs
            if (AssetTypeAttributes.Contains("SafetyMsg"))
                result += CreateSafetyMessagesTab(tp);

            //Build Attachments Tabs
            if (AssetTypeAttributes.Contains("Attachmnts"))
                result += CreateAttachmentsTab(tp);

            //Build Nameplate Tabs
            if (AssetTypeAttributes.Contains("Nameplate"))
                result += CreateNameplateTab(tp);

            //Build SubUnit Tabs
            if (AssetTypeAttributes.Contains("Subunit"))
                result += CreateSubunitsTab(tp);

            //Build In/Out Mains Tab
            if (AssetTypeClass.Simple == assetType.Class && CanDisplayInOutTab(assetType))
                result += CreateInOutMainsTab(tp);

            //configure the rest of the attributes if the asset only has attributes
            foreach (IAssetTypeAttribute assetTypeAttribute in assetType.Attributes)
            {
                // A new dictionary is built on every pass. Attribute type codes with no entry are
                // skipped, and this loop only shows controls, never hides them. For example, a
                // "Usage" attribute shows EBTotalUsage and EBTotalUsageUOM.
                System.Collections.Generic.IDictionary<string, System.Collections.Generic.IList<string>> dictionary = LoadAttributeControlDictionary();

                if (dictionary.ContainsKey(assetTypeAttribute.Attribute.AttributeType.Code))
                {
                    System.Collections.Generic.IList<string> controls = dictionary[assetTypeAttribute.Attribute.AttributeType.Code];

                    foreach (string ctrlName in controls)
                    {
                        SetControlVisibility(ctrlName, true);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sets visibility only on grids, edit boxes and asset controls. A name that finds nothing,
        /// or finds another type of control, is ignored.
        /// </summary>
        private void SetControlVisibility(string ctrlName, bool visible)
        {
            object obj = FindControl(ctrlName);

            if (null != obj)
            {
                if (obj is Grid)
                {
                    Grid grd = (Grid)obj;
                    grd.Visible = visible;
                }
                if (obj is EditBox)
                {
                    EditBox eb = (EditBox)obj;
                    eb.Visible = visible;
                }
                if (obj is AssetControl)
                {
                    AssetControl ac = (AssetControl)obj;
                    ac.Visible = visible;
                }
            }
        }

        /// <summary>
        /// This method creates a dictionary that internally maps user-defined attributes to their 
        /// corresponding display controls on the asset info viewer.
        /// For example, attribute named "Subunit" is equal to control named "ACSubunitOF".
        /// </summary>
        /// <returns></returns>
        private IDictionary<string, IList<string>> LoadAttributeControlDictionary()
        {
            // The keys are attribute type codes, as matched in ConfigureViewer. Each value is a
            // comma-separated list of control IDs split into a list, so "Usage" maps to two
            // controls and the others map to one.
            Dictionary<string, IList<string>> attContDict = new Dictionary<string, IList<string>>();

            attContDict.Add("Subunit", "ACSubunitOF".Split(','));
            attContDict.Add("Usage", "EBTotalUsage,EBTotalUsageUOM".Split(','));
            attContDict.Add("Install", "EBPosition".Split(','));
            attContDict.Add("UsageArea", "ACUsageArea".Split(','));

            return attContDict;
        }

        /// <summary>
        /// Injects the asset type's structural detail page extension into the structural tab and
        /// stores its child component as _detailComponent. It does nothing unless the tab has
        /// content, the type names a detail page class and an extension is found for it.
        /// </summary>
        private Result LoadStructuralDetailPage(TabPage tp)
        {
            Result result = Result.Success;

            //Check that the page should load
            if (tp.Controls.Count > 0)
            {
                IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

                if (!String.IsNullOrEmpty(asset.AssetType.DetailPageClass))
                {
                    AgencyPageExtension extension = null;
                    Welririx.Core.ServerApplication.GetPageExtension(asset.AssetType.DetailPageClass, ref extension);

                    //--MUST BE ABLE TO DISPLAY
                    if (null != extension)
                    {
                        // The extension is tied to the default asset and its CompList ID before it
                        // is added. ReloadAssetTypeDetail later reads ParentProperty and
                        // ChildProperty from the same extension type.
                        extension.ParentComponent = asset.GetDefaultAsset();
                        extension.ParentCompListID = _agencyAsset;

                        Control control = null;
                        // The extension goes into the last child control of the tab page, which
                        // holds the content loaded by InitialLoad.
                        ControlCollection collection = tp.Controls[tp.Controls.Count - 1].Controls;
                        int iDefaultTabindex = 0;

                        // The lowest control in that container supplies a starting tab index. The
                        // index is raised by 2 and passed by ref to AddPageExtension.
                        result += ServerControlUtils.FindLowestControl(collection, out control, out iDefaultTabindex);

                        if (result.IsSuccess)
                        {
                            iDefaultTabindex += 2;

                            bool errorFound = false;

                            // The control ID is built from the extension's applet name, so an
                            // applet named "Pump" gives "AgencyUCC_Pump_Structural".
                            result += ServerControlUtils.AddPageExtension(extension,
                                tp.Controls[tp.Controls.Count - 1],
                                "AgencyUCC_" + extension.AppletName + "_Structural",
                                false, null, "", ref iDefaultTabindex, ref errorFound);

                            if (result.IsSuccess)
                            {
                                // Stored only after a successful add, so ReloadAssetTypeDetail
                                // finds a child component only when the extension is on the page.
                                CompList.Add(extension.ChildComponent, _detailComponent);

                                // Disables every control on the page form, not just the structural
                                // tab, including the controls the extension has just added.
                                DisableAllControls(Page.Form);

                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gives the asset controls the type code they look up with. Site, complex and usage area
        /// get it for every class. Simple and Network assets set further controls, and Segment
        /// assets set only the common three.
        /// </summary>
        private void SetAssetTypeCode(IAssetType assetType)
        {
            SetAssetControlAssetType("ACSite", assetType.AssetType);
            SetAssetControlAssetType("ACComplex", assetType.AssetType);
            SetAssetControlAssetType("ACUsageArea", assetType.AssetType);

            switch (assetType.Class)
            {
                case AssetTypeClass.Simple:
                    SetAssetControlAssetType("ACSubunitOF", assetType.AssetType);

                    // The subunit control also gets the type code as a string, used as its asset
                    // type list.
                    SetAssetControlAssetTypeList("ACSubunitOF", assetType.AssetType.ToString());

                    SetAssetControlAssetType("ACServiceLine", assetType.AssetType);

                    SetAssetControlAssetType("ACNetwork", assetType.AssetType);
                    SetAssetControlAssetType("ACStreetSegment", assetType.AssetType);
                    SetAssetControlAssetType("ACRailSegment", assetType.AssetType);
                    SetAssetControlAssetType("ACIntersection", assetType.AssetType);
                    break;
                case AssetTypeClass.Network:
                    // The Network from/to endpoint controls take the list ID from the type's
                    // configuration instead of a type code.
                    SetAssetControlAssetListID("ACNetworkFrom", assetType.AssetTypeConfiguration.AssetTypeListId);
                    SetAssetControlAssetListID("ACNetworkTo", assetType.AssetTypeConfiguration.AssetTypeListId);
                    SetAssetControlAssetType("ACStreetSegment", assetType.AssetType);
                    SetAssetControlAssetType("ACRailSegment", assetType.AssetType);
                    break;
            }
        }

        /// <summary>
        /// Sets AssetTypeCode on the named asset control. A name that finds no control is skipped,
        /// and a found control is cast to AssetControl.
        /// </summary>
        private void SetAssetControlAssetType(string cntrlID, int assetType)
        {
            Welririx.UI.Web.Controls.AssetControl ac =
                (Welririx.UI.Web.Controls.AssetControl)FindControl(cntrlID);
            if (null != ac)
            {
                ac.AssetTypeCode = assetType;
            }
        }

        /// <summary>
        /// Sets the AssetTypeList string on the named asset control, skipping it when the control
        /// is not found.
        /// </summary>
        private void SetAssetControlAssetTypeList(string cntrlID, string assetTypeListID)
        {
            Welririx.UI.Web.Controls.AssetControl ac =
                (Welririx.UI.Web.Controls.AssetControl)FindControl(cntrlID);
            if (null != ac)
            {
                ac.AssetTypeList = assetTypeListID;
            }
        }

        /// <summary>
        /// Sets the AssetListID on the named asset control, skipping it when the control is not
        /// found.
        /// </summary>
        private void SetAssetControlAssetListID(string cntrlID, string assetTypeListID)
        {
            Welririx.UI.Web.Controls.AssetControl ac =
                (Welririx.UI.Web.Controls.AssetControl)FindControl(cntrlID);
            if (null != ac)
            {
                ac.AssetListID = assetTypeListID;
            }
        }

        /// <summary>
        /// Fills the unit-of-measure drop-downs, each with the unit group named in its second
        /// argument. Six boxes are common to all classes and the rest depend on the class. Results
        /// accumulate, so one failing box does not stop the others.
        /// </summary>
        private Result InitializeUOMDDB(IAssetType assetType)
        {
            Result result = Result.Success;

            result += LoadUOMDropDownBox("ddbLengthUOM", "LENGTH");
            result += LoadUOMDropDownBox("ddbWidthUOM", "LENGTH");
            result += LoadUOMDropDownBox("ddbHeightUOM", "LENGTH");
            result += LoadUOMDropDownBox("ddbDiameterUOM", "LENGTH");
            result += LoadUOMDropDownBox("ddbWeightUOM", "WEIGHT");
            result += LoadUOMDropDownBox("ddbExpectLifeUOM", "TIME");

            switch (assetType.Class)
            {
                case AssetTypeClass.Simple:

                    result += LoadUOMDropDownBox("ddbDepthUOM", "LENGTH");
                    result += LoadUOMDropDownBox("ddbElevationUOM", "LENGTH");

                    break;

                // Network and Segment share the from/to depth and elevation boxes. Only Network
                // adds slope, and only Segment adds the from/to reference boxes.
                case AssetTypeClass.Network:

                    result += LoadUOMDropDownBox("ddbFromDepthUOM", "LENGTH");
                    result += LoadUOMDropDownBox("ddbToDepthUOM", "LENGTH");
                    result += LoadUOMDropDownBox("ddbToElevationUOM", "LENGTH");
                    result += LoadUOMDropDownBox("ddbFromElevationUOM", "LENGTH");
                    result += LoadUOMDropDownBox("ddbSlopeUOM", "LENGTH");

                    break;

                case AssetTypeClass.Segment:

                    result += LoadUOMDropDownBox("ddbFromDepthUOM", "LENGTH");
                    result += LoadUOMDropDownBox("ddbToDepthUOM", "LENGTH");
                    result += LoadUOMDropDownBox("ddbToElevationUOM", "LENGTH");
                    result += LoadUOMDropDownBox("ddbFromElevationUOM", "LENGTH");

                    result += LoadUOMDropDownBox("ddbFromReferenceUOM", "LENGTH");
                    result += LoadUOMDropDownBox("ddbToReferenceUOM", "LENGTH");
                    break;
            }
            return result;
        }

        /// <summary>
        /// Adds a safety messages tab with a localized title. Method names Rule_swpSafetyMessage
        /// and Moniker names this type, which ties the tab to the public rule below that fills it.
        /// The tab is added even if the title fails to load, and the failure joins the result.
        /// </summary>
        private Result CreateSafetyMessagesTab(TabPane pane)
        {
            Result result = Result.Success;
            string tabTitleId = "SafetyMsgTabTitle";

            string displayTitle = "";

            result += ServerApplication.Strings.LoadLocalString(ref displayTitle, this, tabTitleId);

            TabPage swpSafetyMessage = new TabPage();

            swpSafetyMessage.Icon = "AssetManagement/TabPanes/15x13_Failures.gif";
            swpSafetyMessage.Method = "Rule_swpSafetyMessage";
            swpSafetyMessage.Moniker = GetType().ToString();
            swpSafetyMessage.Title = displayTitle;
            swpSafetyMessage.AppletId = VContext.InstanceId;

            swpSafetyMessage.ID = _tpSafetyMessages;

            // The page is created empty. Its content comes later from Rule_swpSafetyMessage.
            pane.Pages.Add(swpSafetyMessage);
            return result;
        }

        /// <summary>
        /// Adds the nameplate tab in the same way as the safety messages tab, with
        /// Rule_swpNamePlate as its filling rule.
        /// </summary>
        private Result CreateNameplateTab(TabPane pane)
        {
            Result result = Result.Success;
            string tabTitleId = "NamePlateTabTitle";

            string displayTitle = "";

            result += ServerApplication.Strings.LoadLocalString(ref displayTitle, this, tabTitleId);

            TabPage swpNamePlate = new TabPage();

            swpNamePlate.Icon = "AssetManagement/TabPanes/15x13_NamePlate.gif";
            swpNamePlate.Method = "Rule_swpNamePlate";
            swpNamePlate.Moniker = GetType().ToString();
            swpNamePlate.Title = displayTitle;
            swpNamePlate.AppletId = VContext.InstanceId;

            swpNamePlate.ID = _tpNamePlate;

            pane.Pages.Add(swpNamePlate);
            return result;
        }

        /// <summary>
        /// Adds the attachments tab, filled later by Rule_swpAttach.
        /// </summary>
        private Result CreateAttachmentsTab(TabPane pane)
        {
            Result result = Result.Success;
            string tabTitleId = "AttchTabTitle";

            string displayTitle = "";

            result += ServerApplication.Strings.LoadLocalString(ref displayTitle, this, tabTitleId);

            TabPage swpAttach = new TabPage();

            swpAttach.Icon = "AssetManagement/TabPanes/15x13_Attachments.gif";
            swpAttach.Method = "Rule_swpAttach";
            swpAttach.Moniker = GetType().ToString();
            swpAttach.Title = displayTitle;
            swpAttach.AppletId = VContext.InstanceId;

            swpAttach.ID = _tpAttachments;

            pane.Pages.Add(swpAttach);
            return result;
        }

        /// <summary>
        /// Adds the in/out mains tab, filled later by Rule_swpInOutMains. ConfigureViewer calls
        /// this only for Simple assets that pass CanDisplayInOutTab.
        /// </summary>
        private Result CreateInOutMainsTab(TabPane pane)
        {
            Result result = Result.Success;
            string tabTitleId = "InOutTabTitle";

            string displayTitle = "";

            result += ServerApplication.Strings.LoadLocalString(ref displayTitle, this, tabTitleId);

            TabPage swpInOutMains = new TabPage();

            swpInOutMains.Icon = "AssetManagement/TabPanes/15x13_WaterMain.gif";
            swpInOutMains.Method = "Rule_swpInOutMains";
            swpInOutMains.Moniker = GetType().ToString();
            swpInOutMains.Title = displayTitle;
            swpInOutMains.AppletId = VContext.InstanceId;

            swpInOutMains.ID = _tpInOutMains;

            pane.Pages.Add(swpInOutMains);
            return result;
        }

        /// <summary>
        /// Adds the components tab, filled later by Rule_swpComponents.
        /// </summary>
        private Result CreateComponentsTab(TabPane pane)
        {
            Result result = Result.Success;
            string tabTitleId = "CompTabTitle";

            string displayTitle = "";

            result += ServerApplication.Strings.LoadLocalString(ref displayTitle, this, tabTitleId);

            TabPage swpComponents = new TabPage();

            swpComponents.Icon = "AssetManagement/TabPanes/15x13_Components.gif";
            swpComponents.Method = "Rule_swpComponents";
            swpComponents.Moniker = GetType().ToString();
            swpComponents.Title = displayTitle;
            swpComponents.AppletId = VContext.InstanceId;

            swpComponents.ID = _tpComponents;

            pane.Pages.Add(swpComponents);
            return result;
        }

        /// <summary>
        /// Adds the subunits tab, filled later by Rule_swpSubunits.
        /// </summary>
        private Result CreateSubunitsTab(TabPane pane)
        {
            Result result = Result.Success;
            string tabTitleId = "SubunitsTabTitle";

            string displayTitle = "";

            result += ServerApplication.Strings.LoadLocalString(ref displayTitle, this, tabTitleId);

            TabPage swpSubunits = new TabPage();

            swpSubunits.Icon = "AssetManagement/TabPanes/15x13_Equipment.gif";
            swpSubunits.Method = "Rule_swpSubunits";
            swpSubunits.Moniker = GetType().ToString();
            swpSubunits.Title = displayTitle;
            swpSubunits.AppletId = VContext.InstanceId;

            swpSubunits.ID = _tpSubunits;

            pane.Pages.Add(swpSubunits);
            return result;
        }

        /// <summary>
        /// Tab rules share one pattern. Each fills the tab from the source control ID and keys[0],
        /// which must be a string, using PagePath + ClassPath + its .ascx name, so ClassPath must
        /// already be set by InitView.
        /// </summary>
        public Result Rule_swpLocation(params object[] keys)
        {
            Result result = Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + ClassPath + _assetLocationTab);

            return result;
        }

        public Result Rule_swpStructural(params object[] keys)
        {
            Result result = Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + ClassPath + _assetStructuralTab);

            return result;
        }

        public Result Rule_swpAssociated(params object[] keys)
        {
            Result result = Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + ClassPath + _assetAssociatedTab);

            return result;
        }

        /// <summary>
        /// Besides filling the tab, gives the safety message grid the asset type's edit access ID
        /// for edit, delete and add, then loads the message collection.
        /// </summary>
        public Result Rule_swpSafetyMessage(params object[] keys)
        {
            Result result = Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + ClassPath + _assetSafetyMessagesTab);

            Grid grd = FindControl("gdSafetyMessage") as Grid;
            grd.EditAccessID = EditAccessId;
            grd.DeleteAccessID = EditAccessId;
            grd.AddAccessID = EditAccessId;

            result += LoadSafetyMessageCollection();

            return result;
        }

        /// <summary>
        /// Fills the nameplate tab and copies EditAccessId into the nameplate grid's edit, delete
        /// and add access IDs. Nothing else is loaded here.
        /// </summary>
        public Result Rule_swpNamePlate(params object[] keys)
        {
            Result result = Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + ClassPath + _assetNamePlateTab);

            Grid grd = FindControl("gNamePlates") as Grid;
            grd.EditAccessID = EditAccessId;
            grd.DeleteAccessID = EditAccessId;
            grd.AddAccessID = EditAccessId;

            return result;
        }

        public Result Rule_swpAttach(params object[] keys)
        {
            Result result = Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + ClassPath + _assetAttachmentTab);

            return result;
        }

        public Result Rule_swpComments(params object[] keys)
        {
            Result result = Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + ClassPath + _assetCommentsTab);

            return result;
        }

        /// <summary>
        /// Fills the in/out mains tab, then loads its grid for the current asset key.
        /// </summary>
        public Result Rule_swpInOutMains(params object[] keys)
        {
            Result result = Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + ClassPath + _assetInOutMainsTab);

            result += LoadInOutMainsGrid();

            return result;
        }

        /// <summary>
        /// Fills the components tab and copies EditAccessId into the component link grid's edit,
        /// delete and add access IDs.
        /// </summary>
        public Result Rule_swpComponents(params object[] keys)
        {
            Result result = Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + ClassPath + _assetComponentsTab);

            Grid grd = FindControl("gcLinkComponent") as Grid;
            grd.EditAccessID = EditAccessId;
            grd.DeleteAccessID = EditAccessId;
            grd.AddAccessID = EditAccessId;

            return result;
        }

        /// <summary>
        /// Fills the subunits tab, then loads its grid with the assets that are subunits of this
        /// one.
        /// </summary>
        public Result Rule_swpSubunits(params object[] keys)
        {
            Result result = Result.Success;

            result = FillTab(VContext.SourceID, (string)keys[0], PagePath + ClassPath + _assetSubunitsTab);

            result += LoadSubunitsGrid();

            return result;
        }

        /// <summary>
        /// Opens the segment definition child applet with three arguments: true, the value of the
        /// control that raised the event, and the asset type code. PopupClosed receives what it
        /// returns.
        /// </summary>
        public Result OnPopupSegmentDefn()
        {
            Result result = Result.Success;

            IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

            object[] myArray = new object[3];
            myArray[0] = true;
            myArray[1] = GetControlValue(VContext.SourceID);
            myArray[2] = asset.AssetType.AssetType;

            result += CallChildApplet("Welririx.AssetManagement.AgencyDefined.SegmentDefinitionApplet",
                                            new EventDelegate(PopupClosed), myArray);

            return result;
        }

        /// <summary>
        /// Takes the first selected row of the grid state that the segment definition popup
        /// returned, loads that segment, and writes its ID and description to the EBAssetID and
        /// ebIDDesc controls. It does nothing unless info[0] is a GridState with a selected row and
        /// a non-empty ID.
        /// </summary>
        public Result PopupClosed(params object[] info)
        {
            Result result = Result.Success;

            if (info != null && info.Length > 0 && info[0] is GridState)
            {
                GridState segmentGridState = info[0] as GridState;


                if (null != segmentGridState && segmentGridState.SelectedRows.Count > 0)
                {
                    string ID = Converter.CastToString(segmentGridState.SelectedRows[0].Cells["ID"].Value);

                    if (!String.IsNullOrEmpty(ID))
                    {
                        IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

                        if (null != asset)
                        {
                            ISegment segment = (ISegment)CompList.GetByID(_segment);

                            // The segment is loaded by the chosen ID but keeps the current asset's
                            // type. The controls are updated only when the load finds data.
                            segment.ID = ID;
                            segment.AssetType = asset.AssetType;
                            result += segment.LoadByID();

                            if (result.IsSuccess && !result.IsNoDataFound)
                            {
                                result += SetControlValueContaining("EBAssetID", ID);
                                result += SetControlValueContaining("ebIDDesc", segment.Description);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Opens the unit type popup with the asset type code and the unit type now in the source
        /// control. It returns success without opening anything when the asset is not loaded.
        /// </summary>
        public Result OpenAgencyAssetUnitTypePopup()
        {
            Result result = Result.Success;

            string unitType = (string)GetControlValue(VContext.SourceID);

            IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

            if (asset.IsLoaded)
            {
                string childAppletName = "Welririx.AssetManagement.AgencyDefined.AgencyUnitTypePopupApplet";
                EventDelegate eventDelegate = OnAgencyAssetUnitTypePopupClosed;
                object[] myArray = new object[2];
                myArray[0] = asset.AssetType.AssetType;
                myArray[1] = unitType;
                result = CallChildApplet(childAppletName, eventDelegate, myArray);
            }
            return result;
        }

        /// <summary>
        /// Writes the chosen unit type (val[0]) to EBUnitType. For Simple assets it also looks up
        /// the unit of work set for that asset type and unit type and writes its code to
        /// EBTotalUsageUOM when a row is found.
        /// </summary>
        public Result OnAgencyAssetUnitTypePopupClosed(params object[] val)
        {
            Result result = Result.Success;

            if (val != null && val.Length > 0)
            {
                result += SetControlValueContaining("EBUnitType", val[0].ToString());

                IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

                //update the UOM
                if (AssetTypeClass.Simple == asset.AssetType.Class)
                {
                    //retrieve the UOM corresponding to the unit type
                    IAssetTypeUnitType assetTypeUnitType = NewComponent<IAssetTypeUnitType>();
                    assetTypeUnitType.AssetType = asset.AssetType;
                    assetTypeUnitType.UnitType.Code = val[0].ToString();

                    result += assetTypeUnitType.Load();

                    if (result.IsSuccess && !result.IsNoDataFound)
                        result += SetControlValueContaining("EBTotalUsageUOM", assetTypeUnitType.UnitOfWork.Code);
                }
            }
            return result;
        }

        /// <summary>
        /// Opens the component type popup with the asset type code and the current component type,
        /// in the same way as the unit type popup.
        /// </summary>
        public Result OpenComponentTypePopup()
        {
            Result result = Result.Success;

            string componentType = (string)GetControlValue(VContext.SourceID);

            IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

            if (asset.IsLoaded)
            {
                string childAppletName = "Welririx.AssetManagement.AgencyDefined.AgencyComponentTypePopupApplet";
                EventDelegate eventDelegate = OnComponentTypePopupClosed;
                object[] myArray = new object[2];
                myArray[0] = asset.AssetType.AssetType;
                myArray[1] = componentType;
                result = CallChildApplet(childAppletName, eventDelegate, myArray);
            }
            return result;
        }

        /// <summary>
        /// Writes the chosen component type into the gcCode cell of the grid's "_EDITOR_RECORD_"
        /// row, the row being edited in the component link grid state.
        /// </summary>
        public Result OnComponentTypePopupClosed(params object[] val)
        {
            Result result = Result.Success;

            if (val != null && val.Length > 0)
            {
                string gdSuffix = GetDecoratedName("gcLinkComponent");

                GridState grid = (GridState)GetControlValue(gdSuffix);

                grid.SetCellValue("_EDITOR_RECORD_", grid.Columns["gcCode"], val[0].ToString());

            }
            return result;
        }

        /// <summary>
        /// Finds the in/out mains grid control and, if its decorated name resolves, its grid state,
        /// then passes both with the current asset key to the three-argument overload. Either one
        /// may be null.
        /// </summary>
        protected Result LoadInOutMainsGrid()
        {
            Result result = Result.Success;

            GridState gs = null;

            Grid grd = (Grid)FindControl("gdInOutMains");

            string cntrlID = GetDecoratedName("gdInOutMains");

            if (null != cntrlID)
                gs = (GridState)GetControlValue(cntrlID);

            result += LoadInOutMainsGrid(m_AssetKey, grd, gs);

            return result;
        }

        /// <summary>
        /// Fills the subunits grid with the assets whose SubunitOf is the current asset key. Rows
        /// go into the grid control when it is on the page, or else into the grid state found by
        /// decorated name.
        /// </summary>
        protected Result LoadSubunitsGrid()
        {
            Result result = Result.Success;

            string cntrlID = GetDecoratedName("gdSubunits");

            //clear the existing datasource
            if (null != cntrlID)
            {
                GridState gs = (GridState)GetControlValue(cntrlID);

                if (null != gs)
                    gs.ClearData();
            }

            ISimpleAgencyAssetCollection subunits = (ISimpleAgencyAssetCollection)NewComponent("Welririx.AssetManagement.AgencyDefined.SimpleAgencyAssetCollection");

            if (null != subunits)
            {
                subunits.SubunitOf = m_AssetKey;

                Grid grd = (Grid)FindControl("gdSubunits");
                if (null != grd)
                {
                    //load subunits
                    subunits.SubunitOf = m_AssetKey;
                    result += subunits.Load();

                    if (subunits.Count > 0)
                    {
                        foreach (ISimpleAgencyAsset subunit in subunits)
                        {
                            string key = "";

                            // Only subunits whose parent key equals the current key become rows,
                            // even after the collection was filtered by SubunitOf. A row whose
                            // AddRow key is null or empty gets no cell data.
                            if (subunit.SubunitOf.AssetKey == m_AssetKey)
                            {
                                key = grd.AddRow(subunit.AssetKey);
                                if (null != key && key.Length > 0)
                                {
                                    result = grd.SetCellData(key, "gcEqID", subunit.ID);
                                    result = grd.SetCellData(key, "gcDescription", subunit.UnitDesc);
                                    result = grd.SetCellData(key, "gcEqType", subunit.UnitType.Code);
                                    result = grd.SetCellData(key, "gcEqTypeDesc", subunit.UnitType.Description);
                                    result = grd.SetCellData(key, "gcAssetsKey", subunit.AssetKey);
                                }
                            }
                        } //end of foreach(grid)
                    } //subunits.Count > 0
                }//null != grid
                else
                {
                    string gcSuffix = GetDecoratedName("gdSubunits");

                    if (null != gcSuffix)
                    {
                        // With no grid control on the page, the same load and row filling go into
                        // the grid state held for the decorated name. Nothing happens when neither
                        // the control nor the state exists.
                        GridState gs = (GridState)GetControlValue(gcSuffix);

                        if (null != gs)
                        {
                            gs.ClearData();

                            //load subunits
                            subunits.SubunitOf = m_AssetKey;
                            result += subunits.Load();

                            if (subunits.Count > 0)
                            {
                                foreach (ISimpleAgencyAsset subunit in subunits)
                                {
                                    string key = "";

                                    if (subunit.SubunitOf.AssetKey == m_AssetKey)
                                    {
                                        key = gs.AddRow(subunit.AssetKey);

                                        if (null != key && key.Length > 0)
                                        {
                                            result = gs.SetCellData(key, "gcEqID", subunit.ID);
                                            result = gs.SetCellData(key, "gcDescription", subunit.UnitDesc);
                                            result = gs.SetCellData(key, "gcEqType", subunit.UnitType.Code);
                                            result = gs.SetCellData(key, "gcEqTypeDesc", subunit.UnitType.Description);
                                            result = gs.SetCellData(key, "gcAssetsKey", subunit.AssetKey);
                                        }
                                    }
                                } //end of foreach(grid)
                            } //subunits.Count > 0
                        }//null != gs
                    }//null != gcSuffix

                }
            }
            return result;
        }

        /// <summary>
        /// True when the collection of parent asset types for this type as an endpoint has at least
        /// one entry after GetParentsOfEndPoint. ConfigureViewer uses this to decide on the in/out
        /// mains tab.
        /// </summary>
        protected bool CanDisplayInOutTab(IAssetType assetType)
        {
            bool display = false;

            IAssetTypeCollection assetTypeCollection = NewComponent<IAssetTypeCollection>();

            assetTypeCollection.GetParentsOfEndPoint(assetType);

            if (assetTypeCollection.Count > 0)
                display = true;

            return display;
        }

        /// <summary>
        /// Hides every navigation bar button of the predefined edit type. It does nothing when
        /// NavigationBar1 is not found.
        /// </summary>
        protected void DisableEditButton()
        {
            NavigationBar navigationBar = (NavigationBar)GetByID("NavigationBar1");
            if (null != navigationBar)
            {
                foreach (Button button in navigationBar.Items)
                {
                    if (button.PredefinedType == Button.PredefinedButtons.BTN_EDIT)
                        button.Visible = false;
                }
            }
        }

        /// <summary>
        /// Stores the type's edit access ID and records edit rights, then hides the action menu
        /// items the user may not use. Each hidden item adds one command to the page: Duplicate
        /// without create permission, Activate and Expire without update permission, and create
        /// inspection without inspection group permission.
        /// </summary>
        protected Result SetButtonPermissions(IAgencyDefinedAsset objAsset)
        {
            Result result = Result.Success;

            //Store the Asset Type's Edit Access ID
            EditAccessId = objAsset.AssetType.EditAccessId;
            // Edit rights start as granted and are withdrawn only by the update check below, which
            // also hides the Edit button.
            m_HasEditRights = true;

            if (!objAsset.AssetType.UserCanCreateAsset())
            {
                result += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(_actionButton,
                    true, _actionMenuItemDuplicate, false));
            }

            if (!objAsset.AssetType.UserCanUpdateAsset())
            {
                m_HasEditRights = false;

                DisableEditButton();

                result += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(_actionButton,
                    true, _actionMenuItemActivate, false));

                result += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(_actionButton,
                    true, _actionMenuItemExpire, false));
            }

            if (!objAsset.AssetType.UserHasInspectionGroupPermission())
            {
                result += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(_actionButton,
                    true, _actionMenuItemCreateInsp, false));
            }

            return result;
        }

        /// <summary>
        /// Copies the asset's stored location into the EBEquip edit boxes of the second location
        /// popup. Boxes not on the page are skipped, and the coordinates are written with ToString.
        /// </summary>
        private void SetLocationFieldsOnPopupApplet()
        {
            IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

            if (null != asset)
            {
                EditBox EBEquipArea = (EditBox)FindControl("EBEquipArea");
                if (null != EBEquipArea)
                    EBEquipArea.Text = asset.Asset.Area;

                EditBox EBEquipSubArea = (EditBox)FindControl("EBEquipSubArea");
                if (null != EBEquipSubArea)
                    EBEquipSubArea.Text = asset.Asset.SubArea;

                EditBox EBEquipDistrict = (EditBox)FindControl("EBEquipDistrict");
                if (null != EBEquipDistrict)
                    EBEquipDistrict.Text = asset.Asset.District;

                EditBox EBEquipLocation = (EditBox)FindControl("EBEquipLocation");
                if (null != EBEquipLocation)
                    EBEquipLocation.Text = asset.Asset.Location;

                EditBox EBEquipMapNumber = (EditBox)FindControl("EBEquipMapNumber");
                if (null != EBEquipMapNumber)
                    EBEquipMapNumber.Text = asset.Asset.MapNumber;

                EditBox EBEquipParcel = (EditBox)FindControl("EBEquipParcel");
                if (null != EBEquipParcel)
                    EBEquipParcel.Text = asset.Asset.Parcel.ParcelID;

                EditBox EBEquipXCoord = (EditBox)FindControl("EBEquipXCoord");
                if (null != EBEquipXCoord)
                    EBEquipXCoord.Text = asset.XCoordinate.ToString();

                EditBox EBEquipYCoord = (EditBox)FindControl("EBEquipYCoord");
                if (null != EBEquipYCoord)
                    EBEquipYCoord.Text = asset.YCoordinate.ToString();

                EditBox EBEquipZCoord = (EditBox)FindControl("EBEquipZCoord");
                if (null != EBEquipZCoord)
                    EBEquipZCoord.Text = asset.ZCoordinate.ToString();
            }
        }

        /// <summary>
        /// "No" on the first location popup closes the modal view and passes the name of
        /// DefaultUpdateRule, the path that saves without changing the location.
        /// </summary>
        public Result OnAssetLocationInfoPopupNo()
        {
            return CloseModalView("DefaultUpdateRule");
        }

        /// <summary>
        /// "Yes" on the first location popup passes the name of UseLocationInformation, which takes
        /// the address's location.
        /// </summary>
        public Result OnAssetLocationInfoPopupYes()
        {
            return CloseModalView("UseLocationInformation");            
        }

        /// <summary>
        /// Overwrites every location field of the default asset with the values from the
        /// _assetLocation component, then runs DefaultUpdateRule. The parcel is reloaded by its new
        /// key so its other fields match. DefaultUpdateRule runs even when either component is
        /// missing.
        /// </summary>
        public Result UseLocationInformation()
        {
            Result result = Result.Success;

            //Get the STATE on the Asset Location Component and use it to set the STATE on the Asset
            IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

            IAssetLocation location = (IAssetLocation)CompList.GetByID(_assetLocation);

            if (null != asset && null != location)
            {
                ISimpleAgencyAsset assetToUpdate = (ISimpleAgencyAsset)asset.GetDefaultAsset();

                assetToUpdate.Area.Code = location.Area;
                assetToUpdate.SubArea.Code = location.SubArea;
                assetToUpdate.District.Code = location.District;
                assetToUpdate.Location.Code = location.Location;
                assetToUpdate.MapNumber = location.MapNumber;
                assetToUpdate.Parcel.ParcelKey = location.Parcel.ParcelKey;
                assetToUpdate.Parcel.LoadByKey();
                assetToUpdate.XCoordinate = location.XCoordinate;
                assetToUpdate.YCoordinate = location.YCoordinate;
                assetToUpdate.ZCoordinate = location.ZCoordinate;
            }

            result = DefaultUpdateRule();

            return result;
        }

        /// <summary>
        /// Fills only the empty location fields of the default asset from the _assetLocation
        /// component. Empty strings and zero coordinates count as empty. For example, an entered
        /// Area with an empty District keeps the Area and takes the District from the location.
        /// DefaultUpdateRule runs only when both components exist.
        /// </summary>
        public Result UseEnteredAndAddressLocationInformation()
        {
            Result result = Result.Success;

            //Get the STATE on the Asset Location Component and use it to set the STATE on the Asset
            IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

            IAssetLocation location = (IAssetLocation)CompList.GetByID(_assetLocation);

            if (null != asset && null != location)
            {
                ISimpleAgencyAsset assetToUpdate = (ISimpleAgencyAsset)asset.GetDefaultAsset();

                if (assetToUpdate.Area.Code == "")
                    assetToUpdate.Area.Code = location.Area;
                if (assetToUpdate.SubArea.Code == "")
                    assetToUpdate.SubArea.Code = location.SubArea;
                if (assetToUpdate.District.Code == "")
                    assetToUpdate.District.Code = location.District;
                if (assetToUpdate.Location.Code == "")
                    assetToUpdate.Location.Code = location.Location;
                if (assetToUpdate.MapNumber == "")
                    assetToUpdate.MapNumber = location.MapNumber;
                // The parcel is judged empty by its ParcelID, and only then is it reloaded from
                // the location's parcel key.
                if (assetToUpdate.Parcel.ParcelID == "")
                {
                    assetToUpdate.Parcel.ParcelKey = location.Parcel.ParcelKey;
                    assetToUpdate.Parcel.LoadByKey();
                }
                if (assetToUpdate.XCoordinate == 0)
                    assetToUpdate.XCoordinate = location.XCoordinate;
                if (assetToUpdate.YCoordinate == 0)
                    assetToUpdate.YCoordinate = location.YCoordinate;
                if (assetToUpdate.ZCoordinate == 0)
                    assetToUpdate.ZCoordinate = location.ZCoordinate;

                result = DefaultUpdateRule();
            }

            return result;
        }

        /// <summary>
        /// Cancel closes the modal view with false and runs no update rule.
        /// </summary>
        public override Result DefaultCancelRule()
        {
            return CloseModalView(false);
        }

        /// <summary>
        /// The second popup's three buttons pass the names of the fill-empty-fields merge, the full
        /// overwrite from the address, and the plain update.
        /// </summary>
        public Result OnAssetLocationInfoPopup2Button1()
        {
            return CloseModalView("UseEnteredAndAddressLocationInformation");
        }

        public Result OnAssetLocationInfoPopup2Button2()
        {
            return CloseModalView("UseLocationInformation");
        }

        public Result OnAssetLocationInfoPopup2Button3()
        {
            return CloseModalView("DefaultUpdateRule");
        }

        /// <summary>
        /// Starts a save. Non-Simple assets go straight to DefaultUpdateRule. For Simple assets
        /// whose address key changed, the location of the new address is compared with the entered
        /// location: all-empty entered fields open the first popup, an exact match saves, and any
        /// difference opens the second popup.
        /// </summary>
        public Result PreUpdateRule()
        {
            Result result = Result.Success;

            IAgencyDefinedAsset asset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);

            if (AssetTypeClass.Simple == asset.AssetType.Class)
            {
                // When the page controls fail validation, nothing runs and the success set at the
                // start is returned.
                if (ValidatePageControls())
                {
                    result += ValidateChildApplets();

                    // Like DefaultUpdateRule, this goes on only for a success of Information
                    // severity. DefaultUpdateRule runs ValidateChildApplets again on each path
                    // that reaches it.
                    if (result.IsSuccess && result.Severity == ResultSeverity.Information)
                    {
                        ISimpleAgencyAsset assetToUpdate = (ISimpleAgencyAsset)asset.GetDefaultAsset();
                        
                        //check that address exists
                        if (assetToUpdate.Address.AddressKey > 1)
                        {
                            //check loaded asset address vs entered address
                            IAsset loadedAsset = (IAsset)NewComponent("Welririx.AssetManagement.Asset");
                            
                            if (null != loadedAsset)
                            {
                                loadedAsset.AssetKey = asset.AssetKey;

                                // The stored copy of the asset is loaded to get the address it had
                                // before editing. If that load fails or finds nothing, neither a
                                // popup nor a save runs, and the load result is returned.
                                result += loadedAsset.LoadByKey();
                                
                                if(result.IsSuccess && !result.IsNoDataFound)
                                {
                                    if (loadedAsset.Address.AddressKey != assetToUpdate.Address.AddressKey)
                                    {

                                        //get the location of the address
                                        IAssetLocation location = (IAssetLocation)CompList.GetByID(_assetLocation);
                                        if (null != location)
                                        {
                                            // The location component is loaded for the new address
                                            // and the asset's type. Its fields are the ones the
                                            // popups and the Use... rules apply.
                                            location.Address.AddressKey = assetToUpdate.Address.AddressKey;
                                            location.AssetType.AssetType = assetToUpdate.AssetType.AssetType;

                                            result += location.Load();

                                            if (result.IsSuccess && !result.IsNoDataFound)
                                            {
                                                //check if entered location is empty
                                                if (assetToUpdate.Area.Code == String.Empty
                                                    && assetToUpdate.SubArea.Code == String.Empty
                                                    && assetToUpdate.District.Code == String.Empty
                                                    && assetToUpdate.Location.Code == String.Empty
                                                    && assetToUpdate.MapNumber == String.Empty
                                                    && assetToUpdate.Parcel.ParcelID == String.Empty
                                                    && assetToUpdate.XCoordinate == 0
                                                    && assetToUpdate.YCoordinate == 0
                                                    && assetToUpdate.ZCoordinate == 0)
                                                {
                                                    // Open popup applet to allow user to choose between 
                                                    //defaulting entered location from address and defaulting enterd 
                                                    //location from edit screen fields

                                                    result = OpenModalWindow(PagePath + appletPath + _assetLocationPopup, 600, 516, "Asset Location Information");
                                                }

                                                else if (assetToUpdate.Area.Code == location.Area
                                                    && assetToUpdate.SubArea.Code == location.SubArea
                                                    && assetToUpdate.District.Code == location.District
                                                    && assetToUpdate.Location.Code == location.Location
                                                    && assetToUpdate.MapNumber == location.MapNumber
                                                    && assetToUpdate.Parcel.ParcelID == location.Parcel.ParcelID
                                                    && assetToUpdate.XCoordinate == location.XCoordinate
                                                    && assetToUpdate.YCoordinate == location.YCoordinate
                                                    && assetToUpdate.ZCoordinate == location.ZCoordinate)
                                                {
                                                    //entered location equals address location
                                                    //continue with update
                                                    result += DefaultUpdateRule();
                                                }
                                                else
                                                {
                                                    //entered location does not equal address location
                                                    //Ask user to choose a location
                                                    result += OpenModalWindow(PagePath + appletPath + _assetLocationPopup2, 530, 561, "Asset Location Information");
                                                }
                                            }
                                            else
                                            {
                                                //continue with update
                                                result += DefaultUpdateRule();
                                            }
                                        }
                                        else
                                        {
                                            //continue with update
                                            result += DefaultUpdateRule();
                                        }
                                    }
                                    else //address header on db exists and == the address on asset
                                    {
                                        // The address is unchanged from the stored asset, so the
                                        // location is not compared.
                                        result += DefaultUpdateRule();
                                    }
                                }
                            }
                        }
                        else //assets address is considered null, continue save
                        {
                            result += DefaultUpdateRule();
                        }
                    }
                }
            }
            else//not simple asset type
            {
                result += DefaultUpdateRule();
            }

            return result;
        }
	}
}
