using System;
using System.Collections.Generic;
using Welririx.Core;
using Xunit;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    public class AssetCreateTests
    {
        private const string Applet = "Welririx.AssetManagement.AgencyDefined.AgencyAssetCreateApplet";

        [Fact]
        public void CreateAssetsOfEachClass()
        {
            using (var c = new SiteClient())
            {
                // Simple (11) at 42 Pine Rd, which has a stored location: the popup asks, Yes copies it.
                string id = "WM-T" + DateTime.Now.Ticks;
                c.Launch(Applet, "11");
                Assert.Contains("<option value=\"FT\">Feet</option>", c.Html);
                c.Post(new Dictionary<string, string> { { "EBUnitID", id }, { "SearchEdit_Street", "42 Pine Rd, Springfield" } }, "btnSave");
                Assert.EndsWith("AssetLocationPopup.aspx", c.Url.AbsolutePath);
                c.Post(null, "btnYes");
                Assert.Contains("The asset was added:", c.Html);
                Assert.Contains(id, c.Html);
                c.Post(null, "btnView");
                Assert.Equal(id, c.Fields()[c.NameOf("EBUnitID")]);
                Assert.Equal("NORTH", c.Fields()[c.NameOf("EBArea")]);

                // The same ID again: the message is at the ID box, nothing is saved.
                c.Launch(Applet, "11");
                c.Post(new Dictionary<string, string> { { "EBUnitID", id }, { "SearchEdit_Street", "" } }, "btnSave");
                Assert.Contains("data-control=\"EBUnitID\">EBUnitID: An asset of this type with this ID already exists.", c.Html);

                // Network (21): the same endpoint at both ends is refused; two endpoints are saved.
                c.Launch(Applet, "21");
                c.Post(new Dictionary<string, string> { { "ACAssetFrom", "WM-1001" }, { "ACAssetTo", "WM-1001" } }, "btnSave");
                Assert.Contains("The From and To endpoints are the same asset.", c.Html);
                string line = DateTime.Now.Ticks.ToString();
                c.Post(new Dictionary<string, string> { { "ACAssetTo", "FH-2002" }, { "EBParLineNo", line } }, "btnSave");
                Assert.Contains("(Water Meter) WM-1001 To (Fire Hydrant) FH-2002 # " + line, c.Html);

                // Segment (31): a used segment ID and second ID are refused at the segment ID.
                c.Launch(Applet, "31");
                c.Post(new Dictionary<string, string> { { "EBAssetID", "RD-5001" }, { "EBSegmentID2", "A" } }, "btnSave");
                Assert.Contains("data-control=\"EBSegmentID\"", c.Html);
                c.Post(new Dictionary<string, string> { { "EBSegmentID2", "T" + line } }, "btnSave");
                Assert.Contains("RD-5001  - T" + line, c.Html);
            }
        }

        [Fact]
        public void ANetworkLineBetweenTheSameEndpointsIsAddedOnce()
        {
            using (new TempStore())
            {
                Result first = NewLine().Add();
                Result again = NewLine().Add();
                Assert.True(first.IsSuccess);
                Assert.Equal(AgencyBaseAsset.IDNotUnique, again.Code);
            }
        }

        private static IAgencyDefinedAsset NewLine()
        {
            IAssetType type = ServerApplication.NewComponent<IAssetType>();
            type.AssetType = 21;
            type.LoadByKey();
            IAgencyDefinedAsset line = ServerApplication.NewComponent<IAgencyDefinedAsset>();
            line.AssetType = type;
            line.UnitIDAsset.AssetKey = 102;
            line.UnitID2Asset.AssetKey = 111;
            line.ID = "WM-1002";
            line.ID2 = "FH-2001";
            return line;
        }
    }
}
