// Stand-in for the platform: the base module's create-asset applet that agency create screens derive from.
using System;
using Welririx.Core;
using Welririx.UI.Web;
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

		/// <summary>Refreshes the grid of assets associated with the new asset (key property m_AssetType).</summary>
		protected Result RefreshAssetGrid()
		{
			throw new NotImplementedException();
		}

		/// <summary>Shows the detail pages the asset type has.</summary>
		protected Result CheckDetailPages()
		{
			throw new NotImplementedException();
		}

		/// <summary>Copies the child collections of source onto target.</summary>
		protected Result DuplicateCollections(IAsset target, IAsset source)
		{
			throw new NotImplementedException();
		}

		/// <summary>Links the assets entered in the associated-asset grid to the saved asset.</summary>
		protected Result UpdateAssocAssets(int assetKey)
		{
			throw new NotImplementedException();
		}
	}
}
