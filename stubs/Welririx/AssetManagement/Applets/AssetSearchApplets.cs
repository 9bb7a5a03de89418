// Stand-in for the platform: the base module's search popups of the inspection screens.
using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.CRM;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement
{
	/// <summary>Searches observations (m_MONIKER) of inspection type m_InspTypeKey; the row picked goes back to the caller.</summary>
	public abstract class AssetObsSearchApplet : SearchApplet
	{
		private const string _inspTypeKeyState = "InspTypeKey";

		protected abstract override string m_APPLETPATH { get; }
		protected abstract override string m_MONIKER { get; }
		protected abstract override string m_BIND { get; }

		/// <summary>Key of the inspection type whose observations are searched.</summary>
		protected int m_InspTypeKey { get { return GetStateValue<int>(_inspTypeKeyState); } }

		public virtual Result InitView(object inspTypeKey)
		{
			SaveStateValue(_inspTypeKeyState, Converter.CastToInt(inspTypeKey));
			return InitView(true, true, PagePath + m_APPLETPATH + "Inspections/ObsSearch.ascx");
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_inspTypeKeyState);
		}
	}

	/// <summary>Searches severities (m_MONIKER) of inspection type m_ParentKey, of observation m_ObsCode when given.</summary>
	public abstract class AssetObsSeveritySearchApplet : SearchApplet
	{
		private const string _parentKeyState = "ParentKey";
		private const string _obsCodeState = "ObsCode";

		protected abstract override string m_APPLETPATH { get; }
		protected abstract override string m_MONIKER { get; }
		protected abstract override string m_BIND { get; }

		/// <summary>Key of the inspection type whose severities are searched.</summary>
		protected int m_ParentKey { get { return GetStateValue<int>(_parentKeyState); } }
		/// <summary>Observation code the severities belong to; null or blank for all.</summary>
		protected string m_ObsCode { get { return GetStateValue<string>(_obsCodeState); } }

		public virtual Result InitView(object parentKey, string obsCode)
		{
			SaveStateValue(_parentKeyState, Converter.CastToInt(parentKey));
			SaveStateValue(_obsCodeState, obsCode);
			return InitView(true, true, PagePath + m_APPLETPATH + "Inspections/ObsSeveritySearch.ascx");
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_parentKeyState);
			ClearStateValue(_obsCodeState);
		}
	}

	/// <summary>Searches component types (m_MONIKER) for an inspection; the row picked returns its m_COMPTYPE.</summary>
	public abstract class AssetCompTypeSearchApplet : SearchApplet
	{
		private const string _inspTypeKeyState = "InspTypeKey";

		protected abstract override string m_APPLETPATH { get; }
		protected abstract override string m_MONIKER { get; }
		protected abstract override string m_BIND { get; }
		/// <summary>Component that links component types to assets.</summary>
		protected abstract string m_MON_ASSETLINK { get; }
		/// <summary>Component that links component types to inspection types.</summary>
		protected abstract string m_MON_INSPTYPECOMP { get; }
		/// <summary>Bind path of the component-type code in the results.</summary>
		protected abstract string m_COMPTYPE { get; }

		public virtual Result InitView(object inspTypeKey)
		{
			SaveStateValue(_inspTypeKeyState, Converter.CastToInt(inspTypeKey));
			return InitView(true, true, PagePath + m_APPLETPATH + "Inspections/CompTypeSearch.ascx");
		}

		/// <summary>Searches with the view's criteria, keeping the component types (m_MON_INSPTYPECOMP) of the inspection type, when one is given.</summary>
		public override Result PerformSearch()
		{
			var where = new DBOperativeCollection();
			int inspTypeKey = GetStateValue<int>(_inspTypeKeyState);
			if (inspTypeKey != 0)
			{
				var links = new DBOperativeCollection();
				links.Add(new IDOperativeByCommonID("AssetManagement", "InspectionType.InspectionTypeKey", inspTypeKey));
				var keys = new System.Collections.Generic.List<string>();
				foreach (IComponent link in Store.Search(m_MON_INSPTYPECOMP, links))
					keys.Add(Converter.CastToString(link.GetProperty(m_COMPTYPE.Split('.')[0])));
				where.Add(new KeyIn(keys));
			}
			return PerformSearchAddingWhereOps(where);
		}

		/// <summary>Matches the components whose key is one of the keys.</summary>
		private class KeyIn : DBOperative
		{
			private readonly System.Collections.Generic.List<string> keys;
			public KeyIn(System.Collections.Generic.List<string> keys) { this.keys = keys; }
			public override bool Matches(object component) { var c = component as IComponent; return c != null && keys.Contains(Converter.CastToString(c.KeyValue)); }
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_inspTypeKeyState);
		}
	}

	/// <summary>Picks a detail page (m_MONIKER) for an inspection type or observation.</summary>
	public abstract class AssetServiceDetailPageSelectApplet : SearchApplet
	{
		protected abstract override string m_APPLETPATH { get; }
		protected abstract override string m_MONIKER { get; }
		protected abstract override string m_BIND { get; }

		public override Result InitView()
		{
			return InitView(true, true, PagePath + m_APPLETPATH + "Inspections/DetailPageSelect.ascx");
		}
	}

	/// <summary>Looks up the inspections of asset type m_AssetType on PageUrl, and deletes them.</summary>
	public abstract class LookupServiceInspApplet : SearchApplet
	{
		protected abstract int m_AssetType { get; }
		protected abstract override string PageUrl { get; }

		/// <summary>Opens the lookup view; the search runs when the user asks for it.</summary>
		public override Result InitView()
		{
			return InitView(false, false, PageUrl);
		}

		/// <summary>Opens the lookup for the asset type whose number is given (the subclass loads it).</summary>
		public virtual Result InitView(object assetType)
		{
			return InitView();
		}

		/// <summary>Opens the lookup from a service request, searching at once when asked.</summary>
		public virtual Result InitView(IServiceRequest serviceRequest, IAssetType assetType, bool isModal, bool isInitialSearch)
		{
			return InitView(isModal, isInitialSearch, PageUrl);
		}

		/// <summary>Deletes the inspection whose number is given.</summary>
		protected abstract Result DeleteInspection(int inspectionNumber);

		/// <summary>The update screen of the lookup's module, opened with a picked inspection's number.</summary>
		protected virtual string m_APP_UPDATESERVINSP { get { return GetType().Namespace + ".UpdateInspectionApplet"; } }

		/// <summary>Grid select rule: opens the picked inspection in m_APP_UPDATESERVINSP (as a child lookup, returns it).</summary>
		public Result OpenInspectionRule()
		{
			GridState gs = GetControlValue(VContext.SourceID) as GridState;
			if (ParentApplet != null || gs == null || gs.SelectedRows.Count == 0) return SelectRule();
			return CallChildApplet(m_APP_UPDATESERVINSP, null, Converter.CastToInt(gs.SelectedRows[0].Key));
		}

		/// <summary>Grid delete rule: deletes the inspections whose rows were deleted, then searches again.</summary>
		public Result DeleteInspectionRule()
		{
			Result result = Result.Success;
			GridState gs = GetControlValue(VContext.SourceID) as GridState;
			if (gs == null) return result;
			foreach (object key in gs.DeletedKeys.ToArray())
				result += DeleteInspection(Converter.CastToInt(key));
			if (result.IsSuccess)
			{
				result += gs.AcceptEdits();
				result += PerformSearch();
			}
			return result;
		}
	}
}
