// Stand-in for the platform: the base module's inspection-type setup applets (the setup screen and its panes and popups).
using System;
using System.Collections;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Common base of the inspection setup panes and popups: each shows its own view from the base
	/// module's Inspections folder (PagePath + m_APPLETPATH + "Inspections/" + ViewName) for the
	/// record whose key it is opened with (an asset type, inspection type or observation). It loads
	/// the one record (RecordID) and the rows (ListID) of that key that the subclass registered, and
	/// its grid rules add, update and delete rows.
	/// </summary>
	public abstract class AssetInspectionPaneApplet : VisualApplet
	{
		private const string _parentKeyState = "ParentKey";

		/// <summary>Path from PagePath to the base module's pages.</summary>
		protected abstract override string m_APPLETPATH { get; }
		/// <summary>File name of this pane's view in the Inspections folder.</summary>
		protected abstract string ViewName { get; }
		/// <summary>CompList ID of the record loaded by the key ("" for none).</summary>
		protected virtual string RecordID { get { return ""; } }
		/// <summary>Path (CompList ID, then properties) of the rows listed for the key ("" for none).</summary>
		protected virtual string ListID { get { return ""; } }
		/// <summary>Property of the rows (and of their collection) that holds the key.</summary>
		protected virtual string ParentProperty { get { return "InspectionType"; } }
		/// <summary>Moniker of a row added in the grid.</summary>
		protected virtual string RowMoniker { get { return ""; } }

		/// <summary>Key of the record the pane shows (0 before one is chosen).</summary>
		protected int ParentKey
		{
			get { return GetStateValue<int>(_parentKeyState); }
			set { SaveStateValue(_parentKeyState, value); }
		}

		protected string ViewUrl { get { return PagePath + m_APPLETPATH + "Inspections/" + ViewName; } }

		public override Result InitView()
		{
			return SetViewPage(ViewUrl);
		}

		/// <summary>Shows the pane for the record whose key is given.</summary>
		public virtual Result InitView(object parentKey)
		{
			ParentKey = Converter.CastToInt(parentKey);
			Result result = LoadPane();
			return result.IsSuccess ? result + SetViewPage(ViewUrl) : result;
		}

		private object Find(string path)
		{
			string[] seg = path.Split(new[] { '.' }, 2);
			IComponent comp = CompList.GetByID(seg[0]) as IComponent;
			return comp != null && seg.Length > 1 ? comp.GetProperty(seg[1]) : comp;
		}

		/// <summary>Loads the record and the rows of ParentKey.</summary>
		protected Result LoadPane(params object[] returned)
		{
			Result result = Result.Success;
			if (ParentKey == 0) return result;
			IComponent record = Find(RecordID) as IComponent;
			if (record != null)
			{
				record.Clear();
				record.KeyValue = ParentKey;
				result += record.LoadByKey();
			}
			IComponent list = Find(ListID) as IComponent;
			if (list != null && result.IsSuccess)
			{
				list.Clear();
				result += list.SetProperty(ParentProperty, ParentKey);
				result += list.Load();
			}
			return result;
		}

		private IComponent Row(object key)
		{
			IEnumerable list = Find(ListID) as IEnumerable;
			if (list != null)
				foreach (object item in list)
				{
					IComponent comp = item as IComponent;
					if (comp != null && Converter.CastToString(comp.KeyValue) == Converter.CastToString(key)) return comp;
				}
			return null;
		}

		private static Result SetCells(IComponent comp, GridState grid, GridState.GridRow row)
		{
			Result result = Result.Success;
			foreach (GridState.Column column in grid.Columns)
			{
				object value = row.Cells[column.Name].Value;
				if (column.Bind.Length > 0 && value != null && Converter.CastToString(value).Length > 0)
					result += comp.SetProperty(column.Bind, value);
			}
			return result;
		}

		/// <summary>Grid edits of the grid that posted: edits is "add", "update" or "delete".</summary>
		private Result SaveRows(string edit)
		{
			Result result = Result.Success;
			GridState grid = GetControlValue(VContext.SourceID) as GridState;
			if (grid == null) return result;
			if (edit == "add")
				foreach (GridState.GridRow row in grid.AddedRows)
				{
					IComponent comp = NewComponent(RowMoniker) as IComponent;
					if (comp == null) return new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "No component " + RowMoniker + ".");
					result += comp.SetProperty(ParentProperty, ParentKey) + SetCells(comp, grid, row);
					if (result.IsSuccess) result += comp.Add();
				}
			if (edit == "update")
				foreach (GridState.GridRow row in grid.UpdatedRows)
				{
					IComponent comp = Row(row.Key);
					if (comp != null) result += SetCells(comp, grid, row);
					if (comp != null && result.IsSuccess) result += comp.Update();
				}
			if (edit == "delete")
				foreach (object key in grid.DeletedKeys)
				{
					IComponent comp = Row(key);
					if (comp != null) result += comp.Delete();
				}
			if (result.IsSuccess)
			{
				result += grid.AcceptEdits();
				result += LoadPane();
			}
			return result;
		}

		/// <summary>Grid rules: store the rows added, updated or deleted in the grid that posted.</summary>
		public Result AddRows() { return SaveRows("add"); }
		public Result UpdateRows() { return SaveRows("update"); }
		public Result DeleteRows() { return SaveRows("delete"); }

		/// <summary>Stores the edited record.</summary>
		public virtual Result SaveRecord()
		{
			IComponent record = Find(RecordID) as IComponent;
			return record == null ? Result.Success : record.Update();
		}

		public Result ClosePane() { return CloseView(true); }

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_parentKeyState);
		}
	}

	/// <summary>
	/// The inspection-type setup screen of one asset type: it opens its panes (the m_APP_* applets).
	/// The inspection type and the observation picked in the list panes are the ones the other panes show.
	/// </summary>
	public abstract class AssetInspectionTypeApplet : VisualApplet
	{
		private const string _servInspType = "ServiceInspType";
		private const string _servInspTypeObs = "ServInspTypeObs";

		protected abstract override string m_APPLETPATH { get; }
		/// <summary>The asset type whose inspection types are set up.</summary>
		protected abstract int m_AssetType { get; }
		protected abstract string m_MON_SERVINSPTYPEOBS { get; }
		protected abstract string m_MON_SERVINSPTYPESEV { get; }
		protected abstract string m_MON_SERVINSPTYPE { get; }
		protected abstract string m_MON_SERVINSPTYPENDX { get; }
		protected abstract string m_APP_SERVINSPINFO { get; }
		protected abstract string m_APP_SERVINSPTYPEINFO { get; }
		protected abstract string m_APP_SERVINSPTYPENDXINFO { get; }
		protected abstract string m_APP_SERVINSPTYPEDETAIL { get; }
		protected abstract string m_APP_SERVINSPTYPEOBSINFO { get; }
		protected abstract string m_APP_SERVINSPTYPEOBSDETAIL { get; }
		protected abstract string m_APP_SERVINSPTYPESEVINFO { get; }
		protected abstract string m_APP_SERVINSPTYPECOMPINFO { get; }

		public override Result InitView()
		{
			return SetViewPage(PagePath + m_APPLETPATH + "Inspections/AssetInspectionType.aspx");
		}

		private object KeyOf(string id)
		{
			IComponent comp = CompList.GetByID(id) as IComponent;
			return comp == null ? 0 : comp.KeyValue;
		}

		/// <summary>Loads the component id by the key of the row picked in a list pane (val[0] is its grid state).</summary>
		private Result Pick(string id, object[] val)
		{
			GridState grid = val != null && val.Length > 0 ? val[0] as GridState : null;
			IComponent comp = CompList.GetByID(id) as IComponent;
			if (grid == null || grid.SelectedRows.Count == 0 || comp == null) return Result.Success;
			comp.Clear();
			comp.KeyValue = Converter.CastToInt(grid.SelectedRows[0].Key);
			return comp.LoadByKey();
		}

		/// <summary>Opens applet for the key of component id, followed by the values given.</summary>
		private Result Open(string applet, string id, EventDelegate back, params object[] more)
		{
			object key = KeyOf(id);
			if (Converter.CastToInt(key) == 0)
				return new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, id == _servInspType ? "Pick an inspection type first." : "Pick an observation first.");
			var args = new ArrayList { key };
			args.AddRange(more);
			return CallChildApplet(applet, back, args.ToArray());
		}

		private Result Reload(params object[] val)
		{
			Result result = Result.Success;
			foreach (string id in new[] { _servInspType, _servInspTypeObs })
			{
				IComponent comp = CompList.GetByID(id) as IComponent;
				if (comp != null && Converter.CastToInt(comp.KeyValue) != 0) result += comp.LoadByKey();
			}
			return result;
		}

		private Result ReturnInspType(params object[] val)
		{
			Result result = Pick(_servInspType, val);
			IComponent obs = CompList.GetByID(_servInspTypeObs) as IComponent;
			if (obs != null && val.Length > 0) obs.Clear();
			return result;
		}

		private Result ReturnObservation(params object[] val) { return Pick(_servInspTypeObs, val); }

		/// <summary>Button rules: each opens a pane for the asset type, the inspection type or the observation picked.</summary>
		public Result OpenInspTypes() { return CallChildApplet(m_APP_SERVINSPINFO, ReturnInspType, m_AssetType); }
		public Result OpenInspTypeDetail() { return Open(m_APP_SERVINSPTYPEINFO, _servInspType, Reload); }
		public Result OpenIndexes() { return Open(m_APP_SERVINSPTYPENDXINFO, _servInspType, Reload); }
		public Result OpenDetailPages() { return Open(m_APP_SERVINSPTYPEDETAIL, _servInspType, Reload); }
		public Result OpenObservations() { return Open(m_APP_SERVINSPTYPEOBSINFO, _servInspType, ReturnObservation, KeyOf(_servInspTypeObs)); }
		public Result OpenCompTypes() { return Open(m_APP_SERVINSPTYPECOMPINFO, _servInspType, Reload); }
		public Result OpenObsDetail() { return Open(m_APP_SERVINSPTYPEOBSDETAIL, _servInspTypeObs, Reload); }
		public Result OpenSeverities() { return Open(m_APP_SERVINSPTYPESEVINFO, _servInspTypeObs, Reload); }
	}

	/// <summary>Pane listing the inspection types ("InspTypes") of the asset type; picking one returns it.</summary>
	public abstract class AssetServiceInspTypeInfoApplet : AssetInspectionPaneApplet
	{
		protected abstract string m_MON_SERVINSPTYPE { get; }
		protected override string ViewName { get { return "InspTypeInfo.ascx"; } }
		protected override string ListID { get { return "InspTypes"; } }
		protected override string ParentProperty { get { return "AssetType"; } }
		protected override string RowMoniker { get { return m_MON_SERVINSPTYPE; } }
	}

	/// <summary>Pane with the fields of one inspection type ("InspType").</summary>
	public abstract class AssetServInspTypeDetailApplet : AssetInspectionPaneApplet
	{
		protected override string ViewName { get { return "InspTypeDetail.ascx"; } }
		protected override string RecordID { get { return "InspType"; } }
	}

	/// <summary>Pane listing the indexes ("InspIndexes") of an inspection type.</summary>
	public abstract class AssetServiceInspIndexInfoApplet : AssetInspectionPaneApplet
	{
		protected abstract string m_MON_SERVINSPNDX { get; }
		protected override string ViewName { get { return "InspTypeIndexInfo.ascx"; } }
		protected override string ListID { get { return "InspIndexes"; } }
		protected override string RowMoniker { get { return m_MON_SERVINSPNDX; } }
	}

	/// <summary>Pane listing the detail pages ("DetailLinks") of an inspection type; Add opens m_APP_CREATESERVDETAIL.</summary>
	public abstract class AssetServiceTypeDetailPageApplet : AssetInspectionPaneApplet
	{
		protected abstract string m_APP_CREATESERVDETAIL { get; }
		protected override string ViewName { get { return "InspTypeDetailPage.ascx"; } }
		protected override string ListID { get { return "DetailLinks"; } }

		public Result AddDetailPage() { return CallChildApplet(m_APP_CREATESERVDETAIL, LoadPane, ParentKey); }
	}

	/// <summary>
	/// Links a detail page ("ServiceInspDetail") to an inspection type: a new one with the fields typed,
	/// or the one picked in m_APP_SERVDETAILPOP.
	/// </summary>
	public abstract class AssetCreateServiceTypeDetailApplet : AssetInspectionPaneApplet
	{
		private const string _detail = "ServiceInspDetail";

		protected abstract string m_MON_SERVINSPTYPEDETAIL { get; }
		protected abstract string m_APP_SERVDETAILPOP { get; }
		protected override string ViewName { get { return "CreateTypeDetail.ascx"; } }

		public Result PickDetailPage() { return CallChildApplet(m_APP_SERVDETAILPOP, ReturnDetailPage, ParentKey); }

		private Result ReturnDetailPage(params object[] val)
		{
			IComponent detail = CompList.GetByID(_detail) as IComponent;
			if (detail == null || val.Length == 0) return Result.Success;
			detail.Clear();
			detail.KeyValue = Converter.CastToInt(val[0]);
			return detail.LoadByKey();
		}

		public override Result SaveRecord()
		{
			IComponent detail = CompList.GetByID(_detail) as IComponent;
			IComponent link = NewComponent(m_MON_SERVINSPTYPEDETAIL) as IComponent;
			if (detail == null || link == null) return new Result(this, ResultCodesApplet.NULLCompList, ResultSeverity.Error, "No detail page component.");
			if (!ValidatePageControls()) return Result.Success;
			Result result = Converter.CastToInt(detail.KeyValue) == 0 ? detail.Add() : Result.Success;
			result += link.SetProperty("InspectionType", ParentKey) + link.SetProperty("InspectionDetail", detail.KeyValue);
			if (result.IsSuccess) result += link.Add();
			return result.IsSuccess ? result + CloseView(true) : result;
		}
	}

	/// <summary>
	/// Pane listing the observations of an inspection type; picking one returns it. It shows the
	/// observation picked on the setup screen (m_CL_OBSERVATION) with its detail page, which Detail
	/// pages picks in m_APP_SERVDETAILPOP and stores.
	/// </summary>
	public abstract class AssetServiceInspTypeObsInfoApplet : AssetInspectionPaneApplet
	{
		/// <summary>CompList ID of the observation collection.</summary>
		protected const string m_CL_SERVINSPTYPEOBS = "InspTypeObservations";
		/// <summary>CompList ID of the observation being edited.</summary>
		protected const string m_CL_OBSERVATION = "InspTypeObservation";
		private const string _obsKeyState = "ObservationKey";

		protected abstract string m_MON_SERVINSPTYPEOBS { get; }
		protected abstract string m_APP_SERVDETAILPOP { get; }
		protected override string ViewName { get { return "InspTypeObsInfo.ascx"; } }
		protected override string ListID { get { return m_CL_SERVINSPTYPEOBS; } }
		protected override string RowMoniker { get { return m_MON_SERVINSPTYPEOBS; } }

		/// <summary>Shows the observations of inspection type parentKey, and observation obsKey (0 for none).</summary>
		public Result InitView(object parentKey, object obsKey)
		{
			SaveStateValue(_obsKeyState, Converter.CastToInt(obsKey));
			Result result = InitView(parentKey);
			IComponent obs = CompList.GetByID(m_CL_OBSERVATION) as IComponent;
			if (obs == null || Converter.CastToInt(obsKey) == 0) return result;
			obs.KeyValue = Converter.CastToInt(obsKey);
			return result + obs.LoadByKey();
		}

		public Result OpenDetailPages()
		{
			int obsKey = GetStateValue<int>(_obsKeyState);
			if (obsKey == 0) return new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Pick an observation first.");
			return CallChildApplet(m_APP_SERVDETAILPOP, StoreDetailPage, obsKey, ParentKey);
		}

		/// <summary>Stores the detail page picked (val[0], its key) for the observation.</summary>
		private Result StoreDetailPage(params object[] val)
		{
			IComponent obs = CompList.GetByID(m_CL_OBSERVATION) as IComponent;
			if (obs == null || val.Length == 0) return Result.Success;
			Result result = obs.LoadByKey() + obs.SetProperty("InspectionDetail", val[0]);
			if (result.IsSuccess) result += obs.Update();
			return result + obs.LoadByKey();
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_obsKeyState);
		}
	}

	/// <summary>Pane with the fields of one observation ("InspTypeObs").</summary>
	public abstract class AssetServiceInspTypeObsDetailApplet : AssetInspectionPaneApplet
	{
		protected override string ViewName { get { return "InspTypeObsDetail.ascx"; } }
		protected override string RecordID { get { return "InspTypeObs"; } }
	}

	/// <summary>Pane listing the severities ("ObsSeverity") of an observation.</summary>
	public abstract class AssetServiceInspTypeObsSevInfoApplet : AssetInspectionPaneApplet
	{
		protected abstract string m_MON_SERVINSPTYPEOBSEV { get; }
		protected override string ViewName { get { return "InspTypeObsSevInfo.ascx"; } }
		protected override string ListID { get { return "ObsSeverity"; } }
		protected override string ParentProperty { get { return "ObservationDefinitionKey"; } }
		protected override string RowMoniker { get { return m_MON_SERVINSPTYPEOBSEV; } }
	}

	/// <summary>Pane listing the component types of an inspection type ("InspType", grid InspCompTypeGrid).</summary>
	public abstract class AssetServiceInspCompInfoApplet : AssetInspectionPaneApplet
	{
		protected abstract string m_MON_SERVTYPES { get; }
		/// <summary>Whether the asset type is one of the platform's own rather than an agency's.</summary>
		protected abstract bool m_IsSystemAssetType { get; }
		protected override string ViewName { get { return "InspTypeCompInfo.ascx"; } }
		protected override string RecordID { get { return "InspType"; } }
		protected override string ListID { get { return "InspType.ServiceInspectionTypeComp"; } }
	}

	/// <summary>
	/// Popup that picks a detail page for an inspection type (or its observations): Search opens
	/// m_APP_SERVINSPDETAILPAGESEL, New opens m_APP_SERVINSPCREATEDETAIL, OK returns the key picked.
	/// </summary>
	public abstract class AssetDetailPagePopApplet : AssetInspectionPaneApplet
	{
		private const string _pickedState = "PickedDetailPage";
		/// <summary>State of the inspection type a page made with New is linked to, when it is not the key the popup is opened with.</summary>
		protected const string m_NEWPAGETYPE = "NewPageInspType";

		protected abstract string m_APP_SERVINSPDETAILPAGESEL { get; }
		protected abstract string m_APP_SERVINSPCREATEDETAIL { get; }
		protected override string ViewName { get { return "DetailPop.ascx"; } }

		public Result SearchDetailPages() { return CallChildApplet(m_APP_SERVINSPDETAILPAGESEL, ReturnDetailPage); }
		public Result NewDetailPage() { return CallChildApplet(m_APP_SERVINSPCREATEDETAIL, LoadPane, GetStateValue(m_NEWPAGETYPE) ?? ParentKey); }

		private Result ReturnDetailPage(params object[] val)
		{
			GridState grid = val.Length > 0 ? val[0] as GridState : null;
			if (grid == null || grid.SelectedRows.Count == 0) return Result.Success;
			SaveStateValue(_pickedState, grid.SelectedRows[0].Key);
			return SetControlValue("ebPicked", grid.SelectedRows[0].Cells["Code"].Value);
		}

		public Result ReturnPicked()
		{
			object key = GetStateValue(_pickedState);
			if (key != null) SetReturnValues(key);
			return CloseView(key != null);
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_pickedState);
			ClearStateValue(m_NEWPAGETYPE);
		}
	}

	/// <summary>Popup that picks the detail pages of an inspection type.</summary>
	public abstract class AssetServiceDetailPopApplet : AssetDetailPagePopApplet
	{
		protected abstract string m_MON_SERVINSPDETAIL { get; }
	}

	/// <summary>Popup that picks the detail page of an observation of an inspection type.</summary>
	public abstract class AssetServiceObsDetailPopApplet : AssetDetailPagePopApplet
	{
		protected abstract string m_MON_SERVINSPOBS { get; }

		/// <summary>Opens the popup for observation obsKey; a page made with New is linked to its inspection type inspTypeKey.</summary>
		public Result InitView(object obsKey, object inspTypeKey)
		{
			SaveStateValue(m_NEWPAGETYPE, Converter.CastToInt(inspTypeKey));
			return InitView(obsKey);
		}
	}
}
