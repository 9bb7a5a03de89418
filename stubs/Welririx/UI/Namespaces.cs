// Stand-in for the platform: namespaces of the web client that the module imports but takes no type from.
namespace Welririx.UI.Skin { internal static class NamespaceMarker { } }
namespace Welririx.UI.Web.Base { internal static class NamespaceMarker { } }
namespace Welririx.UI.Web.Windows { internal static class NamespaceMarker { } }
namespace Welririx.UI.Web.Thread.Executors { internal static class NamespaceMarker { } }
namespace Welririx.UI.Web.State.Base { internal static class NamespaceMarker { } }
namespace Welririx.UI.Web.Controls.DynamicControls { internal static class NamespaceMarker { } }
namespace Welririx.Search { internal static class SearchNamespaceMarker { } }
