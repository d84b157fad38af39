using System;
using System.Reflection;
using Microsoft.MediaCenter.Samples.MediaState;
using Xunit;

namespace Employee.Tests
{
    public class MediaCenterTests
    {
        static readonly VFDIcon Icon = Region.vfdIcon;

        [Fact]
        public void NavigationShowsTheSectionsLabelAndIconOnly()
        {
            var sections = new[] {
                Tuple.Create("MAIN_DVD", "DVD", Icon.DVD), Tuple.Create("MAIN_GUIDE", "Guide", 0u),
                Tuple.Create("MAIN_MEDIACENTER", "Media Center", 0u), Tuple.Create("MAIN_MUSIC", "Music", Icon.Music),
                Tuple.Create("MAIN_PICTURES", "Picture", Icon.Pictrue), Tuple.Create("MAIN_RADIO", "Radio", Icon.Radio),
                Tuple.Create("MAIN_RECORDEDTV", "Recorded Show", Icon.TV), Tuple.Create("MAIN_TVGUIDEFULLSCREEN", "TV", Icon.TV),
                Tuple.Create("MAIN_VIDEOS", "Videos", Icon.DVD), Tuple.Create("MAIN_CREATECDDVD", "Create CD/DVD", 0u),
                Tuple.Create("MAIN_EJECT", "Eject", 0u), Tuple.Create("MAIN_PHONE_CALL", "Phone Call", 0u),
                Tuple.Create("MAIN_RECORDINGTV", "", 0u),
            };
            using (Bench bench = new Bench())
            {
                bench.Start();
                foreach (var section in sections)
                {
                    Icon.Value = Icon.DVD | Icon.Music | Icon.Pictrue | Icon.Radio | Icon.Time | Icon.TV | Icon.Repeat | Icon.Shuffle | Icon.Stop | Icon.Mute | 3;
                    bench.Apply("MediaCenter Navigation " + section.Item1);
                    Assert.Equal(section.Item2, Region.Showstr);
                    Assert.Equal(section.Item3 | Icon.Mute | 3, Icon.Value);
                }
            }
        }

        [Fact]
        public void TransportIconsFollowTheSectionsSession()
        {
            uint transport = Icon.Play | Icon.Pause | Icon.Stop | Icon.Fastford | Icon.Rewind | Icon.Repeat | Icon.Shuffle;
            using (Bench bench = new Bench())
            {
                bench.Start();
                bench.Apply("MediaCenter Started", "MediaCenter Navigation MAIN_MUSIC", "Music Started", "Music Playing", "Music RepeatSet true");
                Assert.True(Bench.Pump(() => (Icon.Value & transport) == (Icon.Play | Icon.Repeat)));
                bench.Apply("Music Shuffle true", "CD Started", "CD Forwarding");
                Assert.True(Bench.Pump(() => (Icon.Value & transport) == Icon.Fastford));
                bench.Apply("MediaCenter Navigation MAIN_PICTURES", "Pictures Playing", "MediaCenter Ejecting");
                Assert.True(Bench.Pump(() => (Icon.Value & transport) == Icon.Play));
                Assert.Equal("Eject", Region.Showstr);
                bench.Apply("Pictures Stopping");
                Assert.True(Bench.Pump(() => Region.Showstr == "Picture" && (Icon.Value & transport) == Icon.Stop));
            }
        }

        [Fact]
        public void VolumeShowsItsLevelAndMuteHoldsItAtZero()
        {
            using (Bench bench = new Bench())
            {
                bench.Start();
                bench.Apply("MediaCenter Volume 20");
                Assert.Equal(5u, Icon.Value);
                bench.Apply("MediaCenter Mute true");
                Assert.Equal(Icon.Mute, Icon.Value);
                bench.Apply("MediaCenter Mute false");
                Assert.Equal(5u, Icon.Value);
                bench.Apply("MediaCenter Mute true", "MediaCenter Volume 100");
                Assert.Equal(12u, Icon.Value);
            }
        }

