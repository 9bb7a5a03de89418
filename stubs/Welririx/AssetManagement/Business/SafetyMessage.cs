// Stand-in for the platform: the safety messages kept for an asset.
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.AssetManagement
{
    /// <summary>A safety message shown to crews working on one asset.</summary>
    public class SafetyMessage : BusinessComponent
    {
        public SafetyMessage()
        {
            Asset = new Asset();
        }

        protected override string KeyProperty { get { return "SafetyMessageKey"; } }

        public int SafetyMessageKey { get; set; }
        public IAsset Asset { get; }
        public string Message { get; set; } = NullDefault.StringDefault;
    }

    /// <summary>The safety messages of one asset (filter: Asset, by key).</summary>
    public class SafetyMessageCollection : BusinessCollection<SafetyMessage>
    {
        public int Asset { get; set; }
    }
}
