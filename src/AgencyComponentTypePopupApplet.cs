namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>
    /// Popup that lists the component types of one asset type; choosing a row returns the
    /// component type code. InitView(assetType, current) comes from AgencyCodePopupApplet.
    /// </summary>
    public class AgencyComponentTypePopupApplet : AgencyCodePopupApplet
    {
        public AgencyComponentTypePopupApplet()
            : base("ComponentType", "AssetManagement.AgencyDefined", "ComponentType.AssetType.AssetType") { }

        protected override string m_MONIKER { get { return "Welririx.AssetManagement.AgencyDefined.ComponentType"; } }
    }
}
