using System;
using System.Collections.Generic;
using Xunit;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    public class UpdateInspectionTests
    {
        private const string Applet = "Welririx.AssetManagement.AgencyDefined.UpdateInspectionApplet";

        [Fact]
        public void ViewEditAndSaveAnInspectionOfEachClass()
        {
            using (var c = new SiteClient())
            {
                // Each class's view opens on the Information tab, and every tab loads its own view.
                foreach (string insp in new[] { "8001", "8002", "8003" })
                {
                    c.Launch(Applet, insp);
                    Assert.Contains(">" + insp + "</span>", c.Html);
                    foreach (string tab in new[] { "Schedules", "Usage", "Safety", "Comments", "Attachments", "Information" })
                    {
                        c.Post(null, "tpInspection", tab);
                        Assert.DoesNotContain("wx-error", c.Html);
                        Assert.Contains("_" + tab + "_content_", c.Html);
                    }
                }
                Assert.Contains("assetLengthEditBox", c.Html);

                // An edited completed date and crew are stored.
                string crew = "Crew " + Guid.NewGuid().ToString("N").Substring(0, 6);
                c.Post(new Dictionary<string, string> { { "completedDateEditBox", "2024-09-03" }, { "crewEditBox", crew } }, "saveButton");
                Assert.Contains("The inspection was saved.", c.Html);
                c.Launch(Applet, "8003");
                Assert.Equal("2024-09-03", c.Fields()[c.NameOf("completedDateEditBox")]);
                Assert.Equal(crew, c.Fields()[c.NameOf("crewEditBox")]);

                // The Usage tab lists the index values the inspection recorded.
                c.Post(null, "tpInspection", "Usage");
                Assert.Contains("<td>Pavement condition index</td><td>65</td>", c.Html);

                // An observation added from this screen is stored on the inspection and listed.
                c.Launch(Applet, "8001");
                c.Post(null, "addObsButton");
                c.Post(new Dictionary<string, string> { { "ebObsCode", "LEAK" }, { "ebSevCode", "LOW" }, { "ebQuantity", "2" }, { "ebComments", crew } }, "btnSave");
                Assert.Contains("<td>LEAK</td><td>LOW</td><td>2</td><td>" + crew + "</td>", c.Html);
                c.Launch(Applet, "8001");
                Assert.Contains("<td>" + crew + "</td>", c.Html);

                // An unknown inspection number gives a message.
                c.Launch(Applet, "99999");
                Assert.Contains("There is no inspection 99999.", c.Html);
            }
        }
    }
}
