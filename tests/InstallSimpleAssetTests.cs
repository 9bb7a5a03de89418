using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    /// <summary>Install a simple asset (InstallSimpleAssetApplet) through the running site.</summary>
    public class InstallSimpleAssetTests
    {
        private const string Applet = "Welririx.AssetManagement.AgencyDefined.InstallSimpleAssetApplet";

        /// <summary>
        /// Water meters (type 11, with Usage): picks an uninstalled seed meter WM-400x, is refused at
        /// an unticked 0 reading and at position 1 of "1 Install Test Way" (WM-4004 is there), then
        /// installs it; typing its ID again says it is installed. Fire hydrants (type 12, no Usage)
        /// get a disabled reading box.
        /// </summary>
        [Fact]
        public void InstallsAnUninstalledAssetAtAnAddress()
        {
            using (var site = new SiteClient())
            {
                site.Launch(Applet, "11");
                Assert.Contains("Install Water Meter", site.Html);
                Assert.DoesNotMatch("id=\"ebReading\"[^>]*disabled", site.Html);

                site.Post(new Dictionary<string, string> { { "ebAssetId", "WM-400" } }, "ebAssetId", "lookup");
                string key = Regex.Match(site.Html, "<tr data-key=\"(\\d+)\"").Groups[1].Value;
                site.Post(null, "gAssets", "select:" + key);
                string id = site.Fields()["ebAssetId"];
                Assert.Equal("WM-" + key, id);

                var form = new Dictionary<string, string>
                {
                    { "ebInstalledDate", "2024-05-01" }, { "SearchEdit_Street", "1 Install Test Way, Springfield" },
                    { "ebPosition", "1" }, { "ebServiceStatus", "ACT" }, { "ebReading", "0" }
                };
                site.Post(form, "btnSave");
                Assert.Contains("tick the zero reading", site.Html);
                Assert.DoesNotContain("The asset was installed.", site.Html);

                form["chkZeroReading"] = "true";
                site.Post(form, "btnSave");
                Assert.Contains("Another asset is already installed at this position.", site.Html);
                Assert.DoesNotContain("The asset was installed.", site.Html);

                form["ebPosition"] = (int.Parse(key) - 3998).ToString();
                site.Post(form, "btnSave");
                Assert.Contains("The asset was installed.", site.Html);

                form["ebAssetId"] = id;
                site.Post(form, "ebAssetId", "change");
                Assert.Contains("The asset is already installed.", site.Html);

                // Opened on one asset (WM-1004 at address 5): the asset's type gives the title.
                site.Launch(Applet, "104,5");
                Assert.Contains("Install Water Meter", site.Html);
                Assert.Equal("WM-1004", site.Fields()["ebAssetId"]);

                site.Launch(Applet, "12");
                Assert.Matches("id=\"ebReading\"[^>]*disabled", site.Html);
            }
        }
    }
}
