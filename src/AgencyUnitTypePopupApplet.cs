namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>
    /// Popup that lists the unit types defined for one asset type; choosing a row returns the
    /// unit type code. InitView(assetType, current) comes from AgencyCodePopupApplet.
    /// </summary>
    public class AgencyUnitTypePopupApplet : AgencyCodePopupApplet
    {
        public AgencyUnitTypePopupApplet()
            : base("UnitType", "AssetManagement", "AssetTypeUnitType.AssetType.AssetType") { }

        protected override string m_MONIKER { get { return "Welririx.AssetManagement.AssetTypeUnitType"; } }
    }
}
