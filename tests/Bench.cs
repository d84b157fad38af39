using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// One Form1 at a time: the regions share static state, as in the program.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Employee.Tests
{
    /// <summary>
    /// Form1 as Program starts it, on the test's thread, with WndProc open to the tests.
    /// </summary>
    public class TestForm : Form1
    {
        public void PowerBroadcast(int wParam)
        {
            Message message = Message.Create(Handle, 0x0218, (IntPtr)wParam, IntPtr.Zero);
            WndProc(ref message);
        }

        public string Log
        {
            get { return Controls[0].Text; }
        }
    }

    /// <summary>
    /// A folder of the test's own for the install path, the attached devices and the display
    /// server's calls, set up as the installer and Windows would.
    /// </summary>
    public sealed class Bench : IDisposable
    {
        public const string Panel = "3-hid#vid_1308&pid_0003#1";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "vfd-" + Guid.NewGuid().ToString("N"));
        public TestForm Form;

        static Bench()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "vfd-registry"));
        }

        /// <summary>
        /// ini: the label file, else the one shipped beside the program; country: iCountry, else none.
        /// </summary>
        public Bench(string ini = null, string country = null, bool server = false, params string[] devices)
        {
            Directory.CreateDirectory(Path.Combine(Folder, "devices"));
            foreach (string device in devices)
                File.WriteAllText(Device(device), "");
            if (ini != null)
                File.WriteAllText(Path.Combine(Folder, "CountryStr.ini"), ini);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\wow6432node\Shuttle\Employee", "Path", ini != null ? Folder : AppDomain.CurrentDomain.BaseDirectory);
            RegistryKey international = Registry.Users.CreateSubKey(@".DEFAULT\Control Panel\International");
            if (country != null)
                international.SetValue("iCountry", country);
            else
                international.DeleteValue("iCountry", false);
            Environment.SetEnvironmentVariable("STUB_HID_DEVICES", Path.Combine(Folder, "devices"));
            Environment.SetEnvironmentVariable("STUB_DISPLAY_SERVER", server ? Path.Combine(Folder, "server") : null);
            Region.vfdIcon.Value = Region.vfdIcon.Old_Value = 0;
            Region.Showstr = Region.oldShowstr = "";
        }

        public TestForm Start()
        {
            Form = new TestForm();
            Form.Show();
            return Form;
        }

        public void Apply(params string[] lines)
        {
            foreach (string line in lines)
                Region.mediaState.Apply(line);
        }

        public string Device(string name)
        {
            return Path.Combine(Folder, "devices", name);
        }

        public string[] Reports(string device = Panel)
        {
            return File.ReadAllLines(Device(device));
        }

        public void ClearReports()
        {
            File.WriteAllText(Device(Panel), "");
        }

        public string[] ServerCalls()
        {
            string calls = Path.Combine(Folder, "server");
            return File.Exists(calls) ? File.ReadAllLines(calls) : new string[0];
        }

        /// <summary>
        /// Runs the form's messages until the condition holds; false after the time runs out.
        /// </summary>
        public static bool Pump(Func<bool> until, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!until())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// The time in an RTC sync report: second, minute, hour, day of week, day, month, year in
        /// BCD.
        /// </summary>
        public static DateTime RtcTime(string report)
        {
            int[] value = report.Split(' ').Skip(2).Select(b => Convert.ToInt32(b, 16)).Select(b => b / 16 * 10 + b % 16).ToArray();
            DateTime time = new DateTime(2000 + value[6], value[5], value[4], value[2], value[1], value[0]);
            Assert.Equal((int)time.DayOfWeek, value[3]);
            return time;
        }

        /// <summary>
        /// Ends Media Center where a test left it running, so that its VFDTask is over before the
        /// next test, and closes the form.
        /// </summary>
        public void Dispose()
        {
            if (Form == null)
                return;
            if (Region.mediaState.Active)
            {
                Apply("MediaCenter Ended");
                Pump(() => false, 1000);
            }
            Form.Close();
            Form.Dispose();
        }
    }
}
