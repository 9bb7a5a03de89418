/*
 * Exercises the segment definition screen for asset type 31: a search prefilled by ID, adding a
 * row, refusing a duplicate ID, changing a description, refusing to delete a definition in use,
 * and deleting the new row. The second test adds under asset type 32 an ID that is already taken
 * in type 31.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    public class SegmentDefinitionTests
    {
        private const string Applet = "Welririx.AssetManagement.AgencyDefined.SegmentDefinitionApplet";
        /// <summary>
        /// Used as spelled in the page; grid field names take the form grid$key$column.
        /// </summary>
        private const string Grid = "gSegmentDefninition";

        /// <summary>Stored rows of the grid with this ID (the editor row does not count).</summary>
        private static int Rows(SiteClient c, string id)
        {
            // Counts inputs named grid$<digits>$ID with this value. The editor row's name holds
            // _EDITOR_RECORD_ rather than digits, so it is not counted.
            return Regex.Matches(c.Html, Regex.Escape(Grid) + @"\$\d+\$ID"" value=""" + Regex.Escape(id) + @"""").Count;
        }

        [Fact]
        public void MaintainSegmentDefinitionsOfOneType()
        {
            using (var c = new SiteClient())
            {
                // The typed ID prefills the search, which keeps to asset type 31.
                c.Launch(Applet, "true,RD-5002,31");
                // The ID given in the launch arguments must appear in the search box and narrow
                // the list, which is why RD-5001 is absent until the box is cleared.
                Assert.Equal("RD-5002", c.Fields()[c.NameOf("SearchEdit_ebID")]);
                Assert.Equal(1, Rows(c, "RD-5002"));
                Assert.Equal(0, Rows(c, "RD-5001"));
                c.Post(new Dictionary<string, string> { { "SearchEdit_ebID", "" } }, "btnSearch");
                Assert.Equal(1, Rows(c, "RD-5001"));
                Assert.Equal(0, Rows(c, "SW-6001"));

                string id = "T-" + DateTime.Now.Ticks;
                c.AddRow(Grid, "ID", id, "Description", "Test stretch");
                Assert.Equal(1, Rows(c, id));

                c.AddRow(Grid, "ID", "RD-5001", "Description", "Twice");
                Assert.Contains("Segment Definition ID already exists", c.Html);
                // A fresh search drops the refused editor row, so RD-5001 must appear once.
                c.Post(null, "btnSearch");
                Assert.Equal(1, Rows(c, "RD-5001"));

                // Reads the new row's key from its ID field name; both the update and the delete
                // events below need this key.
                string key = Regex.Match(c.Html, Regex.Escape(Grid) + @"\$(\d+)\$ID"" value=""" + id).Groups[1].Value;
                c.Post(new Dictionary<string, string> { { Grid + "$" + key + "$Description", "Changed stretch" } }, Grid, "update:" + key);
                c.Post(null, "btnSearch");
                Assert.Contains("value=\"Changed stretch\"", c.Html);

                string used = Regex.Match(c.Html, Regex.Escape(Grid) + @"\$(\d+)\$ID"" value=""RD-5001""").Groups[1].Value;
                c.Post(null, Grid, "delete:" + used);
                // RD-5001 is in use, so the delete is refused and the row stays.
                Assert.Contains("cannot be deleted because it has been used", c.Html);
                Assert.Equal(1, Rows(c, "RD-5001"));

                c.Post(null, Grid, "delete:" + key);
                c.Post(null, "btnSearch");
                Assert.Equal(0, Rows(c, id));
            }
        }

        [Fact]
        public void ASegmentIDTakenInOneTypeIsFreeInAnother()
        {
            using (new TempStore())
            {
                var seg = new Segment { ID = "RD-5001" };
                seg.AssetType.AssetType = 32;
                // RD-5001 already exists under type 31, so this Add succeeds only because
                // uniqueness is checked within an asset type.
                Assert.True(seg.Add().IsSuccess);
            }
        }
    }
}
