/*
 * Connects a family of asset-management applets to agency-defined business types. Most subclasses
 * override properties that return the applet path or fully qualified type names, and call
 * base.SetDefaultValues before registering their own components in CompList under string IDs.
 * Other code in the file fetches those components back by the same IDs. The create and lookup
 * inspection applets also load an asset type by number, store it and a page path in applet state,
 * and choose a page folder from the asset type's class. InspTypeCompInfoApplet ties a grid's
 * row-add rule to AddCompType, which checks a component code against the inspection type's asset
 * type before adding it.
 */
using System;
using System.Web.UI;
using System.Web;

using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core.Data;
using Welririx.CRM;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.AgencyDefined
{
	/// <summary>
	/// Registers the agency inspection type and its collection under the IDs InspType and
	/// InspTypes, so that code looking them up by ID finds these types rather than the base ones.
	/// </summary>
	public class InspTypeInfoApplet: AssetServiceInspTypeInfoApplet
	{
		/// <summary>
		/// Most applets in this file return this same relative path.
		/// </summary>
		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } }
		override protected string m_MON_SERVINSPTYPE
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionType"; } }

		override protected Result SetDefaultValues()
		{
			// The base defaults are set first, then this class adds its components; only the base
			// result is returned, because the Add calls contribute nothing to it.
			Result result = base.SetDefaultValues();
			CompList.Add(m_MON_SERVINSPTYPE, "InspType");
			CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionTypeCollection", "InspTypes");
			return result;
		}
	}

	/// <summary>
	/// Detail applet that works on the agency inspection type, registered as InspType.
	/// </summary>
	public class InspTypeDetailApplet: AssetServInspTypeDetailApplet
	{
		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } } 

		override protected Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionType", "InspType");
			return result;
		}
	}

	/// <summary>
	/// Index info applet that binds to the agency inspection type index and its collection,
	/// registered as InspIndexes.
	/// </summary>
	public class InspTypeIndexInfoApplet : AssetServiceInspIndexInfoApplet
	{
		// Field found in different places
		private const string _assetType = "AssetType";

		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } }
		override protected string m_MON_SERVINSPNDX
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionTypeIndex"; } }

		override protected Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionTypeIndexCollection", "InspIndexes");
			return result;
		}
	}

	/// <summary>
	/// Detail page applet whose create-detail applet is named by type, linking it to
	/// CreateTypeDetailApplet further down.
	/// </summary>
	public class InspTypeDetailPageApplet: AssetServiceTypeDetailPageApplet
	{
		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } }
		override protected string m_APP_CREATESERVDETAIL
		{ get { return ("Welririx.AssetManagement.AgencyDefined.CreateTypeDetailApplet"); } }

		override protected Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionTypeDetailCollection", "DetailLinks");
			return result;
		}
	}

	/// <summary>
	/// Creates inspection type details and names DetailPopApplet as its popup; DetailPopApplet in
	/// turn names this class as its create applet, so the two refer to each other by type name.
	/// </summary>
	public class CreateTypeDetailApplet : AssetCreateServiceTypeDetailApplet
	{
		// Path to AssetManagementApplet
		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } } 
		override protected string m_MON_SERVINSPTYPEDETAIL
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionTypeDetail"; } }
		override protected string m_APP_SERVDETAILPOP
		{ get { return "Welririx.AssetManagement.AgencyDefined.DetailPopApplet"; } }

		override protected Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionDetail", "ServiceInspDetail");
			return result;
		}
	}

	/// <summary>
	/// Observation info applet; the detail popup it opens is ObsDetailPopApplet.
	/// </summary>
	public class InspTypeObsInfoApplet: AssetServiceInspTypeObsInfoApplet
	{
		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } }
		override protected string m_MON_SERVINSPTYPEOBS
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionTypeObservation"; } }
		override protected string m_APP_SERVDETAILPOP
		{ get { return "Welririx.AssetManagement.AgencyDefined.ObsDetailPopApplet"; } }
		

		override protected Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			// The component IDs come from the base members m_CL_SERVINSPTYPEOBS and
			// m_CL_OBSERVATION rather than literals, so these registrations use the same IDs the
			// base class uses.
			CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionTypeObservationCollection", m_CL_SERVINSPTYPEOBS);
			CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionTypeObservation", m_CL_OBSERVATION);
			return res;
		}

	}

	/// <summary>
	/// Observation detail applet, registered as InspTypeObs.
	/// </summary>
	public class InspTypeObsDetailApplet : AssetServiceInspTypeObsDetailApplet
	{
		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } }

		override protected Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionTypeObservation", "InspTypeObs");
			return result;
		}
	}

	/// <summary>
	/// Observation severity info applet; the severity collection is registered as ObsSeverity.
	/// </summary>
	public class InspTypeObsSevInfoApplet: AssetServiceInspTypeObsSevInfoApplet
	{
		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } }
		override protected string m_MON_SERVINSPTYPEOBSEV
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionTypeObSeverity"; } }

		override protected Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionTypeObSeverityCollection", "ObsSeverity");
			return (result);
		}
	}

	/// <summary>
	/// Manages which component types belong to an inspection type, adding rows only when the
	/// component type is defined for that inspection type's asset type.
	/// </summary>
	public class InspTypeCompInfoApplet : AssetServiceInspCompInfoApplet
	{
		override protected string m_MON_SERVTYPES
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionType"; } }
		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } }

		/// <summary>
		/// Always false here, so the base treats the asset type as not being a system one.
		/// </summary>
		override protected bool m_IsSystemAssetType
		{ get { return false; } }

		override protected Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionType", "InspType");
			return (result);
		}

		/// <summary>
		/// The grid is configured before base.InitialLoad runs; if no control with this ID is
		/// found, the grid settings are skipped and loading still goes ahead.
		/// </summary>
		override protected Result InitialLoad()
		{
			Result result = Result.Success;
			Grid compTypeGrid = FindControl("InspCompTypeGrid") as Grid;

			if (compTypeGrid != null)
			{
				// The rule ID must match the public method AddCompType below; renaming either one
				// breaks the link between grid row adds and the check.
				compTypeGrid.OnRowAddRuleId = "AddCompType";
				// The editor is not closed automatically; on success, AddCompType closes out the
				// row itself through AcceptEdits and Refresh.
				compTypeGrid.EditorAutoClose = false;
			}

			result += base.InitialLoad();
			return result;
		}

		/// <summary>
		/// Reads only the first added row's gridConType cell. A blank or whitespace-only code, such
		/// as "  ", trims to length 0 and returns Success without touching data. A non-blank code
		/// is looked up together with the current asset type, and the child is added only if that
		/// lookup finds a record.
		/// </summary>
		public Result AddCompType()
		{
			Result result = Result.Success;
			string compCode = "";

			// This is the component SetDefaultValues registered under InspType.
			IInspectionType servInspType = CompList.GetByID("InspType") as IInspectionType;
			GridState compTypeGrid = GetControlValueContaining<GridState>("InspCompTypeGrid");

			// Only when rows are added.
			if (compTypeGrid != null && compTypeGrid.AddedRows.Count > 0)
			{
				// Get Component Code from grid
				compCode = compTypeGrid.AddedRows[0].Cells["gridConType"].Value.ToString();

				if(compCode.Trim().Length > 0)
				{
					// The component type is used only as a probe: its key is set to the asset type
					// and code pair, and Load reports whether that pair exists.
					IAssetTypeComponentType compType = NewComponent<IAssetTypeComponentType>();

					// Find the Component Type defined for current Asset Type.
					compType.AssetType.AssetType = servInspType.AssetType.AssetType;
					compType.ComponentType.Code = compCode;

					result += compType.Load();

					// Confirm that the component code entered is defined for the Asset Type
					if (result.IsSuccess && !result.IsNoDataFound)
					{
						// The new component row is created as a child of the inspection type's
						// component collection, tying it to the type being edited.
						IInspectionTypeComp inspTypeComp = servInspType.ServiceInspectionTypeComp.NewChild() as IInspectionTypeComp;
						inspTypeComp.ComponentType.Code = compCode;

						// Plain assignment replaces the earlier load result, so from here the
						// returned Result reflects the add and the grid calls only.
						result = inspTypeComp.Add();

						if (result.IsSuccess)
						{
							// Edits are accepted and the grid refreshed only after a successful
							// add; a failed add leaves the row unaccepted.
							result += compTypeGrid.AcceptEdits();
							result += compTypeGrid.Refresh(true);
						}
					}
					else
					{
						// Shows a page-level message built from the asset type description; the
						// returned result still carries the load outcome.
						this.Page.AddCommand(new CmdSetPageLevelMsg("", LoadLocalString("InvalidCompType", new string[] { servInspType.AssetType.Description }), true));
					}
				}
			}

			return result;
		}
	}

	/// <summary>
	/// Detail popup bound to the agency inspection detail; its page-select and create applets are
	/// the DetailPageSelectApplet and CreateTypeDetailApplet classes in this file.
	/// </summary>
	public class DetailPopApplet: AssetServiceDetailPopApplet
	{
		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } }
		override protected string m_MON_SERVINSPDETAIL
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionDetail"; } }
		override protected string m_APP_SERVINSPDETAILPAGESEL
		{ get { return "Welririx.AssetManagement.AgencyDefined.DetailPageSelectApplet"; } }
		override protected string m_APP_SERVINSPCREATEDETAIL
		{ get { return "Welririx.AssetManagement.AgencyDefined.CreateTypeDetailApplet"; } }

		override protected Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionDetail", "ServiceInspDetail");
			return result;
		}
	}

	/// <summary>
	/// Observation detail popup; unlike the other applets it registers nothing of its own and keeps
	/// the base defaults.
	/// </summary>
	public class ObsDetailPopApplet : AssetServiceObsDetailPopApplet
	{
		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } }
		override protected string m_MON_SERVINSPOBS
		{ get { return "Welririx.AssetManagement.AgencyDefined.AgencyInspectionObservation"; } }
		override protected string m_APP_SERVINSPDETAILPAGESEL
		{ get { return "Welririx.AssetManagement.AgencyDefined.DetailPageSelectApplet"; } }
		override protected string m_APP_SERVINSPCREATEDETAIL
		{ get { return "Welririx.AssetManagement.AgencyDefined.CreateTypeDetailApplet"; } }
	}

	/// <summary>
	/// Page-select applet bound to the agency inspection detail through the InspectionDetail
	/// binding.
	/// </summary>
	public class DetailPageSelectApplet : AssetServiceDetailPageSelectApplet
	{
		// Path to AssetManagementApplet
		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } }
		override protected string m_MONIKER
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionDetail"; } }
		override protected string m_BIND
		{ get { return "InspectionDetail"; } }
	}

	/// <summary>
	/// Creates inspections and chooses the create page from the asset type's class. The asset type
	/// number, page path and page name are kept in applet state between calls and cleared by
	/// CleanUpStateSettings.
	/// </summary>
	public class CreateInspectionApplet: AssetCreateServiceInspApplet
	{
		const string createSimpleAssetInspection = "SimpleAssetCreateInspection.aspx";
		const string createNetworkAssetInspection = "NetworkAssetCreateInspection.aspx";
		const string createSegmentAssetInspection = "SegmentAssetCreateInspection.aspx";
		// Field found in different places
		const string _assetTypeState = "assetType";
		const string _pagePath = "pagePath";
		const string _pageName = "CreatePageName";
		const string _assetType = "AssetType";
		const string _simplePath = "/Simple/";
		const string _networkPath = "/Network/";
		const string _segmentPath = "/Segment/";

		#region Properties
		/// <summary>
		/// MissingInitParam is the code returned when InitView(object) receives null.
		/// </summary>
		public struct ErrorCodes
		{
			public const long MissingInitParam = 1;
			public const long InvalidAssetType = 2;
		}

		/// <summary>
		/// Stored in applet state under CreatePageName; SetPagePath writes it and
		/// m_PAGE_CREATESERVINSPNAME reads it.
		/// </summary>
		private string CreatePageName
		{
			get { return ((string)GetStateValue(_pageName)); }
			set { SaveStateValue(_pageName, value); }
		}

		// Path to AssetManagementApplet
		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } }

		/// <summary>
		/// The getter unboxes the state value straight to int, so it should be read only after
		/// InitView or InitializeAssetType has stored a value.
		/// </summary>
		private int currentAssetType
		{
			get
			{
				return (int)GetStateValue(_assetTypeState);
			}
			set
			{
				this.SaveStateValue(_assetTypeState, value);
			}
		}

		private string currentPagePath
		{
			get
			{
				return (string)GetStateValue(_pagePath);
			}
			set
			{
				this.SaveStateValue(_pagePath, value);
			}
		}

		/// <summary>
		/// Joins the base PagePath with the class-specific path; for a Network asset type this
		/// gives PagePath + "/Network/NetworkAssetCreateInspection.aspx".
		/// </summary>
		override protected string m_PAGE_CREATESERVINSP
		{ get { return (PagePath + currentPagePath); } }
		override protected string m_PAGE_CREATESERVINSPNAME
		{
			get { return (this.CreatePageName); }
		}

		override protected string m_ASSETNAME { get { return ""; } }
		override protected int m_ASSETTYPECODE { get { return currentAssetType; } }
		override protected string m_MON_SERVINSPTYPE
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionType"; } }
		override protected string m_MON_SERVINSPTYPEDETAIL
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionTypeDetail"; } }
		override protected string m_MON_SERVINSP
		{ get { return "Welririx.AssetManagement.AgencyDefined.Inspection"; } }
		override protected string m_MON_INDXHIST
		{ get { return "Welririx.AssetManagement.AgencyDefined.IndexHistory"; } }
		override protected string m_MON_SERVINSPTYPEINDX
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionTypeIndex"; } }
		override protected string m_MON_SERVINSPTYPEOBS
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionTypeObservation"; } }
		override protected string m_MON_SERVINSPTYPESEV
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionTypeObSeverity"; } }
		override protected string m_MON_SERVINSPOBS
		{ get { return "Welririx.AssetManagement.AgencyDefined.AgencyInspectionObservation"; } }
		override protected string m_MON_SAMPLEUNIT
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionSampleUnit"; } }
		override protected string m_APP_INFOVIEWER
		{ get { return "Welririx.AssetManagement.AgencyDefined.UpdateInspectionApplet"; } }
		override protected string m_APP_INFOBUTTON
		{ get { return "Welririx.AssetManagement.AgencyDefined.OpenInstructionApplet"; } }
		override protected string m_APP_SEVERSEARCH
		{ get { return "Welririx.AssetManagement.AgencyDefined.ObsSeveritySearchApplet"; } }
		override protected string m_APP_OBSSEARCH
		{ get { return "Welririx.AssetManagement.AgencyDefined.ObsSearchApplet"; } }
		override protected string m_APP_COMPTYPESEARCH
		{ get { return "Welririx.AssetManagement.AgencyDefined.CompTypeSearchApplet"; } }
	#endregion

		/// <summary>
		/// After the base cleanup, removes the three state keys this class adds, so a later use of
		/// the applet starts without a stale asset type or page.
		/// </summary>
		override protected void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();

			this.ClearStateValue(_pagePath);
			this.ClearStateValue(_assetTypeState);
			this.ClearStateValue(_pageName);
		}

		/// <summary>
		/// Besides the inspection components, a blank asset type component is registered under
		/// AssetType. Every InitView overload and InitialLoad fetch it by that ID; if NewComponent
		/// returns null, nothing is registered and those methods skip their asset type work.
		/// </summary>
		override protected Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.AssetManagement.AgencyDefined.Inspection", "ServiceInsp");
			CompList.Add("Welririx.AssetManagement.AgencyDefined.IndexHistoryCollection", "IndexHistories");
			CompList.Add("Welririx.AssetManagement.AgencyDefined.InspectionType", "ServiceInspType");
			CompList.Add("Welririx.AssetManagement.AgencyDefined.AgencyInspectionObservationCollection", "ServiceInspObservations");
			CompList.Add("Welririx.AssetManagement.AgencyDefined.AgencyInspectionObservation", "ServiceInspObservation");

			IAssetType type = NewComponent<IAssetType>();
			if (type != null)
			{
				CompList.Add(type, _assetType);
			}
			return result;
		}

		/// <summary>
		/// A null asset returns Success without doing anything. The base view is started only when
		/// the asset's type loads and has data.
		/// </summary>
		public Result InitView(IAsset objAsset)
		{
			Result result = Result.Success;

			if(objAsset != null)
			{
				IAssetType servTypeAsset = (IAssetType)CompList.GetByID(_assetType);

				if (servTypeAsset != null)
				{
					servTypeAsset.AssetType = objAsset.AssetType.AssetType;
					result += servTypeAsset.LoadByKey();

					if (result.IsSuccess && !result.IsNoDataFound)
					{
						currentAssetType = 	servTypeAsset.AssetType;
						this.SetPagePath(servTypeAsset);
						// Calling base.InitView with the boxed asset key goes straight to the base
						// implementation, not to this class's InitView(object) override, which
						// would treat the value as an asset type number.
						result += base.InitView((object)objAsset.AssetKey);
					}
				}
			}
			return (result);
		}

		/// <summary>
		/// Unlike the other overloads, this one calls the base view even if the asset type fails to
		/// load; InitializeAssetType does not check the load result.
		/// </summary>
		public override Result InitView(IComponent ServInsp, IAssetInspection AssetInsp, bool NewWindow)
		{
			Result result = Result.Success;

			result += InitializeAssetType(AssetInsp.AssetType.AssetType);
			result += base.InitView(ServInsp,AssetInsp,NewWindow);

			return result;
		}

		public override Result InitView(IComponent ServInsp, IAssetInspection AssetInsp, bool NewWindow, bool CopyObservations)
		{
			Result result = Result.Success;

			result += InitializeAssetType(AssetInsp.AssetType.AssetType);
			result += base.InitView(ServInsp, AssetInsp, NewWindow, CopyObservations);

			return result;
		}

		/// <summary>
		/// Chains to the modal overload with _isModal false, which then adds showSRIntake true.
		/// </summary>
		public override Result InitView(IServiceRequest _serviceRequest)
		{
			return InitView(_serviceRequest, false);
		}

		public override Result InitView(IServiceRequest _serviceRequest, bool _isModal)
		{
			return InitView(_serviceRequest, _isModal, true);
		}

		/// <summary>
		/// Takes the asset type from the service request's asset; the base view runs only if that
		/// type loads with data.
		/// </summary>
		public override Result InitView(IServiceRequest _serviceRequest, bool _isModal, bool showSRIntake)
		{
			Result result = Result.Success;

			IAssetType servTypeAsset = (IAssetType)CompList.GetByID(_assetType);

			if (servTypeAsset != null)
			{
				// Set and Load AssetType from Service Request
				servTypeAsset.AssetType = _serviceRequest.Asset.AssetType.AssetType;
				result += servTypeAsset.LoadByKey();

				if (result.IsSuccess && !result.IsNoDataFound)
				{
					currentAssetType = servTypeAsset.AssetType;
					this.SetPagePath(servTypeAsset);
					result += base.InitView(_serviceRequest, _isModal, showSRIntake);
				}
			}
			return (result);
		}

		/// <summary>
		/// initParams is taken to be the asset type number, converted through Converter.CastToInt.
		/// For null, a localized MissingAssetTypeParam message is wrapped in an unrecoverable error
		/// result and the base view is never started.
		/// </summary>
		public override Result InitView(object initParams)
		{
			Result result = Result.Success;

			if (initParams != null)
			{
				int assetTypeNumber = Converter.CastToInt(initParams);
				IAssetType servTypeAsset = (IAssetType)CompList.GetByID(_assetType);

				if (servTypeAsset != null)
				{
					servTypeAsset.AssetType = assetTypeNumber;
					result += servTypeAsset.LoadByKey();

					if (result.IsSuccess && !result.IsNoDataFound)
					{
						currentAssetType = servTypeAsset.AssetType;
						this.SetPagePath(servTypeAsset);
						result += base.InitView();
					}
				}
			}
			else
			{
				// missing initParams 
				string sMessage = "";
				Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sMessage, this, "MissingAssetTypeParam", new string[0]);
				result += (new Result(ErrorCodes.MissingInitParam, ResultSeverity.Internal_Error_Unrecoverable, sMessage));
			}

			return (result);
		}

		/// <summary>
		/// Limits the ACAsset control to the current asset type by passing its number as text; for
		/// asset type 12 the list is "12". This runs before base.InitialLoad.
		/// </summary>
		override protected Result InitialLoad()
		{
			Result result = Result.Success;

			IAssetType servTypeAsset = (IAssetType)CompList.GetByID(_assetType);
			if (servTypeAsset != null)
			{
				AssetControl ac = (AssetControl)FindControl("ACAsset");
				if (ac != null)
				{
					ac.AssetTypeList = servTypeAsset.AssetType.ToString();
				}
			}

			result += base.InitialLoad();
			return result;
		}

		/// <summary>
		/// Uses Load rather than LoadByKey, and stores the type number and page path whatever the
		/// load result is, which is then added into the returned result.
		/// </summary>
		Result InitializeAssetType(int assetTypeNumber)
		{
			Result result = Result.Success;

			IAssetType servAssetType = CompList.GetById<IAssetType>(_assetType);
			servAssetType.AssetType = assetTypeNumber;
			result += servAssetType.Load();

			currentAssetType = servAssetType.AssetType;
			SetPagePath(servAssetType);

			return result;
		}

		/// <summary>
		/// Picks both the page name and its folder from the asset type class. For any other class,
		/// the path is the bare simple page name with no folder, and CreatePageName keeps whatever
		/// value state already holds.
		/// </summary>
		private void SetPagePath(IAssetType assetType)
		{
			switch (assetType.Class)
			{
				case AssetTypeClass.Simple:
					{
						this.CreatePageName = createSimpleAssetInspection;
						currentPagePath = (_simplePath + createSimpleAssetInspection);
						break;
					}
				case AssetTypeClass.Network:
					{
						this.CreatePageName = createNetworkAssetInspection;
						currentPagePath = (_networkPath + createNetworkAssetInspection);
						break;
					}
				case AssetTypeClass.Segment:
					{
						this.CreatePageName = createSegmentAssetInspection;
						currentPagePath = (_segmentPath + createSegmentAssetInspection);
						break;
					}
				default:
					{
						currentPagePath = createSimpleAssetInspection; 
						break;
					}
			}
		}
	}

	/// <summary>
	/// Looks up inspections for one asset type, choosing the lookup control by asset type class and
	/// filtering searches to that type. It overrides no applet path, so the base value applies.
	/// </summary>
	public class LookupInspectionApplet : LookupServiceInspApplet
	{
		// Field found in different places.
		private const string _pagePath = "pagePath";
		private const string _assetType = "AssetType";
		// Page Names
		private const string _lookupSimpleAssetInspection = "/Simple/LookupSimpleAssetInspection.ascx";
		private const string _lookupNetworkAssetInspection = "/Network/LookupNetworkAssetInspection.ascx";
		private const string _lookupSegmentAssetInspection = "/Segment/LookupSegmentAssetInspection.ascx";

		#region "Properties"
		public struct ErrorCodes
		{
			public const long MissingInitParam = 1;
			public const long InvalidAssetType = 2;
		}

		/// <summary>
		/// Reads the number from the component registered under AssetType; OpenInspTypePopup passes
		/// this to the popup.
		/// </summary>
		override protected int m_AssetType
		{
			get
			{
				IAssetType servAssetType = CompList.GetById<IAssetType>(_assetType);
				return servAssetType.AssetType;
			}
		}

		private string currentPagePath
		{
			get
			{
				return (string)GetStateValue(_pagePath);
			}
			set
			{
				this.SaveStateValue(_pagePath, value);
			}
		}
		/// <summary>
		/// The base PagePath joined with the class-specific control path stored in state.
		/// </summary>
		override protected string PageUrl
		{
			get
			{
				return (PagePath + currentPagePath);
			}
		}

		#endregion
		/// <summary>
		/// Only the page path is held in this class's state, so only that key is cleared after the
		/// base cleanup.
		/// </summary>
		override protected void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			this.ClearStateValue(_pagePath);
		}

		/// <summary>
		/// Registers a blank asset type under AssetType, which InitView, InitialLoad, PerformSearch
		/// and m_AssetType all read back.
		/// </summary>
		override protected Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			IAssetType type = NewComponent<IAssetType>();
			if (type != null)
			{
				CompList.Add(type, _assetType);
			}
			return result;
		}

		/// <summary>
		/// Loads the registered asset type from the number in _assetTypeParam and passes the
		/// original parameter on to the base only if the load finds data.
		/// </summary>
		public override Result InitView(IServiceRequest _serviceRequest, IAssetType _assetTypeParam, bool _isModal, bool _isInitialSearch)
		{
			Result result = Result.Success;

			IAssetType servTypeAsset = (IAssetType)CompList.GetByID(_assetType);

			if (servTypeAsset != null)
			{
				// Set and Load AssetType from the given Asset Type
				servTypeAsset.AssetType = _assetTypeParam.AssetType;
				result += servTypeAsset.LoadByKey();

				if (result.IsSuccess && !result.IsNoDataFound)
				{
					this.SetPagePath(servTypeAsset);
					result += base.InitView(_serviceRequest, _assetTypeParam, _isModal, _isInitialSearch);
				}
			}
			return (result);
		}

		/// <summary>
		/// Same flow as the create applet: a non-null value is cast to an asset type number and
		/// loaded, and null returns an unrecoverable MissingInitParam error.
		/// </summary>
		public override Result InitView(object initParams)
		{
			Result result = Result.Success;

			if (initParams != null)
			{
				int assetTypeNumber = Converter.CastToInt(initParams);
				IAssetType servTypeAsset = (IAssetType)CompList.GetByID(_assetType);

				if (servTypeAsset != null)
				{
					servTypeAsset.AssetType = assetTypeNumber;
					result += servTypeAsset.LoadByKey();

					if (result.IsSuccess && !result.IsNoDataFound)
					{
						this.SetPagePath(servTypeAsset);
						result += base.InitView();
					}
				}
			}
			else
			{
				// missing initParams 
				string sMessage = "";
				Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sMessage, this, "MissingAssetTypeParam", new string[0]);
				result += (new Result(ErrorCodes.MissingInitParam, ResultSeverity.Internal_Error_Unrecoverable, sMessage));
			}

			return (result);
		}

		/// <summary>
		/// The control ID here is acAsset, in lower case, unlike ACAsset in the create applet.
		/// </summary>
		override protected Result InitialLoad()
		{
			Result result = Result.Success;

			IAssetType servTypeAsset = (IAssetType)CompList.GetByID(_assetType);
			if (servTypeAsset != null)
			{
				AssetControl ac = (AssetControl)FindControl("acAsset");
				if (ac != null)
				{
					ac.AssetTypeList = servTypeAsset.AssetType.ToString();
				}
			}

			result += base.InitialLoad();
			return result;
		}

		/// <summary>
		/// Registers the given asset type as it is, without loading it, sets the page path from its
		/// class and always returns Success.
		/// </summary>
		public Result InitViewExternal(IAssetType assetType)
		{
			CompList.Add(assetType, _assetType);
			this.SetPagePath(assetType);
			return Result.Success;
		}

		//This override will only occur for the 'Search' event.  A filter has been
		//provided here so that the search only occurs for the current Asset Type.
		public override Result PerformSearch()
		{
			Result result = Result.Success;

			IAssetType servTypeAsset = (IAssetType)CompList.GetByID(_assetType);

			if (servTypeAsset != null)
			{
				// The search is narrowed to inspections whose asset has the current asset type
				// number; if no asset type is registered, no search runs and Success is returned.
				DBOperativeCollection ops = new DBOperativeCollection();
                ops.Add(new IDOperativeByCommonID("AssetManagement.AgencyDefined", "Inspection.Asset.AssetType", servTypeAsset.AssetType));
				result += base.PerformSearchAddingWhereOps(ops);
			}

			return result;
		}

		/// <summary>
		/// The inspection is loaded by number first; if it can't be loaded or has no data, that
		/// load result is returned and nothing is deleted.
		/// </summary>
		override protected Result DeleteInspection(int InspKey)
		{
			Result result = Result.Success;

			IInspection servInsp = NewComponent<IInspection>();

			servInsp.InspectionNumber = InspKey;
			result = servInsp.LoadByKey();

			if (result.IsSuccess && !result.IsNoDataFound)
			{
				result = servInsp.Delete();
			}
			return result;
		}

		/// <summary>
		/// Opens the inspection type popup with the current asset type number and the edit box
		/// text; ReturnFromInspTypePopup receives its answer.
		/// </summary>
		public Result OpenInspTypePopup()
		{
			string initParam = GetControlValContaining<string>("inspTypeEditBox");

			return (CallChildApplet("Welririx.AssetManagement.InspectionTypePopupApplet", new EventDelegate(ReturnFromInspTypePopup), new object[] { m_AssetType, initParam }));
		}

		/// <summary>
		/// Only the second returned value is used. For {key, "ABC"} the edit box is set to "ABC";
		/// with fewer than two values the box is left as it was.
		/// </summary>
		public Result ReturnFromInspTypePopup(params object[] val)
		{
			Result result = Result.Success;

			if (val.Length > 1) // Anything to do?
			{
				SetControlValueContaining("inspTypeEditBox", val[1].ToString());
			}

			return result;
		}

		/// <summary>
		/// Has no default case, so for any class other than the three listed the previous page path
		/// in state is kept.
		/// </summary>
		private void SetPagePath(IAssetType assetType)
		{
			switch (assetType.Class)
			{
				case AssetTypeClass.Simple:
					currentPagePath = _lookupSimpleAssetInspection;
					break;

				case AssetTypeClass.Network:
					currentPagePath = _lookupNetworkAssetInspection;
					break;

				case AssetTypeClass.Segment:
					currentPagePath = _lookupSegmentAssetInspection;
					break;
			}
		}
	}

	/// <summary>
	/// Component type search bound to the agency component type, matching on the ComponentType.Code
	/// field, with the agency link and inspection-type component types supplied by name.
	/// </summary>
	public class CompTypeSearchApplet : AssetCompTypeSearchApplet
	{
		override protected string m_APPLETPATH
		{ get { return "/../../AssetManagementApplet/"; } }
		override protected string m_MONIKER { get { return "Welririx.AssetManagement.AgencyDefined.ComponentType"; } }
		override protected string m_BIND { get { return "ComponentType"; } }
		override protected string m_MON_ASSETLINK
		{ get { return "Welririx.AssetManagement.AgencyDefined.AgencyLinkComponent"; } }
		override protected string m_MON_INSPTYPECOMP
		{ get { return "Welririx.AssetManagement.AgencyDefined.InspectionTypeComp"; } }
		override protected string m_COMPTYPE
		{ get { return "ComponentType.Code"; } }
	}

}
