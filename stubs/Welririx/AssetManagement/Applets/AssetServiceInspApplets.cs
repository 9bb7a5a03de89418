// Stand-in for the platform: the base module's applets that update and explain inspections.
using System;
using Welririx.Core;
using Welririx.CRM;
using Welririx.UI.Web;

namespace Welririx.AssetManagement
{
	// AssetCreateServiceInspApplet and AssetCreateServiceInspObsApplet: AssetCreateServiceInspApplets.cs.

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

		/// <summary>CompList IDs of the inspection and of its index values (the subclass registers them).</summary>
		protected const string m_CL_SERVINSP = "ServiceInsp";
		protected const string m_CL_INDXHIST = "IndexHistories";

		private IComponent Inspection { get { return CompList.GetByID(m_CL_SERVINSP) as IComponent; } }

		/// <summary>Opens PageUrl for the inspection whose number is given (the subclass loads it and names the page).</summary>
		public virtual Result InitView(object inspKey)
		{
			if (string.IsNullOrEmpty(m_PAGE_UPDATESERVINSPNAME))
				return new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "There is no inspection " + inspKey + ".");
			return SetViewPage(PageUrl);
		}

		/// <summary>Shows the current tab of the view's tab pane by running its swap rule.</summary>
		protected override Result InitialLoad()
		{
			Result result = base.InitialLoad();
			foreach (System.Web.UI.Control c in Welririx.UI.Web.Controls.Base.ControlTree.All(LivePage))
			{
				var pane = c as Welririx.UI.Web.Controls.TabPane;
				var tab = pane == null ? null : pane.FindPage(pane.CurrentTab);
				if (tab == null || tab.Method.Length == 0) continue;
				VContext.SourceID = pane.ClientID;
				return result + InvokeRule(tab.Method, tab.ID);
			}
			return result;
		}

		/// <summary>
		/// True when the user may change the inspection: the user holds the inspection right of its
		/// asset type, or a right named m_InspTypeAccessGroupPath + the inspection type's code.
		/// </summary>
		protected bool UserHasInspectionAccess()
		{
			IComponent insp = Inspection;
			if (insp == null) return false;
			IAssetType type = insp.GetProperty("Asset.AssetType") as IAssetType;
			return (type != null && type.UserHasInspectionGroupPermission())
				|| CurrentUser.HasRight(m_InspTypeAccessGroupPath + Converter.CastToString(insp.GetProperty("InspectionType.Code")));
		}

		private Result NoAccess()
		{
			return new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "You may not change inspections of this type.");
		}

		/// <summary>Save button: stores the values posted into the inspection.</summary>
		public virtual Result SaveRule()
		{
			if (!UserHasInspectionAccess()) return NoAccess();
			if (!ValidatePageControls()) return Result.Success;
			Result result = Inspection.Update();
			if (result.IsSuccess)
				result += AddCommand(new Welririx.UI.Web.Controls.CmdSetPageLevelMsg("", "The inspection was saved.", false));
			return result;
		}

		/// <summary>Add-observation button: opens m_APP_CREATEOBS for this inspection.</summary>
		public virtual Result AddObservationRule()
		{
			if (!UserHasInspectionAccess()) return NoAccess();
			return CallChildApplet(m_APP_CREATEOBS, null, Inspection.KeyValue);
		}

		/// <summary>Info button: opens m_APP_INFOBUTTON with the inspection type's key.</summary>
		public virtual Result OpenInstructionRule()
		{
			return CallChildApplet(m_APP_INFOBUTTON, null, Inspection.GetProperty("InspectionType.InspectionTypeKey"));
		}

		public virtual Result CloseRule()
		{
			return CloseView(false);
		}

		/// <summary>Re-binds the resource-usage grid of the Usage tab: loads the inspection's index values.</summary>
		protected Result RefreshResourceUsageGrid()
		{
			IComponent history = CompList.GetByID(m_CL_INDXHIST) as IComponent;
			if (history == null || Inspection == null) return Result.Success;
			Result result = history.SetProperty("Inspection", Inspection.KeyValue);
			return result.IsSuccess ? history.Load() : result;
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
