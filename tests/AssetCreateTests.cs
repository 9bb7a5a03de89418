/*
 * Drives the asset-create applet through a SiteClient session for simple (type 11) and segment
 * (type 31) assets, checking both what the page shows and what the store holds. It also calls
 * Launcher directly inside a TempStore scope to check when the network (type 21) create page can
 * open. It adds network lines straight through IAgencyDefinedAsset components, with no page
 * involved. Each ID built from DateTime.Now.Ticks keeps reruns against a shared site from
 * colliding with earlier data.
 */
using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    public class AssetCreateTests
    {
        /// <summary>
        /// The launch argument that goes with this applet name is the asset type to create: "11",
        /// "21" or "31" below.
        /// </summary>
        private const string Applet = "Welririx.AssetManagement.AgencyDefined.AgencyAssetCreateApplet";

        [Fact]
        public void CreateSimpleAndSegmentAssets()
        {
            // One client carries the whole scenario, so each Post acts on the page the previous
            // step left open.
            using (var c = new SiteClient())
            {
                // Simple (11) at 42 Pine Rd, which has a stored location: the popup asks, Yes copies it.
                string id = "WM-T" + DateTime.Now.Ticks;
                c.Launch(Applet, "11");
                Assert.Contains("<option value=\"FT\">Feet</option>", c.Html);
                c.Post(new Dictionary<string, string> { { "EBUnitID", id }, { "SearchEdit_Street", "42 Pine Rd, Springfield" } }, "btnSave");
                // The save is expected to stop at the location popup rather than finish, because
                // the address has a stored location.
                Assert.EndsWith("AssetLocationPopup.aspx", c.Url.AbsolutePath);
                c.Post(null, "btnYes");
                Assert.Contains("The asset was added:", c.Html);
                Assert.Contains(id, c.Html);
                c.Post(null, "btnView");
                // The field is looked up by the name NameOf returns for EBUnitID, and it must hold
                // the ID that was just saved.
                Assert.Equal(id, c.Fields()[c.NameOf("EBUnitID")]);
                Assert.Equal("NORTH", c.Fields()[c.NameOf("EBArea")]);

                // The same ID again: the message is at the ID box, nothing is saved.
                c.Launch(Applet, "11");
                // This reuses the ID saved above, so this step only works after that save has
                // succeeded.
                c.Post(new Dictionary<string, string> { { "EBUnitID", id }, { "SearchEdit_Street", "" } }, "btnSave");
                Assert.Contains("data-control=\"EBUnitID\">EBUnitID: An asset of this type with this ID already exists.", c.Html);

                // Segment (31): a used segment ID and second ID are refused at the segment ID.
                string line = DateTime.Now.Ticks.ToString();
                c.Launch(Applet, "31");
                c.Post(new Dictionary<string, string> { { "EBAssetID", "RD-5001" }, { "EBSegmentID2", "A" } }, "btnSave");
                Assert.Contains("data-control=\"EBSegmentID\"", c.Html);
                // Only the second ID is posted again, so the expected text below depends on
                // RD-5001 staying in the asset box from the previous post.
                c.Post(new Dictionary<string, string> { { "EBSegmentID2", "T" + line } }, "btnSave");
                Assert.Contains("RD-5001  - T" + line, c.Html);
            }
        }

        [Fact]
        public void AnUnknownAddressOrAValueThatDoesNotConvertIsRefusedAtItsBox()
        {
            using (var c = new SiteClient())
            {
                string id = "WM-R" + DateTime.Now.Ticks;
                c.Launch(Applet, "11");
                c.Post(new Dictionary<string, string> { { "EBUnitID", id }, { "SearchEdit_Street", "999 Nowhere Ln" } }, "btnSave");
                Assert.Contains("data-control=\"acAddress\">acAddress: The address is not known.", c.Html);
                c.Post(new Dictionary<string, string> { { "SearchEdit_Street", "15 Elm St, Springfield" }, { "EBXCoord", "east" } }, "btnSave");
                Assert.Contains("data-control=\"EBXCoord\">EBXCoord: The value is not valid.", c.Html);
                // The value that failed to convert must still be in the box, so the user can
                // correct it.
                Assert.Equal("east", c.Fields()["EBXCoord"]);
                // Neither refused save may leave a row under this ID.
                Assert.Null(SiteClient.StoreRow("Welririx.AssetManagement.Asset", "ID", id));
            }
        }

        [Fact]
        public void ANetworkCreatePageOpensOnlyWithAPurchasedEndpointType()
        {
            using (new TempStore())
            {
                VisualApplet applet;
                // Before type 12 is purchased, the launch is expected to fail with code 4.
                Assert.Equal(4, Launcher.Launch(Applet, "21", out applet).Code);
                // The finally block below undoes this purchase even when an assertion fails.
                AssetTypeList.Purchase(12);
                try
                {
                    Assert.True(Launcher.Launch(Applet, "21", out applet).IsSuccess);
                    // The path starts with what PagePath gives for the applet's namespace:
                    // "Welririx." is dropped and the dots become slashes, giving
                    // /AssetManagement/AgencyDefined.
                    Assert.Equal("/AssetManagement/AgencyDefined/Network/CreateNetworkAsset.aspx", applet.ViewPath);
                }
                finally { AssetTypeList.Purchase(12, false); }
            }
        }

        [Fact]
        public void ANetworkLineBetweenTheSameEndpointsIsAddedOnce()
        {
            using (new TempStore())
            {
                Result first = NewLine().Add();
                // NewLine builds a separate but identical line, so the second Add meets an
                // existing line with the same endpoints and IDs.
                Result again = NewLine().Add();
                Assert.True(first.IsSuccess);
                Assert.Equal(AgencyBaseAsset.IDNotUnique, again.Code);
            }
        }

        /// <summary>
        /// Builds an unsaved type-21 line between assets with keys 102 and 111. The asset type has
        /// to be loaded by key before it is attached.
        /// </summary>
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
