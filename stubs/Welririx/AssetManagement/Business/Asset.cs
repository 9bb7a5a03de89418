// Stand-in for the platform: the asset record every agency asset is built on, and the base-asset contract.
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Property;
using Welririx.Resources;

namespace Welririx.AssetManagement
{
    /// <summary>
    /// The common record of an asset: its ID within its type, where it is installed (Address; key 1
    /// or less means not installed), its location fields and its expiry.
    /// </summary>
    public interface IAsset : IComponent
    {
        int AssetKey { get; set; }
        /// <summary>The same value as AssetKey.</summary>
        int PrimaryKey { get; set; }
        string ID { get; set; }
        IAssetType AssetType { get; }
        IAddress Address { get; }
        string ParallelLineNumber { get; set; }
        string Area { get; set; }
        string SubArea { get; set; }
        string District { get; set; }
        string Location { get; set; }
        string MapNumber { get; set; }
        IParcel Parcel { get; }
        /// <summary>NullDefault.DateTimeDefault when the asset has not expired.</summary>
        DateTime ExpireDate { get; set; }
        IEmployee ExpiredBy { get; }
        bool AutoLoad { get; set; }
        ComponentBatchFlags BatchFlags { get; set; }
        /// <summary>Loads the asset whose ID and AssetType.AssetType equal the ones set.</summary>
        Result LoadAssetByIDandType();
        /// <summary>Copies source's columns onto this asset; its key only when copyKey. An asset holds no collections, so copyCollections adds nothing.</summary>
        Result CopyFrom(IComponent source, bool copyKey, bool copyCollections);
    }

    public class Asset : BusinessComponent, IAsset
    {
        public Asset()
        {
            AssetType = new AssetTypeDefinition();
            Address = new Welririx.Property.Address();
            Parcel = new Welririx.Property.Parcel();
            ExpiredBy = new Employee();
        }

        protected override string KeyProperty { get { return "AssetKey"; } }

        public int AssetKey { get; set; }
        int IAsset.PrimaryKey { get { return AssetKey; } set { AssetKey = value; } }
        public string ID { get; set; } = NullDefault.StringDefault;
        public IAssetType AssetType { get; }
        public IAddress Address { get; }
        public string ParallelLineNumber { get; set; } = NullDefault.StringDefault;
        public string Area { get; set; } = NullDefault.StringDefault;
        public string SubArea { get; set; } = NullDefault.StringDefault;
        public string District { get; set; } = NullDefault.StringDefault;
        public string Location { get; set; } = NullDefault.StringDefault;
        public string MapNumber { get; set; } = NullDefault.StringDefault;
        public IParcel Parcel { get; }
        public DateTime ExpireDate { get; set; } = NullDefault.DateTimeDefault;
        public IEmployee ExpiredBy { get; }
        /// <summary>Free comments on the asset (the viewers' Comments tab).</summary>
        public string Comments { get; set; } = NullDefault.StringDefault;

        public Result LoadAssetByIDandType()
        {
            return LoadWhere("ID", (ID ?? "").Trim(), "AssetType", AssetType);
        }

        public Result CopyFrom(IComponent source, bool copyKey, bool copyCollections)
        {
            int key = AssetKey;
            Result result = CopyFrom(source);
            if (!copyKey) AssetKey = key;
            return result;
        }
    }

    /// <summary>An inspection of an asset, as the base module's inspection screens take it.</summary>
    public interface IAssetInspection : IComponent
    {
        IAssetType AssetType { get; }
    }
}
