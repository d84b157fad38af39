// Stand-in for Media Center and the MediaState library of its SDK, which can't be had here; only
// the members that the program uses. Media Center's part is played by status lines on standard
// input, read after Connect(), one change a line: <Session> <Name> [<Value>], say
// "MediaCenter Navigation MAIN_MUSIC", "Music TrackTime 125" or "CD Started".
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using Microsoft.MediaCenter.Samples.MediaState;

namespace Microsoft.MediaCenter
{
    /// <summary>
    /// The full-screen views, as the navigation tags that Media Center reports for them.
    /// </summary>
    public static class NavigationType
    {
        public const MediaStatusPropertyTag TVFullScreen = MediaStatusPropertyTag.MAIN_TVGUIDEFULLSCREEN;
        public const MediaStatusPropertyTag RecordedTVFullScreen = MediaStatusPropertyTag.MAIN_RECORDEDTV;
        public const MediaStatusPropertyTag VideoFullScreen = MediaStatusPropertyTag.MAIN_VIDEOS;
    }
}

namespace Microsoft.MediaCenter.Samples.MediaState
{
    public enum MediaStatusPropertyTag
    {
        MAIN_MEDIACENTER, MAIN_DVD, MAIN_GUIDE, MAIN_MUSIC, MAIN_PICTURES, MAIN_RADIO, MAIN_RECORDEDTV,
        MAIN_RECORDINGTV, MAIN_TVGUIDEFULLSCREEN, MAIN_VIDEOS, MAIN_CREATECDDVD, MAIN_EJECT, MAIN_PHONE_CALL,
    }

    public enum TransportState { Stopped, Paused, Playing, Forwarding, Rewinding, Reversing }

    /// <summary>
    /// One session of Media Center. A property named in a line is set and its ...Changed event
    /// raised; Started and Ended set Active, the transport events MediaControl.
    /// </summary>
    public class SessionState
    {
        public bool Active { get; set; }
        public TransportState MediaControl { get; set; }
        public int TrackTime { get; set; }
        public int TrackDuration { get; set; }

        public event EventHandler Started, Ended, Playing, Pausing, Stopping, Forwarding;
        public event EventHandler MediaChanged, EjectingChanged, VisualizationChanged, TrackTimeChanged;

        /// <summary>
        /// Makes the change and returns the event to raise; throws, changing nothing, when the
        /// name or the value can't be read.
        /// </summary>
        internal string Change(string name, string value)
        {
            PropertyInfo property = GetType().GetProperty(name);
            if (property != null)
            {
                Type type = property.PropertyType;
                property.SetValue(this, type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture), null);
                return name + "Changed";
            }
            switch (name)
            {
                case "Started": Active = true; break;
                case "Ended": Active = false; break;
                case "Playing": MediaControl = TransportState.Playing; break;
                case "Pausing": MediaControl = TransportState.Paused; break;
                case "Stopping": MediaControl = TransportState.Stopped; break;
                case "Forwarding": MediaControl = TransportState.Forwarding; break;
                case "Rewinding": MediaControl = TransportState.Rewinding; break;
                case "Ejecting": return "EjectingChanged";
                case "MediaChanged": case "VisualizationChanged": break;
                default: throw new FormatException("no property or event " + name);
            }
            return name;
        }

        /// <summary>
        /// Raises the event of that name, where the session has one.
        /// </summary>
        internal void Raise(string name)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
            {
                FieldInfo handlers = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (handlers != null)
                {
                    EventHandler handler = (EventHandler)handlers.GetValue(this);
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                    return;
                }
            }
        }
    }

    public class MediaCenterSession : SessionState
    {
        public MediaStatusPropertyTag Navigation { get; set; }
        public int Volume { get; set; }
        public bool Mute { get; set; }

        public event EventHandler NavigationChanged, VolumeChanged, MuteChanged;
    }

    /// <summary>
    /// Music and CD.
    /// </summary>
    public class MusicSession : SessionState
    {
        public bool RepeatSet { get; set; }
        public bool Shuffle { get; set; }

        public event EventHandler RepeatSetChanged, ShuffleChanged;
    }

    public class TVSession : SessionState
    {
        public string Channel { get; set; }
    }

    public class MediaState : IDisposable
    {
        private volatile bool disposed;

        public MediaCenterSession MediaCenter { get; } = new MediaCenterSession();
        public MusicSession Music { get; } = new MusicSession();
        public MusicSession CD { get; } = new MusicSession();
        public SessionState DVD { get; } = new SessionState();
        public SessionState Pictures { get; } = new SessionState();
        public SessionState Radio { get; } = new SessionState();
        public TVSession TV { get; } = new TVSession();
        public SessionState TVRecorded { get; } = new SessionState();
        public SessionState TVRecording { get; } = new SessionState();
        public SessionState Video { get; } = new SessionState();

        /// <summary>
        /// Whether Media Center runs: its Started and Ended.
        /// </summary>
        public bool Active
        {
            get { return MediaCenter.Active; }
        }

        /// <summary>
        /// Starts reading status lines from standard input. Each is applied on this thread,
        /// through its SynchronizationContext, or on the reader's where it has none.
        /// </summary>
        public void Connect()
        {
            SynchronizationContext context = SynchronizationContext.Current;
            Thread reader = new Thread(delegate ()
            {
                string line;
                while (!disposed && (line = Console.In.ReadLine()) != null)
                {
                    string change = line;
                    if (context != null)
                        context.Post(delegate { Apply(change); }, null);
                    else
                        Apply(change);
                }
            });
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>
        /// Applies one status line at once. A line that can't be read is said on standard error
        /// and skipped; after Dispose nothing is applied.
        /// </summary>
        public void Apply(string line)
        {
            if (disposed || line.Trim().Length == 0)
                return;
            string[] part = line.Trim().Split(new char[] { ' ' }, 3);
            SessionState session;
            string raise;
            try
            {
                PropertyInfo property = GetType().GetProperty(part[0]);
                session = property == null ? null : property.GetValue(this, null) as SessionState;
                if (session == null || part.Length < 2)
                    throw new FormatException("expected <Session> <Name> [<Value>]");
                raise = session.Change(part[1], part.Length > 2 ? part[2] : null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("MediaState: skipped \"" + line + "\": " + e.Message);
                return;
            }
            session.Raise(raise);
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}
