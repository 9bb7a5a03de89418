/*
 * Lookup applet for agency-defined assets, where one class serves simple, network and segment
 * asset types. InitView takes an asset type code as a string, loads that IAssetType, picks the
 * asset moniker and lookup control by the type's Class, and hands the page path to the base
 * InitView; each failure adds an error Result with an ErrorCodes value and localised text. The
 * code and moniker are plain fields that SaveStateSettings and RetrieveStateSettings carry between
 * requests. InitialLoad and PerformSearch reload the asset type from that code, and the unit type
 * popup returns its value through OnAgencyAssetUnitTypePopupClosed.
 */
using System;
using System.IO;
using Welririx.AssetManagement;
using Welririx.AssetManagement.File;
using Welririx.AssetManagement.File.Args;
using AgencyTypeApp = Welririx.AutoApplet.ApplicationType.Consts;
using Welririx.Construction;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Security;
using Welririx.Core.Security.Types;
using static Welririx.Core.ServerApplication;
using Welririx.Core.Utility;
using Welririx.UI;
using Welririx.UI.Skin;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using BaseUtils = Welririx.AssetManagementApplet.Utility.AssetUtil;
using Welririx.Core.UserAccess;
using Welririx.Parcel;
using Welririx.AssetManagementApplet.Utility;

namespace Welririx.AssetManagement.AgencyDefined
{
public class AgencyAssetLookupApplet : Welririx.AssetManagement.AssetLookupBaseApplet
{

	#region Constants
	/// <summary>
	/// Codes attached to the error Results that InitView builds, each paired with a localised
	/// message.
	/// </summary>
	public struct ErrorCodes
	{
		public const long ComponentIsNullFromCompList = 0L;
		public const long FailedToLoadComponent = 1L;
		public const long MissingInitParam = 2L;
		public const long InvalidAssetType = 3L;						
	}
	
	private const string _simpleAgencyAsset = "SimpleAgencyAsset";
	private const string _segmentAgencyAsset = "SegmentAgencyAsset";
	private const string _networkAgencyAsset = "NetworkAgencyAsset";

	/// <summary>
	/// Control paths relative to PagePath; InitView picks one by asset class and saves it in
	/// CurrentLookupPage.
	/// </summary>
	private const string _lookupSimpleAsset				= "/Simple/LookupSimpleAsset.ascx";
	private const string _lookupNetworkAsset			= "/Network/LookupNetworkAsset.ascx";
	private const string _lookupSegmentAsset				= "/Segment/LookupSegmentAsset.ascx";
	
	private const string _currPageStateId	= "CurrentLookupPage";
	#endregion
	
	#region Overrides
	#region Properties
	/// <summary>
	/// Starts at 1 on each new instance until InitView or RetrieveStateSettings replaces it.
	/// </summary>
	private int AssetTypeCode = 1;
	private string m_AssetMoniker="";

	private string CurrentLookupPage
	{
		get{return (string) GetStateValue(_currPageStateId);}
		set{SaveStateValue(_currPageStateId, value);}
	}
	
	#endregion

	#region Methods
	protected override string appletPath {get{return "/../../AssetManagementApplet/";}}
	
	protected override string AssetMoniker {get{return m_AssetMoniker;}}

	protected override string m_APP_INFOVIEWER {get{return "Welririx.AssetManagement.AgencyDefined.AgencyAssetInfoViewerApplet";}}

	protected override string m_APP_CREATEASSET {get{return "Welririx.AssetManagement.AgencyDefined.AgencyAssetCreateApplet";}}

	protected override int m_AssetTypeCode {get{return AssetTypeCode;}}
	
	protected override void SaveStateSettings()
	{
		base.SaveStateSettings();

		// These key names must match the ones read in RetrieveStateSettings and cleared in
		// CleanUpStateSettings, or the fields reset to their defaults on the next request.
		SaveStateValue("_AssetTypeCode", AssetTypeCode);
		SaveStateValue("_MonikerName", m_AssetMoniker);
	}

	protected override Result RetrieveStateSettings()
	{
		// The fields are restored before the base call, so m_AssetTypeCode and AssetMoniker
		// already return the saved values if the base method reads them.
		AssetTypeCode = GetStateValue<int>("_AssetTypeCode");
		m_AssetMoniker = GetStateValue<string>("_MonikerName");
			
		return base.RetrieveStateSettings();
	}	
	
