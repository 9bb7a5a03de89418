/*
 * Tests the inspection lookup screen, covering the list for each asset type, narrowing by
 * scheduled date range and by inspection number, the inspection-type popup, and deletion from the
 * grid. A second test works at store level and checks that deleting an Inspection also removes its
 * sample units, observations and index history rows.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Data;
using Xunit;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    public class LookupInspectionTests
    {
        private const string Applet = "Welririx.AssetManagement.AgencyDefined.LookupInspectionApplet";

        /// <summary>
        /// Matches the whole attribute, closing quote included, so 800 would not match a row keyed
        /// 8001.
        /// </summary>
        private static bool Lists(SiteClient c, int number) { return c.Html.Contains("data-key=\"" + number + "\""); }

        [Fact]
        public void LookUpNarrowAndDeleteInspectionsOfOneType()
        {
            using (var c = new SiteClient())
            {
                // Each class lists only the inspections of its own asset type.
                foreach (var t in new[] { new[] { 21, 8002, 8001 }, new[] { 31, 8003, 8002 }, new[] { 11, 8001, 8003 } })
                {
                    // Each triple is an asset type, an inspection it must list and one it must
                    // not; for example, type 21 lists 8002 but not 8001. The last pass leaves the
                    // screen on type 11, which the filter steps below depend on.
                    c.Launch(Applet, t[0].ToString());
                    c.Post(null, "btnSearch");
                    Assert.True(Lists(c, t[1]));
                    Assert.False(Lists(c, t[2]));
                }

                // The date range and the number narrow the list.
                c.Post(new Dictionary<string, string> { { "srSchedDate$from", "2024-06-01" }, { "srSchedDate$to", "2024-09-30" } }, "btnSearch");
                Assert.True(Lists(c, 8001));
                Assert.False(Lists(c, 8004));
                // Blanking both dates leaves only the number filter in effect.
                c.Post(new Dictionary<string, string> { { "srSchedDate$from", "" }, { "srSchedDate$to", "" }, { "ebInspNum", "8004" } }, "btnSearch");
                Assert.True(Lists(c, 8004));
                Assert.False(Lists(c, 8001));

                // The popup lists the type's inspection types and fills the type box with the one picked.
                c.Post(new Dictionary<string, string> { { "ebInspNum", "" } }, "inspTypeEditBox", "lookup");
                Assert.Contains("<td>ANNUAL</td>", c.Html);
                Assert.DoesNotContain("<td>CCTV</td>", c.Html);
                // select:1 picks the row keyed 1, which the next assert expects to be ANNUAL.
                // NameOf resolves the box's full field name.
                c.Post(null, "gInspTypes", "select:1");
                Assert.Equal("ANNUAL", c.Fields()[c.NameOf("inspTypeEditBox")]);

                // Delete removes the inspection for good.
                c.Post(null, "btnSearch");
                c.Post(null, "gLookupInsp", "delete:8004");
                Assert.DoesNotContain("wx-error", c.Html);
                // Relaunching and searching again rebuilds the list, so 8004 being absent shows
                // the delete was stored.
                c.Launch(Applet, "11");
                c.Post(null, "btnSearch");
                Assert.True(Lists(c, 8001));
                Assert.False(Lists(c, 8004));
            }
        }

        [Fact]
        public void DeletingAnInspectionDeletesItsSampleUnitsObservationsAndIndexValues()
        {
            using (new TempStore())
            {
                var insp = new Inspection { InspectionNumber = 3 };
                Assert.True(insp.LoadByKey().IsSuccess);
                Assert.True(insp.Delete().IsSuccess);
                // FindRow returns null when no row matches; all four tables are checked for
                // inspection number 3.
                Assert.Null(Store.FindRow("Welririx.AssetManagement.AgencyDefined.Inspection", "InspectionNumber", "3"));
                Assert.Null(Store.FindRow("Welririx.AssetManagement.AgencyDefined.InspectionSampleUnit", "Inspection", "3"));
                Assert.Null(Store.FindRow("Welririx.AssetManagement.AgencyDefined.AgencyInspectionObservation", "Inspection", "3"));
                Assert.Null(Store.FindRow("Welririx.AssetManagement.AgencyDefined.IndexHistory", "Inspection", "3"));
            }
        }
    }
}
