// Stand-in for the platform: other product namespaces that the module imports but takes no type from.
namespace Welririx.Construction { internal static class NamespaceMarker { } }
namespace Welririx.Parcel { internal static class NamespaceMarker { } }
namespace Welririx.SPEC { internal static class NamespaceMarker { } }
namespace Welririx.OEXML { internal static class NamespaceMarker { } }
namespace Welririx.OEMessageBuilder { internal static class NamespaceMarker { } }
namespace Welririx.ISWSProxy { internal static class NamespaceMarker { } }
namespace Welririx.ForecastModelPrediction { internal static class NamespaceMarker { } }
namespace Welririx.WorkAndAsset.WorkRequestRetire { internal static class NamespaceMarker { } }
