using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>
    /// An asset of an agency-defined asset type: the platform asset together with the sub-asset of
    /// its class (simple, network or segment), which GetDefaultAsset returns.
    /// </summary>
    public interface IAgencyDefinedAsset : IComponent
    {
        int AssetKey { get; set; }
        /// <summary>Setting the type builds a fresh sub-asset of the type's class.</summary>
        IAssetType AssetType { get; set; }
        IAsset Asset { get; }
        string ID { get; set; }
        string ID2 { get; set; }
        IAsset UnitIDAsset { get; }
        IAsset UnitID2Asset { get; }
        IAssetType UnitIDType { get; }
        IAssetType UnitID2Type { get; }
        double XCoordinate { get; }
        double YCoordinate { get; }
        double ZCoordinate { get; }
        bool IsLoaded { get; }
        bool AutoLoad { get; set; }
        bool ProcessCollectionsRecursively { get; set; }
        IBaseAsset GetDefaultAsset();
    }

    /// <summary>
    /// The class-specific part of an agency asset, stored under the same key as its platform asset.
    /// </summary>
    public interface IBaseAsset : IComponent
    {
        IAsset Asset { get; }
        /// <summary>Components saved after this one by Add/Update (e.g. a detail page's child).</summary>
        IList<IComponent> Children { get; }
        /// <summary>Copies the stored fields of another sub-asset of the same class; its key only when copyKey.</summary>
        Result CopyFrom(IComponent source, bool copyKey, bool copyCollections);
    }

    /// <summary>
    /// Common part of the three sub-asset classes. The platform asset is a sub-component with the
    /// same key: Add adds it first (and takes its new key), and Update carries it along.
    /// An asset's identity must be unique within its asset type; each class says in
    /// IsSameIdentity what its identity is.
    /// </summary>
    public abstract class AgencyBaseAsset : BusinessComponent, IBaseAsset
    {
        /// <summary>Result code of an asset whose identity is already used in its asset type.</summary>
        public const long IDNotUnique = 6011;

        private readonly IAsset asset = ServerApplication.NewComponent<IAsset>();

        protected override string KeyProperty { get { return "AssetKey"; } }

        public int AssetKey
        {
            get { return asset.AssetKey; }
            set { asset.AssetKey = value; }
        }

        public IAsset Asset { get { return asset; } }

        /// <summary>The asset type is the platform asset's own.</summary>
        public IAssetType AssetType { get { return asset.AssetType; } }

        /// <summary>Copies the stored fields of another sub-asset of the same class; its key only when copyKey.</summary>
        public Result CopyFrom(IComponent source, bool copyKey, bool copyCollections)
        {
            int key = AssetKey;
            Result result = CopyFrom(source);
            if (!copyKey)
            {
                AssetKey = key;
            }
            return result;
        }

        /// <summary>
        /// Loads this row and then the platform asset again, so that the asset's own row decides
        /// the values this class shows through it (ID, address, location fields).
        /// </summary>
        public override Result LoadByKey()
        {
            Result result = base.LoadByKey();
            if (result.IsSuccess && !result.IsNoDataFound)
            {
                result += asset.LoadByKey();
            }
            return result;
        }

        /// <summary>
        /// Adds the platform asset and then this row under the asset's new key. A key of 1 or
        /// less is the "no asset" key and is replaced by a new one.
        /// </summary>
        public override Result Add()
        {
            Result result = CheckUniqueIdentity();
            if (result.IsSuccess)
            {
                result += ValidateForAdd();
            }
            if (result.IsSuccess)
            {
                if (AssetKey <= 1)
                {
                    AssetKey = 0;
                }
                result += asset.Add();
                if (result.IsSuccess)
                {
                    result += base.Add();
                }
            }
            return result;
        }

        public override Result Update()
        {
            Result result = CheckUniqueIdentity();
            if (result.IsSuccess)
            {
                result += asset.Update();
                result += base.Update();
            }
            return result;
        }

        /// <summary>Checks that apply only when the asset is first added.</summary>
        protected virtual Result ValidateForAdd()
        {
            return Result.Success;
        }

        /// <summary>Looks up the key of a code the screens set (an unknown code is saved as none).</summary>
        protected static void ResolveCode(CodeTable code)
        {
            string text = code.Code ?? "";
            code.KeyValue = 0;
            if (text.Trim().Length > 0)
            {
                code.Load();
            }
        }

        /// <summary>True when other, an asset of the same type, has the same identity as this one.</summary>
        protected abstract bool IsSameIdentity(AgencyBaseAsset other);

        /// <summary>Fails with 6011 when another asset of this class and asset type has the same identity.</summary>
        private Result CheckUniqueIdentity()
        {
            Result result = Result.Success;
            foreach (AgencyBaseAsset other in LoadAllOfType())
            {
                if (other.AssetKey != AssetKey && IsSameIdentity(other))
                {
                    result += new Result(this, IDNotUnique, ResultSeverity.Error, "The ID " + Asset.ID + " already exists.");
                    break;
                }
            }
            return result;
        }

        /// <summary>The stored assets of this class that have this asset's type.</summary>
        protected abstract IEnumerable<AgencyBaseAsset> LoadAllOfType();

        /// <summary>Loads the collection, already filtered by asset type, for LoadAllOfType.</summary>
        protected static IEnumerable<AgencyBaseAsset> LoadAll<T>(BusinessCollection<T> all) where T : AgencyBaseAsset
        {
            all.Load();
            return all;
        }
    }

    /// <summary>
    /// Front of an agency asset for the screens: it holds the sub-asset of the asset type's class
    /// and passes loads and saves to it. It has no table of its own.
    /// </summary>
    public class AgencyDefinedAsset : BusinessComponent, IAgencyDefinedAsset
    {
        private IAssetType assetType = ServerApplication.NewComponent<IAssetType>();
        private AgencyBaseAsset defaultAsset = new SimpleAgencyAsset();
        private readonly NetworkAgencyAsset noEndpoints = new NetworkAgencyAsset();

        protected override string KeyProperty { get { return "AssetKey"; } }

        public int AssetKey
        {
            get { return defaultAsset.AssetKey; }
            set { defaultAsset.AssetKey = value; }
        }

        public IAssetType AssetType
        {
            get { return assetType; }
            set
            {
                assetType = value;
                defaultAsset = NewDefaultAsset(value.Class);
                defaultAsset.Asset.AssetType.AssetType = value.AssetType;
            }
        }

        public IAsset Asset { get { return defaultAsset.Asset; } }

        public string ID
        {
            get { return Asset.ID; }
            set { Asset.ID = value; }
        }

        /// <summary>The second ID of a network or segment asset; a simple asset has none.</summary>
        public string ID2
        {
            get
            {
                if (defaultAsset is NetworkAgencyAsset)
                {
                    return ((NetworkAgencyAsset)defaultAsset).ID2;
                }
                if (defaultAsset is SegmentAgencyAsset)
                {
                    return ((SegmentAgencyAsset)defaultAsset).ID2;
                }
                return NullDefault.StringDefault;
            }
            set
            {
                if (defaultAsset is NetworkAgencyAsset)
                {
                    ((NetworkAgencyAsset)defaultAsset).ID2 = value;
                }
                else if (defaultAsset is SegmentAgencyAsset)
                {
                    ((SegmentAgencyAsset)defaultAsset).ID2 = value;
                }
            }
        }

        /// <summary>The from and to endpoints of a network asset; other classes get unused empty ones.</summary>
        public IAsset UnitIDAsset { get { return Endpoints.UnitIDAsset; } }
        public IAsset UnitID2Asset { get { return Endpoints.UnitID2Asset; } }
        public IAssetType UnitIDType { get { return Endpoints.UnitIDAsset.AssetType; } }
        public IAssetType UnitID2Type { get { return Endpoints.UnitID2Asset.AssetType; } }

        private NetworkAgencyAsset Endpoints
        {
            get { return defaultAsset as NetworkAgencyAsset ?? noEndpoints; }
        }

        /// <summary>The coordinates of a simple asset; other classes have none and give 0.</summary>
        public double XCoordinate { get { return defaultAsset is SimpleAgencyAsset ? ((SimpleAgencyAsset)defaultAsset).XCoordinate : 0; } }
        public double YCoordinate { get { return defaultAsset is SimpleAgencyAsset ? ((SimpleAgencyAsset)defaultAsset).YCoordinate : 0; } }
        public double ZCoordinate { get { return defaultAsset is SimpleAgencyAsset ? ((SimpleAgencyAsset)defaultAsset).ZCoordinate : 0; } }

        public new bool IsLoaded { get { return defaultAsset.IsLoaded; } }

        public IBaseAsset GetDefaultAsset()
        {
            return defaultAsset;
        }

        /// <summary>The sub-asset, for the screens' Bind paths (e.g. "AgencyDefinedAsset.DefaultAsset.UnitDesc").</summary>
        public IBaseAsset DefaultAsset
        {
            get { return defaultAsset; }
        }

        /// <summary>
        /// Loads the platform asset by key to learn its type, then the sub-asset of that type's class.
        /// </summary>
        public override Result LoadByKey()
        {
            int key = AssetKey;
            IAsset stored = ServerApplication.NewComponent<IAsset>();
            stored.AssetKey = key;
            Result result = stored.LoadByKey();
            if (result.IsSuccess && !result.IsNoDataFound)
            {
                IAssetType type = ServerApplication.NewComponent<IAssetType>();
                type.AssetType = stored.AssetType.AssetType;
                result += type.LoadByKey();
                if (result.IsSuccess)
                {
                    AssetType = type;
                    AssetKey = key;
                    result += defaultAsset.LoadByKey();
                }
            }
            return result;
        }

        public override Result Add()
        {
            return defaultAsset.Add();
        }

        public override Result Update()
        {
            return defaultAsset.Update();
        }

        public override Result Clear()
        {
            return defaultAsset.Clear();
        }

        private static AgencyBaseAsset NewDefaultAsset(AssetTypeClass cls)
        {
            switch (cls)
            {
                case AssetTypeClass.Network:
                    return new NetworkAgencyAsset();
                case AssetTypeClass.Segment:
                    return new SegmentAgencyAsset();
                default:
                    return new SimpleAgencyAsset();
            }
        }
    }
}
