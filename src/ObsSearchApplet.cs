/*
 * Searches agency inspection type observations belonging to one inspection type. PerformSearch
 * builds a where collection holding a single condition on
 * InspectionTypeObservation.InspectionType.InspectionTypeKey with the value m_InspTypeKey, then
 * hands it to PerformSearchAddingWhereOps, while m_MONIKER and m_BIND name the data searched.
 */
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

namespace Welririx.AssetManagement.AgencyDefined
{
public class ObsSearchApplet : Welririx.AssetManagement.AssetObsSearchApplet
{
   	
	protected override string m_APPLETPATH {get{return "/../../AssetManagementApplet/";}}

	protected override string m_MONIKER {get{return "Welririx.AssetManagement.AgencyDefined.InspectionTypeObservation";}}
	protected override string m_BIND {get{return "InspectionTypeObservation";}}

	#region PerformSearch
	public override Welririx.Core.Result PerformSearch()
	{

		Result oResult = Result.Success;

		DBOperativeCollection oDBOperativeCollection = new DBOperativeCollection();

		// This is the only condition, so the search is limited by inspection type alone.
		oDBOperativeCollection.Add(new IDOperativeByCommonID("AssetManagement.AgencyDefined", "InspectionTypeObservation.InspectionType.InspectionTypeKey", m_InspTypeKey));
		
		oResult += PerformSearchAddingWhereOps(oDBOperativeCollection);

		return oResult;
	}
	#endregion


}
}
