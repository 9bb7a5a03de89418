// Stand-in for the platform: agency asset types, their class, configuration and attributes.
using System.Collections.Generic;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.AssetManagement
{
    /// <summary>Class of an asset type; it decides which screens and components serve its assets.</summary>
    public enum AssetTypeClass
    {
        /// <summary>The create screens' name for the simple class (declared first so that the value prints as "Simple").</summary>
        ConstructionSite = 0,
        Simple = 0,
        Network = 1,
        Segment = 2
    }

    /// <summary>An asset type, keyed by its int code AssetType.</summary>
    public interface IAssetType : IComponent
    {
        int AssetType { get; set; }
        string Description { get; }
        AssetTypeClass Class { get; }
        AssetTypeConfiguration AssetTypeConfiguration { get; }
        /// <summary>Class name of the structural detail page extension ("" when none).</summary>
        string DetailPageClass { get; }
        /// <summary>Property that links associated assets to an asset of this type ("" when none).</summary>
        string KeyProperty { get; }
        /// <summary>Access ID a user needs to edit assets of this type.</summary>
        int EditAccessId { get; }
        IEnumerable<IAssetTypeAttribute> Attributes { get; }
        /// <summary>True when the type has the attribute whose type code is given (e.g. "Usage").</summary>
        bool HasAttribute(string attributeTypeCode);
        bool UserCanCreateAsset();
        bool UserCanUpdateAsset();
        bool UserHasInspectionGroupPermission();
    }

    /// <summary>The asset type component (a class cannot be named like its key property AssetType).</summary>
    public class AssetTypeDefinition : BusinessComponent, IAssetType
    {
        private List<IAssetTypeAttribute> attributes;
        private int attributesOf;

        public AssetTypeDefinition()
        {
            AssetTypeConfiguration = new AssetTypeConfiguration();
        }

        protected override string KeyProperty { get { return "AssetType"; } }

        public int AssetType { get; set; }
        public string Description { get; set; } = NullDefault.StringDefault;
        public AssetTypeClass Class { get; set; }
        public AssetTypeConfiguration AssetTypeConfiguration { get; }
        public string DetailPageClass { get; set; } = NullDefault.StringDefault;
        /// <summary>Stored value of IAssetType.KeyProperty.</summary>
        public string AssocKeyProperty { get; set; } = NullDefault.StringDefault;
        public int EditAccessId { get; set; }
        public int CreateAccessId { get; set; }
        public int InspectionAccessId { get; set; }

        string IAssetType.KeyProperty { get { return AssocKeyProperty; } }

        /// <summary>The attributes of this type, read from the store for the current key.</summary>
        public IEnumerable<IAssetTypeAttribute> Attributes
        {
            get
            {
                if (AssetType == 0) return new IAssetTypeAttribute[0];
                if (attributes == null || attributesOf != AssetType)
                {
                    var loaded = new AssetTypeAttributeCollection { AssetType = AssetType };
                    if (!loaded.Load().IsSuccess) return new IAssetTypeAttribute[0];
                    attributes = loaded.Cast<IAssetTypeAttribute>().ToList();
                    attributesOf = AssetType;
                }
                return attributes;
            }
        }

        public bool HasAttribute(string attributeTypeCode)
        {
            return Attributes.Any(a => a.Attribute.AttributeType.Code == attributeTypeCode);
        }

        public bool UserCanCreateAsset() { return UserHas(CreateAccessId); }
        public bool UserCanUpdateAsset() { return UserHas(EditAccessId); }
        public bool UserHasInspectionGroupPermission() { return UserHas(InspectionAccessId); }

        /// <summary>True when the type asks for no access ID (0), or the signed-in user's rights list it.</summary>
        private static bool UserHas(int accessId)
        {
            return accessId == 0 || Core.Security.User.Current.HasRight(accessId.ToString());
        }

        public override Result LoadByKey()
        {
            attributes = null;
            return base.LoadByKey();
        }
    }

    /// <summary>Settings of an asset type; AssetTypeListId names the asset list its network endpoints come from.</summary>
    public class AssetTypeConfiguration : BusinessComponent
    {
        protected override string KeyProperty { get { return "AssetTypeConfigurationKey"; } }
        public int AssetTypeConfigurationKey { get; set; }
        public string AssetTypeListId { get; set; } = NullDefault.StringDefault;
    }

    /// <summary>One attribute of an asset type.</summary>
    public interface IAssetTypeAttribute : IComponent
    {
        AssetAttribute Attribute { get; }
    }

    public class AssetTypeAttribute : BusinessComponent, IAssetTypeAttribute
    {
        public AssetTypeAttribute()
        {
            AssetType = new AssetTypeDefinition();
            Attribute = new AssetAttribute();
        }

        protected override string KeyProperty { get { return "AssetTypeAttributeKey"; } }
        public int AssetTypeAttributeKey { get; set; }
        public IAssetType AssetType { get; }
        public AssetAttribute Attribute { get; }
    }

    /// <summary>The attributes of one asset type (filter: AssetType).</summary>
    public class AssetTypeAttributeCollection : BusinessCollection<AssetTypeAttribute>
    {
        public int AssetType { get; set; }
    }

    /// <summary>An attribute that asset types can have, of one attribute type.</summary>
    public class AssetAttribute : BusinessComponent
    {
        public AssetAttribute()
        {
            AttributeType = new AssetAttributeType();
        }

        protected override string KeyProperty { get { return "AttributeKey"; } }
        public int AttributeKey { get; set; }
        public string Description { get; set; } = NullDefault.StringDefault;
        public AssetAttributeType AttributeType { get; }
    }

    /// <summary>A set of asset types.</summary>
    public interface IAssetTypeCollection : IComponent
    {
        int Count { get; }
        /// <summary>Fills the collection with the network types whose endpoint list holds assetType.</summary>
        Result GetParentsOfEndPoint(IAssetType assetType);
    }

    /// <summary>Asset types; Load() with no filter reads them all.</summary>
    public class AssetTypeCollection : BusinessCollection<AssetTypeDefinition>, IAssetTypeCollection
    {
        public Result GetParentsOfEndPoint(IAssetType assetType)
        {
            Result result = Load();
            if (!result.IsSuccess) return result;
            Items.RemoveAll(t => t.Class != AssetTypeClass.Network
                || !AssetList.TypesOf(t.AssetTypeConfiguration.AssetTypeListId).Any(e => e.AssetType == assetType.AssetType));
            return Items.Count == 0 ? Result.NoDataFound : result;
        }
    }
}
