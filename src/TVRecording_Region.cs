/*
 * Clears the Record icon bit when a TV recording ends, unless a recording is still active.
 */
using System;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Samples.MediaState;


namespace Employee
{
    class TVRecording_Region:Region
    {
        public virtual void Initialize()  
        {
            mediaState.TVRecording.Ended += new System.EventHandler(OnTVRecording_Ended);
        }

        private void OnTVRecording_Ended(object sender, System.EventArgs e)
        {
            // While Active is true the Record bit stays set.
            if (!MediaState.TVRecording.Active)
                VFDIcon.Sub(VFDIcon.Record);

        }

    }
}
