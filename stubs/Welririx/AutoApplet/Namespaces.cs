// Stand-in for the platform: namespaces of the applet generator that the module imports but takes no type from.
namespace Welririx.AutoApplet.ApplicationType.Consts { internal static class NamespaceMarker { } }