        [Fact]
        public void EjectingShowsTheEjectLabel()
        {
            using (Bench bench = new Bench())
            {
                bench.Start();
                bench.Apply("MediaCenter Ejecting");
                Assert.Equal("Eject", Region.Showstr);
            }
        }

        [Fact]
        public void MusicAndCdShowTrackTimesInMusicAndTheirIcons()
        {
            using (Bench bench = new Bench())
            {
                bench.Start();
                bench.Apply("MediaCenter Navigation MAIN_DVD", "Music TrackDuration 245", "Music TrackTime 125");
                Assert.Equal("DVD", Region.Showstr);
                bench.Apply("MediaCenter Navigation MAIN_MUSIC", "Music TrackTime 125");
                Assert.Equal("02:05 / 04:05", Region.Showstr);
                bench.Apply("CD TrackDuration 4000", "CD TrackTime 3725");
                Assert.Equal("62:05 / 66:40", Region.Showstr);

                bench.Apply("CD RepeatSet true", "Music Shuffle true");
                Assert.Equal(Icon.Music | Icon.Repeat | Icon.Shuffle, Icon.Value);
                bench.Apply("Music RepeatSet false", "CD Shuffle false");
                Assert.Equal(Icon.Music, Icon.Value);

                // A start turns Play on and Pause and Stop off, whichever were on; a pause swaps Play for Pause.
                bench.Apply("Music Started");
                Assert.Equal(Icon.Music | Icon.Play, Icon.Value);
                bench.Apply("Music Pausing");
                Assert.Equal(Icon.Music | Icon.Pause, Icon.Value);
                bench.Apply("CD Started");
                Assert.Equal(Icon.Music | Icon.Play, Icon.Value);
                bench.Apply("CD Pausing");
                Assert.Equal(Icon.Music | Icon.Pause, Icon.Value);
            }
        }

        [Fact]
        public void FullScreenViewsShowTheChannelOrThePlayTime()
        {
            using (Bench bench = new Bench())
            {
                bench.Start();
                bench.Apply("MediaCenter Navigation MAIN_TVGUIDEFULLSCREEN", "TV Channel 5", "TV TrackTime 1");
                Assert.Equal("TV Channel : 5", Region.Showstr);
                bench.Apply("MediaCenter Navigation MAIN_VIDEOS", "Video TrackTime 3725");
                Assert.Equal("01:02:05", Region.Showstr);
                bench.Apply("MediaCenter Navigation MAIN_RECORDEDTV", "TVRecorded TrackTime 90000");
                Assert.Equal("25:00:00", Region.Showstr);
                bench.Apply("MediaCenter Navigation MAIN_MUSIC", "TV TrackTime 2", "Video TrackTime 2", "TVRecorded TrackTime 2");
                Assert.Equal("Music", Region.Showstr);
            }
        }

        [Fact]
        public void TheRecordIconClearsWhenNoRecordingIsLeft()
        {
            using (Bench bench = new Bench())
            {
                bench.Start();
                SessionState recording = Region.mediaState.TVRecording;
                Icon.Value = Icon.Record;
                // One recording ends while Media Center goes on with another.
                recording.Active = true;
                ((EventHandler)typeof(SessionState).GetField("Ended", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(recording))(recording, EventArgs.Empty);
                Assert.Equal(Icon.Record, Icon.Value);
                bench.Apply("TVRecording Ended");
                Assert.Equal(0u, Icon.Value);
            }
        }

        [Fact]
        public void ClosingTheFormStopsMediaStatesEvents()
        {
            using (Bench bench = new Bench())
            {
                bench.Start().Close();
                bench.Apply("MediaCenter Volume 40");
                Assert.Equal(0u, Icon.Value);
                Assert.Equal(0, Region.mediaState.MediaCenter.Volume);
            }
        }
    }
}
