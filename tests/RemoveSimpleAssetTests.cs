using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    /// <summary>Remove a simple asset from service (RemoveSimpleAssetApplet) through the running site.</summary>
    public class RemoveSimpleAssetTests
    {
        private const string Applet = "Welririx.AssetManagement.AgencyDefined.RemoveSimpleAssetApplet";

        /// <summary>
        /// Water meters: the uninstalled WM-5019 is refused; an installed seed meter WM-501x (picked
        /// through the popup) is refused a removal date before its install, then removed with its
        /// removal date and final reading.
        /// </summary>
        [Fact]
        public void RemovesAnInstalledAsset()
        {
            using (var site = new SiteClient())
            {
                site.Launch(Applet, "11,");
                Assert.Contains("Remove Water Meter", site.Html);

                site.Post(new Dictionary<string, string> { { "ebAssetID", "WM-5019" } }, "ebAssetID", "change");
                Assert.Contains("The asset is not installed.", site.Html);

                site.Post(new Dictionary<string, string> { { "ebAssetID", "WM-501" } }, "ebAssetID", "lookup");
                string key = Regex.Match(site.Html, "<tr data-key=\"(\\d+)\"").Groups[1].Value;
                site.Post(null, "gAssets", "select:" + key);
                Assert.Equal("1 Remove Test Way, Springfield", site.Fields()["ebAddress"]);

                var form = new Dictionary<string, string> { { "ebRemovalDate", "2000-01-01" }, { "ebReading", "345.5" } };
                site.Post(form, "btnSave");
                Assert.Contains("The removal date must not be before the installed date.", site.Html);

                form["ebRemovalDate"] = "2024-06-30";
                site.Post(form, "btnSave");
                Assert.Contains("The asset was removed.", site.Html);
                Assert.Equal("1", (string)SiteClient.StoreRow("Welririx.AssetManagement.Asset", "AssetKey", key).Attribute("Address"));
                Assert.Equal("345.5", (string)SiteClient.StoreRow("Welririx.AssetManagement.AgencyDefined.SimpleAgencyAsset", "AssetKey", key).Attribute("TotalUsage"));
                Assert.Equal("2024-06-30T00:00:00", (string)SiteClient.StoreRow("Welririx.AssetManagement.LocationHistory", "Asset", key).Attribute("RemovedDate"));
            }
        }
    }
}
