using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>
    /// A network agency asset: a line that runs from one asset (UnitIDAsset) to another
    /// (UnitID2Asset). Its ID and ID2 are the IDs of the two endpoints, and parallel lines between
    /// the same endpoints are told apart by the platform asset's ParallelLineNumber.
    /// </summary>
    public class NetworkAgencyAsset : AgencyBaseAsset
    {
        private readonly IAsset unitIDAsset = ServerApplication.NewComponent<IAsset>();
        private readonly IAsset unitID2Asset = ServerApplication.NewComponent<IAsset>();
        private readonly UnitType unitType = new UnitType();

        public IAsset UnitIDAsset { get { return unitIDAsset; } }
        public IAsset UnitID2Asset { get { return unitID2Asset; } }
        public string ID2 { get; set; } = NullDefault.StringDefault;
        public UnitType UnitType { get { return unitType; } }

        /// <summary>The unit type is saved by the key of its code.</summary>
        public override Result Update()
        {
            ResolveCode(unitType);
            return base.Update();
        }

        protected override Result ValidateForAdd()
        {
            ResolveCode(unitType);
            return Result.Success;
        }

        /// <summary>Same endpoints and the same parallel line number.</summary>
        protected override bool IsSameIdentity(AgencyBaseAsset other)
        {
            NetworkAgencyAsset line = (NetworkAgencyAsset)other;
            return string.Equals(line.Asset.ID, Asset.ID, StringComparison.OrdinalIgnoreCase)
                && string.Equals(line.ID2, ID2, StringComparison.OrdinalIgnoreCase)
                && string.Equals((line.Asset.ParallelLineNumber ?? "").Trim(), (Asset.ParallelLineNumber ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
        }

        protected override IEnumerable<AgencyBaseAsset> LoadAllOfType()
        {
            return LoadAll(new NetworkAgencyAssetCollection { AssetType = AssetType.AssetType });
        }
    }

    /// <summary>Network agency assets of one asset type.</summary>
    public class NetworkAgencyAssetCollection : BusinessCollection<NetworkAgencyAsset>
    {
        public int AssetType { get; set; }
    }
}
