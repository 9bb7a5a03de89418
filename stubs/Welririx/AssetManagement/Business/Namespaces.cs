// Stand-in for the platform: namespaces of the Asset Management base module that the module imports but takes no type from.
namespace Welririx.AssetManagement.File.Args { internal static class NamespaceMarker { } }
namespace Welririx.AssetManagement.This { internal static class NamespaceMarker { } }
