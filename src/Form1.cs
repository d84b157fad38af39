/*
 * Runs a hidden window that drives the VFD display from Media Center state. On load it opens the
 * HID device and connects the shared MediaState through Region. It then loads the localized
 * display strings from an INI file and wires every region's handlers, which write display text and
 * icon values into Region's static fields. Each Media Center Started event launches a background
 * VFDTask loop that polls those fields and pushes changes through a COM object, falling back to
 * direct VFD calls when a COM call throws. Power-resume codes and two custom wParam codes on
 * WM_POWERBROADCAST reset the device and force the current text to be resent.
 */
using System;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.MediaCenter.Samples.MediaState;
using Microsoft.Win32;

namespace Employee
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set true by the EDITMODE code and false by the MCEMEDIA code in WndProc.
        /// </summary>
        private bool AR_Mode = false;
        /// <summary>
        /// Both are replaced with a new COM object on every send in VFDTask, so nothing is kept
        /// between sends.
        /// </summary>
        private COM.IMediaControl mc;//宣告一個mc連結到Control的指標位置。
        private COM.FilgraphManager graphManager;

        /// <summary>
        /// Windows power-broadcast message; WndProc reads its wParam for the PBT codes below and
        /// also for the custom codes EDITMODE and MCEMEDIA.
        /// </summary>
        private const int WM_POWERBROADCAST = 0x0218;
        private const int PBT_APMSUSPEND = 4;
        private const int PBT_APMSTANDBY = 5;
        private const int PBT_APMRESUMECRITICAL = 6;
        private const int PBT_APMRESUMESUSPEND = 7;
        private const int PBT_APMRESUMESTANDBY = 8;
        private const int EDITMODE = 21;
        private const int MCEMEDIA = 22;

        /// <summary>
        /// Returns 0 when no top-level window has the given title. The code uses this to check for
        /// a window titled XPCTools before showing the clock.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);


        [DllImport("User32.dll")]
        public static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileInt(
           string lpAppName,
           string lpKeyName,
           int nDefault,
           string lpFileName);

        /// <summary>
        /// Returns the number of characters copied into the buffer. A missing or empty key with an
        /// empty default therefore returns 0, which getCountry_VfdStr uses to fall back to section
        /// "0".
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
           string lpAppName,
           string lpKeyName,
           string lpDefault,
           StringBuilder lpReturnedString,
           int nSize,
           string lpFileName);

        [DllImport("kernel32")]
        private static extern bool WritePrivateProfileString(
           string lpAppName,
           string lpKeyName,
           string lpString,
           string lpFileName);



        //====================================================================================
        private string[] CountryStr = new string[14];
        /// <summary>
        /// Direct device interface, used at start-up, on resume, around VFDTask, and as the
        /// fallback when COM calls in VFDTask throw.
        /// </summary>
        VFD vfd = new VFD();
        /// <summary>
        /// Region and its subclasses keep MediaState, the icon value and the display text in static
        /// fields, so all these region objects share one state. This is the instance whose
        /// Initialize creates the MediaState, so it must run first.
        /// </summary>
        Region region = new Region();
        Music_Region music_region = new Music_Region();
        Picture_Region picture_region = new Picture_Region();
        DVD_Region dvd_region = new DVD_Region();
        TV_Region tv_region = new TV_Region();
        TVRecorded_Region tv_recorded_region = new TVRecorded_Region();
        TVRecording_Region tv_recording_region = new TVRecording_Region();
        Video_Region video_region=new Video_Region();
        CD_Region cd_region = new CD_Region();
        Radio_Region radio_region = new Radio_Region();

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters. textBox1 is handed to region before Initialize logs to it.
        /// region.Initialize creates the MediaState that every subclass Initialize subscribes to.
        /// The strings are loaded before any Media Center handler can index CountryStr.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {

            vfd.FindTheHid(this.Handle);
            region.textBox1 = textBox1;
            region.Initialize();
            getCountry_VfdStr();
            music_region.Initialize();
            picture_region.Initialize();
            dvd_region.Initialize();
            tv_region.Initialize();
            tv_recorded_region.Initialize();
            tv_recording_region.Initialize();
            video_region.Initialize();
            cd_region.Initialize();
            radio_region.Initialize();
            Initialize();
            //-----------更新XPC ToolS的RTC時鐘-----------
            int UI = FindWindow(null, "XPCTools");
            // With no XPCTools window open, the display is switched to the clock and synchronized,
            // with a 50 ms pause between the two device calls.
            if (UI == 0)
            {
                vfd.VfdOpenClock();
                Thread.Sleep(50);
                vfd.RtcSyncWatches();
            }
        }
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);//Call base (i.e. Form) WndProc method to 
                                //ensure that other messages are handled correctly.
            switch (m.Msg)
            {
                case WM_POWERBROADCAST:
                    // The inner switch reads wParam; codes not listed pass through with no action.
                    switch ((int)m.WParam)
                    {
                        case PBT_APMRESUMESUSPEND://系統從暫停狀態恢復
                            {
                                // Resume sequence: stop the clock, wait, reopen the device by
                                // window handle, then clear OldStrVFD and Old_Value. On its next
                                // pass VFDTask then resends the current text unless it is empty,
                                // and resends a nonzero icon value. These sleeps run on the UI
                                // thread, so the window is blocked for about one second.
                                vfd.VfdCloseClock();
                                Thread.Sleep(500);
                                vfd.FindTheHid(this.Handle);
                                region.OldStrVFD = "";
                                Thread.Sleep(500);//防止Exception發生，等候VFD準備
                                region.VFDIcon.Old_Value = 0;
                            }
                            break;
                        case PBT_APMRESUMESTANDBY://系統從待命狀態恢復
                            {
                                // Same reset as resuming from suspend.
                                vfd.VfdCloseClock();
                                Thread.Sleep(500);
                                vfd.FindTheHid(this.Handle);
                                region.OldStrVFD = "";
                                Thread.Sleep(500);//防止Exception發生，等候VFD準備
                                region.VFDIcon.Old_Value = 0;
                            }
                            break;
                        //------------------For SwithView to Edit mode----------------------   
                        case EDITMODE:
                            // Shows and syncs the clock, as Form1_Load does when XPCTools is
                            // absent.
                            AR_Mode = true;
                            vfd.VfdOpenClock();
                            Thread.Sleep(50);
                            vfd.RtcSyncWatches();
                            break;
                        case MCEMEDIA:
                            AR_Mode = false;
                            // Leaves clock mode with the same reset used on resume, so a running
                            // VFDTask repaints the Media Center text.
                            vfd.VfdCloseClock();
                            Thread.Sleep(500);
                            vfd.FindTheHid(this.Handle);
                            region.OldStrVFD = "";
                            Thread.Sleep(500);//防止Exception發生，等候VFD準備
                            region.VFDIcon.Old_Value = 0;
                            break;
                        // Suspend, standby and critical resume are received but need no action.
                        case PBT_APMSUSPEND:
                        case PBT_APMSTANDBY:
                        case PBT_APMRESUMECRITICAL:
                            break;
                    }
                    break;
            }
        }

        string RunCmd(string command)
        {
            // Runs the command through cmd /c with no window and returns everything it writes to
            // standard output. ReadToEnd blocks until the process closes that stream.
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.Arguments = "/c " + command;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();

            return p.StandardOutput.ReadToEnd();
        }

        private void getCountry_VfdStr()
        {
            object obj;
            // Section "0" is used when the registry has no iCountry value.
            string CountryID = "0";
            if ((obj = Registry.GetValue(@"HKEY_USERS\.DEFAULT\Control Panel\International", "iCountry", null)) != null)
                CountryID = obj.ToString();
           //=====================================================
            string key;
            // Buffer size in characters for each INI value; longer values are truncated to fit.
            const int bufsize = 1024;
            StringBuilder share = new StringBuilder(bufsize);
            //Get path
            obj = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\wow6432node\Shuttle\Employee", "Path", null);
            // The install Path value must exist. If it is absent, obj is null and ToString throws
            // out of Form1_Load.
            string filename = obj.ToString();
            filename = filename + @"\CountryStr.ini";
            for (int h = 0; h < 14; h++)
            {
                // Keys run from string0 to string13. d1 only sets a minimum of one digit, so h =
                // 13 gives string13. The index order is the order of Region.Str.
                key = String.Format("string{0:d1}", h);
                // A return of 0 means the key is missing or empty in the current section.
                // CountryID then switches to "0" for this key and every later one. For example, if
                // section 886 lacks string5, then string5 to string13 all come from section "0". A
                // key missing there too leaves the string empty.
                if (GetPrivateProfileString(CountryID, key, "", share, bufsize, filename) == 0)
                {
                    CountryID = "0";
                    GetPrivateProfileString(CountryID, key, "", share, bufsize, filename);
                }
                // Each string is stored in this form's CountryStr, which the handlers below use,
                // and also in Region's static CountryStr through the indexer.
                region[h] = CountryStr[h] = share.ToString();
            }
        }
        /// <summary>
        /// Subscribes to Media Center events on the MediaState that region.Initialize created, so
        /// it must run after that call.
        /// </summary>
        private void Initialize()//初始MediaState.dll的電源開始、停止、媒體通道...狀態改變
        {
            region.MediaState.MediaCenter.Started += new EventHandler(OnMediaCenterStarted);
            region.MediaState.MediaCenter.Stopping += new EventHandler(OnMediaCenterStopping);
            region.MediaState.MediaCenter.NavigationChanged += new EventHandler(OnMediaCenterNavigationChanged);
            region.MediaState.MediaCenter.VolumeChanged += new EventHandler(VolumeChanged);
            region.MediaState.MediaCenter.MuteChanged += new EventHandler(MuteChanged);
            region.MediaState.MediaCenter.EjectingChanged += new EventHandler(OnEjectingChanged);
            region.MediaState.MediaCenter.Forwarding +=new EventHandler(OnForwarding);
            region.MediaState.MediaCenter.Pausing +=new EventHandler(OnPausing);
            region.MediaState.MediaCenter.Ended +=new EventHandler(OnMediaCenterEnded);
            region.MediaState.MediaCenter.MediaChanged +=new EventHandler(OnMediaCenterMediaChanged);
            region.MediaState.MediaCenter.Forwarding +=new EventHandler(OnForwarding);
        }

        private void OnMediaCenterStarted(object sender, EventArgs e)
        {
            // Each Started event starts another VFDTask thread, which runs until
            // MediaState.Active is false.
            region.StrVFD = CountryStr[(int)Employee.Region.Str.MCE];
            // The textBox1 log is built newest first by inserting at position 0.
            textBox1.Text = textBox1.Text.Insert(0, "OnMediaCenterStarted" + Environment.NewLine);

            Thread thdVFDTask = new Thread(
                                              new ThreadStart(this.VFDTask));
            //以背景模式執行緒(防止阻塞Thread無法關閉問題)
            thdVFDTask.IsBackground = true;
            //執行這個執行緒(Thread)
            thdVFDTask.Start();
        }
        //-----------------------局部事件處理-VFD TASK----------------------//
        private void OnMediaCenterStopping(object sender, EventArgs e)
        {
           
        }
        private void VolumeChanged(object sender, EventArgs e)
        {
            // Mute is cleared first. Then the Media Center volume is stored in VFDIcon.Volume, and
            // that value is passed to Add.
            region.VFDIcon.Sub(region.VFDIcon.Mute);
            region.VFDIcon.Volume = Convert.ToUInt32(region.MediaState.MediaCenter.Volume);
            region.VFDIcon.Add(region.VFDIcon.Volume);
        }

        private void MuteChanged(object sender, EventArgs e)
        {
            // Muting adds the Mute icon and zeroes Volume; unmuting restores Volume from Media
            // Center. Unlike VolumeChanged, the volume is not passed to Add or Sub here.
            if (region.MediaState.MediaCenter.Mute)
            {
                region.VFDIcon.Add(region.VFDIcon.Mute);
                region.VFDIcon.Volume = 0;
            }
            else
            {
                region.VFDIcon.Sub(region.VFDIcon.Mute);
                region.VFDIcon.Volume = Convert.ToUInt32(region.MediaState.MediaCenter.Volume);
            }
        }

        private void OnEjectingChanged(object sender, EventArgs e)
        {
            // Shows the Eject string on every change of the ejecting state, without checking its
            // new value.
            region.StrVFD = CountryStr[(int)Employee.Region.Str.Eject];
        }


        private void OnMediaCenterNavigationChanged(object sender, EventArgs e)
        {
            // Clears every section icon plus Repeat, Shuffle and Stop before the switch adds at
            // most one section icon for the new navigation.
            region.VFDIcon.Sub(region.VFDIcon.DVD + region.VFDIcon.Music + region.VFDIcon.Pictrue + region.VFDIcon.Radio + region.VFDIcon.Time + region.VFDIcon.TV + region.VFDIcon.Repeat + region.VFDIcon.Shuffle+  region.VFDIcon.Stop);
            // Stays empty for MAIN_RECORDINGTV and for any navigation value not listed, which
            // blanks the display text.
            String temp = "";
            switch (region.MediaState.MediaCenter.Navigation)
                {
                    case MediaStatusPropertyTag.MAIN_DVD:
                        temp = CountryStr[(int)Employee.Region.Str.DVD];
                        region.VFDIcon.Add(region.VFDIcon.DVD);
                        break;
                    case MediaStatusPropertyTag.MAIN_GUIDE:
                        temp = CountryStr[(int)Employee.Region.Str.Guide];
                        break;
                    case MediaStatusPropertyTag.MAIN_MEDIACENTER:
                        temp = CountryStr[(int)Employee.Region.Str.MCE];
                        break;
                    case MediaStatusPropertyTag.MAIN_MUSIC:
                        temp = CountryStr[(int)Employee.Region.Str.Music];
                        region.VFDIcon.Add(region.VFDIcon.Music);
                        break;
                    case MediaStatusPropertyTag.MAIN_PICTURES:
                        temp = CountryStr[(int)Employee.Region.Str.Picture];
                        region.VFDIcon.Add(region.VFDIcon.Pictrue);
                        break;
                    case MediaStatusPropertyTag.MAIN_RADIO:
                        temp = CountryStr[(int)Employee.Region.Str.Radio];
                        region.VFDIcon.Add(region.VFDIcon.Radio);
                        break;
                    case MediaStatusPropertyTag.MAIN_RECORDEDTV:
                        temp = CountryStr[(int)Employee.Region.Str.RecordedShow];
                        region.VFDIcon.Add(region.VFDIcon.TV);
                        break;
                    case MediaStatusPropertyTag.MAIN_TVGUIDEFULLSCREEN:
                        temp = CountryStr[(int)Employee.Region.Str.TV];
                        region.VFDIcon.Add(region.VFDIcon.TV);
                        break;
                    case MediaStatusPropertyTag.MAIN_VIDEOS:
                        temp = CountryStr[(int)Employee.Region.Str.Videos];
                        // Videos shares the DVD icon, just as recorded TV and the full-screen
                        // guide share the TV icon.
                        region.VFDIcon.Add(region.VFDIcon.DVD);
                        break;
                    case MediaStatusPropertyTag.MAIN_CREATECDDVD:
                        temp = CountryStr[(int)Employee.Region.Str.Create_CD_DVD];
                        break;
                    case MediaStatusPropertyTag.MAIN_EJECT:
                        temp = CountryStr[(int)Employee.Region.Str.Eject];
                        break;
                    case MediaStatusPropertyTag.MAIN_PHONE_CALL:
                        temp = CountryStr[(int)Employee.Region.Str.Phone_Call];
                        break;
                    case MediaStatusPropertyTag.MAIN_RECORDINGTV:
                        break;
                }
            // VFDTask sends this text on its next pass if it differs from the last text sent.
            region.StrVFD = temp;
        }

        private void OnForwarding(object sender, EventArgs e)
        {
        }

        private void OnPausing(object sender, EventArgs e)
        {
        }

        private void OnMediaCenterEnded(object sender, EventArgs e)
        {
        }

        private void OnMediaCenterMediaChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Worker loop started by OnMediaCenterStarted. Each pass first recomputes the transport
        /// icons, then sends at most one change. New text takes priority over a new icon value, and
        /// when nothing has changed the loop sleeps 10 ms.
        /// </summary>
        private void VFDTask()
        {
            // The clock is switched off before the loop starts writing text.
            vfd.VfdCloseClock();
            Thread.Sleep(500);//防止Exception發生，等候VFD準備
                
            string apiname = "Media Center";
            string shwstr = "";
            while (region.MediaState.Active)
            {

                // Runs outside the try, so the transport icons are updated before the change
                // checks below.
                Transport();
                
                    try
                    {
                        if (region.StrVFD != region.OldStrVFD)
                        {
                            // A fresh COM object is created, and the application name registered,
                            // on every send. The icon value goes out with the text, but Old_Value
                            // is not updated here. So if the icons changed too, the else-if branch
                            // sends again on the next pass.
                            graphManager = new COM.FilgraphManager();
                            mc = (COM.IMediaControl)graphManager;
                            mc.Put_AP_Name(ref apiname);
                            Thread.Sleep(5);//防止Exception發生，等候VFD準備
                            shwstr = region.StrVFD;
                            mc.Put_AP_ShowString(ref apiname, 1, 1, 1, region.VFDIcon.Value, ref shwstr);
                            // Marked sent only once the server has it, so the catch path resends
                            // the text whenever a COM call failed.
                            region.OldStrVFD = shwstr;

                            // SetText marshals to the UI thread and waits for it.
                            SetText( shwstr + Environment.NewLine);
                        }
                        else if (region.VFDIcon.Value != region.VFDIcon.Old_Value)
                        {
                            // Icon-only change: the same COM sequence resends the current text
                            // with the new icon value, then records that value as sent.
                            graphManager = new COM.FilgraphManager();
                            mc = (COM.IMediaControl)graphManager;
                            mc.Put_AP_Name(ref apiname);
                            Thread.Sleep(5);//防止Exception發生，等候VFD準備
                            shwstr = region.StrVFD;
                            mc.Put_AP_ShowString(ref apiname, 1, 1, 1, region.VFDIcon.Value, ref shwstr);
                            region.VFDIcon.Old_Value = region.VFDIcon.Value;
                            SetText(region.VFDIcon.Value.ToString() + Environment.NewLine);
                        }
                        else
                            Thread.Sleep(10);
                    }
                    catch (Exception)
                    {
                        // Runs when a COM call above threw. If the text branch threw, OldStrVFD
                        // was not yet updated, so the text still differs and is shown directly
                        // through the VFD class. If the icon branch threw, the text matches and
                        // the pending icon value is set directly. Here the sent markers are
                        // updated before the device call.
                        if (region.StrVFD != region.OldStrVFD)
                        {
                            region.OldStrVFD = region.StrVFD;
                            Thread.Sleep(5);//防止Exception發生，等候VFD準備
                            vfd.VfdShowString(region.StrVFD);
                            
                        }
                        else if (region.VFDIcon.Value != region.VFDIcon.Old_Value)
                        {
                            region.VFDIcon.Old_Value = region.VFDIcon.Value;
                            Thread.Sleep(5);//防止Exception發生，等候VFD準備
                            vfd.VfdIconSet(region.VFDIcon.Value);
                        }
                        else
                            Thread.Sleep(10);
                    }
            }
            //================================================================================
            COM.FilgraphManager gm;
            // Unregisters the application name once Media Center is no longer active. Any failure
            // is ignored so the cleanup below still runs.
            try
            {
                gm = new COM.FilgraphManager();
                mc = (COM.IMediaControl)gm;
                mc.Remove_AP(ref apiname);
            }
            catch (Exception)
            {
            }
            //==========================================================
            region.OldStrVFD = region.StrVFD = "";
            // With text and icon state cleared, the next VFDTask starts from nothing. The clock is
            // then restored unless XPCTools is open.
            region.VFDIcon.Value = region.VFDIcon.Old_Value = 0;
            int UI = FindWindow(null, "XPCTools");
            if (UI == 0)
            {
                vfd.VfdOpenClock();
                Thread.Sleep(50);
                vfd.RtcSyncWatches();
            }

        }
        //------------------------------------------------//
        // Thread 交叉存取必須加入安全機制，不然這個例子的他錯誤訊息
        // 「InvalidOperationException was unhandled
        //  Cross-thread operation not valid: Control 'button1' accessed from a thread other than the thread it was created on」
        //------------------------------------------------//
        private delegate void SetTextCallback(string text);//宣告代理
        /// <summary>
        /// Invoke is synchronous, so VFDTask waits until the UI thread has inserted the text. On
        /// the UI thread the text goes straight in, newest first.
        /// </summary>
        private void SetText(string text)//因為尚未Delegate看起來向遞迴。
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.textBox1.InvokeRequired )
            {
                SetTextCallback meth = new SetTextCallback(SetText);

                object[] args = { text };
                this.Invoke(meth, args);
                return;
            }
            textBox1.Text = textBox1.Text.Insert(0, text);
        }
        private void Transport()
        {
            // Called on every VFDTask pass. Transport icons are cleared first, so for navigation
            // values the switch does not list, such as the guide, none of them stays set.
            region.VFDIcon.Sub(region.VFDIcon.Pause + region.VFDIcon.Play + region.VFDIcon.Stop+ region.VFDIcon.Fastford + region.VFDIcon.Rewind);
            //===================DVD======================
            switch (region.MediaState.MediaCenter.Navigation)
            {
                case MediaStatusPropertyTag.MAIN_DVD:
                    SetIcon_Transport(region.MediaState.DVD.MediaControl);
                    break;
                // Under music, both players are checked in turn. If Music and CD are both active,
                // the CD block runs second, so its transport, Repeat and Shuffle state is what
                // remains.
                case MediaStatusPropertyTag.MAIN_MUSIC:
                    if (region.MediaState.Music.Active)
                    {
                        SetIcon_Transport(region.MediaState.Music.MediaControl);//串流音樂是可以隨機的。
                        if (region.MediaState.Music.RepeatSet)
                        {
                            region.VFDIcon.Add(region.VFDIcon.Repeat);
                        }
                        else
                            region.VFDIcon.Sub(region.VFDIcon.Repeat);

                        if (region.MediaState.Music.Shuffle)
                        {
                            region.VFDIcon.Add(region.VFDIcon.Shuffle);
                        }
                        else
                            region.VFDIcon.Sub(region.VFDIcon.Shuffle);
                    }
                    if (region.MediaState.CD.Active)
                    {
                        SetIcon_Transport(region.MediaState.CD.MediaControl);
                        if (region.MediaState.CD.RepeatSet)
                        {
                            region.VFDIcon.Add(region.VFDIcon.Repeat);
                        }
                        else
                            region.VFDIcon.Sub(region.VFDIcon.Repeat);

                        if (region.MediaState.CD.Shuffle)
                        {
                            region.VFDIcon.Add(region.VFDIcon.Shuffle);
                        }
                        else
                            region.VFDIcon.Sub(region.VFDIcon.Shuffle);
                    }
                    break;
                case MediaStatusPropertyTag.MAIN_PICTURES:
                    SetIcon_Transport(region.MediaState.Pictures.MediaControl);
                    break;
                case MediaStatusPropertyTag.MAIN_RADIO:
                    SetIcon_Transport(region.MediaState.Radio.MediaControl);
                    break;
                case MediaStatusPropertyTag.MAIN_RECORDEDTV:
                    SetIcon_Transport(region.MediaState.TVRecorded.MediaControl);
                    break;
                case MediaStatusPropertyTag.MAIN_TVGUIDEFULLSCREEN:
                    SetIcon_Transport(region.MediaState.TV.MediaControl);
                    break;
                case MediaStatusPropertyTag.MAIN_VIDEOS:
                    SetIcon_Transport(region.MediaState.Video.MediaControl);
                    break;
            }
        }
        private void SetIcon_Transport(TransportState transportstate)
        {
            // Clears the five transport icons again and adds the one for the given state.
            // Reversing shows Play, and any state not listed leaves all five clear.
            region.VFDIcon.Sub(region.VFDIcon.Fastford + region.VFDIcon.Rewind + region.VFDIcon.Pause + region.VFDIcon.Play + region.VFDIcon.Stop);
            switch (transportstate)
            {
                case TransportState.Forwarding:
                  region.VFDIcon.Add(region.VFDIcon.Fastford);break;
                case TransportState.Paused:
                  region.VFDIcon.Add(region.VFDIcon.Pause); break;
                case TransportState.Playing:
                  region.VFDIcon.Add(region.VFDIcon.Play); break;
                case TransportState.Rewinding:
                  region.VFDIcon.Add(region.VFDIcon.Rewind);break;
                case TransportState.Reversing:
                  region.VFDIcon.Add(region.VFDIcon.Play); break;
                case TransportState.Stopped:
                  region.VFDIcon.Add(region.VFDIcon.Stop);
                // A stop while in the Pictures section puts the Picture name back as the display
                // text.
                if (region.MediaState.MediaCenter.Navigation == MediaStatusPropertyTag.MAIN_PICTURES)
                {
                    region.StrVFD = CountryStr[(int)Employee.Region.Str.Picture];
                }
                break;
            }
        }
        private void MCE()
        {
        }
        private void CloseMCE()
        {
        }
        private void CloseMCE1()
        {
        }
        private void Form1_Shown(object sender, EventArgs e)
        {
           
            // Hidden as soon as it is shown; with a minimized start and ShowInTaskbar off, the
            // program runs with no visible window.
            this.Hide();
        }
        /// <summary>
        /// The disposed MediaState is the one shared by every region object through Region's static
        /// field.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            //啟用MediaState()建構式的Dispose()方法，讓class結構乾淨。
            region.MediaState.Dispose();
        }

        /// <summary>
        /// Same members in the same order as Region.Str, which the handlers here use for indexing.
        /// Position n names the INI key string n.
        /// </summary>
        public enum Str
        {
            MCE,
            TV,
            DVD,
            Guide,
            Music,
            Picture,
            Videos,
            RecordedShow,
            Radio,
            Unknown,
            Eject,
            Phone_Call,
            Create_CD_DVD,
            Channel,
        }
    }
}
