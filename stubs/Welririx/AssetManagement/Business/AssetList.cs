// Stand-in for the platform: asset lists, the named sets of asset types a picker or an endpoint may take.
using System.Collections.Generic;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.AssetManagement
{
    /// <summary>A named list of asset types.</summary>
    public interface IAssetList
    {
        string ListId { get; set; }
        AssetTypeList CreateAssetTypeList();
    }

    public class AssetList : IAssetList
    {
        public string ListId { get; set; } = NullDefault.StringDefault;

        public AssetTypeList CreateAssetTypeList()
        {
            return new AssetTypeList(TypesOf(ListId));
        }

        /// <summary>The asset types that are members of the list (none for an empty list ID).</summary>
        internal static IList<IAssetType> TypesOf(string listId)
        {
            var types = new List<IAssetType>();
            if (string.IsNullOrEmpty(listId?.Trim())) return types;
            var members = new AssetListMemberCollection { ListId = listId.Trim() };
            if (!members.Load().IsSuccess) return types;
            foreach (AssetListMember member in members)
            {
                var type = new AssetTypeDefinition { AssetType = member.AssetType.AssetType };
                Result r = type.LoadByKey();
                if (r.IsSuccess && !r.IsNoDataFound) types.Add(type);
            }
            return types;
        }
    }

    /// <summary>
    /// The purchased asset types of a list. The stand-in answers unpaid: an asset type counts as
    /// purchased only after a test's own call to Purchase, never from the seed or a setting.
    /// </summary>
    public class AssetTypeList
    {
        private static readonly HashSet<int> purchased = new HashSet<int>();

        public AssetTypeList(IEnumerable<IAssetType> types)
        {
            lock (purchased) PurchasedAssetTypes = types.Where(t => purchased.Contains(t.AssetType)).ToList();
        }

        public IEnumerable<IAssetType> PurchasedAssetTypes { get; }

        /// <summary>For tests only: records a purchase of the asset type (false withdraws it).</summary>
        public static void Purchase(int assetType, bool bought = true)
        {
            lock (purchased) { if (bought) purchased.Add(assetType); else purchased.Remove(assetType); }
        }
    }

    /// <summary>Membership of one asset type in one asset list.</summary>
    public class AssetListMember : BusinessComponent
    {
        public AssetListMember()
        {
            AssetType = new AssetTypeDefinition();
        }

        protected override string KeyProperty { get { return "AssetListMemberKey"; } }
        public int AssetListMemberKey { get; set; }
        public string ListId { get; set; } = NullDefault.StringDefault;
        public IAssetType AssetType { get; }
    }

    /// <summary>The members of one list (filter: ListId).</summary>
    public class AssetListMemberCollection : BusinessCollection<AssetListMember>
    {
        public string ListId { get; set; }
    }
}
