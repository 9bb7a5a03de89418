// Stand-in for the platform: the base module's create-asset applet that agency create screens derive from.
using System;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.Base;
using BaseUtils = Welririx.AssetManagementApplet.Utility.AssetUtil;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Base of a create-asset screen. The subclass names the CompList ID of the asset it creates
	/// (m_ASSET) and the page that creates it (CreatePageURL).
	/// </summary>
	public abstract class AssetManagementApplet : VisualApplet
	{
		// Keys the base's associated-asset and detail pages work with; the subclass sets them in InitialLoad.
		protected int m_ContactKey;
		protected int m_FuelUsageKey;
		protected int m_AssetCode;
		protected string m_AssetType = "";
		protected bool m_IsParent;

		/// <summary>CompList ID of the asset being created.</summary>
		protected abstract string m_ASSET { get; }
		/// <summary>URL of the page that creates the asset.</summary>
		public abstract string CreatePageURL { get; }

		/// <summary>Saves this applet's state; final is true when the applet closes.</summary>
		protected virtual void SaveStateSettings(bool final) { }

		protected override void SaveStateSettings()
		{
			base.SaveStateSettings();
			SaveStateSettings(false);
		}

		/// <summary>Opens the create page for a new asset; initParam is the asset type.</summary>
		public virtual Result InitView(object initParam)
		{
			return SetViewPage(CreatePageURL);
		}

		/// <summary>Opens the create page for a copy of an existing asset.</summary>
		public virtual Result InitView(IComponent agencyDefinedAsset, IComponent asset)
		{
			return OpenWindow(CreatePageURL);
		}

		public virtual Result DefaultCancelRule()
		{
			return CloseModalView(false);
		}

		/// <summary>Reads the units of measure the UOM drop-down boxes offer.</summary>
		protected Result LoadUOMXMLDocument()
		{
			return BaseUtils.LoadUOMDocument();
		}

		/// <summary>Fills drop-down box ddbId with the units of one category; an absent box is skipped.</summary>
		protected Result LoadUOMDropDownBox(string ddbId, string uomType)
		{
			return BaseUtils.LoadUOMDropDownBox(this, ddbId, uomType);
		}

		/// <summary>
		/// Fills grid gAssocAssets with the assets whose property m_AssetType (the asset type's
		/// KeyProperty) holds the key of the asset m_ASSET; an absent grid or no key property is skipped.
		/// </summary>
		protected Result RefreshAssetGrid()
		{
			Grid grid = FindControl("gAssocAssets") as Grid;
			IComponent asset = CompList.GetByID(m_ASSET) as IComponent;
			if (grid == null || asset == null || string.IsNullOrEmpty(m_AssetType)) return Result.Success;
			var where = new DBOperativeCollection();
			where.Add(new IDOperativeByCommonID("AssetManagement", "Asset." + m_AssetType, ComparisonOperator.Equal, asset.KeyValue));
			BindPath.FillGrid(grid, Store.Search("Welririx.AssetManagement.Asset", where));
			return Result.Success;
		}

		/// <summary>Shows each tab page of the view that holds a visible control, and hides the others.</summary>
		protected Result CheckDetailPages()
		{
			if (LivePage == null) return Result.Success;
			foreach (Control c in ControlTree.All(LivePage))
			{
				TabPage tab = c as TabPage;
				if (tab == null || !tab.HasControls()) continue;
				bool shown = false;
				foreach (Control d in tab.Controls) shown |= d is StateControl && d.Visible;
				tab.Visible = shown;
			}
			return Result.Success;
		}

		/// <summary>Copies the child collections of source onto target; the stand-in's asset holds none, so nothing is copied.</summary>
		protected Result DuplicateCollections(IAsset target, IAsset source)
		{
			return Result.Success;
		}

		/// <summary>Links the assets listed in grid gAssocAssets to the saved asset: their property m_AssetType takes assetKey.</summary>
		protected Result UpdateAssocAssets(int assetKey)
		{
			Result r = Result.Success;
			GridState gs = GetControlValue("gAssocAssets") as GridState;
			if (gs == null || string.IsNullOrEmpty(m_AssetType) || assetKey <= 0) return r;
			foreach (GridState.GridRow row in gs.Rows)
			{
				IAsset linked = NewComponent<IAsset>();
				linked.KeyValue = row.Key;
				Result load = linked.LoadByKey();
				r += load;
				if (load.IsSuccess && !load.IsNoDataFound) r += linked.SetProperty(m_AssetType, assetKey) + linked.Update();
			}
			return r;
		}
	}
}
