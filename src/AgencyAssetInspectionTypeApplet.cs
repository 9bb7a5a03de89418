/*
 * Specialises the asset inspection type applet for agency-defined objects by returning agency
 * moniker strings for its data components and child applets, and by remembering which asset type
 * the view was opened for. SetDefaultValues registers the agency inspection components and an
 * IAssetType component in CompList under fixed IDs. InitView later fetches that IAssetType by its
 * ID, loads it from the first init parameter, and only after a successful load with data stores
 * the type in state and runs the base InitView. m_AssetType reads that stored value, and
 * CleanUpStateSettings clears it.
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

namespace Welririx.AssetManagement.AgencyDefined
{
public class AgencyAssetInspectionTypeApplet : Welririx.AssetManagement.AssetInspectionTypeApplet
{
	#region Constants
	/// <summary>
	/// Key under which the current asset type code is kept in applet state; CleanUpStateSettings
	/// clears the same key.
	/// </summary>
	private const string _assetTypeState = "assetType";
	/// <summary>
	/// CompList ID shared by SetDefaultValues, which registers the IAssetType under it, and
	/// InitView, which looks it up again.
	/// </summary>
	private const string _assetType = "AssetType";
	#endregion

	protected override string m_APPLETPATH {get{return "/../../AssetManagementApplet/";}}

	/// <summary>
	/// Backs m_AssetType with applet state so the code survives between requests; only InitView
	/// writes it, and only after the asset type loaded with data.
	/// </summary>
	private int currentAssetType
	{
		get{return (int) GetStateValue(_assetTypeState);}
		set{SaveStateValue(_assetTypeState, value);}
	}

	protected override int m_AssetType {get{return currentAssetType;}}
	protected override string m_MON_SERVINSPTYPEOBS {get{return "Welririx.AssetManagement.AgencyDefined.InspectionTypeObservation";}}
	protected override string m_MON_SERVINSPTYPESEV {get{return "Welririx.AssetManagement.AgencyDefined.InspectionTypeObSeverity";}}
	protected override string m_MON_SERVINSPTYPE {get{return "Welririx.AssetManagement.AgencyDefined.InspectionType";}}
	protected override string m_MON_SERVINSPTYPENDX {get{return "Welririx.AssetManagement.AgencyDefined.InspectionTypeIndex";}}
	
	protected override string m_APP_SERVINSPINFO {get{return "Welririx.AssetManagement.AgencyDefined.InspTypeInfoApplet";}}
	protected override string m_APP_SERVINSPTYPEINFO {get{return "Welririx.AssetManagement.AgencyDefined.InspTypeDetailApplet";}}  
	protected override string m_APP_SERVINSPTYPENDXINFO {get{return "Welririx.AssetManagement.AgencyDefined.InspTypeIndexInfoApplet";}}
	protected override string m_APP_SERVINSPTYPEDETAIL {get{return "Welririx.AssetManagement.AgencyDefined.InspTypeDetailPageApplet";}}
	protected override string m_APP_SERVINSPTYPEOBSINFO {get{return "Welririx.AssetManagement.AgencyDefined.InspTypeObsInfoApplet";}}
	protected override string m_APP_SERVINSPTYPEOBSDETAIL {get{return "Welririx.AssetManagement.AgencyDefined.InspTypeObsDetailApplet";}}
	protected override string m_APP_SERVINSPTYPESEVINFO {get{return "Welririx.AssetManagement.AgencyDefined.InspTypeObsSevInfoApplet";}}
	protected override string m_APP_SERVINSPTYPECOMPINFO {get{return "Welririx.AssetManagement.AgencyDefined.InspTypeCompInfoApplet";}}

	#region Custom
	protected override Result SetDefaultValues()
	{
		Result oResult = base.SetDefaultValues();
		CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionTypeObservation", "ServInspTypeObs");
		CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionTypeObSeverity", "ServInspTypeSev");
		CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionType", "ServiceInspType");
		CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionTypeComp", "ServInspTypeComp");

		//assign IAssetType to CompList
		IAssetType oAssetType = NewComponent<IAssetType>();
		// When no IAssetType component can be created, nothing is registered under the AssetType
		// ID.
		if(oAssetType != null)
		{
			CompList.Add(oAssetType, _assetType);
		}
		
		return oResult; 
	}

	protected override void CleanUpStateSettings()
	{
		base.CleanUpStateSettings();

		ClearStateValue(_assetTypeState);
	}

	public Result InitView(params object[] initParams)
	{
		Result oResult = Result.Success;

		// With no init parameters the method returns Success without loading anything or calling
		// the base InitView.
		if(initParams!=null && initParams.Length>0)
		{
			// The first parameter is the asset type code, for example "7" or 7 giving 7; any
			// further parameters are ignored.
			int iAssetType = Converter.CastToInt(initParams[0]);
			IAssetType oAssetType = (IAssetType) CompList.GetByID(_assetType);
			
			if(oAssetType !=null)
			{
				oAssetType.AssetType = iAssetType;

				//get asset type details
				oResult += oAssetType.LoadByKey();
				// A failed load and a load that finds no row are both stopped here, so the stored
				// type and the base view stay untouched while the returned Result carries the load
				// outcome.
				if(oResult.IsSuccess && !oResult.IsNoDataFound)
				{
					currentAssetType = oAssetType.AssetType;
					oResult += base.InitView();
				}
			}
		}

		return oResult;
	}
	#endregion
}
}
