// Stand-in for the platform: the base module's inspection-type setup applets (the setup screen and its panes and popups).
using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Common base of the inspection setup panes and popups: each shows its own view from the base
	/// module's Inspections folder (PagePath + m_APPLETPATH + "Inspections/" + ViewName) for the
	/// inspection type whose key it is opened with.
	/// </summary>
	public abstract class AssetInspectionPaneApplet : VisualApplet
	{
		private const string _inspTypeKeyState = "InspTypeKey";

		/// <summary>Path from PagePath to the base module's pages.</summary>
		protected abstract override string m_APPLETPATH { get; }
		/// <summary>File name of this pane's view in the Inspections folder.</summary>
		protected abstract string ViewName { get; }

		/// <summary>Key of the inspection type the pane shows (0 before one is chosen).</summary>
		protected int InspTypeKey
		{
			get { object v = GetStateValue(_inspTypeKeyState); return v == null ? 0 : (int)v; }
			set { SaveStateValue(_inspTypeKeyState, value); }
		}

		protected string ViewUrl { get { return PagePath + m_APPLETPATH + "Inspections/" + ViewName; } }

		public override Result InitView()
		{
			return SetViewPage(ViewUrl);
		}

		/// <summary>Shows the pane for the inspection type whose key is given.</summary>
		public virtual Result InitView(object inspTypeKey)
		{
			InspTypeKey = Converter.CastToInt(inspTypeKey);
			return SetViewPage(ViewUrl);
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_inspTypeKeyState);
		}
	}

	/// <summary>The inspection-type setup screen of one asset type; its panes are the m_APP_* applets.</summary>
	public abstract class AssetInspectionTypeApplet : VisualApplet
	{
		protected abstract override string m_APPLETPATH { get; }
		/// <summary>The asset type whose inspection types are set up.</summary>
		protected abstract int m_AssetType { get; }
		protected abstract string m_MON_SERVINSPTYPEOBS { get; }
		protected abstract string m_MON_SERVINSPTYPESEV { get; }
		protected abstract string m_MON_SERVINSPTYPE { get; }
		protected abstract string m_MON_SERVINSPTYPENDX { get; }
		protected abstract string m_APP_SERVINSPINFO { get; }
		protected abstract string m_APP_SERVINSPTYPEINFO { get; }
		protected abstract string m_APP_SERVINSPTYPENDXINFO { get; }
		protected abstract string m_APP_SERVINSPTYPEDETAIL { get; }
		protected abstract string m_APP_SERVINSPTYPEOBSINFO { get; }
		protected abstract string m_APP_SERVINSPTYPEOBSDETAIL { get; }
		protected abstract string m_APP_SERVINSPTYPESEVINFO { get; }
		protected abstract string m_APP_SERVINSPTYPECOMPINFO { get; }

		public override Result InitView()
		{
			return SetViewPage(PagePath + m_APPLETPATH + "Inspections/AssetInspectionType.aspx");
		}
	}

	/// <summary>Pane listing the inspection types ("InspTypes") of the asset type.</summary>
	public abstract class AssetServiceInspTypeInfoApplet : AssetInspectionPaneApplet
	{
		protected abstract string m_MON_SERVINSPTYPE { get; }
		protected override string ViewName { get { return "InspTypeInfo.ascx"; } }
	}

	/// <summary>Pane with the fields of one inspection type ("InspType").</summary>
	public abstract class AssetServInspTypeDetailApplet : AssetInspectionPaneApplet
	{
		protected override string ViewName { get { return "InspTypeDetail.ascx"; } }
	}

	/// <summary>Pane listing the indexes ("InspIndexes") of an inspection type.</summary>
	public abstract class AssetServiceInspIndexInfoApplet : AssetInspectionPaneApplet
	{
		protected abstract string m_MON_SERVINSPNDX { get; }
		protected override string ViewName { get { return "InspTypeIndexInfo.ascx"; } }
	}

	/// <summary>Pane listing the detail pages ("DetailLinks") of an inspection type.</summary>
	public abstract class AssetServiceTypeDetailPageApplet : AssetInspectionPaneApplet
	{
		protected abstract string m_APP_CREATESERVDETAIL { get; }
		protected override string ViewName { get { return "InspTypeDetailPage.ascx"; } }
	}

	/// <summary>Creates a detail page ("ServiceInspDetail") of an inspection type.</summary>
	public abstract class AssetCreateServiceTypeDetailApplet : AssetInspectionPaneApplet
	{
		protected abstract string m_MON_SERVINSPTYPEDETAIL { get; }
		protected abstract string m_APP_SERVDETAILPOP { get; }
		protected override string ViewName { get { return "CreateTypeDetail.ascx"; } }
	}

	/// <summary>Pane listing the observations of an inspection type.</summary>
	public abstract class AssetServiceInspTypeObsInfoApplet : AssetInspectionPaneApplet
	{
		/// <summary>CompList ID of the observation collection.</summary>
		protected const string m_CL_SERVINSPTYPEOBS = "InspTypeObservations";
		/// <summary>CompList ID of the observation being edited.</summary>
		protected const string m_CL_OBSERVATION = "InspTypeObservation";

		protected abstract string m_MON_SERVINSPTYPEOBS { get; }
		protected abstract string m_APP_SERVDETAILPOP { get; }
		protected override string ViewName { get { return "InspTypeObsInfo.ascx"; } }
	}

	/// <summary>Pane with the fields of one observation ("InspTypeObs").</summary>
	public abstract class AssetServiceInspTypeObsDetailApplet : AssetInspectionPaneApplet
	{
		protected override string ViewName { get { return "InspTypeObsDetail.ascx"; } }
	}

	/// <summary>Pane listing the severities ("ObsSeverity") of an observation.</summary>
	public abstract class AssetServiceInspTypeObsSevInfoApplet : AssetInspectionPaneApplet
	{
		protected abstract string m_MON_SERVINSPTYPEOBSEV { get; }
		protected override string ViewName { get { return "InspTypeObsSevInfo.ascx"; } }
	}

	/// <summary>Pane listing the component types of an inspection type ("InspType", grid InspCompTypeGrid).</summary>
	public abstract class AssetServiceInspCompInfoApplet : AssetInspectionPaneApplet
	{
		protected abstract string m_MON_SERVTYPES { get; }
		/// <summary>Whether the asset type is one of the platform's own rather than an agency's.</summary>
		protected abstract bool m_IsSystemAssetType { get; }
		protected override string ViewName { get { return "InspTypeCompInfo.ascx"; } }
	}

	/// <summary>Popup that edits the detail pages of an inspection type.</summary>
	public abstract class AssetServiceDetailPopApplet : AssetInspectionPaneApplet
	{
		protected abstract string m_MON_SERVINSPDETAIL { get; }
		protected abstract string m_APP_SERVINSPDETAILPAGESEL { get; }
		protected abstract string m_APP_SERVINSPCREATEDETAIL { get; }
		protected override string ViewName { get { return "DetailPop.ascx"; } }
	}

	/// <summary>Popup that edits the detail pages of an observation.</summary>
	public abstract class AssetServiceObsDetailPopApplet : AssetInspectionPaneApplet
	{
		protected abstract string m_MON_SERVINSPOBS { get; }
		protected abstract string m_APP_SERVINSPDETAILPAGESEL { get; }
		protected abstract string m_APP_SERVINSPCREATEDETAIL { get; }
		protected override string ViewName { get { return "ObsDetailPop.ascx"; } }
	}
}
