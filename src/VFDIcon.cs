/*
 * Keeps a 32-bit icon word for the display: fixed single-bit masks name the icons, Add and Sub set
 * or clear those bits, and Volume packs a level into the low byte. VfdIconSet in VFD sends the
 * word as four bytes, keeping each byte's low five bits. Every mask fits that layout: 0x10000000
 * is 0x10 in the top byte, and 0x100 is 0x01 in byte one. Old_Value is a second word that the
 * class never updates itself.
 */
namespace Employee 
{
    public class VFDIcon
    {
        /// <summary>
        /// The masks are static and shared by all instances, while the icon word is per instance.
        /// </summary>
        private static  uint iTime = 0x10000000;
        private static uint iRadio = 0x8000000;
        private static uint iMusic = 0x4000000;
        private static uint iDVD = 0x2000000;
        private static uint iTV = 0x1000000;
        private static uint iPictrue = 0x100000;
        private static uint iRewind = 0x80000;
        private static uint iRecord = 0x40000;
        private static uint iPlay = 0x20000;
        private static uint iPause = 0x10000;
        private static uint iStop = 0x1000;
        private static uint iFastford = 0x800;
        private static uint iRepeat = 0x400;
        private static uint iShuffle = 0x200;
        private static uint iMute = 0x100;
        /// <summary>
        /// ANDing with this clears only the low byte, so the volume is replaced without touching
        /// any icon bits.
        /// </summary>
        private static uint iNot_Volumn = 0xFFFFFF00;
        private uint iIconValue = 0;
        private uint Old_iIconValue = 0;

        public uint Time
        {
            get
            {
                return iTime;
            }

        }
        public uint Radio
        {
            get
            {
                return iRadio;
            }

        }

        public uint Music
        {
            get
            {
                return iMusic;
            }

        }
        public uint DVD
        {
            get
            {
                return iDVD;
            }

        }

        public uint TV
        {
            get
            {
                return iTV;
            }

        }

        public uint Pictrue
        {
            get
            {
                return iPictrue;
            }

        }

        public uint Rewind
        {
            get
            {
                return iRewind;
            }

        }

        public uint Record
        {
            get
            {
                return iRecord;
            }

        }

        public uint Play
        {
            get
            {
                return iPlay;
            }

        }

        public uint Pause
        {
            get
            {
                return iPause;
            }

        }

        public uint Stop
        {
            get
            {
                return iStop;
            }

        }

        public uint Fastford
        {
            get
            {
                return iFastford;
            }

        }

        public uint Repeat
        {
            get
            {
                return iRepeat;
            }

        }

        public uint Shuffle
        {
            get
            {
                return iShuffle;
            }

        }

        public uint Mute
        {
            get
            {
                return iMute;
            }

        }

        public uint Volume
        {
            get
            {
                // After a Volume set this is 0 to 12, but a direct Value set can leave any byte
                // here.
                return (iIconValue & 0xff);
            }

            set
            {
                iIconValue = iIconValue & iNot_Volumn;
                // Maps the input to steps of four, rounded up and capped at 12: 10 gives 13 / 4 =
                // 3, 0 gives 0, and 50 gives 53 / 4 = 13, which is capped to 12.
                if (((value + 3) / 4) < 13)
                {
                    iIconValue |= (value + 3) / 4;
                }
                else iIconValue |= 12;
            }

        }

        public uint Value
        {
            get
            {
                return (iIconValue);
            }

            set
            {
                // This replaces the whole word, including the volume byte.
                iIconValue = value;
            }
        }

        public uint Old_Value
        {
            get
            {
                return (Old_iIconValue);
            }

            set
            {
                Old_iIconValue = value;
            }
        }


        public uint Add(uint IconIn)
        {
            // ORing is idempotent: adding a bit already set leaves the word unchanged.
            iIconValue |= IconIn;
            return iIconValue;
        }

        public uint Sub(uint IconIn)
        {
            // Subtracting from 0xffffffff inverts the mask, so only its bits are cleared: 0x20100
            // with Sub(0x20000) gives 0x100, and clearing an unset bit changes nothing.
            iIconValue &= (0xffffffff - IconIn);
            return iIconValue;
        }


    }

  
}
