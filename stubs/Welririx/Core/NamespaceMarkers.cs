// Stand-in for the platform: namespaces that the module's usings name but that hold no stand-in type.
namespace Welririx.Core.Criteria { internal static class NamespaceMarker { } }
namespace Welririx.Core.Security.Types { internal static class NamespaceMarker { } }
namespace Welririx.Core.UserAccess { internal static class NamespaceMarker { } }
namespace Welririx.Core.Utility { internal static class NamespaceMarker { } }
namespace Welririx.Core.This { internal static class NamespaceMarker { } }
namespace Welririx.Security.This { internal static class NamespaceMarker { } }
