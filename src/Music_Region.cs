/*
 * Mirrors Music player events onto the shared icon value and display text. Initialize subscribes
 * to the Music events of the static MediaState and must run after Region.Initialize. Started and
 * Pausing swap the Play and Pause icons, the repeat and shuffle handlers copy those flags, and the
 * track-time handler writes an elapsed / total string while the music section is shown. Form1's
 * Transport also rewrites the transport, Repeat and Shuffle icons on every loop pass while music
 * is active, so these results last only until then.
 */
using System;
using Microsoft.MediaCenter.Samples.MediaState;

namespace Employee
{
    public class Music_Region : Region
    {
        public virtual void Initialize()
        {
            mediaState.Music.Playing+=new EventHandler(OnMusicPlaying);
            mediaState.Music.RepeatSetChanged+=new EventHandler(OnMusicRepeatSetChanged);
            mediaState.Music.ShuffleChanged+=new EventHandler(OnMusicShuffleChanged);
            mediaState.Music.Pausing +=new EventHandler(OnMusicPausing);
            mediaState.Music.Started +=new EventHandler(OnMusicStarted);
            mediaState.Music.Stopping +=new EventHandler(OnMusicStopping);
            mediaState.Music.Forwarding += new EventHandler(OnMusicForwarding);
            mediaState.Music.TrackTimeChanged+=new EventHandler(TrackTimeChanged);
            mediaState.Music.VisualizationChanged+=new EventHandler(VisualizationChanged);
        }

        private void OnMusicStarted(object sender, EventArgs e)
        {
            // Pause and Stop are cleared together as one summed argument before Play is added.
            vfdIcon.Sub(vfdIcon.Pause + vfdIcon.Stop);
            vfdIcon.Add(vfdIcon.Play);
        }
        
        private void OnMusicPausing(object sender, EventArgs e)
        {
            // Swaps Play for Pause; VFDTask sends the change when the icon value differs from the
            // one last sent.
            vfdIcon.Sub(vfdIcon.Play);
            vfdIcon.Add(vfdIcon.Pause);
        }

        private void OnMusicRepeatSetChanged(object sender, EventArgs e)
        {
            // Copies the Music repeat flag onto the shared Repeat icon.
            if (mediaState.Music.RepeatSet)
            {
                vfdIcon.Add(vfdIcon.Repeat);
            }
            else
                vfdIcon.Sub(vfdIcon.Repeat);
        }

        private void OnMusicShuffleChanged(object sender, EventArgs e)
        {
            if (mediaState.Music.Shuffle)
            {
                vfdIcon.Add(vfdIcon.Shuffle);
            }
            else
                vfdIcon.Sub(vfdIcon.Shuffle);
        }

        private void TrackTimeChanged(object sender, EventArgs e)
        {
            if (MediaState.MediaCenter.Navigation == MediaStatusPropertyTag.MAIN_MUSIC)
            {
                // For example, TrackTime 61 and TrackDuration 3600 give "01:01 / 60:00". Minutes
                // are not wrapped into hours, and d2 only sets a minimum width. The string reaches
                // the shared display text only while the music section is shown.
                Region.Showstr = String.Format("{0:d2}:{1:d2}", mediaState.Music.TrackTime / 60, mediaState.Music.TrackTime % 60) + " / " + String.Format("{0:d2}:{1:d2}", mediaState.Music.TrackDuration / 60, mediaState.Music.TrackDuration % 60);
            }

        }

        private void OnMusicStopping(object sender, EventArgs e)
        {
           
        }

        private void OnMusicForwarding(object sender, EventArgs e)
        {
        }

        private void VisualizationChanged(object sender, EventArgs e)
        {
        }

        private void OnMusicPlaying(object sender, EventArgs e)
        {
        }
    }
}
