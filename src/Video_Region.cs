/*
 * Hooks six video playback events in Initialize. The track-time handler writes the position as
 * hh:mm:ss into StrVFD, but only while Media Center shows video full screen.
 */
using System;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Samples.MediaState;

namespace Employee 
{
    class Video_Region:Region
    {
        /// <summary>
        /// Each call adds a further set of subscriptions, so a repeated call makes every handler
        /// run once per subscription.
        /// </summary>
        public virtual void Initialize()
        {
            mediaState.Video.Playing += new System.EventHandler(OnVideoPlaying);
            mediaState.Video.Started += new System.EventHandler(OnVideoStarted);
            mediaState.Video.Forwarding += new System.EventHandler(OnVideoForwarding);
            mediaState.Video.Stopping += new System.EventHandler(OnVideoStopping);
            mediaState.Video.Ended += new System.EventHandler(OnVideoEnded);
            mediaState.Video.TrackTimeChanged += new System.EventHandler(OnTrackTimeChanged);
        }


        private void OnVideoPlaying(object sender, System.EventArgs e)
        {

        }

        private void OnVideoStarted(object sender, System.EventArgs e)
        {

        }

        private void OnVideoForwarding(object sender, System.EventArgs e)
        {

        }

        private void OnVideoStopping(object sender, System.EventArgs e)
        {

        }

        private void OnVideoEnded(object sender, System.EventArgs e)
        {

        }

        private void OnTrackTimeChanged(object sender, System.EventArgs e)
        {
            // Outside video full screen the handler leaves StrVFD untouched.
            if (mediaState.MediaCenter.Navigation == NavigationType.VideoFullScreen)
            {
                // TrackTime is integral: 7322 gives 7322 / 3600 = 2, 122 % 60 = 2 and 7322 % 60 =
                // 2, so "02:02:02", and 59 gives "00:00:59".
                StrVFD = String.Format("{0:d2}:{1:d2}:{2:d2}", mediaState.Video.TrackTime / 3600, mediaState.Video.TrackTime / 60 % 60, mediaState.Video.TrackTime % 60);
            }
        }


    }
}
