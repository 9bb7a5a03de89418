using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>An inspection type of an agency asset type, with the component types it inspects.</summary>
    public interface IInspectionType : IComponent
    {
        int InspectionTypeKey { get; set; }
        IAssetType AssetType { get; }
        InspectionTypeCompCollection ServiceInspectionTypeComp { get; }
    }

    /// <summary>
    /// Inspection type defined for one agency asset type: its code, description and the
    /// instructions shown to the inspector.
    /// </summary>
    public class InspectionType : BusinessComponent, IInspectionType
    {
        private readonly IAssetType assetType = ServerApplication.NewComponent<IAssetType>();
        private readonly InspectionTypeCompCollection comps = new InspectionTypeCompCollection();

        protected override string KeyProperty { get { return "InspectionTypeKey"; } }

        public int InspectionTypeKey { get; set; }
        public IAssetType AssetType { get { return assetType; } }
        public string Code { get; set; } = NullDefault.StringDefault;
        public string Description { get; set; } = NullDefault.StringDefault;
        public string Instructions { get; set; } = NullDefault.StringDefault;

        /// <summary>The component types of this inspection type (Load fills them).</summary>
        public InspectionTypeCompCollection ServiceInspectionTypeComp
        {
            get
            {
                comps.InspectionType = InspectionTypeKey;
                return comps;
            }
        }
    }

    /// <summary>The inspection types of one asset type.</summary>
    public class InspectionTypeCollection : BusinessCollection<InspectionType>
    {
        public int AssetType { get; set; }
    }

    /// <summary>A condition index recorded for inspections of one inspection type.</summary>
    public class InspectionTypeIndex : BusinessComponent
    {
        private readonly InspectionType inspectionType = new InspectionType();

        protected override string KeyProperty { get { return "InspectionTypeIndexKey"; } }

        public int InspectionTypeIndexKey { get; set; }
        public InspectionType InspectionType { get { return inspectionType; } }
        public string Code { get; set; } = NullDefault.StringDefault;
        public string Description { get; set; } = NullDefault.StringDefault;
    }

    /// <summary>The indexes of one inspection type.</summary>
    public class InspectionTypeIndexCollection : BusinessCollection<InspectionTypeIndex>
    {
        public int InspectionType { get; set; }
    }

    /// <summary>A detail page that inspections can show (e.g. a form of extra readings).</summary>
    public class InspectionDetail : BusinessComponent
    {
        protected override string KeyProperty { get { return "InspectionDetailKey"; } }

        public int InspectionDetailKey { get; set; }
        public string Code { get; set; } = NullDefault.StringDefault;
        public string Description { get; set; } = NullDefault.StringDefault;
    }

    /// <summary>Link of an inspection type to one of its detail pages.</summary>
    public class InspectionTypeDetail : BusinessComponent
    {
        private readonly InspectionType inspectionType = new InspectionType();
        private readonly InspectionDetail inspectionDetail = new InspectionDetail();

        protected override string KeyProperty { get { return "InspectionTypeDetailKey"; } }

        public int InspectionTypeDetailKey { get; set; }
        public InspectionType InspectionType { get { return inspectionType; } }
        public InspectionDetail InspectionDetail { get { return inspectionDetail; } }
    }

    /// <summary>The detail pages of one inspection type.</summary>
    public class InspectionTypeDetailCollection : BusinessCollection<InspectionTypeDetail>
    {
        public int InspectionType { get; set; }
    }

    /// <summary>An observation that inspections of one inspection type can record.</summary>
    public class InspectionTypeObservation : BusinessComponent
    {
        private readonly InspectionType inspectionType = new InspectionType();
        private readonly InspectionDetail inspectionDetail = new InspectionDetail();

        protected override string KeyProperty { get { return "ObservationDefinitionKey"; } }

        public int ObservationDefinitionKey { get; set; }
        public InspectionType InspectionType { get { return inspectionType; } }
        public string ObservationCode { get; set; } = NullDefault.StringDefault;
        public string Description { get; set; } = NullDefault.StringDefault;
        /// <summary>The detail page picked for this observation.</summary>
        public InspectionDetail InspectionDetail { get { return inspectionDetail; } }
    }

    /// <summary>The observations of one inspection type.</summary>
    public class InspectionTypeObservationCollection : BusinessCollection<InspectionTypeObservation>
    {
        public int InspectionType { get; set; }
    }

    /// <summary>A severity that an observation of an inspection type can be given.</summary>
    public class InspectionTypeObSeverity : BusinessComponent
    {
        private readonly InspectionTypeObservation observation = new InspectionTypeObservation();

        protected override string KeyProperty { get { return "SeverityKey"; } }

        public int SeverityKey { get; set; }
        /// <summary>The observation this severity belongs to.</summary>
        public InspectionTypeObservation ObservationDefinitionKey { get { return observation; } }
        public string SeverityCode { get; set; } = NullDefault.StringDefault;
        public string Description { get; set; } = NullDefault.StringDefault;
    }

    /// <summary>The severities of one observation.</summary>
    public class InspectionTypeObSeverityCollection : BusinessCollection<InspectionTypeObSeverity>
    {
        public int ObservationDefinitionKey { get; set; }
    }

    /// <summary>
    /// A component type that agency assets of one asset type are made of (e.g. a register, a
    /// valve). Load finds it by Code and AssetType when no key is set (by Code alone when no
    /// asset type is set either): one code can be a component type of several asset types.
    /// </summary>
    public class ComponentType : CodeTable
    {
        private readonly IAssetType assetType = ServerApplication.NewComponent<IAssetType>();

        protected override string KeyProperty { get { return "ComponentTypeKey"; } }

        public int ComponentTypeKey { get; set; }
        public IAssetType AssetType { get { return assetType; } }

        public override Result Load()
        {
            if (ComponentTypeKey == 0 && assetType.AssetType != 0)
            {
                return LoadWhere("Code", Code.Trim(), "AssetType", assetType.AssetType);
            }
            return base.Load();
        }

        /// <summary>Loads the component type of this code and of asset type type; an error when there is none.</summary>
        public Result LoadOfType(int type)
        {
            assetType.AssetType = type;
            Result result = Load();
            if (result.IsSuccess && result.IsNoDataFound)
            {
                return new Result(this, Welririx.Core.Data.Store.CodeRowNotFound, ResultSeverity.Error, "No component type " + Code + ".");
            }
            return result;
        }
    }

    /// <summary>A component type that inspections of one inspection type look at.</summary>
    public interface IInspectionTypeComp : IComponent
    {
        ComponentType ComponentType { get; }
    }

    /// <summary>
    /// Component type of an inspection type. It is given by its code; Add links the stored
    /// component type with that code of the inspection type's asset type.
    /// </summary>
    public class InspectionTypeComp : BusinessComponent, IInspectionTypeComp
    {
        private readonly InspectionType inspectionType = new InspectionType();
        private readonly ComponentType componentType = new ComponentType();

        protected override string KeyProperty { get { return "InspectionTypeCompKey"; } }

        public int InspectionTypeCompKey { get; set; }
        public InspectionType InspectionType { get { return inspectionType; } }
        public ComponentType ComponentType { get { return componentType; } }

        public override Result Add()
        {
            Result result = inspectionType.LoadByKey();
            result += componentType.LoadOfType(inspectionType.AssetType.AssetType);
            if (result.IsSuccess)
            {
                result += base.Add();
            }
            return result;
        }
    }

    /// <summary>The component types of one inspection type.</summary>
    public class InspectionTypeCompCollection : BusinessCollection<InspectionTypeComp>
    {
        public int InspectionType { get; set; }
    }

    /// <summary>
    /// Link of an agency asset to one of its components, of a component type. The type is given by
    /// its code; Add links the stored component type with that code of the asset's type.
    /// </summary>
    public class AgencyLinkComponent : BusinessComponent
    {
        private readonly IAsset asset = ServerApplication.NewComponent<IAsset>();
        private readonly ComponentType componentType = new ComponentType();

        protected override string KeyProperty { get { return "LinkKey"; } }

        public int LinkKey { get; set; }
        public IAsset Asset { get { return asset; } }
        public ComponentType ComponentType { get { return componentType; } }
        public string Description { get; set; } = NullDefault.StringDefault;

        public override Result Add()
        {
            Result result = asset.LoadByKey();
            result += componentType.LoadOfType(asset.AssetType.AssetType);
            if (result.IsSuccess)
            {
                result += base.Add();
            }
            return result;
        }
    }
}
