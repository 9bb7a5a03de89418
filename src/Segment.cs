using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>
    /// A segment definition: an ID and description that segment assets of one asset type are
    /// created from.
    /// </summary>
    public interface ISegment : IComponent
    {
        int SegmentKey { get; set; }
        string ID { get; set; }
        string Description { get; set; }
        IAssetType AssetType { get; set; }
        /// <summary>Loads the definition with this ID within this asset type.</summary>
        Result LoadByID();
    }

    /// <summary>
    /// Segment definition of an agency asset type. The ID is unique within its asset type; adding
    /// or renaming to an ID that is already used fails with code 6011.
    /// </summary>
    public class Segment : BusinessComponent, ISegment
    {
        /// <summary>Result code of an ID that is already used in the same asset type.</summary>
        public const long IDNotUnique = 6011;

        protected override string KeyProperty { get { return "SegmentKey"; } }

        public int SegmentKey { get; set; }
        public string ID { get; set; } = NullDefault.StringDefault;
        public string Description { get; set; } = NullDefault.StringDefault;
        public IAssetType AssetType { get; set; } = ServerApplication.NewComponent<IAssetType>();

        public Result LoadByID()
        {
            return LoadWhere("ID", ID, "AssetType", AssetType);
        }

        public override Result Add()
        {
            Result result = CheckUniqueID();
            if (result.IsSuccess)
            {
                result += base.Add();
            }
            return result;
        }

        public override Result Update()
        {
            Result result = CheckUniqueID();
            if (result.IsSuccess)
            {
                result += base.Update();
            }
            return result;
        }

        /// <summary>
        /// Fails with 6011 when another definition of the same asset type already has this ID.
        /// </summary>
        private Result CheckUniqueID()
        {
            Segment other = new Segment();
            other.ID = ID;
            other.AssetType.AssetType = AssetType.AssetType;
            Result result = other.LoadByID();
            if (result.IsSuccess && !result.IsNoDataFound && other.SegmentKey != SegmentKey)
            {
                return new Result(this, IDNotUnique, ResultSeverity.Error, "Segment Definition ID already exists");
            }
            return Result.Success;
        }
    }
}
