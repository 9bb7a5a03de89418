// Stand-in for the platform: the base module's asset lookup that agency lookups derive from.
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Looks up assets of the moniker the subclass gives (AssetMoniker): the lookup view's criteria
	/// plus the subclass's where-operatives, results in the view's grid. A result row opens the
	/// asset in m_APP_INFOVIEWER; Create opens m_APP_CREATEASSET for m_AssetTypeCode.
	/// </summary>
	public abstract class AssetLookupBaseApplet : SearchApplet
	{
		/// <summary>Path from PagePath to the base module's pages.</summary>
		protected abstract string appletPath { get; }
		/// <summary>Full class name of the assets looked up.</summary>
		protected abstract string AssetMoniker { get; }
		/// <summary>Applet that shows an asset (InitView(key)).</summary>
		protected abstract string m_APP_INFOVIEWER { get; }
		/// <summary>Applet that creates an asset (InitView(asset type)).</summary>
		protected abstract string m_APP_CREATEASSET { get; }
		/// <summary>Asset type of the assets looked up.</summary>
		protected abstract int m_AssetTypeCode { get; }

		protected override string m_MONIKER { get { return AssetMoniker; } }

		/// <summary>Opens the lookup view at viewPath; the search runs when the user asks for it.</summary>
		public override Result InitView(string viewPath)
		{
			return InitView(false, false, viewPath);
		}

		/// <summary>Select on a result row: shows that asset; closing the viewer returns here.</summary>
		public override Result SelectRule()
		{
			GridState gs = GetControlValue(VContext.SourceID) as GridState;
			if (gs == null || gs.SelectedRows.Count == 0) return Result.Success;
			return CallChildApplet(m_APP_INFOVIEWER, null, gs.SelectedRows[0].Key);
		}

		/// <summary>Create: opens the create screen for the asset type looked up; closing it returns here.</summary>
		public Result CreateRule()
		{
			return CallChildApplet(m_APP_CREATEASSET, null, m_AssetTypeCode);
		}
	}
}
