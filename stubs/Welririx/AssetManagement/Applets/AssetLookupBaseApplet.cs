// Stand-in for the platform: the base module's asset lookup that agency lookups derive from.
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Looks up assets of the moniker the subclass gives (AssetMoniker): the lookup view's criteria
	/// plus the subclass's where-operatives, results in the view's grid.
	/// </summary>
	public abstract class AssetLookupBaseApplet : SearchApplet
	{
		/// <summary>Path from PagePath to the base module's pages.</summary>
		protected abstract string appletPath { get; }
		/// <summary>Full class name of the assets looked up.</summary>
		protected abstract string AssetMoniker { get; }

		protected override string m_MONIKER { get { return AssetMoniker; } }

		/// <summary>Opens the lookup view at viewPath; the search runs when the user asks for it.</summary>
		public override Result InitView(string viewPath)
		{
			return InitView(false, false, viewPath);
		}
	}
}
