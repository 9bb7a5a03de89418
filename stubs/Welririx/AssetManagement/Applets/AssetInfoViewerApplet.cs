// Stand-in for the platform: the base module's asset info viewer that agency viewers derive from.
using System;
using System.Collections.Generic;
using Welririx.Core;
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

		/// <summary>Saves the asset shown.</summary>
		public virtual Result DefaultUpdateRule()
		{
			string id = (string)GetStateValue(_compIdState);
			IComponent comp = id == null ? null : CompList.GetByID(id) as IComponent;
			if (comp == null)
				return new Result(this, 1, ResultSeverity.Error, "No asset to save.");
			return comp.Update();
		}

		public virtual Result DefaultCancelRule()
		{
			return CloseModalView(false);
		}

		/// <summary>Shows the next asset of the list the viewer was opened from.</summary>
		public virtual Result InfoNextButtonClicked(object val, bool windowClosed)
		{
			throw new NotImplementedException();
		}

		/// <summary>Shows the previous asset of the list the viewer was opened from.</summary>
		public virtual Result InfoPreviousButtonClicked(object val, bool windowClosed)
		{
			throw new NotImplementedException();
		}

		/// <summary>Fills the safety-message grid with the messages of asset m_AssetKey.</summary>
		protected Result LoadSafetyMessageCollection()
		{
			throw new NotImplementedException();
		}

		/// <summary>Fills the in/out mains grid (or its posted state when the grid is absent) for the asset.</summary>
		protected Result LoadInOutMainsGrid(int assetKey, Grid grid, GridState gridState)
		{
			throw new NotImplementedException();
		}
	}
}
