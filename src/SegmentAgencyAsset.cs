using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>
    /// A segment agency asset: a stretch named by a segment definition (its ID) and a second ID.
    /// When it is added or updated, the definition with its ID in its asset type is linked as Segment.
    /// </summary>
    public class SegmentAgencyAsset : AgencyBaseAsset
    {
        private readonly Segment segment = new Segment();
        private readonly UnitType unitType = new UnitType();

        public Segment Segment { get { return segment; } }
        public string ID2 { get; set; } = NullDefault.StringDefault;
        public UnitType UnitType { get { return unitType; } }

        /// <summary>The unit type and the segment are saved by the keys of their code and ID.</summary>
        public override Result Update()
        {
            Result result = ResolveCodes();
            return result.IsSuccess ? base.Update() : result;
        }

        protected override Result ValidateForAdd()
        {
            return ResolveCodes();
        }

        /// <summary>Looks up the key of the unit type code and links the segment of the asset's ID.</summary>
        private Result ResolveCodes()
        {
            ResolveCode(unitType);
            segment.ID = Asset.ID;
            segment.AssetType.AssetType = AssetType.AssetType;
            Result result = segment.LoadByID();
            return result.IsSuccess ? Result.Success : result;
        }

        /// <summary>Same segment ID and the same second ID.</summary>
        protected override bool IsSameIdentity(AgencyBaseAsset other)
        {
            SegmentAgencyAsset seg = (SegmentAgencyAsset)other;
            return string.Equals(seg.Asset.ID, Asset.ID, StringComparison.OrdinalIgnoreCase)
                && string.Equals(seg.ID2, ID2, StringComparison.OrdinalIgnoreCase);
        }

        protected override IEnumerable<AgencyBaseAsset> LoadAllOfType()
        {
            return LoadAll(new SegmentAgencyAssetCollection { AssetType = AssetType.AssetType });
        }
    }

    /// <summary>The segment agency assets made from one segment definition.</summary>
    public interface ISegmentAgencyAssetCollection : IComponent
    {
        /// <summary>Key of the segment definition; Load gives NoDataFound when no asset uses it.</summary>
        int Segment { get; set; }
    }

    /// <summary>Segment agency assets, filtered by segment definition or by asset type.</summary>
    public class SegmentAgencyAssetCollection : BusinessCollection<SegmentAgencyAsset>, ISegmentAgencyAssetCollection
    {
        public int Segment { get; set; }
        public int AssetType { get; set; }

        public override Result Load()
        {
            Result result = base.Load();
            if (result.IsSuccess && Count == 0)
            {
                result += Result.NoDataFound;
            }
            return result;
        }
    }
}
