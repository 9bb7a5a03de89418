/*
 * Drives the inspection-type setup screen through SiteClient, creating a type with an index, an
 * observation with two severities, a detail page and a component type, then reopens the screen in
 * a second client to check that each was kept. The theory runs once per asset type, each with a
 * component code that is accepted and one that must be refused. A second test works directly on
 * InspectionType and InspectionTypeComp inside a TempStore scope and checks that a component type
 * belonging to another asset type is not added.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    /// <summary>Sets up an inspection type of asset type 12 (Fire Hydrant) or 21 (Water Main, a Network type) through the setup screen and its panes.</summary>
    public class InspectionTypeSetupTests
    {
        private const string Applet = "Welririx.AssetManagement.AgencyDefined.AgencyAssetInspectionTypeApplet";

        /// <summary>Picks the grid row showing text (the list panes hand the row back to the setup screen).</summary>
        private static string Select(SiteClient c, string grid, string text)
        {
            // Finds the first row whose data-key comes before a value attribute equal to text,
            // without crossing a closing </tr>, so the key and the text belong to the same row.
            // Singleline lets the match span line breaks. The text is inserted into the pattern
            // unescaped, so it must hold no regex metacharacters; codes like T12345678O meet this.
            var m = Regex.Match(c.Html, "data-key=\"(\\d+)\">(?:(?!</tr>).)*?value=\"" + text + "\"", RegexOptions.Singleline);
            Assert.True(m.Success, text + " is not listed");
            // Returns the page after the select post, so callers can assert on it directly.
            return c.Post(null, grid, "select:" + m.Groups[1].Value);
        }

        [Theory]
        [InlineData("12", "Fire Hydrant", "NOZ", "REG")]
        [InlineData("21", "Water Main", "JNT", "REG")]
        public void CreatesAnInspectionTypeWithItsIndexObservationSeveritiesDetailPageAndComponentType(string assetType, string name, string comp, string wrongComp)
        {
            // Ticks modulo 100000000 leaves at most eight digits; for example, ticks ending in
            // 12345678 give T12345678. The suffixes I, O, S1, S2 and D then name the child rows,
            // and the second client finds them by these names.
            string code = "T" + DateTime.Now.Ticks % 100000000;
            using (var c = new SiteClient())
            {
                // Launch returns the page HTML, so seeing the type's name confirms that the
                // argument selected that asset type.
                Assert.Contains(name, c.Launch(Applet, assetType));
                c.Post(null, "btnInspTypes");
                c.AddRow("gInspTypes", "Code", code, "Description", "Test type");
                Assert.Contains(code, Select(c, "gInspTypes", code));

                c.Post(null, "btnIndexes");
                c.AddRow("gIndexes", "Code", code + "I");
                c.Post(null, "btnClose");

                c.Post(null, "btnObservations");
                c.AddRow("gObservations", "ObservationCode", code + "O");
                // The observation must be selected before btnSeverities so that both severities
                // attach to it. The second client repeats this selection before it checks them.
                Assert.Contains(code + "O", Select(c, "gObservations", code + "O"));
                c.Post(null, "btnSeverities");
                c.AddRow("gSeverities", "SeverityCode", code + "S1");
                c.AddRow("gSeverities", "SeverityCode", code + "S2");
                c.Post(null, "btnClose");

                c.Post(null, "btnDetailPages");
                c.Post(null, "btnAdd");
                c.Post(new Dictionary<string, string> { { "ebCode", code + "D" } }, "btnSave");
                Assert.Contains(code + "D", c.Html);
                c.Post(null, "btnClose");

                c.Post(null, "btnCompTypes");
                // The wrong code goes first and must raise a page message. Adding the right code
                // must then show no cell with the wrong one, so the refused row was not kept.
                Assert.Contains("wx-pagemessage", c.AddRow("InspCompTypeGrid", "gridConType", wrongComp));
                Assert.DoesNotContain("<td>" + wrongComp + "</td>", c.AddRow("InspCompTypeGrid", "gridConType", comp));
                Assert.Contains("<td>" + comp + "</td>", c.Html);
            }

            // A new SiteClient has its own cookie container, so the checks below cannot rely on
            // the first client's session.
            using (var c = new SiteClient())
            {
                c.Launch(Applet, assetType);
                c.Post(null, "btnInspTypes");
                Select(c, "gInspTypes", code);
                // Each pane's list is checked from the page its button returns; btnClose goes back
                // to the setup screen before the next pane is opened.
                Assert.Contains(code + "I", c.Post(null, "btnIndexes"));
                c.Post(null, "btnClose");
                Assert.Contains(code + "D", c.Post(null, "btnDetailPages"));
                c.Post(null, "btnClose");
                Assert.Contains("<td>" + comp + "</td>", c.Post(null, "btnCompTypes"));
                c.Post(null, "btnClose");
                c.Post(null, "btnObservations");
                Select(c, "gObservations", code + "O");
                c.Post(null, "btnSeverities");
                Assert.Contains(code + "S1", c.Html);
                Assert.Contains(code + "S2", c.Html);
            }
        }

        [Fact]
        public void AComponentTypeOfAnotherAssetTypeIsNotAdded()
        {
            using (new TempStore())
            {
                // REG is a component type of asset type 11 only; inspection type 2 is of asset type 12.
                var type = new InspectionType { InspectionTypeKey = 2 };
                type.LoadByKey();
                InspectionTypeComp comp = type.ServiceInspectionTypeComp.NewChild();
                comp.ComponentType.Code = "REG";
                Assert.False(comp.Add().IsSuccess);
                var stored = new InspectionTypeCompCollection { InspectionType = 2 };
                stored.Load();
                // The stored collection for inspection type 2 must hold exactly one row after the
                // refused Add.
                Assert.Single(stored);
            }
        }
    }
}
