/*
 * Update applet for an agency inspection, where the page layout depends on the class of the
 * inspected asset. InitView loads the inspection from CompList entry "ServiceInsp", picks the
 * class folder and page names from the asset's type class, and stores them in applet state.
 * PageUrl and the SwapRule tab handlers build their paths from PagePath, ClassPath and a file
 * name, so they rely on InitView having stored ClassPath earlier in the same applet session.
 * CleanUpStateSettings clears all three values.
 */
using System;
using System.Web;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Utility;
using Welririx.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using static Welririx.Core.ServerApplication;
using Welririx.AutoApplet;
using Welririx.AssetManagement;
using Welririx.Core.UserAccess;

using Welririx.AssetManagement.File ;

namespace Welririx.AssetManagement.AgencyDefined
{
public class UpdateInspectionApplet : Welririx.AssetManagement.AssetUpdateServiceInspApplet
{
	#region Constants
	private const string _updateInspection = "AssetUpdateInspection.ascx";
	private const string _updateSimpleAssetInspection = "SimpleAssetUpdateInspection.ascx";
	private const string _updateSegmentAssetInspection = "SegmentAssetUpdateInspection.ascx";
	private const string _updateNetworkAssetInspection = "NetworkAssetUpdateInspection.ascx";
	
	/// <summary>
	/// Each prefix ends with the class name so that concatenation gives class-specific files, for
	/// example "/Network/Network" + "AssetUpdateInspection.ascx" becomes
	/// "/Network/NetworkAssetUpdateInspection.ascx".
	/// </summary>
	private const string _simplePath = "/Simple/Simple";
	private const string _networkPath = "/Network/Network";
	private const string _segmentPath = "/Segment/Segment";
	
	private const string _infoTab = "AssetUpdateInspection_Info.ascx";
	private const string _usageTab = "AssetUpdateInspection_Usage.ascx";
	private const string _schedulesTab = "AssetUpdateInspection_Schedules.ascx";
	private const string _attachmentTab = "AssetUpdateInspection_Attach.ascx";
	private const string _commentsTab = "AssetUpdateInspection_Comments.ascx";
	private const string _safetyTab = "AssetUpdateInspection_Safety.ascx";
	private const string _groupBoxHeader = "gbHeader";
	
	//State
	private const string _currPageStateId	= "CurrentPage";
	private const string _classPath			= "ClassPath";
	private const string _pageName			= "UpdatePageName";
	#endregion

    #region Overrides
	#region Methods
	protected override string m_APPLETPATH {get{return "/../../AssetManagementApplet/";}}
	#endregion

	#region Properties
	/// <summary>
	/// UpdatePageName, ClassPath and CurrentPage are kept in applet state rather than fields, so
	/// values set by InitView are still there when tab events arrive on later requests.
	/// </summary>
	private string UpdatePageName
	{
		set{SaveStateValue(_pageName, value);}
		get{return (string) GetStateValue(_pageName);}
	}

	private string ClassPath
	{
		set{SaveStateValue(_classPath, value);}
		get{return (string) GetStateValue(_classPath);}
	}

	private string CurrentPage
	{
		set{SaveStateValue(_currPageStateId, value);}
		get{return (string) GetStateValue(_currPageStateId);}
	}

	/// <summary>
	/// For a Segment asset this is PagePath + "/Segment/SegmentAssetUpdateInspection.ascx".
	/// </summary>
	protected override string PageUrl
	{
		get{ return (PagePath + CurrentPage); }
	}

	protected override string m_PAGE_UPDATESERVINSPNAME {get{return UpdatePageName;}}
	
	protected override string m_InspTypeAccessGroupPath{get{return "Asset Management/Water/Miscellaneous/Inspections/";}}

	protected override string m_MON_INDXHIST {get{return "Welririx.AssetManagement.AgencyDefined.IndexHistory";}}
	protected override string m_MON_SERVINSPTYPEINDX {get{return "Welririx.AssetManagement.AgencyDefined.InspectionTypeIndex";}}
	protected override string m_MON_SERVINSPTYPEDETAIL {get{return "Welririx.AssetManagement.AgencyDefined.InspectionTypeDetail";}}
	protected override string m_APP_CREATEOBS {get{return "Welririx.AssetManagement.AgencyDefined.CreateInspectionObsApplet";}}
	protected override string m_APP_INFOBUTTON { get { return"Welririx.AssetManagement.AgencyDefined.OpenInstructionApplet";}}
	#endregion
	#endregion

