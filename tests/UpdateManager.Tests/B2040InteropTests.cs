/*
 * Checks that InteropRapidcountBUpdateController, fed a 1000-byte image of zeros, reports
 * CONNECTING first, then only UPDATING, and ends at progress 100.
 */
using System.Collections.Generic;
using B2040_Interop;
using Xunit;

namespace UpdateManager.Tests
{
    public class B2040InteropTests
    {
        [Fact]
        public void UpdateReportsConnectingThenUpdatingUpTo100()
        {
            var reports = new List<(string State, int Progress)>();
            using (var controller = new InteropRapidcountBUpdateController(p => reports.Add((p.GetState(), p.GetProgress()))))
            {
                var image = new byte[1000];
                controller.SetFirmwareContent(image, image.Length);
                controller.ProcessUpdate();
                controller.Dispose();
            }

            Assert.Equal("CONNECTING", reports[0].State);
            // GetRange(1, Count - 1) takes every report after the first; with a single report it
            // is empty and Assert.All passes, which is why the count is checked next.
            Assert.All(reports.GetRange(1, reports.Count - 1), r => Assert.Equal("UPDATING", r.State));
            Assert.True(reports.Count > 2);
            Assert.Equal(100, reports[reports.Count - 1].Progress);
        }
    }
}
