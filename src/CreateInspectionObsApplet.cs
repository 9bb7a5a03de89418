/*
 * Configures the base observation-creation applet for agency-defined inspections by returning
 * agency moniker names for its search child applets and its data components. SetDefaultValues adds
 * the agency inspection observation component to CompList under the ID "ServiceInspObservation"
 * after the base defaults are registered.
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
public class CreateInspectionObsApplet : Welririx.AssetManagement.AssetCreateServiceInspObsApplet
{
    protected override string m_APPLETPATH {get{return "/../../AssetManagementApplet/";}}

	protected override string m_APP_SEVERSEARCH {get{return "Welririx.AssetManagement.AgencyDefined.ObsSeveritySearchApplet";}}
	protected override string m_APP_OBSSEARCH {get{return "Welririx.AssetManagement.AgencyDefined.ObsSearchApplet";}}
	protected override string m_APP_COMPTYPESEARCH {get{return "Welririx.AssetManagement.AgencyDefined.CompTypeSearchApplet";}}

	protected override string m_MON_SERVINSPTYPEOBS {get{return "Welririx.AssetManagement.AgencyDefined.InspectionTypeObservation";}}
	protected override string m_MON_SERVINSPTYPESEV {get{return "Welririx.AssetManagement.AgencyDefined.InspectionTypeObSeverity";}}

	protected override string m_MON_SERVINSP {get{return "Welririx.AssetManagement.AgencyDefined.Inspection";}}
	protected override string m_MON_SAMPLEUNIT {get{return "Welririx.AssetManagement.AgencyDefined.InspectionSampleUnit";}}

	#region Custom
	protected override Result SetDefaultValues()
	{
		Result oResult = base.SetDefaultValues();

		// Registered after the base defaults, under the ID that lookups by
		// "ServiceInspObservation" will find.
		CompList.Add("Welririx.AssetManagement.AgencyDefined.AgencyInspectionObservation", "ServiceInspObservation");

   		return oResult;  
	}
	#endregion
}
}
