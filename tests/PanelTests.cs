/*
 * These tests drive the VFD panel code against a Bench that stands in for the HID devices, where
 * each device has a file path and every report written to it is recorded as a string of hex bytes.
 * FindPanel gives each test a VFD that has already found the panel. The tests then call the panel
 * methods directly or through TestForm, and compare the recorded reports with the expected bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Employee.Tests
{
    public class PanelTests
    {
        /// <summary>
        /// Asserts that the search succeeds; the window used for the search is disposed straight
        /// away, so later calls cannot depend on it.
        /// </summary>
        static VFD FindPanel()
        {
            VFD vfd = new VFD();
            using (Control window = new Control())
                Assert.True(vfd.FindTheHid(window.Handle));
            return vfd;
        }

        [Fact]
        public void ThePanelIsVendor51cOr1308WithProduct3Or5()
        {
            string[] devices = { "1-vid_046d&pid_0003", "2-vid_1308&pid_0004", "3-vid_051c&pid_0005", "4-vid_1308&pid_0003" };
            using (Bench bench = new Bench(devices: devices))
            {
                FindPanel().VfdClearAll();
                // Of the four devices, only the vid_051c&pid_0005 one is written to.
                Assert.Equal(new[] { 0, 0, 1, 0 }, devices.Select(device => bench.Reports(device).Length));
                // With both matching devices gone, only non-matching ids remain, so the search
                // must fail.
                File.Delete(bench.Device(devices[2]));
                File.Delete(bench.Device(devices[3]));
                using (Control window = new Control())
                    Assert.False(new VFD().FindTheHid(window.Handle));
            }
        }

        [Fact]
        public void ShowStringScrollsOneFrameACharacterPastTwenty()
        {
            using (Bench bench = new Bench(devices: Bench.Panel))
            {
                VFD vfd = FindPanel();
                vfd.VfdShowString("Music");
                // "Music" fits in one frame, so the 11 02 header appears once. The text then goes
                // out in three reports of seven bytes, padded with spaces.
                Assert.Equal(new[] {
                    "00 31 00 00 00 00 00 00 00", "00 11 02 00 00 00 00 00 00",
                    "00 97 4d 75 73 69 63 20 20", "00 97 20 20 20 20 20 20 20", "00 96 20 20 20 20 20 20 20",
                }, bench.Reports());
                bench.ClearReports();
                // 25 characters are padded to 40: 21 frames, the last showing characters 20 to 39.
                vfd.VfdShowString("abcdefghijklmnopqrstuvwxy");
                string[] reports = bench.Reports();
                Assert.Equal(21, reports.Count(report => report == "00 11 02 00 00 00 00 00 00"));
                // The last three reports carry the final frame's text, so the first of them starts
                // at character 20, "u".
                Assert.Equal("00 97 75 76 77 78 79 20 20", reports[reports.Length - 3]);
            }
        }

        [Fact]
        public void IconsGoOutAsFourTaggedBytesAndClearsAsCommands()
        {
            using (Bench bench = new Bench(devices: Bench.Panel))
            {
                VFD vfd = FindPanel();
                VFDIcon icon = new VFDIcon();
                vfd.VfdIconSet(icon.Music | icon.Play | icon.Mute | 5);
                vfd.VfdClearString();
                vfd.VfdClearAll();
                // The four bytes carry the tags 00, 40, 80 and c0 in their top bits; the
                // music-only report in the power test shows the same tags with 00 40 80 c4. The 5
                // that was ORed in lands in the first byte.
                Assert.Equal(new[] { "00 74 05 41 82 c4 00 00 00", "00 51 05 00 00 00 00 00 00", "00 51 06 00 00 00 00 00 00" }, bench.Reports());
            }
        }

        [Fact]
        public void AFailedWriteClosesTheHandleUntilThePanelIsFoundAgain()
        {
            using (Bench bench = new Bench(devices: Bench.Panel))
            {
                VFD vfd = FindPanel();
                File.Delete(bench.Device(Bench.Panel));
                // Deleting the device file makes the write fail, so false comes back.
                Assert.False(vfd.VfdOpenClock());
                bench.ClearReports();
                // The panel is back and opened again, under the closed handle's number as Windows reuses it.
                Assert.True(FindPanel().VfdClearAll());
                bench.ClearReports();
                // The old object still reports failure and writes nothing, even though the
                // reopened panel has the same handle number.
                Assert.False(vfd.VfdOpenClock());
                Assert.Empty(bench.Reports());
                using (Control window = new Control())
                    Assert.True(vfd.FindTheHid(window.Handle));
                Assert.True(vfd.VfdOpenClock());
                Assert.Equal(new[] { "00 31 03 00 00 00 00 00 00" }, bench.Reports());
            }
        }

        [Fact]
        public void PowerMessagesSwitchTheClockAndResendTextAndIcons()
        {
            string[] music = { "00 11 02 00 00 00 00 00 00", "00 97 4d 75 73 69 63 20 20", "00 97 20 20 20 20 20 20 20", "00 96 20 20 20 20 20 20 20", "00 74 00 40 80 c4 00 00 00" };
            using (Bench bench = new Bench(devices: Bench.Panel))
            {
                TestForm form = bench.Start();
                bench.Apply("MediaCenter Started", "MediaCenter Navigation MAIN_MUSIC");
                Assert.True(Bench.Pump(() => bench.Reports().Contains(music[4])));
                // For both of these power values, the clock report 31 00 is sent twice. Then the
                // text and icons of the last state are sent again, which is why the loop waits for
                // the icon report.
                foreach (int resume in new[] { 7, 22 })
                {
                    bench.ClearReports();
                    form.PowerBroadcast(resume);
                    Assert.True(Bench.Pump(() => bench.Reports().Contains(music[4])));
                    Assert.Equal(new[] { "00 31 00 00 00 00 00 00 00", "00 31 00 00 00 00 00 00 00" }.Concat(music), bench.Reports());
                }
                bench.ClearReports();
                // 21 sends the same 31 03 report that VfdOpenClock writes, then a d7 clock report.
                form.PowerBroadcast(21);
                Assert.Equal("00 31 03 00 00 00 00 00 00", bench.Reports()[0]);
                Assert.StartsWith("00 d7 ", bench.Reports()[1]);
            }
        }
    }
}
