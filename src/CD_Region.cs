/*
 * Keeps the shared display icons and text in step with the CD player. Initialize attaches handlers
 * to the CD events of the static MediaState. The handlers with bodies add or remove Play, Pause,
 * Repeat and Shuffle on the shared VFDIcon, or rewrite the shared display text. Initialize must
 * run after Region.Initialize has created the MediaState, because mediaState is null until then.
 * Form1's VFD loop later sends whatever these handlers leave in the shared static fields.
 */
using System;
using Microsoft.MediaCenter.Samples.MediaState;

namespace Employee
{
    class CD_Region:Region
    {
        public virtual void Initialize()
        {
            mediaState.CD.EjectingChanged += new EventHandler(OnCD_EjectingChanged);
            mediaState.CD.Ended +=new EventHandler(OnCD_Ended);
            mediaState.CD.MediaChanged +=new EventHandler(OnCD_MediaChanged);
            mediaState.CD.Pausing +=new EventHandler(OnCD_Pausing);
            mediaState.CD.Playing +=new EventHandler(OnCD_Playing);
            mediaState.CD.RepeatSetChanged +=new EventHandler(OnCD_RepeatSetChanged);
            mediaState.CD.Started +=new EventHandler(OnCD_Started);
            mediaState.CD.Stopping +=new EventHandler(OnCD_Stopping);
            mediaState.CD.TrackTimeChanged +=new EventHandler(OnCD_TrackTimeChanged);
            mediaState.CD.VisualizationChanged +=new EventHandler(OnCD_VisualizationChanged);
            mediaState.CD.ShuffleChanged += new EventHandler(OnCD_ShuffleChanged);
        }

        private void OnCD_EjectingChanged(object sender, EventArgs e)
        {
           
        }

        private void OnCD_Ended(object sender, EventArgs e)
        {
           
        }

        private void OnCD_MediaChanged(object sender, EventArgs e)
        {
           
        }

        private void OnCD_Pausing(object sender, EventArgs e)
        {
            // Swaps Play for Pause. The device sees the change when Form1's VFD loop finds the
            // icon value differs from the one it last sent.
            vfdIcon.Sub(vfdIcon.Play);
            vfdIcon.Add(vfdIcon.Pause);
        }

        private void OnCD_Playing(object sender, EventArgs e)
        {
           
        }

        private void OnCD_RepeatSetChanged(object sender, EventArgs e)
        {
            // Copies the CD repeat flag onto the Repeat icon. Form1's Transport also reapplies
            // this flag on every loop pass while the music section is shown and the CD is active.
            if (mediaState.CD.RepeatSet)
            {
                vfdIcon.Add(vfdIcon.Repeat);
            }
            else
                vfdIcon.Sub(vfdIcon.Repeat);
        }

        private void OnCD_Started(object sender, EventArgs e)
        {
            // Pause and Stop are passed as one summed argument and cleared together before Play is
            // added.
            vfdIcon.Sub(vfdIcon.Pause + vfdIcon.Stop);
            vfdIcon.Add(vfdIcon.Play);
        }
        
        private void OnCD_Stopping(object sender, EventArgs e)
        {
           
        }

        private void OnCD_TrackTimeChanged(object sender, EventArgs e)
        {
            if (MediaState.MediaCenter.Navigation == MediaStatusPropertyTag.MAIN_MUSIC)
            {
                // Writes straight into the static text that the VFD loop sends. For example,
                // TrackTime 125 and TrackDuration 250 give 125/60 = 2 and 125%60 = 5, so the text
                // is "02:05 / 04:10". This only happens while the music section is shown, so other
                // sections keep their names on the display.
                Region.Showstr = String.Format("{0:d2}:{1:d2}", mediaState.CD.TrackTime / 60, mediaState.CD.TrackTime % 60) + " / " + String.Format("{0:d2}:{1:d2}", mediaState.CD.TrackDuration / 60, mediaState.CD.TrackDuration % 60);

            }
            
        }

        private void OnCD_VisualizationChanged(object sender, EventArgs e)
        {
           
        }
        private void OnCD_ShuffleChanged(object sender, EventArgs e)
        {
            // Copies the CD shuffle flag onto the Shuffle icon; Transport in Form1 reapplies it on
            // each loop pass under music.
            if (mediaState.CD.Shuffle)
            {
                vfdIcon.Add(vfdIcon.Shuffle);
            }
            else
                vfdIcon.Sub(vfdIcon.Shuffle);
        }

        
    }
}
