/*
 * Points the base instruction applet at the agency inspection type moniker and at the inspection
 * type instruction page under the shared asset management folder.
 */
using System.Web;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Security;
using Welririx.Core.Security.Types;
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
public class OpenInstructionApplet : Welririx.AssetManagement.AssetOpenInstructionApplet
{
	#region Protected Properties

	protected override string m_MON_SERVINSP {get{return "Welririx.AssetManagement.AgencyDefined.InspectionType";}}
	/// <summary>
	/// The page path is relative to PagePath, so it moves with it.
	/// </summary>
	protected override string PageUrl {get{return (PagePath + "/../../AssetManagementApplet/Inspections/AssetInspTypeInstruction.aspx");}}
	#endregion
}
}
