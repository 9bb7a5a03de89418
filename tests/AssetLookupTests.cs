using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    public class AssetLookupTests
    {
        private const string Applet = "Welririx.AssetManagement.AgencyDefined.AgencyAssetLookupApplet";

        [Fact]
        public void LookUpAssetsOfOneTypeWithTheUnitTypePopup()
        {
            using (var c = new SiteClient())
            {
                // Each class searches only its own type: the other seeded type of that class stays out.
                foreach (var t in new[] { new[] { "21", "WMN-3001", "STP-4001" }, new[] { "31", "RD-5001", "SW-6001" }, new[] { "11", "WM-1001", "FH-2001" } })
                {
                    c.Launch(Applet, t[0]);
                    c.Post(null, "btnSearch");
                    Assert.Contains("<td>" + t[1] + "</td>", c.Html);
                    Assert.DoesNotContain("<td>" + t[2] + "</td>", c.Html);
                }

                // The unit-type popup lists the type's unit types; the chosen one fills the box and narrows the list.
                c.Post(null, "gdSearchTabPane", "Criteria");
                c.Post(null, "EBUnitType", "lookup");
                Assert.DoesNotContain("<td>STD</td>", c.Html);
                string key = Regex.Match(c.Html, @"data-key=""(\d+)""><td>COM</td>").Groups[1].Value;
                c.Post(null, "gUnitTypes", "select:" + key);
                Assert.Equal("COM", c.Fields()[c.NameOf("EBUnitType")]);
                c.Post(null, "btnSearch");
                Assert.Contains("<td>WM-1002</td>", c.Html);
                Assert.DoesNotContain("<td>WM-1001</td>", c.Html);

                c.Launch(Applet, "999");
                Assert.Contains("data-code=\"3\">Error 3: The asset type is not valid.", c.Html);
            }
        }
    }
}
