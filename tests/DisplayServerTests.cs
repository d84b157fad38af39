using System.Linq;
using Xunit;

namespace Employee.Tests
{
    public class DisplayServerTests
    {
        [Fact]
        public void TextAndIconsGoThroughTheDisplayServer()
        {
            using (Bench bench = new Bench(server: true, devices: Bench.Panel))
            {
                TestForm form = bench.Start();
                bench.Apply("MediaCenter Started", "MediaCenter Navigation MAIN_MUSIC");
                Assert.True(Bench.Pump(() => bench.ServerCalls().Contains("Put_AP_ShowString Media Center 1 1 1 4000000 Music")));
                bench.Apply("MediaCenter Volume 20");
                Assert.True(Bench.Pump(() => bench.ServerCalls().Contains("Put_AP_ShowString Media Center 1 1 1 4000005 Music")));
                Assert.Equal("Put_AP_Name Media Center", bench.ServerCalls()[0]);
                Assert.True(Bench.Pump(() => form.Log.Contains((0x4000005).ToString())));
                Assert.Contains("Music", form.Log);
                Assert.DoesNotContain(bench.Reports(), report => report.StartsWith("00 97") || report.StartsWith("00 74"));
            }
        }

        [Fact]
        public void WithoutTheServerTextAndIconsGoStraightToThePanel()
        {
            using (Bench bench = new Bench(devices: Bench.Panel))
            {
                bench.Start();
                bench.Apply("MediaCenter Started", "MediaCenter Navigation MAIN_MUSIC");
                Assert.True(Bench.Pump(() => bench.Reports().Contains("00 74 00 40 80 c4 00 00 00")));
                Assert.Contains("00 97 4d 75 73 69 63 20 20", bench.Reports());
                Assert.Empty(bench.ServerCalls());
            }
        }

        [Fact]
        public void MediaCenterEndedRemovesItsNameResetsAndOpensTheClock()
        {
            using (Bench bench = new Bench(server: true, devices: Bench.Panel))
            {
                bench.Start();
                bench.Apply("MediaCenter Started", "MediaCenter Navigation MAIN_MUSIC");
                Assert.True(Bench.Pump(() => bench.ServerCalls().Contains("Put_AP_ShowString Media Center 1 1 1 4000000 Music")));
                bench.ClearReports();
                bench.Apply("MediaCenter Ended");
                Assert.True(Bench.Pump(() => bench.Reports().Length == 2));
                Assert.Equal("Remove_AP Media Center", bench.ServerCalls().Last());
                Assert.Equal("", Region.Showstr);
                Assert.Equal(0u, Region.vfdIcon.Value);
                Assert.Equal("00 31 03 00 00 00 00 00 00", bench.Reports()[0]);
                Assert.StartsWith("00 d7 ", bench.Reports()[1]);
            }
        }
    }
}
