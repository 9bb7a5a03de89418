/*
 * Searches agency observation severities for one inspection type, optionally narrowed to one
 * observation code. PerformSearch puts the inspection type key condition (m_ParentKey) into a
 * where collection, adds a code condition when a code is given, and passes the collection to
 * PerformSearchAddingWhereOps.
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

namespace Welririx.AssetManagement.AgencyDefined
{
public class ObsSeveritySearchApplet : Welririx.AssetManagement.AssetObsSeveritySearchApplet
{
    	
	
	protected override string m_APPLETPATH {get{return "/../../AssetManagementApplet/";}}

	protected override string m_MONIKER {get{return "Welririx.AssetManagement.AgencyDefined.InspectionTypeObSeverity";}}
	protected override string m_BIND {get{return "InspectionTypeObSeverity";}}

	#region PerformSearch
	public override Welririx.Core.Result PerformSearch()
	{

		Result oResult = Result.Success;

		DBOperativeCollection oDBOperativeCollection = new DBOperativeCollection();

		// The inspection type is reached through each severity's observation definition.
		oDBOperativeCollection.Add(new IDOperativeByCommonID("AssetManagement.AgencyDefined", "InspectionTypeObSeverity.ObservationDefinitionKey.InspectionType.InspectionTypeKey", m_ParentKey));
		
		// A null, empty or whitespace-only code adds no code filter, so every severity of the
		// inspection type is returned.
		if (m_ObsCode != null && m_ObsCode.Trim() != "")
		{
			oDBOperativeCollection.Add(new IDOperativeByCommonID("AssetManagement.AgencyDefined", "InspectionTypeObSeverity.ObservationDefinitionKey.ObservationCode", m_ObsCode));
		}

		oResult += PerformSearchAddingWhereOps(oDBOperativeCollection);
		
		return oResult;
	}
	#endregion

	
}
}
