// Stand-in for the platform: the base module's asset info viewer that agency viewers derive from.
using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.Base;
using BaseUtils = Welririx.AssetManagementApplet.Utility.AssetUtil;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Base of an asset viewer: shows one asset (kept in CompList under the ID given to
	/// InitInfoViewer) and saves its edits.
	/// </summary>
	public abstract class AssetInfoViewerApplet : VisualApplet
	{
		private const string _assetKeyState = "InfoViewer.AssetKey";
		private const string _compIdState = "InfoViewer.CompListID";
		private const string _assetTypeState = "InfoViewer.AssetType";
		private const string _activateConfirm = "AssetActivateConfirm.aspx";
		private const string _expireConfirm = "AssetExpireConfirm.aspx";

		/// <summary>Key of the asset shown.</summary>
		protected int m_AssetKey;
		/// <summary>Whether the user may edit the asset shown; the subclass sets it.</summary>
		protected bool m_HasEditRights;

		/// <summary>Size of the viewer window.</summary>
		protected int Width { get { return 900; } }
		protected int Height { get { return 700; } }

		/// <summary>Path from PagePath to the base module's pages.</summary>
		protected abstract string appletPath { get; }
		/// <summary>Applet that creates an inspection of the asset.</summary>
		protected abstract string m_APP_CREATESERVINSP { get; }
		/// <summary>Applet that creates (duplicates) an asset.</summary>
		protected abstract string m_APP_CREATEASSET { get; }
		/// <summary>URL of the viewer page.</summary>
		protected abstract string m_PAGE_INFOVIEWER { get; }

		/// <summary>Codes of the asset type's attributes; null until LoadAssetTypeAttributes.</summary>
		protected IList<string> AssetTypeAttributes { get; private set; }

		/// <summary>Opens the viewer for the asset whose key is given.</summary>
		public abstract Result InitView(object key);

		/// <summary>Registers the asset shown: its key and the CompList ID of its component.</summary>
		protected Result InitInfoViewer(object key, string compListId)
		{
			if (key == null || CompList.GetByID(compListId) == null)
				return new Result(this, 1, ResultSeverity.Error, "No asset to view.");
			m_AssetKey = Converter.CastToInt(key);
			SaveStateValue(_assetKeyState, m_AssetKey);
			SaveStateValue(_compIdState, compListId);
			return Result.Success;
		}

		/// <summary>Common first-display work of the viewer, for the asset and type shown.</summary>
		protected Result InitialLoad(int assetKey, int assetTypeCode)
		{
			m_AssetKey = assetKey;
			SaveStateValue(_assetKeyState, assetKey);
			SaveStateValue(_assetTypeState, assetTypeCode);
			return base.InitialLoad();
		}

		/// <summary>Reads the attribute codes of the asset type into AssetTypeAttributes.</summary>
		protected Result LoadAssetTypeAttributes(IAssetType assetType)
		{
			var codes = new List<string>();
			if (assetType != null && assetType.Attributes != null)
				foreach (IAssetTypeAttribute attribute in assetType.Attributes)
					codes.Add(attribute.Attribute.AttributeType.Code);
			AssetTypeAttributes = codes;
			return Result.Success;
		}

		/// <summary>Fills drop-down box ddbId with the units of one category; an absent box is skipped.</summary>
		protected Result LoadUOMDropDownBox(string ddbId, string uomType)
		{
			return BaseUtils.LoadUOMDropDownBox(this, ddbId, uomType);
		}

		/// <summary>Saves the asset shown; the user needs edit rights on it (m_HasEditRights).</summary>
		public virtual Result DefaultUpdateRule()
		{
			if (!m_HasEditRights)
				return new Result(this, 1, ResultSeverity.Error, "You may not edit this asset.");
			IComponent comp = ShownComponent;
			if (comp == null)
				return new Result(this, 1, ResultSeverity.Error, "No asset to save.");
			return comp.Update();
		}

		public virtual Result DefaultCancelRule()
		{
			return CloseModalView(false);
		}

		/// <summary>Rule of the Edit button: with edit rights, the controls disabled for viewing take input.</summary>
		public Result EditRule()
		{
			if (!m_HasEditRights)
				return new Result(this, 1, ResultSeverity.Error, "You may not edit this asset.");
			EnableAll(Page.Form);
			return Result.Success;
		}

		private static void EnableAll(System.Web.UI.Control root)
		{
			if (root == null) return;
			var wc = root as System.Web.UI.WebControls.WebControl;
			if (wc != null) wc.Enabled = true;
			foreach (System.Web.UI.Control c in root.Controls) EnableAll(c);
		}

		/// <summary>Rules of the Next and Previous buttons.</summary>
		public Result NextRule() { return InfoNextButtonClicked(null, false); }
		public Result PreviousRule() { return InfoPreviousButtonClicked(null, false); }

		/// <summary>Shows the next asset of the list the viewer was opened from (the assets of the shown type, by key).</summary>
		public virtual Result InfoNextButtonClicked(object val, bool windowClosed)
		{
			return ShowAdjacent(1);
		}

		/// <summary>Shows the previous asset of the list the viewer was opened from.</summary>
		public virtual Result InfoPreviousButtonClicked(object val, bool windowClosed)
		{
			return ShowAdjacent(-1);
		}

		private IComponent ShownComponent
		{
			get { string id = (string)GetStateValue(_compIdState); return id == null ? null : CompList.GetByID(id) as IComponent; }
		}

		/// <summary>Loads the asset step places after (or before) the one shown into the viewer's component.</summary>
		private Result ShowAdjacent(int step)
		{
			IComponent comp = ShownComponent;
			if (comp == null)
				return new Result(this, 1, ResultSeverity.Error, "No asset is shown.");
			var keys = new List<int>();
			foreach (var row in Store.GetRows("Welririx.AssetManagement.Asset"))
			{
				string type;
				row.TryGetValue("AssetType", out type);
				if (Converter.CastToInt(type) == GetStateValue<int>(_assetTypeState))
					keys.Add(Converter.CastToInt(row["AssetKey"]));
			}
			keys.Sort();
			int at = keys.IndexOf(m_AssetKey) + step;
			if (keys.IndexOf(m_AssetKey) < 0 || at < 0 || at >= keys.Count)
				return OpenMessageBox(step > 0 ? "This is the last asset." : "This is the first asset.");
			comp.Clear();
			comp.KeyValue = keys[at];
			Result result = comp.LoadByKey();
			if (result.IsSuccess && !result.IsNoDataFound)
			{
				m_AssetKey = keys[at];
				SaveStateValue(_assetKeyState, m_AssetKey);
				result += RefillOpenTabs();
			}
			return result;
		}

		/// <summary>Runs the swap rule of each tab pane's open tab again, so that it shows the asset now shown.</summary>
		private Result RefillOpenTabs()
		{
			Result result = Result.Success;
			if (LivePage == null) return result;
			foreach (System.Web.UI.Control c in new List<System.Web.UI.Control>(ControlTree.All(LivePage)))
			{
				TabPane pane = c as TabPane;
				TabPage tab = pane == null ? null : pane.FindPage(pane.CurrentTab);
				if (tab == null || tab.Method.Length == 0) continue;
				VContext.SourceID = pane.ClientID;
				result += InvokeRule(tab.Method, tab.ID);
			}
			return result;
		}

		/// <summary>Fills the tab, then lists the asset's rows in the grids of the view (see LoadAssetGrids).</summary>
		public override Result FillTab(string srcId, string key, string url)
		{
			Result result = base.FillTab(srcId, key, url);
			return result.IsSuccess ? result + LoadAssetGrids() : result;
		}

		/// <summary>Each grid of the view with a Moniker lists the rows of that class whose Asset is the asset shown.</summary>
		private Result LoadAssetGrids()
		{
			var where = new DBOperativeCollection();
			where.Add(new IDOperativeByCommonID("AssetManagement", "Asset.AssetKey", ComparisonOperator.Equal, m_AssetKey));
			if (LivePage != null)
				foreach (System.Web.UI.Control c in ControlTree.All(LivePage))
				{
					Grid grid = c as Grid;
					if (grid != null && grid.Moniker.Length > 0) BindPath.FillGrid(grid, Store.Search(grid.Moniker, where));
				}
			return Result.Success;
		}

		private Result NoEditRights { get { return new Result(this, 1, ResultSeverity.Error, "You may not edit this asset."); } }

		/// <summary>
		/// Add rule of such a grid: each added row becomes a row of the grid's Moniker class for the
		/// asset shown, its cells written along the columns' Bind (which start with the class name).
		/// </summary>
		public Result OnAssetRowAdd()
		{
			Grid grid = FindControl(VContext.SourceID) as Grid;
			if (grid == null || !m_HasEditRights) return NoEditRights;
			Result result = Result.Success;
			string prefix = grid.Moniker.Substring(grid.Moniker.LastIndexOf('.') + 1) + ".";
			foreach (GridState.GridRow row in grid.State.AddedRows)
			{
				IComponent item = (IComponent)NewComponent(grid.Moniker);
				Result set = item.SetProperty("Asset", m_AssetKey);
				foreach (GridState.Column column in grid.State.Columns)
					if (column.Bind.StartsWith(prefix)) set += item.SetProperty(column.Bind.Substring(prefix.Length), row.Cells[column.Name].Value);
				result += set.IsSuccess ? item.Add() : set;
			}
			if (result.IsSuccess) grid.State.AcceptEdits();
			return result + LoadAssetGrids();
		}

		/// <summary>Delete rule of such a grid: deletes the rows of the grid's Moniker class whose keys were deleted.</summary>
		public Result OnAssetRowDelete()
		{
			Grid grid = FindControl(VContext.SourceID) as Grid;
			if (grid == null || !m_HasEditRights) return NoEditRights;
			Result result = Result.Success;
			foreach (object key in grid.State.DeletedKeys)
			{
				IComponent item = (IComponent)NewComponent(grid.Moniker);
				item.KeyValue = key;
				result += item.Delete();
			}
			grid.State.AcceptEdits();
			return result + LoadAssetGrids();
		}

		/// <summary>Actions Activate and Expire: each opens its confirm view over the viewer.</summary>
		public Result OnActionActivate() { return OpenModalWindow(PagePath + appletPath + _activateConfirm, 400, 200, "Activate Asset"); }
		public Result OnActionExpire() { return OpenModalWindow(PagePath + appletPath + _expireConfirm, 400, 200, "Expire Asset"); }

		/// <summary>
		/// Yes on a confirm view: the asset is read again as stored, so that unsaved edits are dropped;
		/// Expire stores today and the signed-in user's employee as its ExpireDate and ExpiredBy,
		/// Activate clears both; then the viewer shows the stored asset again.
		/// </summary>
		public Result OnConfirmYes()
		{
			IComponent comp = ShownComponent;
			if (comp == null || !m_HasEditRights) return NoEditRights;
			comp.Clear();
			comp.KeyValue = m_AssetKey;
			Result loaded = comp.LoadByKey();
			if (!loaded.IsSuccess) return loaded;
			IAsset asset = comp.GetProperty("Asset") as IAsset;
			if (asset == null) return NoEditRights;
			bool expire = Page.ViewPage == _expireConfirm;
			asset.ExpireDate = expire ? DateTime.Today : Welririx.Core.Business.NullDefault.DateTimeDefault;
			Result result = expire ? asset.ExpiredBy.CopyFrom(CurrentUser.Employee) : asset.ExpiredBy.Clear();
			result += comp.Update();
			return result.IsSuccess ? CloseModalView(false) : result;
		}

		/// <summary>No on a confirm view: back to the viewer with nothing changed.</summary>
		public Result OnConfirmNo() { return CloseModalView(false); }

		/// <summary>Fills the safety-message grid (gdSafetyMessage) with the messages of asset m_AssetKey.</summary>
		protected Result LoadSafetyMessageCollection()
		{
			Grid grid = FindControl("gdSafetyMessage") as Grid;
			if (grid == null) return Result.Success;
			var messages = new SafetyMessageCollection { Asset = m_AssetKey };
			messages.Load();
			BindPath.FillGrid(grid, messages);
			return Result.Success;
		}

		/// <summary>
		/// Fills the in/out mains grid (or its posted state when the grid is absent) with the network
		/// assets that end at the asset (direction "In") or start from it ("Out"): cells gcMainID,
		/// gcMainType, gcDirection.
		/// </summary>
		protected Result LoadInOutMainsGrid(int assetKey, Grid grid, GridState gridState)
		{
			GridState gs = grid != null ? grid.State : gridState;
			if (gs == null) return Result.Success;
			gs.ClearData();
			string[] ends = { "UnitIDAsset", "UnitID2Asset" };
			foreach (string end in ends)
			{
				var where = new DBOperativeCollection();
				where.Add(new IDOperativeByCommonID("AssetManagement", "NetworkAgencyAsset." + end + ".AssetKey", ComparisonOperator.Equal, assetKey));
				foreach (IComponent main in Store.Search("Welririx.AssetManagement.AgencyDefined.NetworkAgencyAsset", where))
				{
					string key = gs.AddRow(main.KeyValue);
					gs.SetCellData(key, "gcMainID", main.GetProperty("Asset.ID"));
					gs.SetCellData(key, "gcMainType", main.GetProperty("Asset.AssetType.Description"));
					gs.SetCellData(key, "gcDirection", end == "UnitIDAsset" ? "Out" : "In");
				}
			}
			return Result.Success;
		}

		/// <summary>Action Duplicate: opens m_APP_CREATEASSET with a copy of the asset shown.</summary>
		public Result OnActionDuplicate()
		{
			IComponent comp = ShownComponent;
			if (comp == null) return new Result(this, 1, ResultSeverity.Error, "No asset is shown.");
			return CallChildApplet(m_APP_CREATEASSET, null, comp, comp.GetProperty("Asset"));
		}

		/// <summary>Action Create Inspection: opens m_APP_CREATESERVINSP for the asset shown.</summary>
		public Result OnActionCreateInsp()
		{
			IComponent comp = ShownComponent;
			if (comp == null) return new Result(this, 1, ResultSeverity.Error, "No asset is shown.");
			return CallChildApplet(m_APP_CREATESERVINSP, null, comp.GetProperty("Asset"));
		}
	}
}
