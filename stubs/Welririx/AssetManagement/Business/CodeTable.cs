// Stand-in for the platform: base of the small code tables (unit types, component types, statuses…).
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.AssetManagement
{
    /// <summary>A row with a Code and a Description; the subclass names its int key.</summary>
    public abstract class CodeTable : BusinessComponent
    {
        public string Code { get; set; } = NullDefault.StringDefault;
        public string Description { get; set; } = NullDefault.StringDefault;

        /// <summary>Loads by key, or by Code when the key is not set.</summary>
        public override Result Load()
        {
            if (Core.Converter.CastToInt(KeyValue) == 0 && !string.IsNullOrEmpty(Code?.Trim()))
                return LoadWhere("Code", Code.Trim());
            return LoadByKey();
        }
    }

    /// <summary>Service status of an asset (e.g. active, out of service).</summary>
    public class ServiceStatus : CodeTable
    {
        protected override string KeyProperty { get { return "ServiceStatusKey"; } }
        public int ServiceStatusKey { get; set; }
    }

    /// <summary>Unit type of an asset (its make/model class).</summary>
    public class UnitType : CodeTable
    {
        protected override string KeyProperty { get { return "UnitTypeKey"; } }
        public int UnitTypeKey { get; set; }
    }

    /// <summary>Unit in which the usage of an asset is counted.</summary>
    public class UnitOfWork : CodeTable
    {
        protected override string KeyProperty { get { return "UnitOfWorkKey"; } }
        public int UnitOfWorkKey { get; set; }
    }

    /// <summary>Kind of part an asset is made of.</summary>
    public class ComponentType : CodeTable
    {
        protected override string KeyProperty { get { return "ComponentTypeKey"; } }
        public int ComponentTypeKey { get; set; }
    }

    /// <summary>Kind of attribute an asset type can have; its Code ("Usage", "Components", …) decides what the screens show.</summary>
    public class AssetAttributeType : CodeTable
    {
        protected override string KeyProperty { get { return "AttributeTypeKey"; } }
        public int AttributeTypeKey { get; set; }
    }
}
