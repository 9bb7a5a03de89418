// Stand-in for the platform: the location stored for an address and asset type, and the install history.
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Property;

namespace Welririx.AssetManagement
{
    /// <summary>Location fields stored for one address and asset type, offered to assets installed there.</summary>
    public interface IAssetLocation : IComponent
    {
        int AssetLocationKey { get; set; }
        IAddress Address { get; }
        IAssetType AssetType { get; }
        string Area { get; set; }
        string SubArea { get; set; }
        string District { get; set; }
        string Location { get; set; }
        string MapNumber { get; set; }
        IParcel Parcel { get; }
        double XCoordinate { get; set; }
        double YCoordinate { get; set; }
        double ZCoordinate { get; set; }
    }

    public class AssetLocation : BusinessComponent, IAssetLocation
    {
        public AssetLocation()
        {
            Address = new Welririx.Property.Address();
            AssetType = new AssetTypeDefinition();
            Parcel = new Welririx.Property.Parcel();
        }

        protected override string KeyProperty { get { return "AssetLocationKey"; } }

        public int AssetLocationKey { get; set; }
        public IAddress Address { get; }
        public IAssetType AssetType { get; }
        public string Area { get; set; } = NullDefault.StringDefault;
        public string SubArea { get; set; } = NullDefault.StringDefault;
        public string District { get; set; } = NullDefault.StringDefault;
        public string Location { get; set; } = NullDefault.StringDefault;
        public string MapNumber { get; set; } = NullDefault.StringDefault;
        public IParcel Parcel { get; }
        public double XCoordinate { get; set; }
        public double YCoordinate { get; set; }
        public double ZCoordinate { get; set; }

        /// <summary>Loads the location of Address.AddressKey and AssetType.AssetType.</summary>
        public override Result Load()
        {
            return LoadWhere("Address", Address, "AssetType", AssetType);
        }
    }

    /// <summary>One stay of an asset at an address: installed, and removed when RemovedDate is set.</summary>
    public class LocationHistory : BusinessComponent
    {
        public LocationHistory()
        {
            Asset = new Asset();
            Address = new Welririx.Property.Address();
        }

        protected override string KeyProperty { get { return "LocationHistoryKey"; } }

        public int LocationHistoryKey { get; set; }
        public IAsset Asset { get; }
        public IAddress Address { get; }
        public int Position { get; set; }
        public DateTime InstalledDate { get; set; } = NullDefault.DateTimeDefault;
        /// <summary>NullDefault.DateTimeDefault while the asset is still installed there.</summary>
        public DateTime RemovedDate { get; set; } = NullDefault.DateTimeDefault;
    }
}
