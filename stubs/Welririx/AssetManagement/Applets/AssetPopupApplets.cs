// Stand-in for the platform: the base module's pickers and status screen that the module opens by name.
using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Picks an asset of one type that is installed (has an address, AddressKey &gt; 1) or not.
	/// Args: the ID typed so far, "Installed" or "UnInstalled", the asset type. The caller gets the
	/// results grid's GridState (cells "Asset.ID", "Asset.AssetKey").
	/// </summary>
	public class AssetControl_GenericApplet : SearchApplet
	{
		private const string _view = "/AssetManagementApplet/AssetControlGeneric.ascx";
		private const string _idFilterState = "IdFilter";
		private const string _installStateState = "InstallState";
		private const string _assetTypeState = "AssetType";

		protected override string m_MONIKER { get { return "Welririx.AssetManagement.Asset"; } }

		public Result InitView(string idFilter, string installState, int assetType)
		{
			SaveStateValue(_idFilterState, idFilter ?? "");
			SaveStateValue(_installStateState, installState ?? "");
			SaveStateValue(_assetTypeState, assetType);
			return InitView(true, true, _view);
		}

		/// <summary>The ID typed in the caller becomes the ID criterion of the first search.</summary>
		protected override Result InitialLoad()
		{
			EditBox id = FindControl("ebAssetID") as EditBox;
			if (id != null) id.Text = GetStateValue<string>(_idFilterState);
			return base.InitialLoad();
		}

		protected override Result PerformSearch(DBOperativeCollection where, bool substitute)
		{
			if (where == null) where = new DBOperativeCollection();
			where.Add(new IDOperativeByCommonID("AssetManagement", "Asset.AssetType.AssetType", ComparisonOperator.Equal, GetStateValue<int>(_assetTypeState)));
			string installState = GetStateValue<string>(_installStateState);
			if (installState == "Installed")
				where.Add(new IDOperativeByCommonID("AssetManagement", "Asset.Address.AddressKey", ComparisonOperator.GreaterThan, 1));
			else if (installState == "UnInstalled")
				where.Add(new IDOperativeByCommonID("AssetManagement", "Asset.Address.AddressKey", ComparisonOperator.LessThanOrEqual, 1));
			return base.PerformSearch(where, substitute);
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_idFilterState);
			ClearStateValue(_installStateState);
			ClearStateValue(_assetTypeState);
		}
	}

	/// <summary>
	/// Picks an inspection type of one asset type (the view's results grid names the moniker).
	/// Args: the asset type, the code typed so far. The caller gets the GridState and the picked
	/// row's "Code" cell.
	/// </summary>
	public class InspectionTypePopupApplet : SearchApplet
	{
		private const string _view = "/AssetManagementApplet/Inspections/InspectionTypePopup.ascx";
		private const string _assetTypeState = "AssetType";
		private const string _codeState = "Code";

		public Result InitView(int assetType, string code)
		{
			SaveStateValue(_assetTypeState, assetType);
			SaveStateValue(_codeState, code ?? "");
			return InitView(true, true, _view);
		}

		/// <summary>The code typed in the caller becomes the code criterion of the first search.</summary>
		protected override Result InitialLoad()
		{
			EditBox code = FindControl("ebCode") as EditBox;
			if (code != null) code.Text = GetStateValue<string>(_codeState);
			return base.InitialLoad();
		}

		protected override Result PerformSearch(DBOperativeCollection where, bool substitute)
		{
			if (where == null) where = new DBOperativeCollection();
			where.Add(new IDOperativeByCommonID("AssetManagement", "InspectionType.AssetType.AssetType", ComparisonOperator.Equal, GetStateValue<int>(_assetTypeState)));
			return base.PerformSearch(where, substitute);
		}

		/// <summary>Row select rule of the results grid: returns its GridState and the picked row's "Code".</summary>
		public override Result SelectRule()
		{
			GridState gs = GetControlValue(VContext.SourceID) as GridState;
			if (gs == null || gs.SelectedRows.Count == 0) return base.SelectRule();
			SetReturnValues(gs, Converter.CastToString(gs.SelectedRows[0].Cells["Code"].Value));
			return CloseView(true);
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_assetTypeState);
			ClearStateValue(_codeState);
		}
	}

	/// <summary>
	/// Tells the user that an asset was saved, and offers to open it in the viewer applet named.
	/// Args: modal, asset key, message, asset ID text, viewer applet, viewer's init value.
	/// </summary>
	public class AssetManagementStatusApplet : VisualApplet
	{
		private const string _view = "/AssetManagementApplet/AssetManagementStatus.aspx";

		public string Message { get { return GetStateValue<string>("Message"); } }
		public string AssetID { get { return GetStateValue<string>("AssetID"); } }

		public Result InitView(bool modal, int assetKey, string message, string assetId, string viewerApplet, int viewerKey)
		{
			SaveStateValue("Message", message);
			SaveStateValue("AssetID", assetId);
			SaveStateValue("ViewerApplet", viewerApplet);
			SaveStateValue("ViewerKey", viewerKey);
			return SetViewPage(_view);
		}

		/// <summary>Shows the message and the asset ID in the labels lblMessage and lblAssetID.</summary>
		protected override Result InitialLoad()
		{
			Label message = FindControl("lblMessage") as Label;
			if (message != null) message.Text = Message;
			Label assetId = FindControl("lblAssetID") as Label;
			if (assetId != null) assetId.Text = AssetID;
			return Result.Success;
		}

		/// <summary>Opens the saved asset in the viewer applet.</summary>
		public Result OpenInfoViewer()
		{
			return CallChildApplet(GetStateValue<string>("ViewerApplet"), null, GetStateValue<int>("ViewerKey"));
		}

		public Result CloseRule()
		{
			return CloseView(false);
		}
	}
}
