/*
 * Shows recorded TV's playback position as hh:mm:ss in StrVFD while Media Center is in recorded-TV
 * full screen; Initialize must run first to hook the track-time event.
 */
using System;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Samples.MediaState;


namespace Employee
{
    class TVRecorded_Region:Region
    {
        /// <summary>
        /// Each call adds another subscription, so calling it twice runs the handler twice per
        /// tick.
        /// </summary>
        public virtual void Initialize()  
        {
            mediaState.TVRecorded.TrackTimeChanged += new System.EventHandler(OnTVRecorded_TrackTimeChanged);
        }


        //Recorded


        private void OnRecordedShowsPlaying(object sender, EventArgs e)
        {

        }

        private void OnRecordedShowsStarted(object sender, EventArgs e)
        {

        }

        private void OnRecordedShowsStopping(object sender, EventArgs e)
        {

        }

        private void OnTVRecorded_Ended(object sender, EventArgs e)
        {

        }

        private void OnTVRecorded_TrackTimeChanged(object sender, EventArgs e)
        {
            // Outside full screen StrVFD keeps its previous text.
            if (mediaState.MediaCenter.Navigation == NavigationType.RecordedTVFullScreen)
            {
                // TrackTime is integral, so 3725 gives 1, 62 % 60 = 2 and 5, formatted "01:02:05";
                // d2 is a minimum width, so 100 hours shows three digits.
                StrVFD = String.Format("{0:d2}:{1:d2}:{2:d2}", mediaState.TVRecorded.TrackTime / 3600, mediaState.TVRecorded.TrackTime / 60 % 60, mediaState.TVRecorded.TrackTime % 60);



            }
        }

    }
}
