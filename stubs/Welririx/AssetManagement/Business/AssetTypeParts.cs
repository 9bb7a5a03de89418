// Stand-in for the platform: the unit types and component types defined for each asset type.
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.AssetManagement
{
    /// <summary>A unit type allowed for an asset type, with the unit its usage is counted in.</summary>
    public interface IAssetTypeUnitType : IComponent
    {
        IAssetType AssetType { get; set; }
        UnitType UnitType { get; }
        UnitOfWork UnitOfWork { get; }
    }

    public class AssetTypeUnitType : BusinessComponent, IAssetTypeUnitType
    {
        public AssetTypeUnitType()
        {
            AssetType = new AssetTypeDefinition();
            UnitType = new UnitType();
            UnitOfWork = new UnitOfWork();
        }

        protected override string KeyProperty { get { return "AssetTypeUnitTypeKey"; } }

        public int AssetTypeUnitTypeKey { get; set; }
        public IAssetType AssetType { get; set; }
        public UnitType UnitType { get; }
        public UnitOfWork UnitOfWork { get; }

        /// <summary>Loads the row of AssetType.AssetType and UnitType (by key, or by UnitType.Code when no key is set).</summary>
        public override Result Load()
        {
            Result result = UnitType.Load();
            if (!result.IsSuccess || result.IsNoDataFound) return result;
            return LoadWhere("AssetType", AssetType, "UnitType", UnitType);
        }
    }

    /// <summary>A component type allowed for an asset type.</summary>
    public interface IAssetTypeComponentType : IComponent
    {
        IAssetType AssetType { get; }
        ComponentType ComponentType { get; }
    }

    public class AssetTypeComponentType : BusinessComponent, IAssetTypeComponentType
    {
        public AssetTypeComponentType()
        {
            AssetType = new AssetTypeDefinition();
            ComponentType = new ComponentType();
        }

        protected override string KeyProperty { get { return "AssetTypeComponentTypeKey"; } }

        public int AssetTypeComponentTypeKey { get; set; }
        public IAssetType AssetType { get; }
        public ComponentType ComponentType { get; }

        /// <summary>Loads the row of AssetType.AssetType and ComponentType (by key, or by ComponentType.Code when no key is set).</summary>
        public override Result Load()
        {
            Result result = ComponentType.Load();
            if (!result.IsSuccess || result.IsNoDataFound) return result;
            return LoadWhere("AssetType", AssetType, "ComponentType", ComponentType);
        }
    }
}
