/*
 * Drives the creation of an agency-defined asset from a chosen asset type or by duplicating an
 * existing asset. InitView loads the asset type, picks one of three create pages by type class and
 * shows it (or opens it in a new window when duplicating). InitialLoad then sets up that page:
 * title, asset-control type filters, which detail grids are visible, unit-of-measure drop-downs
 * and an optional structural page extension. Saving starts in PreSaveRule, which may ask through a
 * location popup whether to take values from a stored asset location, and ends in FinishRule,
 * which adds the asset and reports success or maps the failure to a field message. The components
 * live in CompList under string IDs, and the flags that must survive between requests are kept
 * with SaveStateValue/GetStateValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.WorkAndAsset.WorkRequestRetire;
using Welririx.ForecastModelPrediction;
using System.Text.RegularExpressions;

namespace Welririx.AssetManagement.AgencyDefined
{
  /// <summary>
  /// Applet behind the agency-defined asset create pages; the public Result-returning methods are
  /// the page's rule and event handlers, and the private ones support InitialLoad and the save
  /// path.
  /// </summary>
  public class AgencyAssetCreateApplet : AssetManagementApplet
  {
    //	Define ErrorCodes for this Applet
    public struct ErrorCodes
    {
      /// <summary>
      /// Codes attached to the Results built in InitView; ComponentIsNullFromCompList is reported
      /// with the "FailedToLoadComponent" message text, and only NoEndPointAssetType is raised with
      /// Fatal severity.
      /// </summary>
      public const long ComponentIsNullFromCompList = 0;
      public const long FailedToLoadComponent = 1;
      public const long MissingInitParam = 2;
      public const long InvalidAssetType = 3;
      public const long NoEndPointAssetType = 4;
    }

    #region VARIABLES

    /// <summary>
    /// Serves both as the CompList ID of the agency asset component and as the value returned by
    /// m_ASSET, so GetByID(m_ASSET) and GetByID(_agencyAsset) reach the same component.
    /// </summary>
    private const string _agencyAsset = "AgencyDefinedAsset";
    private const string _assetType = "AssetType";
    private const string _assetLocation = "AssetLocation";
    /// <summary>
    /// True after InitView(object), false after the duplicate overload; it is carried between
    /// requests by SaveStateSettings/RetrieveStateSettings and decides in FinishRule whether the
    /// user is sent back to the home page.
    /// </summary>
    protected bool IsStandardCreate = false;
    private const string _asset = "Asset";
    private const string _agencyAssetInfoViewerApplet = "Welririx.AssetManagement.AgencyDefined.AgencyAssetInfoViewerApplet";

    /// <summary>
    /// Page paths relative to PagePath; CreatePageURL appends the one stored in CurrentPage.
    /// </summary>
    private const string _createSimpleAsset = "/Simple/CreateSimpleAsset.aspx";
    private const string _createNetworkAsset = "/Network/CreateNetworkAsset.aspx";
    private const string _createSegmentAsset = "/Segment/CreateSegmentAsset.aspx";
    /// <summary>
    /// Compared with Page.ViewPage in InitialLoad to tell the two location popups apart from the
    /// create page; PreSaveRule opens them through a longer relative path.
    /// </summary>
    private const string _assetLocationPopup = "AssetLocationPopup.aspx";
    private const string _assetLocationPopup2 = "AssetLocationPopup2.aspx";

    /// <summary>
    /// Keys under which the properties below are stored in applet state; CleanUpStateSettings
    /// clears all five.
    /// </summary>
    private const string _currPageStateId = "CurrentPage";
    private const string _assetLocKeyStateId = "AssetLocKey";
    private const string _useAssetLocStateId = "UseAssetLoc";
    private const string _useOnlyAssetLocStateId = "UseOnlyAssetLoc";
    private const string _isStandardCreateStateId = "IsStandardCreate";

    #endregion

    protected override string m_ASSET
    {
      get
      {
        return _agencyAsset;
      }
    }

    public override string CreatePageURL
    {
      get
      {
        // Only meaningful after InitView has stored CurrentPage; before that the page part is
        // whatever GetStateValue returns for an unset key.
        return PagePath + CurrentPage;
      }
    }

    #region PROPERTIES

    private string CurrentPage
    {
      get { return (string)GetStateValue(_currPageStateId); }
      set { SaveStateValue(_currPageStateId, value); }
    }

    /// <summary>
    /// The getters below unbox with a direct cast, so each value has to be saved before it is read;
    /// UseAssetLocation is set in SetDefaultValues, while UseOnlyAssetLocation is only set by the
    /// popup handlers.
    /// </summary>
    private int AssetLocationKey
    {
      get { return (int)GetStateValue(_assetLocKeyStateId); }
      set { SaveStateValue(_assetLocKeyStateId, value); }
    }

    private bool UseAssetLocation
    {
      get { return (bool)GetStateValue(_useAssetLocStateId); }
      set { SaveStateValue(_useAssetLocStateId, value); }
    }

    /// <summary>
    /// Read only in SetValuesFromAssetLocation, which runs only when UseAssetLocation is true;
    /// every handler that sets UseAssetLocation to true also sets this flag, so it always has a
    /// value when it is read.
    /// </summary>
    private bool UseOnlyAssetLocation
    {
      get { return (bool)GetStateValue(_useOnlyAssetLocStateId); }
      set { SaveStateValue(_useOnlyAssetLocStateId, value); }
    }

    #endregion

    #region STATE

    protected override Result RetrieveStateSettings()
    {
      Result retVal = base.RetrieveStateSettings();
      
      // Restores the flag written by SaveStateSettings; the cast needs the value to have been
      // saved on an earlier request.
      IsStandardCreate = (bool)GetStateValue(_isStandardCreateStateId);

      return retVal;
    }

    protected override void SaveStateSettings(bool final)
    {
      base.SaveStateSettings(final);

      SaveStateValue(_isStandardCreateStateId, IsStandardCreate);
    }

    protected override void CleanUpStateSettings()
    {
      base.CleanUpStateSettings();

      ClearStateValue(_currPageStateId);
      ClearStateValue(_assetLocKeyStateId);
      ClearStateValue(_useAssetLocStateId);
      ClearStateValue(_useOnlyAssetLocStateId);
      ClearStateValue(_isStandardCreateStateId);
    }

    #endregion

    #region INITIALIZATION

    /// <summary>
    /// Creates the three working components and registers them in CompList; a component that comes
    /// back null is silently skipped, and later code that casts from GetByID relies on it being
    /// present.
    /// </summary>
    protected override Result SetDefaultValues()
    {
      //	Initialize a successful code
      Result retVal = Result.Success;

      retVal += base.SetDefaultValues();

      //  Initialize variables
      UseAssetLocation = false;

      if (retVal.IsSuccess)
      {
        IAgencyDefinedAsset ada = ServerApplication.NewComponent<IAgencyDefinedAsset>();
        if (ada != null)
        {
          // The agency asset is not auto-loaded because it is a new record, and its collections
          // are processed recursively so child rows are handled with it when it is added.
          ada.ProcessCollectionsRecursively = true;
          ada.AutoLoad = false;
          CompList.Add(ada, _agencyAsset);
        }

        IAssetType at = NewComponent<IAssetType>();
        if (at != null)
        {
          CompList.Add(at, _assetType);
        }

        IAssetLocation al = NewComponent<IAssetLocation>();
        if (al != null)
        {
          CompList.Add(al, _assetLocation);
        }
      }

      return retVal;

    }

    /// <summary>
    /// Standard create: initParam is the asset type key, converted with Converter.CastToInt. Each
    /// failure stage adds its own coded Result instead of throwing, so the caller always receives
    /// the accumulated Result.
    /// </summary>
    public override Result InitView(object initParam)
    {
      //	Initialize a successful code
      Result retVal = Result.Success;

      //  Initialize variables
      IsStandardCreate = true;
      bool validEndPointAssetType = true;

      //  Check for a valid parameter
      if (initParam != null)
      {
        //  Retrieve the parameters
        int assetType = Converter.CastToInt(initParam);

        IAssetType at = (IAssetType)CompList.GetByID(_assetType);
        if (at != null)
        {
          //  Setup the component
          at.AssetType = assetType;
          retVal += at.LoadByKey();

          // A load that succeeds with no matching row counts as an invalid type, the same as a
          // failed load.
          if (retVal.IsSuccess && !retVal.IsNoDataFound)
          {
            //  Back-fill information as necessary
            IAgencyDefinedAsset ada = (IAgencyDefinedAsset)CompList.GetByID(m_ASSET);

            ada.AssetType = at;
            // ORs AutoCorrelate into the flags already present instead of replacing them.
            ada.Asset.BatchFlags = ada.Asset.BatchFlags | ComponentBatchFlags.AutoCorrelate;
            ada.Asset.AutoLoad = false;

            // A network type needs at least one purchased asset type in its configured list, the
            // same list later given to ACAssetFrom and ACAssetTo; an empty list stops creation
            // with a Fatal NoEndPointAssetType result.
            if (at.Class == AssetTypeClass.Network)
            {
              IAssetList assetList = ServerApplication.Resolve<IAssetList>();
              assetList.ListId = at.AssetTypeConfiguration.AssetTypeListId;
              IEnumerable<IAssetType> purchasedTypes = assetList.CreateAssetTypeList().PurchasedAssetTypes;
              if (purchasedTypes.Count() < 1)
              {
                validEndPointAssetType = false;
              }
            }

            if (validEndPointAssetType)
            {
              retVal += LoadUOMXMLDocument();

              if (retVal.IsSuccess)
              {
                // Construction sites and any class not listed share the simple page; only Network
                // and Segment have their own pages.
                switch (at.Class)
                {
                  case AssetTypeClass.ConstructionSite:
                    CurrentPage = _createSimpleAsset;
                    break;
                  case AssetTypeClass.Network:
                    CurrentPage = _createNetworkAsset;
                    break;
                  case AssetTypeClass.Segment:
                    CurrentPage = _createSegmentAsset;
                    break;
                  default:
                    CurrentPage = _createSimpleAsset;
                    break;
                }

                // The standard create replaces the current view, while the duplicate overload
                // opens the page in a new window with OpenWindow.
                retVal += SetViewPage(CreatePageURL);

              }
            }
            else
            {
              string errStr = "";

              ServerApplication.Strings.LoadLocalString(ref errStr, this, "NoEndPointAssetType");

              retVal += new Result(ErrorCodes.NoEndPointAssetType, ResultSeverity.Fatal, errStr);
            }

          }
          else
          {
            string errStr = "";

            ServerApplication.Strings.LoadLocalString(ref errStr, this, "InvalidAssetType");

            retVal += new Result(ErrorCodes.InvalidAssetType, ResultSeverity.Error, errStr);
          }

        }
        else
        {
          string errStr = "";

          ServerApplication.Strings.LoadLocalString(ref errStr, this, "FailedToLoadComponent");

          retVal += new Result(ErrorCodes.ComponentIsNullFromCompList, ResultSeverity.Error, errStr);
        }

      }
      else
      {
        string errStr = "";

        ServerApplication.Strings.LoadLocalString(ref errStr, this, "MissingAssetTypeParam");

        retVal += new Result(ErrorCodes.MissingInitParam, ResultSeverity.Error, errStr);
      }

      //	Return the accumlated result
      return retVal;
    }

    // This method overload is for Duplicate. v8.2.0, Attachments/Documents widget
    public override Result InitView(IComponent agencyDefinedAsset, IComponent asset)
    {
      //	Initialize a successful code
      Result retVal = Result.Success;

      IsStandardCreate = false;
      IAgencyDefinedAsset ada = (IAgencyDefinedAsset)agencyDefinedAsset;

      if (ada != null)
      {
        IAssetType at = (IAssetType)CompList.GetByID(_assetType);
        if (at != null)
        {
          //  Setup the component
          at.AssetType = ada.AssetType.AssetType;
          retVal += at.LoadByKey();

          if (retVal.IsSuccess && !retVal.IsNoDataFound)
          {
            // The UOM load result is added to retVal, but the page choice below runs whether or
            // not it succeeded.
            retVal += LoadUOMXMLDocument();

            switch (ada.AssetType.Class)
            {
              case AssetTypeClass.ConstructionSite: 
                CurrentPage = _createSimpleAsset;
                break;
              case AssetTypeClass.Network:
                CurrentPage = _createNetworkAsset;
                break;
              case AssetTypeClass.Segment:
                CurrentPage = _createSegmentAsset;
                break;
              default:
                CurrentPage = _createSimpleAsset;
                break;
            }

            // The working agency asset takes the source's asset type, so GetDefaultAsset below
            // returns a sub-asset of the same class as the source.
            IAgencyDefinedAsset adaNew = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);
            adaNew.AssetType = ada.AssetType;

            // Create a temp sub-asset, and populate with default values
            IBaseAsset tempBaseAsset = adaNew.GetDefaultAsset();
            retVal += tempBaseAsset.CopyFrom(ada.GetDefaultAsset(), false, false);
            if (retVal.IsSuccess)
            {
              retVal += tempBaseAsset.Asset.CopyFrom(asset, false, false);
              if (retVal.IsSuccess)
              {
                // Identifiers are cleared so the copy does not carry the source's IDs; the single
                // space in ParallelLineNumber trims to empty, so FinishRule's message adds no "#"
                // suffix for it.
                adaNew.ID = NullDefault.StringDefault;
                adaNew.ID2 = NullDefault.StringDefault;
                adaNew.Asset.ParallelLineNumber = " ";
                
                // ----------
                // Workaround: Setting the one-and-only AssetKey
                // Since AssetTypeClass.ConstructionSite must have one and only one AssetKey(1) fields.
                adaNew.AssetKey = 1;
                adaNew.UnitIDAsset.AssetKey = 1;
                adaNew.UnitID2Asset.AssetKey = 1;
                // Added to fix the null object problem
                adaNew.UnitIDType.AssetType = 1;
                adaNew.UnitID2Type.AssetType = 1;
                // ----------

                // populate collections
                retVal += DuplicateCollections(tempBaseAsset.Asset, (IAsset)asset);
                retVal += OpenWindow(CreatePageURL);
              }
            }
            
          }
          else
          {
            string errStr = "";

            ServerApplication.Strings.LoadLocalString(ref errStr, this, "InvalidAssetType");

            retVal += new Result(ErrorCodes.InvalidAssetType, ResultSeverity.Error, errStr);
          }
        }
        else
        {
          string errStr = "";

          ServerApplication.Strings.LoadLocalString(ref errStr, this, "FailedToLoadComponent");

          retVal += new Result(ErrorCodes.ComponentIsNullFromCompList, ResultSeverity.Error, errStr);
        }
      }

      return retVal;
    }

    /// <summary>
    /// Runs when a view is first loaded: the second location popup only gets its edit boxes filled,
    /// the first popup needs nothing, and any other view gets the full create-page setup.
    /// </summary>
    protected override Result InitialLoad()
    {
      //	Initialize a successful code
      Result retVal = Result.Success;

      if (Page.ViewPage == _assetLocationPopup2)
      {
        SetLocationFieldsOnPopupApplet();
      }
      else if (Page.ViewPage != _assetLocationPopup)
      {

        IAssetType assetType = (IAssetType)CompList.GetByID(_assetType);
        if (assetType != null)
        {
          //  Update the Page Title with the Asset Type
          SetViewTabTitle("Create " + assetType.Description);

          //  Set the Asset Type Codes
          SetAssetTypeCode(assetType);

          //  Set the City reference Key
          m_ContactKey = 2;
          m_FuelUsageKey = 2;
          m_AssetCode = assetType.AssetType;
          // m_AssetType and m_IsParent are reset here and set again by ConfigurePage when the type
          // has a KeyProperty.
          m_AssetType = "";
          m_IsParent = false;

          // The setup steps run in a chain; each later step is skipped once an earlier one has
          // failed.
          retVal += ConfigurePage(assetType);
          if (retVal.IsSuccess)
          {
            retVal += InitializeUOMDDB(assetType);
          }

          if (retVal.IsSuccess)
          {
            retVal += LoadStructuralDetailPage(assetType);
          }
          if (retVal.IsSuccess)
          {
            retVal += CheckDetailPages();
          }

          // Runs even when a setup step failed, registering the sub-asset under "Asset" so bound
          // controls can reach it; it assumes the agency asset exists, because the cast result is
          // not null-checked.
          IAgencyDefinedAsset agencyAsset = (IAgencyDefinedAsset)CompList.GetByID(m_ASSET);
          CompList.Add(agencyAsset.Asset, _asset);

        }
      }

      return retVal;
    }
    #endregion

    #region PAGE SETUP

    /// <summary>
    /// Hides the detail grids, then shows the associated-assets grid only when the type has a
    /// KeyProperty, and turns on the controls mapped to each attribute the type has.
    /// </summary>
    private Result ConfigurePage(IAssetType assetType)
    {
      //	Initialize a successful code
      Result retVal = Result.Success;

      //  Hide all detail pages
      HideGrids();

      //  Determine if the grid should be showed
      if (!string.IsNullOrEmpty(assetType.KeyProperty))
      {
        m_AssetType = assetType.KeyProperty;
        m_IsParent = true;
        retVal += RefreshAssetGrid();
      }
      else
      {
        SetControlVisibility("gAssocAssets", false);
      }

      //  Determine which detail pages to turn on.
      foreach (IAssetTypeAttribute aat in assetType.Attributes)
      {
        // Looks up each attribute type code in the code-to-controls map; unmapped codes are
        // ignored. For example, an attribute coded "Usage" makes both EBTotalUsage and
        // EBTotalUsageUOM visible.
        IDictionary< string, IList<string> > dict = LoadAttributeControlDictionary();

        if (dict.ContainsKey(aat.Attribute.AttributeType.Code))
        {
          IList<string> ctrls = dict[aat.Attribute.AttributeType.Code];
          foreach (string ctrl in ctrls)
          {
            SetControlVisibility(ctrl, true);
          }
        }
      }

      return retVal;
    }

    /// <summary>
    /// Only these eight controls are hidden first; other mapped controls such as acAssetAttachment
    /// or EBPosition keep the visibility they have on the page unless an attribute turns them on.
    /// </summary>
    private void HideGrids()
    {
      SetControlVisibility("gNamePlates", false);
      SetControlVisibility("gPerfInds", false);
      SetControlVisibility("gdSafetyMessage", false);
      SetControlVisibility("gAssocPrt", false);
      SetControlVisibility("gWarranty", false);
      SetControlVisibility("gContact", false);
      SetControlVisibility("gcLinkComponent", false);
      SetControlVisibility("gFuelUsage", false);
    }

    /// <summary>
    /// Handles only Grid, EditBox, AssetControl and AttachmentsCtl; a missing control or one of
    /// another type is left as it is. The type checks are separate ifs, so each matching type sets
    /// Visible.
    /// </summary>
    private void SetControlVisibility(string ctrlName, bool visible)
    {
      object obj = FindControl(ctrlName);
      if (obj != null)
      {
        if (obj is Grid)
        {
          Grid grid = (Grid)obj;
          grid.Visible = visible;
        }

        if (obj is EditBox)
        {
          EditBox edit = (EditBox)obj;
          edit.Visible = visible;
        }

        if (obj is AssetControl)
        {
          AssetControl ac = (AssetControl)obj;
          ac.Visible = visible;
        }

        if (obj is AttachmentsCtl)
        {
          AttachmentsCtl ac = (AttachmentsCtl)obj;
          ac.Visible = visible;
        }
      }
    }

    #endregion

    #region CONFIGURE

    /// <summary>
    /// Fills the six drop-downs common to every class, then the extra depth, elevation, slope and
    /// reference ones for the class; classes not listed get only the common six.
    /// </summary>
    private Result InitializeUOMDDB(IAssetType assetType)
    {
      //	Initialize a successful code
      Result retVal = Result.Success;

      retVal += LoadUOMDropDownBox("ddbLengthUOM", "LENGTH");
      retVal += LoadUOMDropDownBox("ddbWidthUOM", "LENGTH");
      retVal += LoadUOMDropDownBox("ddbHeightUOM", "LENGTH");
      retVal += LoadUOMDropDownBox("ddbDiameterUOM", "LENGTH");
      retVal += LoadUOMDropDownBox("ddbWeightUOM", "WEIGHT");
      retVal += LoadUOMDropDownBox("ddbExpectLifeUOM", "TIME");

      switch (assetType.Class)
      {
        case AssetTypeClass.ConstructionSite:
          retVal += LoadUOMDropDownBox("ddbDepthUOM", "LENGTH");
          retVal += LoadUOMDropDownBox("ddbElevationUOM", "LENGTH");
          break;
        case AssetTypeClass.Network:
          retVal += LoadUOMDropDownBox("ddbFromDepthUOM", "LENGTH");
          retVal += LoadUOMDropDownBox("ddbToDepthUOM", "LENGTH");
          retVal += LoadUOMDropDownBox("ddbToElevationUOM", "LENGTH");
          retVal += LoadUOMDropDownBox("ddbFromElevationUOM", "LENGTH");
          retVal += LoadUOMDropDownBox("ddbSlopeUOM", "LENGTH");
          break;
        case AssetTypeClass.Segment:
          retVal += LoadUOMDropDownBox("ddbFromDepthUOM", "LENGTH");
          retVal += LoadUOMDropDownBox("ddbToDepthUOM", "LENGTH");
          retVal += LoadUOMDropDownBox("ddbToElevationUOM", "LENGTH");
          retVal += LoadUOMDropDownBox("ddbFromElevationUOM", "LENGTH");
          retVal += LoadUOMDropDownBox("ddbFromReferenceUOM", "LENGTH");
          retVal += LoadUOMDropDownBox("ddbToReferenceUOM", "LENGTH");
          retVal += LoadUOMDropDownBox("ddbSlopeUOM", "LENGTH");
          break;
      }

      return retVal;
    }

    //  This method is used to create an attribute to control dictionary.  This dictionary links an attribute code
    //  to a list of controls or groups of controls which need to be displayed.
    private IDictionary< string, IList<string> > LoadAttributeControlDictionary()
    {
      IDictionary< string, IList<string> > dict = new Dictionary< string, IList<string> >();

      dict.Add("PerfInd", ("gPerfInds").Split(','));
      dict.Add("SafetyMsg", ("gdSafetyMessage").Split(','));
      dict.Add("AssocParts", ("gAssocPrt").Split(','));
      dict.Add("Warranty", ("gWarranty").Split(','));
      dict.Add("Contacts", ("gContact").Split(','));
      dict.Add("FuelUsage", ("gFuelUsage").Split(','));
      dict.Add("Attachmnts", ("acAssetAttachment").Split(','));
      dict.Add("Components", ("gcLinkComponent").Split(','));
      dict.Add("Nameplate", ("gNamePlates").Split(','));
      dict.Add("Subunit", ("ACSubunitOf").Split(','));
      dict.Add("Usage", ("EBTotalUsage,EBTotalUsageUOM").Split(','));
      dict.Add("UsageArea", ("ACUsageArea").Split(','));
      dict.Add("Install", ("EBPosition").Split(','));

      return dict;
    }

    /// <summary>
    /// When the type names a detail page class and an extension resolves for it, the extension is
    /// appended inside GBStructural below its lowest control, the box is grown by the height added,
    /// and later controls are moved down by the same amount.
    /// </summary>
    private Result LoadStructuralDetailPage(IAssetType assetType)
    {
      //	Initialize a successful code
      Result retVal = Result.Success;

      if (!string.IsNullOrEmpty(assetType.DetailPageClass))
      {
        AgencyPageExtension pageExtn = null;
        ServerApplication.GetPageExtension(assetType.DetailPageClass, ref pageExtn);

        if (pageExtn != null)
        {
          //  Set the parent properties
          IAgencyDefinedAsset ida = (IAgencyDefinedAsset)CompList.GetByID(m_ASSET);
          if (ida != null)
          {
            pageExtn.ParentComponent = ida.GetDefaultAsset();
            pageExtn.ParentCompListID = _agencyAsset;

            //  Mimic InternalAsset
            GroupBox gbStructural = (GroupBox)FindControl("GBStructural");
            int structuralTop = GetTopStyle(gbStructural);

            Control lowestControl = null;
            ControlCollection ctrlCollection = gbStructural.Controls;
            int lowestTop = 0;
            retVal += ServerControlUtils.FindLowestControl(ctrlCollection, out lowestControl, out lowestTop);

            if (retVal.IsSuccess)
            {
              // The extension starts 2 px below the lowest existing control. Worked case: lowest
              // top 300 gives a start of 302; if AddPageExtension advances lowestTop to 402,
              // adjust is 100 and a 350 px box becomes 450 px.
              lowestTop = lowestTop + 2;

              bool controlOverflow = false;
              int origlowestTop = lowestTop;
              retVal += ServerControlUtils.AddPageExtension(pageExtn,
                                                            gbStructural,
                                                            "AgencyUCC_" + pageExtn.AppletName + "_Structural",
                                                            false,
                                                            (TabPane)null,
                                                            "",
                                                            ref lowestTop,
                                                            ref controlOverflow);
              if (retVal.IsSuccess)
              {
                int adjust = lowestTop - origlowestTop;
                int heightOfGBStruc = (int)gbStructural.Height.Value;
                int _ht = heightOfGBStruc + adjust;
                gbStructural.Height = Unit.Pixel(_ht);
                // Adjust controls if the structural box height was increased
                AdjustControls(this.Page.Form, structuralTop, adjust);
              }

            }
          }

        }
      }

      return retVal;
    }

    /// <summary>
    /// Looks only at the direct children of the given control, and only at grids, group boxes and
    /// HTMLComments; those whose top is strictly greater than structuralTop move down by adjvalue,
    /// so GBStructural itself, whose top is equal, stays in place.
    /// </summary>
    private void AdjustControls(Control parentControl, double structuralTop, double adjvalue)
    {
      foreach (Control cntrl in parentControl.Controls)
      {
        // below condition statement checks for controls which need to be moved.
        if (cntrl is Grid || cntrl is GroupBox || cntrl is HTMLComments)
        {
          WebControl webcntrl = (cntrl as WebControl);
          int top = GetTopStyle(webcntrl);
          if (top > structuralTop)
          {
            double newTop = top + adjvalue;
            // The old TOP entry is removed before the new pixel value is added, so the style keeps
            // a single TOP key.
            webcntrl.Style.Remove("TOP"); webcntrl.Style.Add("TOP", newTop.ToString() + "px");// Changing style top position
          }
        }
      }
    }

    /// <summary>
    /// Tries the TOP, Top and top style keys in turn and defaults to "0px"; the first signed run of
    /// digits is the result, so "120px" gives 120, "-15.5px" gives -15, and a value without digits
    /// gives 0.
    /// </summary>
    private int GetTopStyle(WebControl wc)
    {
      int top = 0;

      string val = wc.Style["TOP"];
      if (val == null) val = wc.Style["Top"];
      if (val == null) val = wc.Style["top"];
      if (val == null) val = "0px";
      Regex reg = new Regex("-?[0-9]+", RegexOptions.Singleline);
      Match m = reg.Match(val);
      if (m.Success) top = Int32.Parse(m.Value);

      return top;
    }

    /// <summary>
    /// Sets the asset-type filter on the site, complex and usage-area pickers for every class;
    /// construction sites and networks then set more pickers, and segments set nothing further.
    /// </summary>
    private void SetAssetTypeCode(IAssetType assetType)
    {
      //  Set the Site attribute
      SetAssetControlAssetType("ACSite", assetType.AssetType);
      SetAssetControlAssetType("ACComplex", assetType.AssetType);
      SetAssetControlAssetType("ACUsageArea", assetType.AssetType);

      //  Determine the remaining assignments
      switch (assetType.Class)
      {
        case AssetTypeClass.ConstructionSite:
          SetAssetControlAssetType("ACSubunitOF", assetType.AssetType);
          // select subunits with lower asset class in hierarchy
          SetAssetControlAssetTypeList("ACSubunitOF", assetType.AssetType.ToString());
          SetAssetControlAssetType("ACServiceLine", assetType.AssetType);
          SetAssetControlAssetType("ACNetwork", assetType.AssetType);
          SetAssetControlAssetType("ACStreetSegment", assetType.AssetType);
          SetAssetControlAssetType("ACRailSegment", assetType.AssetType);
          SetAssetControlAssetType("ACIntersection", assetType.AssetType);
          break;

        case AssetTypeClass.Network:
          SetAssetControlAssetListID("ACAssetFrom", assetType.AssetTypeConfiguration.AssetTypeListId);
          SetAssetControlAssetListID("ACAssetTo", assetType.AssetTypeConfiguration.AssetTypeListId);
          SetAssetControlAssetType("ACStreetSegment", assetType.AssetType);
          SetAssetControlAssetType("ACRailSegment", assetType.AssetType);
          break;

        case AssetTypeClass.Segment:
          break;
      }

    }

    /// <summary>
    /// FindControl's result is cast directly, so a control with this ID of another type throws
    /// InvalidCastException; a missing control is ignored. The two setters below follow the same
    /// pattern.
    /// </summary>
    private void SetAssetControlAssetType(string cntrlID, int assetType)
    {
      AssetControl ac = (AssetControl)FindControl(cntrlID);
      if (ac != null)
      {
        ac.AssetTypeCode = assetType;
      }
    }

    private void SetAssetControlAssetTypeList(string cntrlID, string assetTypeListID)
    {
      AssetControl ac = (AssetControl)FindControl(cntrlID);
      if (ac != null)
      {
        ac.AssetTypeList = assetTypeListID;
      }
    }

    private void SetAssetControlAssetListID(string cntrlID, string assetTypeListID)
    {
      AssetControl ac = (AssetControl)FindControl(cntrlID);
      if (ac != null)
      {
        ac.AssetListID = assetTypeListID;
      }
    }

    #endregion

    #region RULES

    /// <summary>
    /// Applies the stored asset location to a construction-site sub-asset: when
    /// UseOnlyAssetLocation is set every location field is overwritten, otherwise only blank fields
    /// are filled. Other classes are left as they are.
    /// </summary>
    private void SetValuesFromAssetLocation()
    {
      //  Retrieve the asset location record
      IAssetLocation al = (IAssetLocation)CompList.GetByID(_assetLocation);

      if (al != null)
      {
        //  Retrieve the agency asset
        IAgencyDefinedAsset ada = (IAgencyDefinedAsset)CompList.GetByID(m_ASSET);

        //  Continue only if the retrieval is a Site record and location is null
        if (ada != null && ada.AssetType.Class == AssetTypeClass.ConstructionSite)
        {
          ISimpleAgencyAsset smplAgcyAsset = (ISimpleAgencyAsset)ada.GetDefaultAsset();

          if (UseOnlyAssetLocation)
          {
            smplAgcyAsset.Area.Code = al.Area;
            smplAgcyAsset.SubArea.Code = al.SubArea;
            smplAgcyAsset.District.Code = al.District;
            smplAgcyAsset.Location.Code = al.Location;
            smplAgcyAsset.MapNumber = al.MapNumber;

            // The parcel is cleared before its key is set, so no other parcel data from the asset
            // stays behind.
            smplAgcyAsset.Parcel.Clear();
            smplAgcyAsset.Parcel.ParcelKey = al.Parcel.ParcelKey;

            smplAgcyAsset.XCoordinate = al.XCoordinate;
            smplAgcyAsset.YCoordinate = al.YCoordinate;
            smplAgcyAsset.ZCoordinate = al.ZCoordinate;
          }
          else
          {
            // Blank means "" for the codes and text fields and 0 for the coordinates; for example,
            // an asset with Area "N1" and XCoordinate 0 keeps Area and takes the location's X
            // value.
            if (smplAgcyAsset.Area.Code == "")
            {
              smplAgcyAsset.Area.Code = al.Area;
            }
            if (smplAgcyAsset.SubArea.Code == "")
            {
              smplAgcyAsset.SubArea.Code = al.SubArea;
            }
            if (smplAgcyAsset.District.Code == "")
            {
              smplAgcyAsset.District.Code = al.District;
            }
            if (smplAgcyAsset.Location.Code == "")
            {
              smplAgcyAsset.Location.Code = al.Location;
            }
            if (smplAgcyAsset.MapNumber == "")
            {
              smplAgcyAsset.MapNumber = al.MapNumber;
            }
            // Blankness of the parcel is judged by its ParcelID, but what is copied is the
            // location's ParcelKey.
            if (smplAgcyAsset.Parcel.ParcelID == "")
            {
              smplAgcyAsset.Parcel.ParcelKey = al.Parcel.ParcelKey;
            }

            if (smplAgcyAsset.XCoordinate == 0)
            {
              smplAgcyAsset.XCoordinate = al.XCoordinate;
            }
            if (smplAgcyAsset.YCoordinate == 0)
            {
              smplAgcyAsset.YCoordinate = al.YCoordinate;
            }
            if (smplAgcyAsset.ZCoordinate == 0)
            {
              smplAgcyAsset.ZCoordinate = al.ZCoordinate;
            }
          }
        }

      }
    }

    /// <summary>
    /// Fills the second location popup's edit boxes with the values currently on the asset being
    /// created; coordinates are shown with ToString.
    /// </summary>
    private void SetLocationFieldsOnPopupApplet()
    {
      IAgencyDefinedAsset ada = (IAgencyDefinedAsset)CompList.GetByID(m_ASSET);
      if (ada != null)
      {
        EditBox eb = (EditBox)FindControl("EBEquipArea");
        if (eb != null)
        {
          eb.Text = ada.Asset.Area;
        }
        eb = (EditBox)FindControl("EBEquipSubArea");
        if (eb != null)
        {
          eb.Text = ada.Asset.SubArea;
        }
        eb = (EditBox)FindControl("EBEquipDistrict");
        if (eb != null)
        {
          eb.Text = ada.Asset.District;
        }
        eb = (EditBox)FindControl("EBEquipLocation");
        if (eb != null)
        {
          eb.Text = ada.Asset.Location;
        }
        eb = (EditBox)FindControl("EBEquipMapNumber");
        if (eb != null)
        {
          eb.Text = ada.Asset.MapNumber;
        }
        eb = (EditBox)FindControl("EBEquipParcel");
        if (eb != null)
        {
          eb.Text = ada.Asset.Parcel.ParcelID;
        }
        eb = (EditBox)FindControl("EBEquipXCoord");
        if (eb != null)
        {
          eb.Text = ada.XCoordinate.ToString();
        }
        eb = (EditBox)FindControl("EBEquipYCoord");
        if (eb != null)
        {
          eb.Text = ada.YCoordinate.ToString();
        }
        eb = (EditBox)FindControl("EBEquipZCoord");
        if (eb != null)
        {
          eb.Text = ada.ZCoordinate.ToString();
        }
      }
    }

    #endregion

    #region EVENTS

    /// <summary>
    /// Validates page controls and child applets, checks the network endpoints, optionally applies
    /// the asset location, then adds the asset and its associated assets. Success leads to the
    /// status applet; a known failure code becomes a field validation message.
    /// </summary>
    public Result FinishRule()
    {
      //	Initialize a successful code
      Result retVal = Result.Success;

      if (ValidatePageControls())
      {
        retVal += ValidateChildApplets();
        // Requires both IsSuccess and a Success severity, so any other severity from the child
        // applets stops the save here.
        if (retVal.IsSuccess && retVal.Severity == ResultSeverity.Success)  //added for Work Assignment
        {
          IAgencyDefinedAsset ada = (IAgencyDefinedAsset)CompList.GetByID(m_ASSET);
          if (ada != null)
          {
            bool go = true;
            if (ada.AssetType.Class == AssetTypeClass.Network)
            {
              // if EP1=EP2, go=false
              if (ada.UnitIDAsset.ID.Equals(ada.UnitID2Asset.ID))
              {
                if (ada.UnitIDAsset.AssetKey.Equals(ada.UnitID2Asset.AssetKey))
                {
                  go = false;
                  string toFromSameEP = "ToFromSameEndpoints";
                  // The key text is preset as a default before the localized string is loaded into
                  // it, and the load result is added to retVal.
                  retVal += LoadLocalString(ref toFromSameEP, "ToFromSameEndpoints");
                  OpenMessageBox(toFromSameEP);
                }
              }
              if (go)
              {
                // On a network asset, ID and ID2 are taken from the from and to endpoint IDs.
                ada.ID = ada.UnitIDAsset.ID;
                ada.ID2 = ada.UnitID2Asset.ID;
              }
            }

            // When go is false nothing is saved and only the message box is shown; a failed save
            // has its code mapped to a field message below.
            if (retVal.IsSuccess && go != false)
            {
              if (UseAssetLocation)
              {
                SetValuesFromAssetLocation();
              }

              // The associated assets are updated only when the Add succeeded.
              retVal += ada.Add();
              if (retVal.IsSuccess)
                retVal += UpdateAssocAssets(ada.AssetKey);

              if (retVal.IsSuccess)
              {
                // A standard create, or a user who does not open new windows, goes back to the
                // home page; a duplicate opened in its own window stays where it is.
                if (IsStandardCreate || !CurrentUser.Preferences.OpenNewWindows)
                {
                  retVal += ReturnToHomePage();
                }

                string assetMesg = "";
                string assetId = "";

                switch (ada.AssetType.Class)
                {
                  case AssetTypeClass.ConstructionSite:
                    assetId = ada.ID;
                    break;
                  case AssetTypeClass.Network:
                    string fromTypeDesc = ada.UnitIDAsset.AssetType.Description;
                    string toTypeDesc = ada.UnitID2Asset.AssetType.Description;
                    string fromAssetId = ada.UnitIDAsset.ID;
                    string toAssetId = ada.UnitID2Asset.ID;
                    string parallelLn = ada.Asset.ParallelLineNumber;
                    assetId = "(" + fromTypeDesc + ") " + fromAssetId + " To (" + toTypeDesc + ") " + toAssetId;
                    if (parallelLn.Trim().Length > 0)
                    {
                      assetId = assetId + " # " + parallelLn;
                    }
                    break;
                  case AssetTypeClass.Segment:
                    assetId = ada.ID + "  - " + ada.ID2;
                    if (ada.Asset.ParallelLineNumber.Trim().Length > 0)
                    {
                      assetId = assetId + " # " + ada.Asset.ParallelLineNumber;
                    }
                    break;
                }

                retVal += ServerApplication.Strings.LoadLocalString(ref assetMesg, this, "SuccessAdded");

                // Opens the status applet with the new asset key, the success text and the
                // identifier, naming the info viewer applet and the same key for it.
                retVal += CallChildApplet("Welririx.AssetManagement.AssetManagementStatusApplet",
                  null,
                  true,
                  ada.AssetKey,
                  assetMesg,
                  assetId,
                  _agencyAssetInfoViewerApplet,
                  ada.AssetKey);
                // Marks the applet as having no unsaved changes once the asset has been added.
                IsClean = true;
              }
              else
              {
              string error = "";
              string newProperty = "";
              string fieldName = "";

              // Maps the failure code to a field and a localized message key; codes not listed
              // leave error empty, so the failed Result is returned unchanged.
              switch ((int)retVal.Code)
              {
                case (int)SimpleAgencyAsset.PositionCodes.NoPositionFound:
                  fieldName = "EBPosition";
                  error = "NoPositionFound";
                  break;
                case (int)SimpleAgencyAsset.PositionCodes.PositionExceedsMax:
                  fieldName = "EBPosition";
                  error = "PositionExceedsMax";
                  break;
                case (int)SimpleAgencyAsset.PositionCodes.PositionIsOccupied:
                  fieldName = "EBPosition";
                  error = "PositionIsOccupied";
                  break;
                case (int)SimpleAgencyAsset.PositionCodes.PositionNotValid:
                  fieldName = "EBPosition";
                  error = "PositionNotValid";
                  break;
                case (int)AgencyBaseAsset.IDNotUnique:
                  // Asset is not being uniquely identified.
                  switch (ada.AssetType.Class)
                  {
                    case AssetTypeClass.ConstructionSite:    // temporary code
                      fieldName = "EBUnitID";
                      error = "IDExists";
                      break;
                    case AssetTypeClass.Network:
                      if (go) fieldName = "EBParLineNo";
                      error = "IDExists";
                      break;
                    case AssetTypeClass.Segment:
                      fieldName = "EBSegmentID";
                      error = "SegmentIDExists";
                      break;
                    default:
                      break;
                  }
                  break;
              }

              if (!string.IsNullOrEmpty(error))
              {
                // For a mapped code the failure is replaced by Success, and the problem appears
                // only as a validation message on the field.
                retVal = Result.Success;
                retVal += ServerApplication.Strings.LoadLocalString(ref newProperty, this, error);
                if (retVal.IsSuccess)
                {
                  SetValidationMessage(fieldName, newProperty);
                }
              }

              }
            }

          }
        }
      }

      return retVal;

    }

    /// <summary>
    /// Opens the segment definition picker with the value of the control that raised the event and
    /// the current asset type key; PopupClosed receives what was picked.
    /// </summary>
    public Result OnPopupSegmentDefn()
    {
      //	Initialize a successful code
      Result retVal = Result.Success;
      IAssetType at = (IAssetType)CompList.GetByID(_assetType);

      retVal += CallChildApplet("Welririx.AssetManagement.AgencyDefined.SegmentDefinitionApplet",
        new EventDelegate(PopupClosed),
        true,
        GetControlValue(VContext.SourceID),
        at.AssetType);

      return retVal;
    }

    public Result PopupClosed(params object[] info)
    {
      //	Initialize a successful code
      Result retVal = Result.Success;

      // Acts only on a GridState with at least one selected row; the first row's ID cell, if not
      // empty, goes into the controls whose names contain EBAssetID.
      if (info != null && info.Length > 0)
      {
        if (info[0] is GridState)
        {
          GridState gs = (info[0] as GridState);
          if (gs != null && gs.SelectedRows.Count > 0)
          {
            string segmentId = Converter.CastToString(gs.SelectedRows[0].Cells["ID"].Value);
            if (!string.IsNullOrEmpty(segmentId))
            {
              retVal += SetControlValueContaining("EBAssetID", segmentId);
            }
          }
        }
      }

      //	Return the accumlated result
      return retVal;
    }

    /// <summary>
    /// Opens the unit type picker with the asset type key and the source control's current value;
    /// retVal is replaced by the call's result rather than added to it.
    /// </summary>
    public Result OpenAgencyAssetUnitTypePopup()
    {
      Result retVal = Result.Success;

      string val = (string)GetControlValue(VContext.SourceID);
      IAssetType assetType = (IAssetType)CompList.GetByID(_assetType);
      if (assetType != null)
      {
        retVal = CallChildApplet("Welririx.AssetManagement.AgencyDefined.AgencyUnitTypePopupApplet",
                  new EventDelegate(OnAgencyAssetUnitTypePopupClosed),
                  assetType.AssetType, val);
      }

      return retVal;
    }

    public Result OnAgencyAssetUnitTypePopupClosed(params object[] val)
    {
      Result retVal = Result.Success;

      if (val != null && val.Length > 0)
      {
        // The chosen unit type is written first; for construction sites its unit of work is then
        // looked up for this asset type and copied into EBTotalUsageUOM when a row is found.
        retVal += SetControlValueContaining("EBUnitType", val[0].ToString());

        // Attempt to populate Unit of measure.
        IAgencyDefinedAsset agencyAsset = (IAgencyDefinedAsset)CompList.GetByID(_agencyAsset);
        if (agencyAsset.AssetType.Class == AssetTypeClass.ConstructionSite)
        {        
          IAssetTypeUnitType unitType = NewComponent<IAssetTypeUnitType>();
          unitType.AssetType = agencyAsset.AssetType;
          unitType.UnitType.Code = val[0].ToString();
          retVal += unitType.Load();
          if (retVal.IsSuccess && !retVal.IsNoDataFound)
          {
            retVal += SetControlValueContaining("EBTotalUsageUOM", unitType.UnitOfWork.Code);
          }
        }
      }

      return retVal;
    }

    public Result OpenComponentTypePopup()
    {
      Result retVal = Result.Success;

      string val = (string)GetControlValue(VContext.SourceID);
      IAssetType assetType = (IAssetType)CompList.GetByID(_assetType);
      if (assetType != null)
      {
        retVal = CallChildApplet("Welririx.AssetManagement.AgencyDefined.AgencyComponentTypePopupApplet",
                  new EventDelegate(OnComponentTypePopupClosed),
                  assetType.AssetType, val);
      }

      return retVal;
    }

    /// <summary>
    /// Writes the chosen component type code into the gcCode column of the component grid's editor
    /// record.
    /// </summary>
    public Result OnComponentTypePopupClosed(params object[] val)
    {
      Result retVal = Result.Success;

      if (val != null && val.Length > 0)
      {
        string name = GetDecoratedName("gcLinkComponent");
        GridState gs = (GridState)GetControlValue(name);
        gs.SetCellValue("_EDITOR_RECORD_", gs.Columns["gcCode"], val[0].ToString());
      }

      return retVal;
    }

    /// <summary>
    /// The location popup handlers set the flags read by FinishRule and SetValuesFromAssetLocation,
    /// then close the modal view passing "FinishRule": No ignores the location, Yes overwrites with
    /// it.
    /// </summary>
    public Result OnAssetLocationPopupNo()
    {
      UseAssetLocation = false;
      return CloseModalView("FinishRule");
    }

    public Result OnAssetLocationPopupYes()
    {
      UseAssetLocation = true;
      UseOnlyAssetLocation = true;
      return CloseModalView("FinishRule");
    }

    /// <summary>
    /// Second popup: button 1 fills only blank fields from the location, button 2 overwrites all of
    /// them and button 3 ignores the location.
    /// </summary>
    public Result OnAssetLocationPopup2Button1()
    {
      UseAssetLocation = true;
      UseOnlyAssetLocation = false;
      return CloseModalView("FinishRule");
    }

    public Result OnAssetLocationPopup2Button2()
    {
      UseAssetLocation = true;
      UseOnlyAssetLocation = true;
      return CloseModalView("FinishRule");
    }

    public Result OnAssetLocationPopup2Button3()
    {
      UseAssetLocation = false;
      return CloseModalView("FinishRule");
    }

    public override Result DefaultCancelRule()
    {
      return CloseModalView(false);
    }

    /// <summary>
    /// Save entry for construction sites. With an address key above 1 and a stored location for
    /// that address and type, an asset with all location fields blank gets the first popup, an
    /// exact match saves directly, and any difference gets the second popup. For other classes the
    /// method returns without saving.
    /// </summary>
    public Result PreSaveRule()
    {
      //	Initialize a successful code
      Result retVal = Result.Success;

      //  Validate the asset grid
      if (ValidatePageControls())
      {
        retVal = ValidateChildApplets();
        if (retVal.IsSuccess && retVal.Severity == ResultSeverity.Success)
        {
          IAgencyDefinedAsset ads = (IAgencyDefinedAsset)CompList.GetByID(m_ASSET);

          if (ads != null && ads.AssetType.Class == AssetTypeClass.ConstructionSite)
          {
            ISimpleAgencyAsset smplAgcyAsset = (ISimpleAgencyAsset)ads.GetDefaultAsset();

            if (smplAgcyAsset.Address.AddressKey > 1)
            {
              IAssetLocation al = (IAssetLocation)CompList.GetByID(_assetLocation);
              al.Address.AddressKey = smplAgcyAsset.Address.AddressKey;
              al.AssetType.AssetType = smplAgcyAsset.AssetType.AssetType;

              retVal += al.Load();
              // The location key is kept in state once a stored location is found for the asset's
              // address and type.
              if (retVal.IsSuccess && !retVal.IsNoDataFound)
              {
                AssetLocationKey = al.AssetLocationKey;

                if (smplAgcyAsset.Area.Code == "" &&
                    smplAgcyAsset.SubArea.Code == "" &&
                    smplAgcyAsset.District.Code == "" &&
                    smplAgcyAsset.Location.Code == "" &&
                    smplAgcyAsset.MapNumber == "" &&
                    smplAgcyAsset.Parcel.ParcelID == "" &&
                    smplAgcyAsset.XCoordinate == 0 &&
                    smplAgcyAsset.YCoordinate == 0 &&
                    smplAgcyAsset.ZCoordinate == 0)
                {
                  retVal = OpenModalWindow(PagePath + @"/../../AssetManagementApplet/AssetLocationPopup.aspx", 600, 516, "Asset Location Information");
                }
                else if (smplAgcyAsset.Area.Code == al.Area &&
                         smplAgcyAsset.SubArea.Code == al.SubArea &&
                         smplAgcyAsset.District.Code == al.District &&
                         smplAgcyAsset.Location.Code == al.Location &&
                         smplAgcyAsset.MapNumber == al.MapNumber &&
                         smplAgcyAsset.Parcel.ParcelID == al.Parcel.ParcelID &&
                         smplAgcyAsset.XCoordinate == al.XCoordinate &&
                         smplAgcyAsset.YCoordinate == al.YCoordinate &&
                         smplAgcyAsset.ZCoordinate == al.ZCoordinate)
                {
                  retVal = FinishRule();
                }
                else
                {
                  retVal = OpenModalWindow(PagePath + @"/../../AssetManagementApplet/AssetLocationPopup2.aspx", 530, 561, "Asset Location Information");
                }
              }
              else
              {
                // No stored location for the address: saves without asking, leaving
                // UseAssetLocation as it stands.
                retVal = FinishRule();
              }
            }
            else
            {
              // Without a usable address key the location is never applied, so the flag is cleared
              // before saving.
              UseAssetLocation = false;
              retVal = FinishRule();
            }
          }
        }
      }

      return retVal;

    }
    #endregion

  }
}
