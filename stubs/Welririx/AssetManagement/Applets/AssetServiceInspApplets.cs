// Stand-in for the platform: the base module's applets that create, update and explain inspections.
using System;
using Welririx.Core;
using Welririx.CRM;
using Welririx.UI.Web;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Creates an inspection on page m_PAGE_CREATESERVINSP, from the components the subclass
	/// names by moniker; once saved it opens m_APP_INFOVIEWER with the new inspection.
	/// </summary>
	public abstract class AssetCreateServiceInspApplet : VisualApplet
	{
		private const string _assetKeyState = "InspAssetKey";

		protected abstract override string m_APPLETPATH { get; }
		/// <summary>URL of the create page.</summary>
		protected abstract string m_PAGE_CREATESERVINSP { get; }
		/// <summary>File name of the create page.</summary>
		protected abstract string m_PAGE_CREATESERVINSPNAME { get; }
		/// <summary>Name of the asset shown on the page ("" for none).</summary>
		protected abstract string m_ASSETNAME { get; }
		protected abstract int m_ASSETTYPECODE { get; }
		protected abstract string m_MON_SERVINSPTYPE { get; }
		protected abstract string m_MON_SERVINSPTYPEDETAIL { get; }
		protected abstract string m_MON_SERVINSP { get; }
		protected abstract string m_MON_INDXHIST { get; }
		protected abstract string m_MON_SERVINSPTYPEINDX { get; }
		protected abstract string m_MON_SERVINSPTYPEOBS { get; }
		protected abstract string m_MON_SERVINSPTYPESEV { get; }
		protected abstract string m_MON_SERVINSPOBS { get; }
		protected abstract string m_MON_SAMPLEUNIT { get; }
		protected abstract string m_APP_INFOVIEWER { get; }
		protected abstract string m_APP_INFOBUTTON { get; }
		protected abstract string m_APP_SEVERSEARCH { get; }
		protected abstract string m_APP_OBSSEARCH { get; }
		protected abstract string m_APP_COMPTYPESEARCH { get; }

		/// <summary>Key of the asset inspected (0 when the user picks it on the page).</summary>
		protected int InspAssetKey
		{
			get { object v = GetStateValue(_assetKeyState); return v == null ? 0 : (int)v; }
			set { SaveStateValue(_assetKeyState, value); }
		}

		/// <summary>A blank inspection of asset type m_ASSETTYPECODE.</summary>
		public override Result InitView()
		{
			return SetViewPage(m_PAGE_CREATESERVINSP);
		}

		/// <summary>A blank inspection of the asset whose key is given.</summary>
		public virtual Result InitView(object assetKey)
		{
			InspAssetKey = Converter.CastToInt(assetKey);
			return SetViewPage(m_PAGE_CREATESERVINSP);
		}

		/// <summary>A follow-up inspection copied from an existing one.</summary>
		public virtual Result InitView(IComponent servInsp, IAssetInspection assetInsp, bool newWindow)
		{
			throw new NotImplementedException();
		}

		/// <summary>A follow-up inspection copied from an existing one, with its observations when asked.</summary>
		public virtual Result InitView(IComponent servInsp, IAssetInspection assetInsp, bool newWindow, bool copyObservations)
		{
			throw new NotImplementedException();
		}

		/// <summary>An inspection of a service request's asset.</summary>
		public virtual Result InitView(IServiceRequest serviceRequest)
		{
			return InitView(serviceRequest, false);
		}

		public virtual Result InitView(IServiceRequest serviceRequest, bool isModal)
		{
			return InitView(serviceRequest, isModal, true);
		}

		public virtual Result InitView(IServiceRequest serviceRequest, bool isModal, bool showSRIntake)
		{
			throw new NotImplementedException();
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_assetKeyState);
		}
	}

	/// <summary>Adds an observation ("ServiceInspObservation") to an inspection.</summary>
	public abstract class AssetCreateServiceInspObsApplet : VisualApplet
	{
		private const string _inspKeyState = "InspectionNumber";

		protected abstract override string m_APPLETPATH { get; }
		protected abstract string m_APP_SEVERSEARCH { get; }
		protected abstract string m_APP_OBSSEARCH { get; }
		protected abstract string m_APP_COMPTYPESEARCH { get; }
		protected abstract string m_MON_SERVINSPTYPEOBS { get; }
		protected abstract string m_MON_SERVINSPTYPESEV { get; }
		protected abstract string m_MON_SERVINSP { get; }
		protected abstract string m_MON_SAMPLEUNIT { get; }

		/// <summary>Opens the page for the inspection whose number is given.</summary>
		public virtual Result InitView(object inspectionNumber)
		{
			SaveStateValue(_inspKeyState, Converter.CastToInt(inspectionNumber));
			return SetViewPage(PagePath + m_APPLETPATH + "Inspections/CreateInspectionObs.aspx");
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_inspKeyState);
		}
	}

	/// <summary>Views and updates an inspection ("ServiceInsp") on PageUrl, with tabs filled by FillTab.</summary>
	public abstract class AssetUpdateServiceInspApplet : VisualApplet
	{
		protected abstract override string m_APPLETPATH { get; }
		/// <summary>URL of the update view.</summary>
		protected abstract override string PageUrl { get; }
		/// <summary>File name of the update view.</summary>
		protected abstract string m_PAGE_UPDATESERVINSPNAME { get; }
		/// <summary>Access-group path under which the inspection type's rights are checked.</summary>
		protected abstract string m_InspTypeAccessGroupPath { get; }
		protected abstract string m_MON_INDXHIST { get; }
		protected abstract string m_MON_SERVINSPTYPEINDX { get; }
		protected abstract string m_MON_SERVINSPTYPEDETAIL { get; }
		protected abstract string m_APP_CREATEOBS { get; }
		protected abstract string m_APP_INFOBUTTON { get; }

		/// <summary>Opens PageUrl for the inspection whose number is given (the subclass loads it).</summary>
		public virtual Result InitView(object inspKey)
		{
			return SetViewPage(PageUrl);
		}

		/// <summary>Re-binds the resource-usage grid of the Usage tab.</summary>
		protected Result RefreshResourceUsageGrid()
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>Shows the instructions of an inspection type (moniker m_MON_SERVINSP) on PageUrl.</summary>
	public abstract class AssetOpenInstructionApplet : VisualApplet
	{
		/// <summary>CompList ID of the inspection type shown.</summary>
		protected const string m_CL_INSPTYPE = "InspType";

		protected abstract string m_MON_SERVINSP { get; }
		protected abstract override string PageUrl { get; }

		/// <summary>Loads the inspection type whose key is given and opens PageUrl.</summary>
		public virtual Result InitView(object inspTypeKey)
		{
			IComponent type = NewComponent(m_MON_SERVINSP) as IComponent;
			if (type == null)
				return new Result(this, 1, ResultSeverity.Error, "Cannot create " + m_MON_SERVINSP + ".");
			type.KeyValue = Converter.CastToInt(inspTypeKey);
			Result result = type.LoadByKey();
			if (result.IsSuccess && !result.IsNoDataFound)
			{
				CompList.Add(type, m_CL_INSPTYPE);
				result += OpenWindow(PageUrl);
			}
			return result;
		}
	}
}