	#region Custom	
	protected override void CleanUpStateSettings()
	{
		base.CleanUpStateSettings();

		ClearStateValue(_currPageStateId);
		ClearStateValue(_classPath);
		ClearStateValue(_pageName);
	}

	protected override Result SetDefaultValues()
	{
		Result oResult = base.SetDefaultValues();

		// "ServiceInsp" is the ID that InitView looks up to load the inspection.
		CompList.Add("Welririx.AssetManagement.AgencyDefined.Inspection", "ServiceInsp");
		CompList.Add("Welririx.AssetManagement.AgencyDefined.IndexHistoryCollection", "IndexHistories");
		CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionType", "ServiceInspType");

		return oResult;
	}
	
	public override Result InitView(object inspKey)
	{
		Result oResult = Result.Success;
		int iInspKey = Converter.CastToInt(inspKey);

		//load up the Service Inspection
     	IInspection updateInspection = (IInspection)CompList.GetByID("ServiceInsp");
		// The key is converted to an int for the inspection number, while the base InitView below
		// still receives the original object.
		updateInspection.InspectionNumber = iInspKey;
		oResult = updateInspection.LoadByKey();
		
		// On a failed or empty load, or when the class is none of the three below, the stored page
		// values stay as they were.
		if(oResult.IsSuccess && !oResult.IsNoDataFound)
		{
			switch(updateInspection.Asset.AssetType.Class)
			{
				case AssetTypeClass.Network:
					UpdatePageName = _updateNetworkAssetInspection;
					ClassPath = _networkPath;
					CurrentPage = ClassPath+_updateInspection;
					break;
				case AssetTypeClass.Segment:
					UpdatePageName = _updateSegmentAssetInspection;
					ClassPath = _segmentPath;
					CurrentPage = ClassPath+_updateInspection;
					break;
				case AssetTypeClass.Simple:
					UpdatePageName = _updateSimpleAssetInspection;
					ClassPath = _simplePath;
					CurrentPage = ClassPath+_updateInspection;
					break;
			}
		}

		// Runs whatever the outcome of the load, so the base InitView is called in every case.
		oResult += base.InitView(inspKey);

		return oResult;
	}

	/// <summary>
	/// The source control ID and the first key, cast to string, go to FillTab with the
	/// class-specific tab control, for example PagePath +
	/// "/Simple/SimpleAssetUpdateInspection_Info.ascx".
	/// </summary>
	public Result SwapRule_Information(params object[] keys)
	{
		Result oResult = Result.Success;

		oResult = FillTab(VContext.SourceID, (string)keys[0], PagePath+ClassPath+_infoTab);

		return oResult;
	}

	public Result SwapRule_Safety(params object[] keys)
	{
		Result oResult = Result.Success;

		oResult = FillTab(VContext.SourceID, (string)keys[0], PagePath+ClassPath+_safetyTab);

		return oResult;
	}

	public Result SwapRule_Attachments(params object[] keys)
	{
		Result oResult = Result.Success;

		oResult = FillTab(VContext.SourceID, (string)keys[0], PagePath+ClassPath+_attachmentTab);
	
		return oResult;
	}

	public Result SwapRule_Comments(params object[] keys)
	{
		Result oResult = Result.Success;

		oResult = FillTab(VContext.SourceID, (string)keys[0], PagePath+ClassPath+_commentsTab);
	
		return oResult;
	}

	public Result SwapRule_Usage(params object[] keys)
	{
		Result oResult = Result.Success;

		oResult = FillTab(VContext.SourceID, (string)keys[0], PagePath+ClassPath+_usageTab);
		// The resource usage grid is refreshed only when the tab was filled successfully.
		if (oResult.IsSuccess)
		{
			oResult += RefreshResourceUsageGrid();
		}

		return oResult;
	}

	public Result SwapRule_Schedules(params object[] keys)
	{
		Result oResult = Result.Success;

		oResult = FillTab(VContext.SourceID, (string)keys[0], PagePath+ClassPath+_schedulesTab);

		return oResult;
	}
	#endregion
}
}
