using System;
using System.Collections.Generic;
using Xunit;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    public class AssetInfoViewerTests
    {
        private const string Applet = "Welririx.AssetManagement.AgencyDefined.AgencyAssetInfoViewerApplet";
        private const string Link = "Welririx.AssetManagement.AgencyDefined.AgencyLinkComponent";

        private static string Value(SiteClient c, string id)
        {
            return c.Fields()[c.NameOf(id)];
        }

        /// <summary>
        /// Asset 3001 (a water meter with no address) moves to 42 Pine Rd, whose stored location differs
        /// from the one entered: the second location popup's "use address location" saves the stored one.
        /// Hydrant 111 gets a component link, and network asset 121 saves a new unit type.
        /// </summary>
        [Fact]
        public void ViewEditAndPageThroughSimpleAssets()
        {
            using (var c = new SiteClient())
            {
                c.Launch(Applet, "101");
                c.Post(null, "TPViewer", "tpInOutMains");
                Assert.Contains("<td>WMN-3001</td>", c.Html);

                c.Launch(Applet, "3001");
                Assert.Contains("<legend>Water Meter</legend>", c.Html);
                Assert.Equal("WM-3001", Value(c, "EBUnitID"));
                // No address first, so that the move below changes it even on a site already tested.
                c.Post(new Dictionary<string, string> { { "SearchEdit_Street", "" } }, "btnSave");
                c.Post(new Dictionary<string, string> { { "EBUnitDesc", "Moved meter" }, { "SearchEdit_Street", "42 Pine Rd, Springfield" }, { "EBArea", "EAST" } }, "btnSave");
                Assert.Contains("AssetLocationInfoPopup2.aspx", c.Url.AbsolutePath);
                Assert.Equal("EAST", Value(c, "EBEquipArea"));
                c.Post(null, "Button2");

                c.Launch(Applet, "3001");
                Assert.Equal("Moved meter", Value(c, "EBUnitDesc"));
                Assert.Equal("NORTH", Value(c, "EBArea"));
                Assert.Equal("L-100", Value(c, "EBLocation"));
                Assert.Equal("1000.5", Value(c, "EBXCoord"));

                c.Post(new Dictionary<string, string> { { "EBUnitID", "WM-1001" } }, "btnSave");
                Assert.Contains("An asset of this type already has this ID.", c.Html);

                c.Post(null, "btnNext");
                Assert.NotEqual("WM-3001", Value(c, "EBUnitID"));
                Assert.NotEqual("WM-1001", Value(c, "EBUnitID"));

                // A component link takes the component type of the asset's type: VLV on a hydrant (12) is
                // component type 5; REG is a water meter's only, and is refused.
                string valve = "Valve " + DateTime.Now.Ticks;
                c.Launch(Applet, "111");
                c.Post(null, "TPViewer", "tpComponents");
                c.AddRow("gcLinkComponent", "gcCode", "VLV", "gcDescription", valve);
                Assert.Equal("5", (string)SiteClient.StoreRow(Link, "Description", valve).Attribute("ComponentType"));
                c.AddRow("gcLinkComponent", "gcCode", "REG", "gcDescription", valve + " R");
                Assert.Contains("No component type REG.", c.Html);
                Assert.Null(SiteClient.StoreRow(Link, "Description", valve + " R"));

                // A network asset keeps the unit type saved with it.
                c.Launch(Applet, "121");
                c.Post(new Dictionary<string, string> { { "EBUnitType", "DI8" } }, "btnSave");
                c.Launch(Applet, "121");
                Assert.Equal("DI8", Value(c, "EBUnitType"));
            }
        }
    }
}
