/*
 * These tests check TestForm's start-up through Bench. Labels are read from an ini file by country
 * code, with section 0 as a fallback. The panel is picked among several HID devices, its clock is
 * opened and the current time is written. Nothing is sent when a window titled XPCTools is open or
 * when no matching device exists.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Employee.Tests
{
    public class StartTests
    {
        [Fact]
        public void LabelsComeFromTheCountrysSectionThenFromSectionZero()
        {
            // Section 886 defines string0, string1 and string3 but has no string2. The expected
            // labels take Country0 and Country1, then Zero2 onward, so Country3 is never used once
            // the gap is reached.
            string ini = "[0]\n" + string.Concat(Enumerable.Range(0, 14).Select(i => "string" + i + "=Zero" + i + "\n"))
                + "[886]\nstring0=Country0\nstring1=Country1\nstring3=Country3\n";
            using (Bench bench = new Bench(ini, "886"))
            {
                TestForm form = bench.Start();
                Assert.Equal(new[] { "Country0", "Country1" }.Concat(Enumerable.Range(2, 12).Select(i => "Zero" + i)), Region.CountryStr);
                Assert.Contains("Find the VFD", form.Log);
            }
            // No section 999 exists, so all fourteen labels come from section 0.
            using (Bench bench = new Bench(ini, "999"))
            {
                bench.Start();
                Assert.Equal(Enumerable.Range(0, 14).Select(i => "Zero" + i), Region.CountryStr);
            }
        }

        [Fact]
        public void StartPicksThePanelAmongDevicesOpensItsClockAndSyncsTheTime()
        {
            // The last id matches the vendor and product accepted in the panel tests, yet only
            // Bench.Panel may receive reports.
            string[] others = { "1-hid#vid_046d&pid_c31c#1", "2-hid#vid_1308&pid_0004#1", "4-hid#vid_1308&pid_0003#2" };
            using (Bench bench = new Bench(devices: others.Concat(new[] { Bench.Panel }).ToArray()))
            {
                // Allows one second of slack below the start time for the time decoded from the
                // clock report.
                DateTime before = DateTime.Now.AddSeconds(-1);
                bench.Start();
                string[] reports = bench.Reports();
                Assert.Equal(2, reports.Length);
                Assert.Equal("00 31 03 00 00 00 00 00 00", reports[0]);
                Assert.StartsWith("00 d7 ", reports[1]);
                // The time written to the panel must fall between the start of the test and the
                // check.
                Assert.InRange(Bench.RtcTime(reports[1]), before, DateTime.Now);
                Assert.All(others, device => Assert.Empty(bench.Reports(device)));
            }
        }

        [Fact]
        public void StartLeavesTheClockAloneWithTheToolsWindowUpOrNoPanel()
        {
            // While a shown form is titled XPCTools, Start writes no reports.
            using (Form tools = new Form { Text = "XPCTools" })
            using (Bench bench = new Bench(devices: Bench.Panel))
            {
                tools.Show();
                bench.Start();
                Assert.Empty(bench.Reports());
            }
            string[] others = { "1-hid#vid_046d&pid_0003#1", "2-hid#vid_1308&pid_0004#1" };
            using (Bench bench = new Bench(devices: others))
            {
                // A dialog would stop the start here.
                bench.Start();
                Assert.All(others, device => Assert.Empty(bench.Reports(device)));
            }
        }
    }
}
