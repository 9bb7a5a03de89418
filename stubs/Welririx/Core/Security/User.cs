// Stand-in for the platform: the signed-in user, a row of the Store table Welririx.Core.Security.User.
using System;
using System.Linq;
using System.Web.Configuration;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Core.Security
{
    /// <summary>A user: UserKey (key), UserID, Employee (stored by EmployeeKey), Rights (comma-separated), OpenNewWindows.</summary>
    public class User : BusinessComponent
    {
        public User()
        {
            Employee = new Employee();
            Preferences = new UserPreferences(this);
        }

        protected override string KeyProperty { get { return "UserKey"; } }

        public int UserKey { get; set; }
        public string UserID { get; set; } = NullDefault.StringDefault;
        public Employee Employee { get; private set; }
        public string Rights { get; set; } = NullDefault.StringDefault;
        public bool OpenNewWindows { get; set; }
        public UserPreferences Preferences { get; private set; }

        /// <summary>Loads the row whose UserID equals this UserID; a missing row succeeds with IsNoDataFound.</summary>
        public override Result Load() { return LoadWhere("UserID", UserID); }

        /// <summary>True when Rights lists the right (no case).</summary>
        public bool HasRight(string right)
        {
            return (Rights ?? "").Split(',').Any(r => string.Equals(r.Trim(), right, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The user named by appSettings "UserID" (default "admin"), loaded from the store; unloaded (no rights) when it has no row.</summary>
        public static User Current
        {
            get
            {
                var user = new User { UserID = WebConfigurationManager.AppSettings["UserID"] ?? "admin" };
                user.Load();
                return user;
            }
        }
    }

    /// <summary>The user's preferences, kept in the user's own columns.</summary>
    public class UserPreferences
    {
        private readonly User user;
        public UserPreferences(User user) { this.user = user; }
        public bool OpenNewWindows { get { return user.OpenNewWindows; } set { user.OpenNewWindows = value; } }
    }
}
