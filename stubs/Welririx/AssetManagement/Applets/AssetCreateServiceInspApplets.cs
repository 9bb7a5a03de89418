// Stand-in for the platform: the base module's applets that create an inspection and add observations to one.
using System;
using System.Collections.Generic;
using System.Globalization;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.CRM;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using AssetUtil = Welririx.AssetManagementApplet.Utility.AssetUtil;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Creates an inspection on page m_PAGE_CREATESERVINSP, from the components the subclass
	/// names by moniker; once saved it opens m_APP_INFOVIEWER with the new inspection.
	/// The page gives the type code (inspType), the asset ID (ACAsset), the fields bound to
	/// "ServiceInsp", and three grids: sample units, observations (codes picked through
	/// m_APP_OBSSEARCH / m_APP_SEVERSEARCH / m_APP_COMPTYPESEARCH) and index values of the type.
	/// </summary>
	public abstract class AssetCreateServiceInspApplet : VisualApplet
	{
		private const string _assetKeyState = "InspAssetKey";
		private const string _srKeyState = "InspServiceRequest";
		private const string _typeKeyState = "InspTypeKey";
		private const string _followUpState = "InspFollowUp";
		private const string CL_SERVINSP = "ServiceInsp", CL_SERVINSPTYPE = "ServiceInspType", CL_ASSETTYPE = "AssetType";
		private const string TypeBox = "inspType", AssetBox = "ACAsset";
		private const string SampleGrid = "gridSampleUnits", ObsGrid = "gridObservations", IndexGrid = "gridIndexes";

		protected abstract override string m_APPLETPATH { get; }
		/// <summary>URL of the create page.</summary>
		protected abstract string m_PAGE_CREATESERVINSP { get; }
		/// <summary>File name of the create page.</summary>
		protected abstract string m_PAGE_CREATESERVINSPNAME { get; }
		/// <summary>Name of the asset shown on the page ("" for none).</summary>
		protected abstract string m_ASSETNAME { get; }
		protected abstract int m_ASSETTYPECODE { get; }
		protected abstract string m_MON_SERVINSPTYPE { get; }
		protected abstract string m_MON_SERVINSPTYPEDETAIL { get; }
		protected abstract string m_MON_SERVINSP { get; }
		protected abstract string m_MON_INDXHIST { get; }
		protected abstract string m_MON_SERVINSPTYPEINDX { get; }
		protected abstract string m_MON_SERVINSPTYPEOBS { get; }
		protected abstract string m_MON_SERVINSPTYPESEV { get; }
		protected abstract string m_MON_SERVINSPOBS { get; }
		protected abstract string m_MON_SAMPLEUNIT { get; }
		protected abstract string m_APP_INFOVIEWER { get; }
		protected abstract string m_APP_INFOBUTTON { get; }
		protected abstract string m_APP_SEVERSEARCH { get; }
		protected abstract string m_APP_OBSSEARCH { get; }
		protected abstract string m_APP_COMPTYPESEARCH { get; }

		/// <summary>Key of the asset inspected (0 when the user picks it on the page).</summary>
		protected int InspAssetKey
		{
			get { object v = GetStateValue(_assetKeyState); return v == null ? 0 : (int)v; }
			set { SaveStateValue(_assetKeyState, value); }
		}

		protected override Result SetDefaultValues()
		{
			CompList.Add(m_MON_SERVINSP, CL_SERVINSP);
			CompList.Add(m_MON_SERVINSPTYPE, CL_SERVINSPTYPE);
			return base.SetDefaultValues();
		}

		/// <summary>A blank inspection of asset type m_ASSETTYPECODE.</summary>
		public override Result InitView()
		{
			return SetViewPage(m_PAGE_CREATESERVINSP);
		}

		/// <summary>A blank inspection of the asset whose key is given.</summary>
		public virtual Result InitView(object assetKey)
		{
			InspAssetKey = Converter.CastToInt(assetKey);
			return SetViewPage(m_PAGE_CREATESERVINSP);
		}

		/// <summary>A follow-up inspection copied from an existing one.</summary>
		public virtual Result InitView(IComponent servInsp, IAssetInspection assetInsp, bool newWindow)
		{
			return InitView(servInsp, assetInsp, newWindow, false);
		}

		/// <summary>A follow-up of servInsp: same asset and type, with its observations when asked.</summary>
		public virtual Result InitView(IComponent servInsp, IAssetInspection assetInsp, bool newWindow, bool copyObservations)
		{
			IComponent asset = servInsp == null ? null : servInsp.GetProperty("Asset") as IComponent;
			if (asset == null)
				return new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "No inspection to follow up.");
			InspAssetKey = Converter.CastToInt(asset.KeyValue);
			SaveStateValue(_followUpState, new object[] { servInsp, copyObservations });
			return newWindow ? OpenWindow(m_PAGE_CREATESERVINSP) : SetViewPage(m_PAGE_CREATESERVINSP);
		}

		/// <summary>An inspection of a service request's asset.</summary>
		public virtual Result InitView(IServiceRequest serviceRequest)
		{
			return InitView(serviceRequest, false);
		}

		public virtual Result InitView(IServiceRequest serviceRequest, bool isModal)
		{
			return InitView(serviceRequest, isModal, true);
		}

		/// <summary>An inspection of the request's asset; the request is shown on the page (the intake form is the CRM module's).</summary>
		public virtual Result InitView(IServiceRequest serviceRequest, bool isModal, bool showSRIntake)
		{
			if (serviceRequest == null || serviceRequest.Asset == null)
				return new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "No service request asset.");
			InspAssetKey = serviceRequest.Asset.AssetKey;
			SaveStateValue(_srKeyState, serviceRequest.KeyValue);
			return isModal ? OpenModalWindow(m_PAGE_CREATESERVINSP, 900, 700, "") : SetViewPage(m_PAGE_CREATESERVINSP);
		}

		/// <summary>Shows the asset given at start, the service request, and what a follow-up copies.</summary>
		protected override Result InitialLoad()
		{
			Result result = base.InitialLoad();
			result += AssetUtil.LoadUOMDropDownBox(this, "ddbLengthUOM", "LENGTH");
			result += AssetUtil.LoadUOMDropDownBox(this, "ddbWidthUOM", "LENGTH");
			if (InspAssetKey != 0)
			{
				IAsset asset = NewComponent<IAsset>();
				asset.AssetKey = InspAssetKey;
				result += asset.LoadByKey();
				if (result.IsSuccess && !result.IsNoDataFound) result += SetControlValue(AssetBox, asset.ID);
			}
			if (GetStateValue(_srKeyState) != null) result += SetControlValue("ebServiceRequest", GetStateValue(_srKeyState));
			object[] followUp = GetStateValue(_followUpState) as object[];
			if (followUp != null)
			{
				IComponent insp = (IComponent)followUp[0];
				result += SetControlValue(TypeBox, insp.GetProperty("InspectionType.Code"));
				ResolveInspType();
				if ((bool)followUp[1])
				{
					GridState obs = GridOf(ObsGrid);
					foreach (IComponent o in InspObservations.Find(m_MON_SERVINSPOBS, "Inspection", insp.KeyValue))
					{
						string key = obs.AddRow(obs.Rows.Count + 1);
						obs.SetCellData(key, "gridObsCode", o.GetProperty("Observation.ObservationCode"));
						obs.SetCellData(key, "gridSevCode", o.GetProperty("Severity.SeverityCode"));
						obs.SetCellData(key, "gridQuantity", o.GetProperty("Quantity"));
						obs.SetCellData(key, "gridComments", o.GetProperty("Comments"));
					}
				}
			}
			return result;
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_assetKeyState);
			ClearStateValue(_srKeyState);
			ClearStateValue(_typeKeyState);
			ClearStateValue(_followUpState);
		}

		// ---- rules of the create page ----------------------------------------------------------

		/// <summary>Text change of the type code: loads the type and lists its indexes.</summary>
		public virtual Result InspTypeChanged()
		{
			ResolveInspType();
			return Result.Success;
		}

		/// <summary>Sample-unit grid add: checks the row (area = length x width when not given) and keeps it.</summary>
		public virtual Result AddSampleUnit()
		{
			GridState gs = GridOf(SampleGrid);
			foreach (GridState.GridRow row in gs.AddedRows)
			{
				string msg = Text(row, "gridUnitNumber").Length == 0 ? "A unit number is required." : null;
				foreach (string col in new[] { "gridLength", "gridWidth", "gridArea" })
					if (!IsNumber(Text(row, col))) msg = "Length, width and area are numbers.";
				if (msg != null) { gs.AddedRows.Clear(); return SetValidationMessage(GetDecoratedName(SampleGrid), msg); }
				if (Text(row, "gridArea").Length == 0 && Text(row, "gridLength").Length > 0 && Text(row, "gridWidth").Length > 0)
					row.Cells["gridArea"].Value = Converter.CastToDouble(Text(row, "gridLength")) * Converter.CastToDouble(Text(row, "gridWidth"));
			}
			return AcceptGridEdits(gs, "gridSampleKey");
		}

		/// <summary>Observation grid add: the code must be one of the type's observations, the severity one of its severities.</summary>
		public virtual Result AddObservation()
		{
			GridState gs = GridOf(ObsGrid);
			int typeKey = ResolveInspType();
			foreach (GridState.GridRow row in gs.AddedRows)
			{
				IComponent obs, sev, comp;
				string msg = typeKey == 0 ? "Give the inspection type first." : InspObservations.Resolve(m_MON_SERVINSPTYPEOBS, m_MON_SERVINSPTYPESEV, typeKey, Text(row, "gridObsCode"), Text(row, "gridSevCode"), out obs, out sev)
					?? InspObservations.ResolveCompType((IComponent)CompList.GetByID(CL_SERVINSPTYPE), Text(row, "gridCompType"), out comp);
				if (msg == null && !IsNumber(Text(row, "gridQuantity"))) msg = "The quantity is a number.";
				if (msg != null) { gs.AddedRows.Clear(); return SetValidationMessage(GetDecoratedName(ObsGrid), msg); }
			}
			return AcceptGridEdits(gs, null);
		}

		/// <summary>Row update or delete on a grid of the page: takes the edits into its rows.</summary>
		public virtual Result AcceptGridEdits()
		{
			GridState gs = GetControlValue(VContext.SourceID) as GridState;
			return gs == null ? Result.Success : AcceptGridEdits(gs, null);
		}

		/// <summary>Opens the observation search of the page's inspection type.</summary>
		public virtual Result OpenObsSearch()
		{
			int typeKey = ResolveInspType();
			return typeKey == 0 ? AskForType() : CallChildApplet(m_APP_OBSSEARCH, ReturnFromObsSearch, typeKey);
		}

		/// <summary>The code picked goes into the new observation row.</summary>
		public Result ReturnFromObsSearch(params object[] val) { return PickIntoNewRow(val, "gridObsCode", "ObservationCode"); }

		/// <summary>Cell column of the row picked (val[0], a GridState) goes into cell of the new observation row.</summary>
		private Result PickIntoNewRow(object[] val, string cell, string column)
		{
			GridState picked = val.Length > 0 ? val[0] as GridState : null;
			if (picked != null && picked.SelectedRows.Count > 0)
				GridOf(ObsGrid).EditorRow.Cells[cell].Value = picked.SelectedRows[0].Cells[column].Value;
			return Result.Success;
		}

		/// <summary>Opens the severity search of the new row's observation (all of the type's when no code is given).</summary>
		public virtual Result OpenSeveritySearch()
		{
			int typeKey = ResolveInspType();
			if (typeKey == 0) return AskForType();
			return CallChildApplet(m_APP_SEVERSEARCH, ReturnFromSeveritySearch, typeKey, Text(GridOf(ObsGrid).EditorRow, "gridObsCode"));
		}

		/// <summary>The severity picked (and its observation) go into the new observation row.</summary>
		public Result ReturnFromSeveritySearch(params object[] val)
		{
			GridState picked = val.Length > 0 ? val[0] as GridState : null;
			if (picked == null || picked.SelectedRows.Count == 0) return Result.Success;
			GridState.GridRow editor = GridOf(ObsGrid).EditorRow;
			editor.Cells["gridObsCode"].Value = picked.SelectedRows[0].Cells["ObservationCode"].Value;
			editor.Cells["gridSevCode"].Value = picked.SelectedRows[0].Cells["SeverityCode"].Value;
			return Result.Success;
		}

		/// <summary>Opens the component-type search of the page's inspection type.</summary>
		public virtual Result OpenCompTypeSearch()
		{
			int typeKey = ResolveInspType();
			return typeKey == 0 ? AskForType() : CallChildApplet(m_APP_COMPTYPESEARCH, ReturnFromCompTypeSearch, typeKey);
		}

		/// <summary>The component type picked goes into the new observation row.</summary>
		public Result ReturnFromCompTypeSearch(params object[] val) { return PickIntoNewRow(val, "gridCompType", "Code"); }

		/// <summary>Shows the instructions of the page's inspection type.</summary>
		public virtual Result InfoRule()
		{
			int typeKey = ResolveInspType();
			return typeKey == 0 ? AskForType() : CallChildApplet(m_APP_INFOBUTTON, null, typeKey);
		}

		/// <summary>Starts again with a blank inspection.</summary>
		public virtual Result ClearRule()
		{
			CompList.Add(m_MON_SERVINSP, CL_SERVINSP);
			CompList.Add(m_MON_SERVINSPTYPE, CL_SERVINSPTYPE);
			ClearStateValue(_typeKeyState);
			foreach (string grid in new[] { SampleGrid, ObsGrid, IndexGrid }) GridOf(grid).ClearData();
			return ClearControlValues();
		}

		/// <summary>
		/// Stores the inspection of the asset given, with its sample units, observations and index
		/// values, then opens m_APP_INFOVIEWER on it and closes.
		/// </summary>
		public virtual Result SaveRule()
		{
			IAssetType assetType = CompList.GetByID(CL_ASSETTYPE) as IAssetType;
			if (assetType != null && !assetType.UserHasInspectionGroupPermission())
				return new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "You may not create inspections of this asset type.");
			if (!ValidatePageControls()) return Result.Success;
			int typeKey = ResolveInspType();
			if (typeKey == 0) return Result.Success;
			IAsset asset = NewComponent<IAsset>();
			asset.ID = Converter.CastToString(GetControlValue(AssetBox)).Trim();
			asset.AssetType.AssetType = m_ASSETTYPECODE;
			Result result = asset.LoadAssetByIDandType();
			if (!result.IsSuccess) return result;
			if (result.IsNoDataFound) return SetValidationMessage(GetDecoratedName(AssetBox), "No asset " + asset.ID + " of this asset type.");

			// Every observation row must still fit the type before anything is stored.
			var observations = new List<IComponent[]>();
			var unitNumbers = new List<string>();
			foreach (GridState.GridRow row in GridOf(SampleGrid).Rows) unitNumbers.Add(Text(row, "gridUnitNumber"));
			foreach (GridState.GridRow row in GridOf(ObsGrid).Rows)
			{
				IComponent obs, sev, comp = null;
				string msg = InspObservations.Resolve(m_MON_SERVINSPTYPEOBS, m_MON_SERVINSPTYPESEV, typeKey, Text(row, "gridObsCode"), Text(row, "gridSevCode"), out obs, out sev)
					?? InspObservations.ResolveCompType((IComponent)CompList.GetByID(CL_SERVINSPTYPE), Text(row, "gridCompType"), out comp);
				if (msg == null && Text(row, "gridObsUnit").Length > 0 && !unitNumbers.Contains(Text(row, "gridObsUnit")))
					msg = "No sample unit " + Text(row, "gridObsUnit") + " in this inspection.";
				if (msg != null) return SetValidationMessage(GetDecoratedName(ObsGrid), msg);
				observations.Add(new[] { obs, sev, comp });
			}

			IComponent insp = (IComponent)CompList.GetByID(CL_SERVINSP);
			result += insp.SetProperty("Asset", asset.AssetKey);
			result += insp.SetProperty("InspectionType", typeKey);
			if (result.IsSuccess) result += insp.Add();
			if (!result.IsSuccess) return result;
			object number = insp.KeyValue;

			var units = new Dictionary<string, object>();
			foreach (GridState.GridRow row in GridOf(SampleGrid).Rows)
			{
				IComponent unit = NewRow(m_MON_SAMPLEUNIT, number, ref result, "UnitNumber", Text(row, "gridUnitNumber"), "Description", Text(row, "gridDesc"),
					"Length", Text(row, "gridLength"), "Width", Text(row, "gridWidth"), "Area", Text(row, "gridArea"));
				units[Text(row, "gridUnitNumber")] = unit.KeyValue;
			}
			for (int i = 0; i < observations.Count; i++)
			{
				GridState.GridRow row = GridOf(ObsGrid).Rows[i];
				object unitKey;
				units.TryGetValue(Text(row, "gridObsUnit"), out unitKey);
				NewRow(m_MON_SERVINSPOBS, number, ref result, "Observation", observations[i][0].KeyValue, "Severity", observations[i][1] == null ? null : observations[i][1].KeyValue,
					"SampleUnit", unitKey, "ComponentType", observations[i][2] == null ? null : observations[i][2].KeyValue, "Quantity", Text(row, "gridQuantity"), "Comments", Text(row, "gridComments"));
			}
			foreach (GridState.GridRow row in GridOf(IndexGrid).Rows)
				if (Text(row, "gridIndexValue").Length > 0)
					NewRow(m_MON_INDXHIST, number, ref result, "Index", row.Key, "Value", Text(row, "gridIndexValue"), "RecordedDate", DateTime.Now);
			if (!result.IsSuccess) return result;

			result += CallChildApplet(m_APP_INFOVIEWER, null, number);
			if (result.IsSuccess)
			{
				SetReturnValues(number);
				result += CloseView(true);
			}
			return result;
		}

		// ---- helpers -----------------------------------------------------------------------------

		/// <summary>
		/// The inspection type whose code the type box holds, among the types of asset type
		/// m_ASSETTYPECODE, loaded into "ServiceInspType"; its key, or 0 (with a message when a code
		/// was given). A new type lists its indexes in the index grid.
		/// </summary>
		protected int ResolveInspType()
		{
			string code = Converter.CastToString(GetControlValue(TypeBox)).Trim();
			IList<IComponent> found = code.Length == 0 ? new List<IComponent>() : InspObservations.Find(m_MON_SERVINSPTYPE, "AssetType", m_ASSETTYPECODE, "Code", code);
			if (found.Count == 0)
			{
				if (code.Length > 0) SetValidationMessage(GetDecoratedName(TypeBox), "No inspection type " + code + " for this asset type.");
				return 0;
			}
			int typeKey = Converter.CastToInt(found[0].KeyValue);
			CompList.Add(found[0], CL_SERVINSPTYPE);
			GridState indexes = GridOf(IndexGrid);
			if (GetStateValue<int>(_typeKeyState) != typeKey && indexes != null)
			{
				indexes.ClearData();
				foreach (IComponent index in InspObservations.Find(m_MON_SERVINSPTYPEINDX, "InspectionType", typeKey))
				{
					string key = indexes.AddRow(index.KeyValue);
					indexes.SetCellData(key, "gridIndexCode", index.GetProperty("Code"));
					indexes.SetCellData(key, "gridIndexDesc", index.GetProperty("Description"));
				}
			}
			SaveStateValue(_typeKeyState, typeKey);
			return typeKey;
		}

		private Result AskForType()
		{
			return SetValidationMessage(GetDecoratedName(TypeBox), "Give the inspection type first.");
		}

		private GridState GridOf(string id) { return GetControlValue(id) as GridState; }

		private static string Text(GridState.GridRow row, string column)
		{
			return Converter.CastToString(row.Cells[column].Value).Trim();
		}

		private static bool IsNumber(string text)
		{
			double d;
			return text.Length == 0 || double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
		}

		/// <summary>Keys the added rows (next number, also in keyColumn) and takes all edits into the rows.</summary>
		private static Result AcceptGridEdits(GridState gs, string keyColumn)
		{
			int next = 0;
			foreach (GridState.GridRow row in gs.Rows) next = Math.Max(next, Converter.CastToInt(row.Key));
			foreach (GridState.GridRow row in gs.AddedRows)
			{
				row.Key = ++next;
				if (keyColumn != null) row.Cells[keyColumn].Value = next;
			}
			return gs.AcceptEdits();
		}

		/// <summary>Adds a row of moniker for inspection number, with the property values given.</summary>
		private IComponent NewRow(string moniker, object number, ref Result result, params object[] propValuePairs)
		{
			IComponent row = (IComponent)NewComponent(moniker);
			result += row.SetProperty("Inspection", number);
			for (int i = 0; i + 1 < propValuePairs.Length; i += 2)
				if (propValuePairs[i + 1] != null) result += row.SetProperty((string)propValuePairs[i], propValuePairs[i + 1]);
			if (result.IsSuccess) result += row.Add();
			return row;
		}
	}

	/// <summary>Adds an observation ("ServiceInspObservation") to an inspection.</summary>
	public abstract class AssetCreateServiceInspObsApplet : VisualApplet
	{
		private const string _inspKeyState = "InspectionNumber";
		private const string CL_SERVINSP = "ServiceInsp", CL_OBSERVATION = "ServiceInspObservation";

		protected abstract override string m_APPLETPATH { get; }
		protected abstract string m_APP_SEVERSEARCH { get; }
		protected abstract string m_APP_OBSSEARCH { get; }
		protected abstract string m_APP_COMPTYPESEARCH { get; }
		protected abstract string m_MON_SERVINSPTYPEOBS { get; }
		protected abstract string m_MON_SERVINSPTYPESEV { get; }
		protected abstract string m_MON_SERVINSP { get; }
		protected abstract string m_MON_SAMPLEUNIT { get; }

		/// <summary>Opens the page for the inspection whose number is given.</summary>
		public virtual Result InitView(object inspectionNumber)
		{
			IComponent insp = NewComponent(m_MON_SERVINSP) as IComponent;
			insp.KeyValue = Converter.CastToInt(inspectionNumber);
			Result result = insp.LoadByKey();
			if (!result.IsSuccess || result.IsNoDataFound)
				return result + new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "No inspection " + inspectionNumber + ".");
			CompList.Add(insp, CL_SERVINSP);
			SaveStateValue(_inspKeyState, Converter.CastToInt(inspectionNumber));
			return SetViewPage(PagePath + m_APPLETPATH + "Inspections/CreateInspectionObs.aspx");
		}

		private IComponent InspType
		{
			get { return ((IComponent)CompList.GetByID(CL_SERVINSP)).GetProperty("InspectionType") as IComponent; }
		}

		private int InspTypeKey
		{
			get { return Converter.CastToInt(InspType.KeyValue); }
		}

		public virtual Result OpenObsSearch()
		{
			return CallChildApplet(m_APP_OBSSEARCH, ReturnFromObsSearch, InspTypeKey);
		}

		public Result ReturnFromObsSearch(params object[] val) { return PickIntoBox(val, "ebObsCode", "ObservationCode"); }

		/// <summary>Cell column of the row picked (val[0], a GridState) goes into the box.</summary>
		private Result PickIntoBox(object[] val, string box, string column)
		{
			GridState picked = val.Length > 0 ? val[0] as GridState : null;
			return picked == null || picked.SelectedRows.Count == 0 ? Result.Success : SetControlValue(box, picked.SelectedRows[0].Cells[column].Value);
		}

		public virtual Result OpenSeveritySearch()
		{
			return CallChildApplet(m_APP_SEVERSEARCH, ReturnFromSeveritySearch, InspTypeKey, Converter.CastToString(GetControlValue("ebObsCode")).Trim());
		}

		public Result ReturnFromSeveritySearch(params object[] val)
		{
			GridState picked = val.Length > 0 ? val[0] as GridState : null;
			if (picked == null || picked.SelectedRows.Count == 0) return Result.Success;
			return SetControlValue("ebObsCode", picked.SelectedRows[0].Cells["ObservationCode"].Value)
				+ SetControlValue("ebSevCode", picked.SelectedRows[0].Cells["SeverityCode"].Value);
		}

		public virtual Result OpenCompTypeSearch()
		{
			return CallChildApplet(m_APP_COMPTYPESEARCH, ReturnFromCompTypeSearch, InspTypeKey);
		}

		public Result ReturnFromCompTypeSearch(params object[] val) { return PickIntoBox(val, "ebCompType", "Code"); }

		/// <summary>Stores the observation (and its sample unit, given by number, and component type) on the inspection and closes.</summary>
		public virtual Result SaveRule()
		{
			if (!ValidatePageControls()) return Result.Success;
			IComponent obs, sev, comp, observation = (IComponent)CompList.GetByID(CL_OBSERVATION);
			string msg = InspObservations.Resolve(m_MON_SERVINSPTYPEOBS, m_MON_SERVINSPTYPESEV, InspTypeKey,
				Converter.CastToString(GetControlValue("ebObsCode")).Trim(), Converter.CastToString(GetControlValue("ebSevCode")).Trim(), out obs, out sev);
			if (msg != null) return SetValidationMessage(GetDecoratedName("ebObsCode"), msg);
			msg = InspObservations.ResolveCompType(InspType, Converter.CastToString(GetControlValue("ebCompType")).Trim(), out comp);
			if (msg != null) return SetValidationMessage(GetDecoratedName("ebCompType"), msg);
			object number = GetStateValue(_inspKeyState);
			string unitNumber = Converter.CastToString(GetControlValue("ebSampleUnit")).Trim();
			IList<IComponent> units = InspObservations.Find(m_MON_SAMPLEUNIT, "Inspection", number, "UnitNumber", unitNumber);
			if (unitNumber.Length > 0 && units.Count == 0) return SetValidationMessage(GetDecoratedName("ebSampleUnit"), "No sample unit " + unitNumber + " in this inspection.");
			Result result = observation.SetProperty("Inspection", number) + observation.SetProperty("Observation", obs.KeyValue);
			if (sev != null) result += observation.SetProperty("Severity", sev.KeyValue);
			if (units.Count > 0) result += observation.SetProperty("SampleUnit", units[0].KeyValue);
			if (comp != null) result += observation.SetProperty("ComponentType", comp.KeyValue);
			if (result.IsSuccess) result += observation.Add();
			if (!result.IsSuccess) return result;
			SetReturnValues(observation.KeyValue);
			return CloseView(true);
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_inspKeyState);
		}
	}

	/// <summary>Finding the observation and severity definitions an inspection's observations name by code.</summary>
	internal static class InspObservations
	{
		/// <summary>The components of moniker whose property paths equal the values given.</summary>
		public static IList<IComponent> Find(string moniker, params object[] pathValuePairs)
		{
			var where = new DBOperativeCollection();
			for (int i = 0; i + 1 < pathValuePairs.Length; i += 2)
				where.Add(new IDOperativeByCommonID("AssetManagement", (string)pathValuePairs[i], pathValuePairs[i + 1]));
			return Store.Search(moniker, where);
		}

		/// <summary>
		/// Observation obsCode of inspection type typeKey and, when sevCode is given, its severity
		/// sevCode; null, or the message that says which one the type lacks.
		/// </summary>
		public static string Resolve(string obsMoniker, string sevMoniker, int typeKey, string obsCode, string sevCode, out IComponent obs, out IComponent sev)
		{
			sev = null;
			IList<IComponent> found = Find(obsMoniker, "InspectionType", typeKey, "ObservationCode", obsCode);
			obs = found.Count > 0 ? found[0] : null;
			if (obs == null) return "Observation " + obsCode + " is not one of the inspection type's.";
			if (sevCode.Length == 0) return null;
			found = Find(sevMoniker, "ObservationDefinitionKey", obs.KeyValue, "SeverityCode", sevCode);
			sev = found.Count > 0 ? found[0] : null;
			return sev == null ? "Severity " + sevCode + " is not one of observation " + obsCode + "'s." : null;
		}

		/// <summary>
		/// Component type compCode among the component types of inspection type inspType (its
		/// ServiceInspectionTypeComp) when a code is given; null, or the message that the type lacks it.
		/// </summary>
		public static string ResolveCompType(IComponent inspType, string compCode, out IComponent comp)
		{
			comp = null;
			if (compCode.Length == 0) return null;
			IComponent links = (IComponent)inspType.GetProperty("ServiceInspectionTypeComp");
			links.Load();
			foreach (IComponent link in (System.Collections.IEnumerable)links)
				if (string.Equals(Converter.CastToString(link.GetProperty("ComponentType.Code")), compCode, StringComparison.OrdinalIgnoreCase))
					comp = (IComponent)link.GetProperty("ComponentType");
			return comp == null ? "Component type " + compCode + " is not one of the inspection type's." : null;
		}
	}
}
