/*
 * Runs the inspection screens through a SiteClient and reads the results back from the rendered
 * HTML with regular expressions. On a water meter it picks an observation and severity, adds a
 * sample unit and an index value, and saves. The store rows are then checked for links between
 * them: the observation points at the sample unit's key, and the child rows at the inspection
 * number. A second test only checks that an inspection type's instruction text is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    public class CreateInspectionTests
    {
        /// <summary>
        /// Prefix shared by the applet names and the store type names used with StoreRow.
        /// </summary>
        private const string Module = "Welririx.AssetManagement.AgencyDefined.";

        /// <summary>Codes in the first cell of each row of the page's results grid.</summary>
        private static List<string> Codes(SiteClient c)
        {
            // Only rows that carry a data-key count. For <tr
            // data-key="7"><td>LEAK</td><td>HIGH</td>, the result is "LEAK".
            return Regex.Matches(c.Html, @"<tr data-key=""[^""]*""><td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }

        private static string RowKey(SiteClient c, string cells)
        {
            // cells is put into the pattern as it is, so any regex characters in it take effect.
            // The key of the first matching row is returned, or "" when no row matches.
            return Regex.Match(c.Html, @"<tr data-key=""([^""]*)"">" + cells).Groups[1].Value;
        }

        [Fact]
        public void CreateAnInspectionWithASampleUnitAndAnObservation()
        {
            using (var c = new SiteClient())
            {
                // Water meters (asset type 11); saving without an inspection type asks for one.
                c.Launch(Module + "CreateInspectionApplet", "11");
                c.Post(null, "saveButton");
                Assert.Contains("data-control=\"inspType\">inspType: A value is required.", c.Html);

                // Severities of all the type's observations when no code is given.
                c.Post(new Dictionary<string, string> { { "inspType", "ANNUAL" } }, "btnSevSearch");
                // A code repeats once for each of its severities, so Distinct is applied, and
                // OrderBy makes the check independent of grid order.
                Assert.Equal(new[] { "DMG", "LEAK" }, Codes(c).Distinct().OrderBy(x => x));
                c.Post(null, "btnCancel");

                // The observation search lists only the type's codes; LEAK is picked.
                c.Post(null, "btnObsSearch");
                // No Distinct here: each observation code is expected to appear exactly once.
                Assert.Equal(new[] { "DMG", "LEAK" }, Codes(c).OrderBy(x => x));
                c.Post(null, "gObservations", "select:" + RowKey(c, "<td>LEAK</td>"));

                // Its severities only; HIGH is picked into the new observation row.
                c.Post(null, "btnSevSearch");
                Assert.Equal(new[] { "LEAK" }, Codes(c).Distinct());
                c.Post(null, "gSeverities", "select:" + RowKey(c, "<td>LEAK</td><td>HIGH</td>"));
                // HIGH must land in the editor record of the observation grid, which is the row
                // that AddRow below commits.
                Assert.Equal("HIGH", c.Fields()["gridObservations$_EDITOR_RECORD_$gridSevCode"]);

                // U1 ties this observation to the sample unit numbered U1 in the next row.
                c.AddRow("gridObservations", "gridQuantity", "3", "gridObsUnit", "U1");
                c.AddRow("gridSampleUnits", "gridUnitNumber", "U1", "gridLength", "4", "gridWidth", "2.5");
                // The area is computed as length × width: 4 × 2.5 = 10.
                Assert.Contains("value=\"10\"", c.Html);
                // The first update link of the index grid gives the row index N, and the posted
                // field name is built from it as gridIndexes$N$gridIndexValue.
                string index = Regex.Match(c.Html, @"gridIndexes\|update:(\d+)").Groups[1].Value;
                c.Post(new Dictionary<string, string> { { "gridIndexes$" + index + "$gridIndexValue", "7" } }, "gridIndexes", "update:" + index);

                // The random description is what StoreRow uses to find this inspection afterwards.
                string description = "Insp " + Guid.NewGuid().ToString("N").Substring(0, 8);
                c.Post(new Dictionary<string, string> { { "ACAsset", "WM-1001" }, { "description", description } }, "saveButton");

                // The inspection is stored with its sample unit, observation and index value.
                XElement insp = SiteClient.StoreRow(Module + "Inspection", "Description", description);
                string number = (string)insp.Attribute("InspectionNumber");
                // The inspection stores asset 101, which the test expects to be the key of
                // WM-1001.
                Assert.Equal("101", (string)insp.Attribute("Asset"));
                XElement unit = SiteClient.StoreRow(Module + "InspectionSampleUnit", "Inspection", number);
                Assert.Equal("10", (string)unit.Attribute("Area"));
                XElement obs = SiteClient.StoreRow(Module + "AgencyInspectionObservation", "Inspection", number);
                Assert.Equal((string)unit.Attribute("SampleKey"), (string)obs.Attribute("SampleUnit"));
                Assert.Equal("3", (string)obs.Attribute("Quantity"));
                Assert.Equal("7", (string)SiteClient.StoreRow(Module + "IndexHistory", "Inspection", number).Attribute("Value"));

                // The update screen opens on it.
                Assert.DoesNotContain("CreateInspection", c.Url.ToString());
                // The inspection number from the store must appear on the page the save leads to.
                Assert.Contains(">" + number + "</span>", c.Html);
            }
        }

        [Fact]
        public void ShowTheInstructionsOfAnInspectionType()
        {
            using (var c = new SiteClient())
            {
                c.Launch(Module + "OpenInstructionApplet", "1");
                Assert.Contains("Check the register, seals and box for damage and leaks.", c.Html);
            }
        }
    }
}
