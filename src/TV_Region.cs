/*
 * Sets StrVFD to the current live-TV channel on each track-time tick in TV full-screen mode;
 * Initialize hooks that single event.
 */
using System;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Samples.MediaState;

namespace Employee
{
    class TV_Region:Region
    {
        public virtual void Initialize()
        {
            // Subscribing again on a second call would run the handler twice per tick.
            mediaState.TV.TrackTimeChanged += new System.EventHandler(OnTVTrackTimeChanged);
        }


        private void OnTVPlaying(object sender, System.EventArgs e)
        {

        }

        private void OnTVStarted(object sender, System.EventArgs e)
        {

        }

        private void OnTVStopping(object sender, System.EventArgs e)
        {

        }

        private void OnTVEnded(object sender, System.EventArgs e)
        {

        }

     

        private void OnTVTrackTimeChanged(object sender, System.EventArgs e)
        {
            // In other navigation states StrVFD is left unchanged.
            if (MediaState.MediaCenter.Navigation == NavigationType.TVFullScreen)
            {
                // The text is rebuilt on every tick, even when the channel has not changed, using
                // the channel's default string form.
                StrVFD = "TV Channel : " + mediaState.TV.Channel;
            }
        }


        private void OnTVMediaChanged (object sender, System.EventArgs e)
        {

        }
    }


  
}