	protected override void CleanUpStateSettings()
	{
		base.CleanUpStateSettings();

		ClearStateValue(_currPageStateId);
		ClearStateValue("_AssetTypeCode");
		ClearStateValue("_MonikerName");
	}
	#endregion
	#endregion

	#region Custom
	protected override Result SetDefaultValues()
	{
		return base.SetDefaultValues();
	}

	public override Result InitView(string initParam)
	{
		Result oResult = Result.Success;

		// A null or empty parameter skips all loading and returns a MissingInitParam error.
		if(!string.IsNullOrEmpty(initParam))
		{
			// The code is stored before the load, so it keeps the new value even when the asset
			// type turns out to be invalid.
			AssetTypeCode = Converter.CastToInt(initParam);
			
			//Get moniker name for search applet based from type declared at the applet manager
			IAssetType oAssetType = NewComponent<IAssetType>();

			if(oAssetType!=null)
			{
				oAssetType.AssetType = AssetTypeCode;
                oResult += oAssetType.LoadByKey();
				// Both a failed load and a load that finds no row lead to the InvalidAssetType
				// error, added on top of the load's own Result.
				if (oResult.IsSuccess && !oResult.IsNoDataFound)
				{
					switch(oAssetType.Class)
					{
						case AssetTypeClass.Simple:
							m_AssetMoniker = "Welririx.AssetManagement.AgencyDefined.SimpleAgencyAsset";
							CurrentLookupPage = _lookupSimpleAsset;
							break;
						case AssetTypeClass.Network:
							m_AssetMoniker = "Welririx.AssetManagement.AgencyDefined.NetworkAgencyAsset";
							CurrentLookupPage = _lookupNetworkAsset;
							break;
						case AssetTypeClass.Segment:
							m_AssetMoniker = "Welririx.AssetManagement.AgencyDefined.SegmentAgencyAsset";
							CurrentLookupPage = _lookupSegmentAsset;
							break;
						default: //just default to simple if unknown class type
							m_AssetMoniker = "Welririx.AssetManagement.AgencyDefined.SimpleAgencyAsset";
							CurrentLookupPage = _lookupSimpleAsset;
							break;
					}
					
					// For a Network class the base receives PagePath +
					// "/Network/LookupNetworkAsset.ascx".
					oResult += base.InitView(PagePath + CurrentLookupPage);
				}
				else
				{
					string sErrorMsg = "";
					// Fills sErrorMsg with the localised string for this applet under the key
					// "InvalidAssetType".
					Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sErrorMsg, this, "InvalidAssetType");

					oResult += new Result(ErrorCodes.InvalidAssetType, ResultSeverity.Error, sErrorMsg);
				}
			}
			else
			{
				string sErrorMsg = "";
				Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sErrorMsg, this, "FailedToLoadComponent");

				oResult += new Result(ErrorCodes.FailedToLoadComponent, ResultSeverity.Error, sErrorMsg);
			}
		}
		else
		{
			string sErrorMsg = "";
			Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sErrorMsg, this, "MissingAssetTypeParam");
			oResult += new Result(ErrorCodes.MissingInitParam, ResultSeverity.Error, sErrorMsg);
		}

		return oResult;
	}
	
	protected override Result InitialLoad()
	{
		Result oResult = Result.Success;
		
		// The asset type is loaded again from the code restored from state, because only the code
		// and moniker are kept between requests.
		IAssetType oAssetType = NewComponent<IAssetType>();

		oAssetType.AssetType = AssetTypeCode;
		oResult = oAssetType.LoadByKey();

		if (oResult.IsSuccess && !oResult.IsNoDataFound)
		{
			// The tab title is the type's description followed by " Lookup", for example "Valve"
			// becomes "Valve Lookup".
			oResult += SetViewTabTitle(oAssetType.Description + " Lookup");
			// Only Network types point the from and to asset controls at the type's configured
			// asset list; other classes leave those controls unchanged.
			switch(oAssetType.Class)
			{
				case AssetTypeClass.Network:
					SetAssetControlAssetListID("ACAssetFrom", oAssetType.AssetTypeConfiguration.AssetTypeListId);
					SetAssetControlAssetListID("ACAssetTo", oAssetType.AssetTypeConfiguration.AssetTypeListId);
					break;
			}
		}

		// The base load runs whether or not the asset type loaded.
		oResult += base.InitialLoad();

		// Hides the Create button for users who may not update assets of this type.
		if(!oAssetType.UserCanUpdateAsset())
		{
			DisableActionButton();
		}

		return oResult;
	}

	protected override Result PerformSearch(DBOperativeCollection oWhere,bool substitute)
	{

		Result oResult = Result.Success;
		
		//Create criteria if none was passed
		if (oWhere == null) oWhere = new DBOperativeCollection();

		//view to results tab
		Page.AddCommand(new CmdSetCurrentTab("_ctl0_gdSearchTabPane", "List"));

		//assign the parameters to search
		IAssetType oAssetType = NewComponent<IAssetType>();

		oAssetType.AssetType = AssetTypeCode;
		// oResult is replaced here rather than added to, so only the load outcome and the base
		// search result reach the caller.
		oResult = oAssetType.LoadByKey();

		// On a failed or empty load the search stops before the base search runs; a class other
		// than the three listed adds no type filter, and the base search still runs.
		if (oResult.IsSuccess && !oResult.IsNoDataFound)
		{
			switch(oAssetType.Class)
			{
				case AssetTypeClass.Simple:
					// For example, with asset type 5 of class Simple this adds
					// SimpleAgencyAsset.AssetType.AssetType Equal 5 to the criteria.
					oWhere.Add(new IDOperativeByCommonID("AssetManagement.AgencyDefined", "SimpleAgencyAsset.AssetType.AssetType", ComparisonOperator.Equal,oAssetType.AssetType));
					break;
				case AssetTypeClass.Network:
					oWhere.Add(new IDOperativeByCommonID("AssetManagement.AgencyDefined", "NetworkAgencyAsset.AssetType.AssetType", ComparisonOperator.Equal,oAssetType.AssetType));
					break;
				case AssetTypeClass.Segment:
					oWhere.Add(new IDOperativeByCommonID("AssetManagement.AgencyDefined", "SegmentAgencyAsset.AssetType.AssetType", ComparisonOperator.Equal,oAssetType.AssetType));
					break;
			}
		}
		else
			return oResult;

		oResult += base.PerformSearch(oWhere,substitute);
		
		return oResult;
	}

	/// <summary>
	/// Hides every predefined Create button on NavigationBar1; when the bar is not found, nothing
	/// happens.
	/// </summary>
	protected void DisableActionButton()
	{
		NavigationBar navbar = (NavigationBar) GetByID("NavigationBar1");
		
		if(navbar != null)
		{
			foreach(Button btnItem in navbar.Items)
			{
				if(btnItem.PredefinedType == Button.PredefinedButtons.Create)
					btnItem.Visible = false;
			}
		}

	}

	/// <summary>
	/// Sets the asset list only when a control with that ID is found.
	/// </summary>
	private void SetAssetControlAssetListID(string cntrlID, string assetTypeListID)
	{
		AssetControl oAssetCntrl = (AssetControl) FindControl(cntrlID);
		
		if (oAssetCntrl != null)
		{
			oAssetCntrl.AssetListID = assetTypeListID;
		}
	}

	/// <summary>
	/// Opens the unit type popup, passing the current asset type code and the ID of the control
	/// that raised the event; OnAgencyAssetUnitTypePopupClosed runs when it closes.
	/// </summary>
	public Result OpenAgencyAssetUnitTypePopup()
	{
		Result oResult = Result.Success;
		String sControlID;
		sControlID = (string) GetControlValue(VContext.SourceID);
		
		string sAppletPath = "Welririx.AssetManagement.AgencyDefined.AgencyUnitTypePopupApplet";
		
		EventDelegate delg = new EventDelegate(OnAgencyAssetUnitTypePopupClosed);
		oResult = CallChildApplet(sAppletPath, delg,AssetTypeCode , sControlID);
		return oResult;
	}

	/// <summary>
	/// The first returned value is written as text to the control matched by "EBUnitType"; an empty
	/// or null return changes nothing.
	/// </summary>
	public Result OnAgencyAssetUnitTypePopupClosed(params object[] val)
	{
		Result result = Result.Success;

		if (val != null && val.Length > 0)
		{
			result += SetControlValueContaining("EBUnitType", val[0].ToString());
		}
		return result;
	}      
	#endregion
}
}
