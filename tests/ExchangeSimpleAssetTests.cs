using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    /// <summary>Exchange a simple asset (ExchangeSimpleAssetApplet) through the running site.</summary>
    public class ExchangeSimpleAssetTests
    {
        private const string Applet = "Welririx.AssetManagement.AgencyDefined.ExchangeSimpleAssetApplet";
        private const string Asset = "Welririx.AssetManagement.Asset";
        private const string Simple = "Welririx.AssetManagement.AgencyDefined.SimpleAgencyAsset";

        /// <summary>
        /// Of the seed water meters WM-5000/WM-5001, the installed one (picked through the popup) is
        /// exchanged for the other: an exchange date before its install is refused, then the old one
        /// is removed with its final reading and expired by JSMITH (picked in the employee search),
        /// and the new one is installed at its address. Each run swaps the pair back.
        /// </summary>
        [Fact]
        public void ExchangesTheInstalledAssetForAnUninstalledOne()
        {
            using (var site = new SiteClient())
            {
                site.Launch(Applet, "11,");
                Assert.Contains("Exchange Water Meter", site.Html);

                site.Post(new Dictionary<string, string> { { "ebRemovableAssetId", "WM-500" } }, "ebRemovableAssetId", "lookup");
                string oldKey = Regex.Match(site.Html, "<tr data-key=\"(\\d+)\"").Groups[1].Value;
                site.Post(null, "gAssets", "select:" + oldKey);
                Assert.Equal("WM-" + oldKey, site.Fields()["ebRemovableAssetId"]);
                Assert.Equal("1 Exchange Test Way, Springfield", site.Fields()["ebRemovableAssetAddress"]);
                string newKey = oldKey == "5000" ? "5001" : "5000";
                site.Post(new Dictionary<string, string> { { "ebInstallableAssetId", "WM-" + newKey } }, "ebInstallableAssetId", "change");

                var form = new Dictionary<string, string>
                {
                    { "ebExchangeDate", "2000-01-01" }, { "ebRemovableAssetReading", "1600.5" }, { "ebRemovableAssetServiceStatus", "OOS" },
                    { "ebInstallableAssetReading", "0" }, { "chkInstallableAssetZeroReading", "true" }, { "ebInstallableServiceStatus", "ACT" }
                };
                site.Post(form, "btnSave");
                Assert.Contains("The exchange date must be after the old asset&#39;s installed date.", site.Html);

                form["ebExchangeDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                form["chkExpireAsset"] = "true";
                site.Post(form, "chkExpireAsset", "click");
                Assert.Equal("ADMIN", site.Fields()["ebExpiredBy"]);
                // The asset popup closed without a pick keeps the picked asset and its expire details.
                site.Post(null, "ebRemovableAssetId", "lookup");
                site.Post(null, "btnCancel");
                Assert.Equal("ADMIN", site.Fields()["ebExpiredBy"]);
                site.Post(null, "ebExpiredBy", "lookup");
                site.Post(null, "gResults", "select:2");
                Assert.Equal("JSMITH", site.Fields()["ebExpiredBy"]);
                form["ebExpiredDate"] = "2099-12-31";
                site.Post(form, "btnSave");
                Assert.Contains("The assets were exchanged.", site.Html);

                Assert.Equal("1", (string)SiteClient.StoreRow(Asset, "AssetKey", oldKey).Attribute("Address"));
                Assert.Equal("2", (string)SiteClient.StoreRow(Asset, "AssetKey", oldKey).Attribute("ExpiredBy"));
                Assert.Equal("2099-12-31T00:00:00", (string)SiteClient.StoreRow(Simple, "AssetKey", oldKey).Attribute("ExpireDate"));
                Assert.Equal("1600.5", (string)SiteClient.StoreRow(Simple, "AssetKey", oldKey).Attribute("TotalUsage"));
                Assert.Equal("5000", (string)SiteClient.StoreRow(Asset, "AssetKey", newKey).Attribute("Address"));
                Assert.Equal("1", (string)SiteClient.StoreRow(Simple, "AssetKey", newKey).Attribute("ServiceStatus"));

                // Opened on one asset: the one now installed is the one to exchange.
                site.Launch(Applet, newKey);
                Assert.Contains("Exchange Water Meter", site.Html);
                Assert.Equal("WM-" + newKey, site.Fields()["ebRemovableAssetId"]);
            }
        }
    }
}
