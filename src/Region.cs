/*
 * Holds the state every region object shares, all in static fields: the MediaState connection, the
 * icon value, the current and last-sent display text, and the 14 localized strings. A write made
 * through one subclass is therefore seen by Form1's VFD loop through any other. Initialize must
 * run once before subclasses subscribe to mediaState.
 */
using System;
using Microsoft.MediaCenter.Samples.MediaState;

namespace Employee
{
    public class Region
    {
        /// <summary>
        /// The order matches INI keys string0 to string13 and the CountryStr indexes. For example,
        /// Eject is 10, so it reads string10.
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
        public static MediaState mediaState ;
        /// <summary>
        /// StrVFD is what the VFD loop shows and OldStrVFD is what it last sent; a mismatch
        /// triggers a send.
        /// </summary>
        public virtual String StrVFD
        {
            get { return Showstr; }
            set { Showstr = value; }
        }
        public virtual String OldStrVFD
        {
            get { return oldShowstr; }
            set { oldShowstr = value; }
        }

        public  void Initialize()
        {
            
            // Creates and connects the one MediaState that every subclass subscribes to.
            mediaState = new MediaState();
            mediaState.Connect();

            // textBox1 must already be set to the form's text box, or this message goes to the
            // default box, which is not on any form.
            textBox1.Text = textBox1.Text.Insert(0, " **********  Find the VFD  ********** " + Environment.NewLine);
        }

        //靜態欄位：沒有實體，直接以 Namespace.Class 直接呼叫。
        public static VFDIcon vfdIcon = new VFDIcon();
        public static String Showstr = "";
        public static String oldShowstr = "";
        public static string[] CountryStr = new string[14];//建立14個字串來存放preMedai文字。

        public virtual MediaState MediaState//屬性 (property：只允許存取一個實體成員。)
        {
            get { return mediaState; }
        }

        /*索引子是一種讓類別或結構物件能夠以陣列方式透過索引運算子進行存取的成員，
         * 而屬性必須使用成員名稱加以存取。
         * */
        public String this[int i]
        {
            get
            {
                // Valid indexes are 0 to 13; any other index throws IndexOutOfRangeException.
                return CountryStr[i];
            }
            set
            {
                CountryStr[i] = value;
            }
        }
        public String GetCountryStr()
        {
            // Index 1 is Str.TV in the enum order.
            return CountryStr[1];
        }
        public virtual VFDIcon VFDIcon//屬性 (property：只允許存取一個實體成員。)
        {
            get { return vfdIcon; }
        }

        public System.Windows.Forms.TextBox textBox1 = new System.Windows.Forms.TextBox();
    }
}
