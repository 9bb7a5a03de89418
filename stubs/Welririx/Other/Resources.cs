// Stand-in for the platform: the employee record that users and expired assets refer to.
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>An employee, found by key or by EmployeeID.</summary>
    public interface IEmployee : IComponent
    {
        int EmployeeKey { get; set; }
        /// <summary>The employee's own ID ("" when none).</summary>
        string EmployeeID { get; set; }
        /// <summary>Makes this the same employee as source (key and columns).</summary>
        Result CopyFrom(IComponent source);
    }

    /// <summary>An employee; a component property of this type is stored as EmployeeKey.</summary>
    public class Employee : BusinessComponent, IEmployee
    {
        protected override string KeyProperty { get { return "EmployeeKey"; } }

        public int EmployeeKey { get; set; }
        /// <summary>The employee's own ID ("" when none).</summary>
        public string EmployeeID { get; set; } = NullDefault.StringDefault;
        public string Name { get; set; } = NullDefault.StringDefault;

        /// <summary>Loads by key, or by EmployeeID when only the ID is set.</summary>
        public override Result Load()
        {
            if (EmployeeKey == 0 && !string.IsNullOrEmpty(EmployeeID?.Trim()))
                return LoadWhere("EmployeeID", EmployeeID.Trim());
            return LoadByKey();
        }
    }
}
