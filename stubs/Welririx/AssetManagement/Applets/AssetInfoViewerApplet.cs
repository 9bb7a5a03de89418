// Stand-in for the platform: the base module's asset info viewer that agency viewers derive from.
using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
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
			}
			return result;
		}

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
