/*
 * Drives a small topmost overlay window that reacts to mouse input. Window_Loaded hooks WndProc
 * into the window's messages, registers the window for raw input, sets a 4-second hide timer and
 * writes the window handle to the registry. WndProc takes 0xFF raw-input messages and checks the
 * device name for two vendor/product ID pairs. From there it either draws a forward or back button
 * image or hands the report to a model handler; a 0xFFFF message instead shows a profile image
 * picked by wParam. Each model handler hex-formats one report value, posts it on to a window whose
 * handle is stored in the registry, and, based on the last four hex digits, draws DPI digits,
 * shows a profile image or starts a program bound to a profile and button. The Regkey field,
 * refreshed by SetRegKey, and the OSD timer are the state these paths share, and the registry
 * value OSD (TRUE or FALSE) decides whether the overlay stays up.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Resources;
using System.Security.Principal;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Input;

namespace VelvoFen
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    /// 

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Writable key at the mouse settings root, replaced by a fresh key on every SetRegKey
        /// call. The model handlers read their &lt;model&gt;Handle values through it, WndProc reads
        /// OSD through it, and Window_Loaded writes OSDHandle through it. The launch helpers
        /// declare a local variable with the same name, so they never replace this field.
        /// </summary>
        private RegistryKey Regkey;

        /// <summary>
        /// Each CreateSubKey step makes sure that level exists before the next line opens it, so a
        /// fresh user profile ends with Software\PelbeRex\GAMING MOUSE open for writing. The model
        /// handlers read their window handles from this field, so it must be set, as Window_Loaded
        /// does, before any input arrives.
        /// </summary>
        private void SetRegKey()
        {
            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.CreateSubKey("PelbeRex");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.CreateSubKey("GAMING MOUSE");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            // Opened with writable set to true because Window_Loaded writes OSDHandle through the
            // key this line leaves in the field; a read-only key would make that SetValue throw.
            Regkey = Regkey.OpenSubKey("GAMING MOUSE", true);
        }



        /// <summary>
        /// White brush passed with every image to LabelSet.BackGround. It is created once and
        /// shared by all labels, so changing it here changes the colour argument for every image
        /// the overlay draws.
        /// </summary>
        private System.Windows.Media.SolidColorBrush Color1 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));

        /// <summary>
        /// Resets the overlay before each new event. It re-applies Topmost, then hides all five
        /// inner panels (FDPI, NFDPI, PollingG, Profile, BF), so the caller can reveal only the
        /// panel it fills. GRID, the outer container, is not touched here; every caller sets its
        /// visibility itself.
        /// </summary>
        private void HiddenOSD()
        {

            // Setting Topmost to false and then back to true makes WPF apply the topmost state
            // again, which places the window back on top rather than leaving it behind other
            // topmost windows.
            this.Topmost = false;
            this.Topmost = true;
            FDPI.Visibility = System.Windows.Visibility.Hidden;
            NFDPI.Visibility = System.Windows.Visibility.Hidden;
            PollingG.Visibility = System.Windows.Visibility.Hidden;
            Profile.Visibility = System.Windows.Visibility.Hidden;
            BF.Visibility = System.Windows.Visibility.Hidden;
        }

       /// <summary>
       /// Hide timer shared by WndProc and OSD_Tick. Window_Loaded gives it a 4-second interval and
       /// the OSD_Tick handler. Each Stop followed by Start restarts the countdown, so the overlay
       /// stays up for 4 seconds after the latest event that restarted it.
       /// </summary>
       private System.Windows.Threading.DispatcherTimer OSD = new System.Windows.Threading.DispatcherTimer();


        /// <summary>
        /// Builds the XAML tree first, so every named label exists, then ends the application if
        /// another process with the same name is already running. Only the first copy keeps
        /// receiving input and showing the overlay.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // GetProcessesByName includes the current process, so a count above 1 means another
            // copy exists. Shutdown only requests the exit, so the constructor still returns
            // normally after this call.
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Draws one digit image onto a label. D must be decimal text: Convert.ToInt16 throws
        /// FormatException on anything else, and numbers outside 0–9 match no case and leave the
        /// label as it was. isTH only matters for 0, where true clears the background so a leading
        /// zero stays blank and false draws the 0 image. For 1–9 the flag is ignored.
        /// </summary>
        private void PathDPIValuePic(Label Item, string D, bool isTH)
        {
            switch (Convert.ToInt16(D))
            {

                case 0:
                    if (isTH)
                    {
                        Item.Background = null;
                    }
                    else
                    {
                        MainPage.LabelSet.BackGround(Item, new Uri("pack://application:,,,/Resources/0.png"), Color1);
                    }
                    break;
                case 1:
                    MainPage.LabelSet.BackGround(Item, new Uri("pack://application:,,,/Resources/1.png"), Color1);

                    break;
                case 2:
                    MainPage.LabelSet.BackGround(Item, new Uri("pack://application:,,,/Resources/2.png"), Color1);
                                 
                    break;
                case 3:
            MainPage.LabelSet.BackGround(Item, new Uri("pack://application:,,,/Resources/3.png"), Color1);
                                 
                    break;
                case 4:
                    MainPage.LabelSet.BackGround(Item, new Uri("pack://application:,,,/Resources/4.png"), Color1);
                                   
                    break;
                case 5:
            MainPage.LabelSet.BackGround(Item, new Uri("pack://application:,,,/Resources/5.png"), Color1);
                                 
                    break;
                case 6:
                    MainPage.LabelSet.BackGround(Item, new Uri("pack://application:,,,/Resources/6.png"), Color1);
                     
                    break;
                case 7:
                    MainPage.LabelSet.BackGround(Item, new Uri("pack://application:,,,/Resources/7.png"), Color1);
              
                    break;
                case 8:
                    MainPage.LabelSet.BackGround(Item, new Uri("pack://application:,,,/Resources/8.png"), Color1);
                  
                    break;
                case 9:
                    MainPage.LabelSet.BackGround(Item, new Uri("pack://application:,,,/Resources/9.png"), Color1);     
                    break;
            }
        }

        /// <summary>
        /// Looks up, and optionally starts, the program bound to one button of one profile of one
        /// model. It makes sure the root and model subkeys exist, reopens the model subkey
        /// read-only and reads the value named Profile{profile}Button{key}App; for example, profile
        /// 1 and key 3 read Profile1Button3App. It returns that text, or an empty string when the
        /// value is absent. With Run false it only reads the binding.
        /// </summary>
        private String RunApp(Int32 profile, Int32 key, Boolean Run, string ModelName)
        {
            // Declares a local variable with the same name as the field, so this lookup never
            // replaces the key the model handlers and WndProc rely on.
            RegistryKey Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.CreateSubKey("PelbeRex");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.CreateSubKey("GAMING MOUSE");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.OpenSubKey("GAMING MOUSE", true);





            // Creates the model subkey on first use, so the read-only OpenSubKey a few lines down
            // finds it even for a model that has never stored a binding.
            Regkey = Regkey.CreateSubKey(ModelName);

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.OpenSubKey("GAMING MOUSE", true);
            // Opened without the writable flag because this path only reads the binding value.
            Regkey = Regkey.OpenSubKey(ModelName);
            string appdir = "";
            // When the value is missing, both the read and the launch are skipped and appdir stays
            // an empty string, which is what the caller receives.
            if (Regkey.GetValue("Profile" + profile + "Button" + key + "App") != null)
            {
                appdir = Regkey.GetValue("Profile" + profile + "Button" + key + "App").ToString();

                try
                {

                    if (Run == true)
                    {
                        // Hands the stored text straight to Process.Start. A failure such as a
                        // path that no longer exists raises a SystemException subclass, which the
                        // empty catch below swallows, so a button press never throws out of the
                        // message hook.
                        Process.Start(appdir);
                    }
                }
                catch (SystemException e)
                {
                }
            }
            // The path is returned whether or not the start succeeded, so the return value alone
            // does not tell the caller that a program ran.
            return appdir;
        }

        /// <summary>
        /// Same lookup as RunApp for one fixed model subkey, but profile and button arrive packed
        /// into a single code: code − 0x80 = profile × 11 + button. For example, 0x80 + 25 = 153
        /// gives button 25 % 11 = 3 and profile 25 / 11 = 2, so the value read is
        /// Profile2Button3App.
        /// </summary>
        private String BLACKV2RunApp(Int32 profile, Boolean Run)
        {
            // The button must be computed before profile is overwritten on the next line; swapping
            // the two lines would take the remainder of the already divided value. Codes below
            // 0x80 give negative parts because C# % and / keep the sign: 0x7F gives button −1 and
            // profile 0.
            int key = (profile - 0x80) % 11;
            profile = (profile - 0x80) / 11;

            RegistryKey Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.CreateSubKey("PelbeRex");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.CreateSubKey("GAMING MOUSE");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.OpenSubKey("GAMING MOUSE", true);

            Regkey = Regkey.CreateSubKey("BLACK V2");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.OpenSubKey("GAMING MOUSE", true);
            Regkey = Regkey.OpenSubKey("BLACK V2");
            string appdir = "";
            // The value name is built twice, once for the null test and once for the read, and
            // both must stay identical; otherwise the test and the read look at different buttons.
            if (Regkey.GetValue("Profile" + profile + "Button" + key + "App") != null)
            {
                appdir = Regkey.GetValue("Profile" + profile + "Button" + key + "App").ToString();

                try
                {

                    if (Run == true)
                    {
                        Process.Start(appdir);
                    }
                }
                catch (SystemException e)
                {
                }
            }
            return appdir;
        }

        /// <summary>
        /// Second copy of the packed-code launcher, differing only in the model subkey it creates
        /// and reads. With 11 codes per profile, buttons run from 0 to 10 for codes at or above
        /// 0x80.
        /// </summary>
        private String VENTUSRunApp(Int32 profile, Boolean Run)
        {
            // Code 0x80 itself gives 0 for both parts and reads Profile0Button0App; code 0x8A
            // (138) gives 10, so it reads button 10 of profile 0.
            int key = (profile - 0x80) % 11;
            profile = (profile - 0x80) / 11;

            RegistryKey Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.CreateSubKey("PelbeRex");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.CreateSubKey("GAMING MOUSE");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.OpenSubKey("GAMING MOUSE", true);

            // Creating the model subkey here is what keeps the OpenSubKey below from returning
            // null on a profile where this model has no bindings yet.
            Regkey = Regkey.CreateSubKey("VENTUS");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.OpenSubKey("GAMING MOUSE", true);
            Regkey = Regkey.OpenSubKey("VENTUS");
            string appdir = "";
            if (Regkey.GetValue("Profile" + profile + "Button" + key + "App") != null)
            {
                appdir = Regkey.GetValue("Profile" + profile + "Button" + key + "App").ToString();

                try
                {

                    if (Run == true)
                    {
                        Process.Start(appdir);
                    }
                }
                catch (SystemException e)
                {
                }
            }
            return appdir;
        }

        /// <summary>
        /// Third copy of the packed-code launcher, for its own model subkey. The series of
        /// CreateSubKey calls means the read-only OpenSubKey at the end finds every level even on a
        /// fresh user profile.
        /// </summary>
        private String THERONRunApp(Int32 profile, Boolean Run)
        {
            // Example: code 0x8B (139) is 11 above 0x80, so the remainder gives button 0 and the
            // quotient gives profile 1, reading Profile1Button0App.
            int key = (profile - 0x80) % 11;
            profile = (profile - 0x80) / 11;

            RegistryKey Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.CreateSubKey("PelbeRex");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.CreateSubKey("GAMING MOUSE");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.OpenSubKey("GAMING MOUSE", true);

            Regkey = Regkey.CreateSubKey("THERON");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.OpenSubKey("GAMING MOUSE", true);
            Regkey = Regkey.OpenSubKey("THERON");
            string appdir = "";
            if (Regkey.GetValue("Profile" + profile + "Button" + key + "App") != null)
            {
                appdir = Regkey.GetValue("Profile" + profile + "Button" + key + "App").ToString();

                try
                {

                    if (Run == true)
                    {
                        Process.Start(appdir);
                    }
                }
                catch (SystemException e)
                {
                }
            }
            return appdir;
        }

        /// <summary>
        /// Fourth copy of the packed-code launcher, for the last model subkey. As in the others,
        /// Run false returns the stored path without starting anything, and an absent value returns
        /// an empty string.
        /// </summary>
        private String L10MRunApp(Int32 profile, Boolean Run)
        {
            // Example: code 0x95 (149) is 21 above 0x80, giving button 21 % 11 = 10 and profile 21
            // / 11 = 1, the last button slot of profile 1 under this 11-per-profile packing.
            int key = (profile - 0x80) % 11;
            profile = (profile - 0x80) / 11;

            RegistryKey Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.CreateSubKey("PelbeRex");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.CreateSubKey("GAMING MOUSE");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.OpenSubKey("GAMING MOUSE", true);

            Regkey = Regkey.CreateSubKey("Level 10 M");

            Regkey = Microsoft.Win32.Registry.CurrentUser;
            Regkey = Regkey.OpenSubKey("Software", true);
            Regkey = Regkey.OpenSubKey("PelbeRex", true);
            Regkey = Regkey.OpenSubKey("GAMING MOUSE", true);
            Regkey = Regkey.OpenSubKey("Level 10 M");
            string appdir = "";
            if (Regkey.GetValue("Profile" + profile + "Button" + key + "App") != null)
            {
                appdir = Regkey.GetValue("Profile" + profile + "Button" + key + "App").ToString();

                try
                {

                    if (Run == true)
                    {
                        Process.Start(appdir);
                    }
                }
                catch (SystemException e)
                {
                }
            }
            return appdir;
        }

        /// <summary>
        /// Handles the 12-hex-digit report format. After resetting the panels it shows GRID, posts
        /// the report on to another window if that window's handle is stored, then branches on the
        /// last four digits: A303 draws DPI, A203 a profile image, and A503 launches a bound
        /// program. Character layout: 0–1 flag byte, 2–3 Y byte, 4–5 X byte, 6–7 level or profile,
        /// 8–11 tag.
        /// </summary>
        private void VENTUSZOSD(ArrayList[] Data)
        {
            HiddenOSD();
            GRID.Visibility = System.Windows.Visibility.Visible;


            // X12 writes the integer as uppercase hex, zero-padded to at least 12 digits. For
            // example, 0x01323201A303 becomes 01323201A303: flag 01, Y 32, X 32, level 01, tag
            // A303. A wider value gives more digits, which the next step trims.
            string getRawData = string.Format("{0:X12}", Data[3][0]);

            if (getRawData.Length > 12)
            {
                // Keeps the rightmost 12 digits so every fixed offset below, and the tag in the
                // last four characters, line up for any input width.
                getRawData = getRawData.Substring(getRawData.Length - 12, 12);

            }
            if (getRawData.Length > 6)
            {

                // Posts only when another program has stored its window handle under this name.
                // The stored text is parsed back with Convert.ToInt64, so it must be a decimal
                // number.
                if (Regkey.GetValue("VENTUSZHandle") != null)
                {
                    // Posts message 0xFF with wParam set to the tag read as hex and lParam set to
                    // characters 2–7 read as hex. For 01323201A303 that is wParam 0xA303 and
                    // lParam 0x323201 (Y, X and level bytes). The post happens before the tag is
                    // tested, so launch and profile reports are forwarded too.
                    MainPage.NativeMethods.PostMessage((IntPtr)Convert.ToInt64(Regkey.GetValue("VENTUSZHandle")), 0xFF, (IntPtr)Convert.ToInt32(getRawData.Substring(getRawData.Length - 4, 4), 16), (IntPtr)Convert.ToInt32(getRawData.Substring(2, 6), 16));

                }
                // A303 selects the DPI readout. X and Y become five-character strings so each
                // character can feed one digit label, from FD0 to FD4 or the XFD/YFD rows.
                if (getRawData.Substring(getRawData.Length - 4, 4) == "A303")
                {


                    String X;
                    String Y;
                    // The X byte at characters 4–5 goes to A95_225PathSliderValue together with
                    // ReturnBitData of the flag byte at index 0; the result, times 100, is the
                    // number displayed.
                    X = (MainPage.Functions.A95_225PathSliderValue(Convert.ToInt32(getRawData.Substring(4, 2), 16), MainPage.Functions.ReturnBitData(Convert.ToByte(getRawData.Substring(0, 2), 16), 0)) * 100).ToString();
                    // Left-pads with zeros to five characters, so 3200 becomes 03200 and digit
                    // positions always count from the left of a five-wide field.
                    while (X.Length < 5)
                    {
                        X = "0" + X;
                    }

                    // Y uses the byte at characters 2–3 and index 1 of the same flag byte, so the
                    // two axes can differ both in value and in flag.
                    Y = (MainPage.Functions.A95_225PathSliderValue(Convert.ToInt32(getRawData.Substring(2, 2), 16), MainPage.Functions.ReturnBitData(Convert.ToByte(getRawData.Substring(0, 2), 16), 1)) * 100).ToString();
                    while (Y.Length < 5)
                    {
                        Y = "0" + Y;
                    }

                    // Compared as numbers, so padding has no effect. Equal axes show one combined
                    // readout (FLV level image, digits FD0–FD4); different axes show the NFLV
                    // image and separate XFD and YFD rows.
                    if (Convert.ToInt32(X) == Convert.ToInt32(Y))
                    {

                        // The level characters 6–7 are read as decimal text, not hex. For 00–09
                        // the two readings agree, hex letters in them would make the parse throw,
                        // and values 00–03 pick FLV1–FLV4 while others leave FLV unchanged.
                        switch (Convert.ToInt16(getRawData.Substring(6, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV3.png"), Color1);





                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV4.png"), Color1);




                                break;
                        }
                        FDPI.Visibility = System.Windows.Visibility.Visible;

                        // Leading-digit rule for five digits. With 00, both first labels go blank.
                        // With a leading 1, FD1 passes false, so a 0 second digit is still drawn
                        // and 10000 reads 1 0 0 0 0. Otherwise a leading 0 is blanked and the
                        // second digit drawn, so 03200 reads 3200.
                        if (X.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), true);
                        }
                        else if (X.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), true);
                        }
                        // The last three digits always draw, zeros included, so 00200 shows blank,
                        // blank, 2, 0, 0 rather than a bare 2.
                        PathDPIValuePic(FD2, X.Substring(2, 1), false);
                        PathDPIValuePic(FD3, X.Substring(3, 1), false);
                        PathDPIValuePic(FD4, X.Substring(4, 1), false);

                    }
                    else
                    {
                        // Same decimal level decoding as the combined readout, but drawn on NFLV,
                        // the level image of the split readout.
                        switch (Convert.ToInt16(getRawData.Substring(6, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV4.png"), Color1);



                                break;

                        }
                        NFDPI.Visibility = System.Windows.Visibility.Visible;

                        if (X.Substring(0, 2) == "00")
                        {
                            // The X row follows the same leading-digit rule as the combined
                            // readout, applied to the XFD labels.
                            PathDPIValuePic(XFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, X.Substring(1, 1), true);
                        }
                        else if (X.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(XFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, X.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(XFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, X.Substring(1, 1), true);
                        }
                        // Y gets its own leading-digit check, so the two rows can blank a
                        // different number of labels; for example, X 00800 blanks two labels while
                        // Y 12000 blanks none.
                        if (Y.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(YFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, Y.Substring(1, 1), true);
                        }
                        else if (Y.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(YFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, Y.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(YFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, Y.Substring(1, 1), true);
                        }

                        // The tens of thousands and thousands are settled above; these six calls
                        // draw the remaining three digits of each axis, zeros included.
                        PathDPIValuePic(XFD2, X.Substring(2, 1), false);
                        PathDPIValuePic(XFD3, X.Substring(3, 1), false);
                        PathDPIValuePic(XFD4, X.Substring(4, 1), false);

                        PathDPIValuePic(YFD2, Y.Substring(2, 1), false);
                        PathDPIValuePic(YFD3, Y.Substring(3, 1), false);
                        PathDPIValuePic(YFD4, Y.Substring(4, 1), false);
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "A203")
                {
                    // Profile is made visible before its image is chosen, so an index outside
                    // 00–04 shows it with whatever image it last held.
                    Profile.Visibility = System.Windows.Visibility.Visible;

                    // Profile index from characters 6–7, read as decimal text; 00–04 select P1–P5.
                    switch (Convert.ToInt32(getRawData.Substring(6, 2)))
                    {
                        case 0x00:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P1.png"), Color1);
                            break;
                        case 0x01:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P2.png"), Color1);
                            break;
                        case 0x02:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P3.png"), Color1);
                            break;
                        case 0x03:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P4.png"), Color1);
                            break;
                        case 0x04:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P5.png"), Color1);
                            break;
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "A503")
                {
                    // Profile comes from offset 6 and button from offset 4, both as hex bytes.
                    // They name the registry value RunApp reads under the "VENTUSZ" subkey.
                    RunApp((Convert.ToInt32(getRawData.Substring(6, 2), 16)), (Convert.ToInt32(getRawData.Substring(4, 2), 16)), true, "VENTUSZ");
                }
            }
        }

        /// <summary>
        /// Handles the ten-hex-digit format used by most handlers here: characters 0–1 Y byte, 2–3
        /// X byte, 4–5 level or profile, 6–9 tag. The tags are the same three as in the 12-digit
        /// handler. X and Y pass through A95PathSliderValue and are shown with four digits, so FD0,
        /// XFD0 and YFD0 are cleared instead of drawn.
        /// </summary>
        private void VENTUSXOSD(ArrayList[] Data)
        {

            HiddenOSD();
            GRID.Visibility = System.Windows.Visibility.Visible;



            // X10 pads to at least ten hex digits; for example, 0x0A0A01A303 becomes 0A0A01A303: Y
            // 0A, X 0A, level 01, tag A303.
            string getRawData = string.Format("{0:X10}", Data[3][0]);

            if (getRawData.Length > 10)
            {
                // Trims to the rightmost ten digits so the tag is always characters 6–9.
                getRawData = getRawData.Substring(getRawData.Length - 10, 10);

            }
            if (getRawData.Length > 4)
            {
                if (Regkey.GetValue("VENTUSXHandle") != null)
                {

                    // lParam takes characters 2–7, here the X byte, the level byte and the first
                    // tag byte: 0A0A01A303 posts wParam 0xA303 and lParam 0x0A01A3.
                    MainPage.NativeMethods.PostMessage((IntPtr)Convert.ToInt64(Regkey.GetValue("VENTUSXHandle")), 0xFF, (IntPtr)Convert.ToInt32(getRawData.Substring(getRawData.Length - 4, 4), 16), (IntPtr)Convert.ToInt32(getRawData.Substring(2, 6), 16));
                }
                if (getRawData.Substring(getRawData.Length - 4, 4) == "A303")
                {


                    String X;
                    String Y;
                    // A95PathSliderValue converts the X byte, and the result times 100 is padded
                    // to four characters. A product of 10000 or more stays five characters long,
                    // and only its first four reach the labels.
                    X = (MainPage.Functions.A95PathSliderValue(Convert.ToInt32(getRawData.Substring(2, 2), 16)) * 100).ToString();
                    while (X.Length < 4)
                    {
                        X = "0" + X;
                    }

                    // Y comes from characters 0–1 and goes through the same conversion as X, so
                    // equal bytes always give equal strings.
                    Y = (MainPage.Functions.A95PathSliderValue(Convert.ToInt32(getRawData.Substring(0, 2), 16)) * 100).ToString();
                    while (Y.Length < 4)
                    {
                        Y = "0" + Y;
                    }

                    if (Convert.ToInt32(X) == Convert.ToInt32(Y))
                    {

                        // Level from characters 4–5 as decimal text; 00–03 select FLV1–FLV4.
                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV1.png"), Color1);
                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV2.png"), Color1);
                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV4.png"), Color1);
                                break;
                        }
                        FDPI.Visibility = System.Windows.Visibility.Visible;
                        // Four-digit layout: FD0 is cleared and FD1 takes the thousands digit,
                        // blank when it is 0. For example, 0800 shows 8, 0, 0 on FD2–FD4 with FD1
                        // empty.
                        FD0.Background = null;
                        PathDPIValuePic(FD1, X.Substring(0, 1), true);
                        PathDPIValuePic(FD2, X.Substring(1, 1), false);
                        PathDPIValuePic(FD3, X.Substring(2, 1), false);
                        PathDPIValuePic(FD4, X.Substring(3, 1), false);

                    }
                    else
                    {
                        // Same four-value level choice, drawn on the split-readout image NFLV.
                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV1.png"), Color1);
                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV2.png"), Color1);
                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV4.png"), Color1);
                                break;

                        }
                        NFDPI.Visibility = System.Windows.Visibility.Visible;
                        // Both rows use the four-digit layout: the 0 labels are cleared, the first
                        // digit is blanked when 0, and the other three are always drawn.
                        XFD0.Background = null;
                        YFD0.Background = null;
                        PathDPIValuePic(XFD1, X.Substring(0, 1), true);
                        PathDPIValuePic(XFD2, X.Substring(1, 1), false);
                        PathDPIValuePic(XFD3, X.Substring(2, 1), false);
                        PathDPIValuePic(XFD4, X.Substring(3, 1), false);

                        PathDPIValuePic(YFD1, Y.Substring(0, 1), true);
                        PathDPIValuePic(YFD2, Y.Substring(1, 1), false);
                        PathDPIValuePic(YFD3, Y.Substring(2, 1), false);
                        PathDPIValuePic(YFD4, Y.Substring(3, 1), false);
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "A203")
                {
                    Profile.Visibility = System.Windows.Visibility.Visible;

                    // Profile index from characters 4–5, read as decimal text; 00–04 select P1–P5,
                    // and anything else keeps the previous image.
                    switch (Convert.ToInt32(getRawData.Substring(4, 2)))
                    {
                        case 0x00:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P1.png"), Color1);
                            break;
                        case 0x01:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P2.png"), Color1);
                            break;
                        case 0x02:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P3.png"), Color1);
                            break;
                        case 0x03:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P4.png"), Color1);
                            break;
                        case 0x04:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P5.png"), Color1);
                            break;
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "A503")
                {
                    // Profile from characters 4–5 and button from characters 2–3, both read as
                    // hex. With Run true the bound program starts; the returned path is discarded
                    // here.
                    RunApp((Convert.ToInt32(getRawData.Substring(4, 2), 16)), (Convert.ToInt32(getRawData.Substring(2, 2), 16)), true, "VENTUSX");
                }
            }
        }



        /// <summary>
        /// Ten-digit handler with the same layout and tags as the previous one, but X and Y are the
        /// raw bytes times 100 with no conversion helper, shown on five labels with the
        /// leading-digit rule. For example, X byte 0x7D is 125, giving 12500.
        /// </summary>
        private void VENTUSXPLUSOSD(ArrayList[] Data)
        {

            HiddenOSD();

            GRID.Visibility = System.Windows.Visibility.Visible;

            string getRawData = string.Format("{0:X10}", Data[3][0]);

            if (getRawData.Length > 10)
            {
                getRawData = getRawData.Substring(getRawData.Length - 10, 10);

            }
            if (getRawData.Length > 4)
            {

                if (Regkey.GetValue("VENTUSXPLUSHandle") != null)
                {
                    // Forwarded before any tag test, with the same wParam/lParam split as the
                    // other ten-digit handlers, so the receiving window sees every report from
                    // this model.
                    MainPage.NativeMethods.PostMessage((IntPtr)Convert.ToInt64(Regkey.GetValue("VENTUSXPLUSHandle")), 0xFF, (IntPtr)Convert.ToInt32(getRawData.Substring(getRawData.Length - 4, 4), 16), (IntPtr)Convert.ToInt32(getRawData.Substring(2, 6), 16));

                }
                if (getRawData.Substring(getRawData.Length - 4, 4) == "A303")
                {


                    String X;
                    String Y;
                    // Five characters cover the whole range: the largest byte, 0xFF, gives 25500,
                    // and 0x00 gives 00000.
                    X = (Convert.ToInt32(getRawData.Substring(2, 2), 16) * 100).ToString();
                    while (X.Length < 5)
                    {
                        X = "0" + X;
                    }

                    Y = (Convert.ToInt32(getRawData.Substring(0, 2), 16) * 100).ToString();
                    while (Y.Length < 5)
                    {
                        Y = "0" + Y;
                    }

                    if (Convert.ToInt32(X) == Convert.ToInt32(Y))
                    {

                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV3.png"), Color1);





                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV4.png"), Color1);




                                break;
                        }
                        FDPI.Visibility = System.Windows.Visibility.Visible;

                        // With X = 12500, the leading-1 branch draws FD0 as 1 and FD1 as 2. With
                        // 10000, FD1 draws a 0 because isTH is false, so the value reads 1 0 0 0 0
                        // instead of 1 with a gap.
                        if (X.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), true);
                        }
                        else if (X.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), true);
                        }
                        PathDPIValuePic(FD2, X.Substring(2, 1), false);
                        PathDPIValuePic(FD3, X.Substring(3, 1), false);
                        PathDPIValuePic(FD4, X.Substring(4, 1), false);

                    }
                    else
                    {
                        // Split readout: level image on NFLV and digits on the XFD and YFD rows,
                        // each with its own leading-digit rule.
                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV4.png"), Color1);



                                break;

                        }
                        NFDPI.Visibility = System.Windows.Visibility.Visible;

                        if (X.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(XFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, X.Substring(1, 1), true);
                        }
                        else if (X.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(XFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, X.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(XFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, X.Substring(1, 1), true);
                        }
                        // For example, a Y byte of 0x08 gives 00800: both leading labels blank,
                        // then 8, 0, 0.
                        if (Y.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(YFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, Y.Substring(1, 1), true);
                        }
                        else if (Y.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(YFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, Y.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(YFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, Y.Substring(1, 1), true);
                        }

                        PathDPIValuePic(XFD2, X.Substring(2, 1), false);
                        PathDPIValuePic(XFD3, X.Substring(3, 1), false);
                        PathDPIValuePic(XFD4, X.Substring(4, 1), false);

                        PathDPIValuePic(YFD2, Y.Substring(2, 1), false);
                        PathDPIValuePic(YFD3, Y.Substring(3, 1), false);
                        PathDPIValuePic(YFD4, Y.Substring(4, 1), false);
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "A203")
                {
                    Profile.Visibility = System.Windows.Visibility.Visible;

                    // Profile index from characters 4–5 as decimal text, the same mapping to P1–P5
                    // as the other handlers.
                    switch (Convert.ToInt32(getRawData.Substring(4, 2)))
                    {
                        case 0x00:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P1.png"), Color1);
                            break;
                        case 0x01:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P2.png"), Color1);
                            break;
                        case 0x02:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P3.png"), Color1);
                            break;
                        case 0x03:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P4.png"), Color1);
                            break;
                        case 0x04:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P5.png"), Color1);
                            break;
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "A503")
                {
                    // Launch with profile from characters 4–5 and button from characters 2–3, read
                    // as hex, against this model's subkey.
                    RunApp((Convert.ToInt32(getRawData.Substring(4, 2), 16)), (Convert.ToInt32(getRawData.Substring(2, 2), 16)), true, "VENTUSXPLUS");
                }
            }
        }

        /// <summary>
        /// Ten-digit handler that dispatches on the tag with a switch rather than an if chain. X
        /// and Y are the bytes times 50, padded to four characters, so displayed values step by 50;
        /// for example, byte 0x10 is 16, giving 0800.
        /// </summary>
        private void VOLOSOSD(ArrayList[] Data)
        {
            HiddenOSD();
            GRID.Visibility = System.Windows.Visibility.Visible;
            // Same X10 formatting and trim to ten digits as the other ten-digit handlers, so tag
            // and byte offsets match theirs.
            string getRawData = string.Format("{0:X10}", Data[3][0]);

            if (getRawData.Length > 10)
            {
                getRawData = getRawData.Substring(getRawData.Length - 10, 10);

            }
            if (getRawData.Length > 4)
            {
                if (Regkey.GetValue("VOLOSHandle") != null)
                {
                    MainPage.NativeMethods.PostMessage((IntPtr)Convert.ToInt64(Regkey.GetValue("VOLOSHandle")), 0xFF, (IntPtr)Convert.ToInt32(getRawData.Substring(getRawData.Length - 4, 4), 16), (IntPtr)Convert.ToInt32(getRawData.Substring(2, 6), 16));

                }
                // Tags other than A303, A203 and A503 match no case. GRID has already been shown,
                // but every inner panel stays hidden from HiddenOSD, so nothing is drawn for them.
                switch (getRawData.Substring(getRawData.Length - 4, 4))
                {
                    case "A303":


                        String X;
                        String Y;
                        // Four characters hold products up to 9950, that is, bytes up to 199
                        // (0xC7). Larger bytes give five characters, and only the first four reach
                        // the labels.
                        X = (Convert.ToInt32(getRawData.Substring(2, 2), 16) * 50).ToString();
                        while (X.Length < 4)
                        {
                            X = "0" + X;
                        }

                        Y = (Convert.ToInt32(getRawData.Substring(0, 2), 16) * 50).ToString();
                        while (Y.Length < 4)
                        {
                            Y = "0" + Y;
                        }

                        // Numeric comparison of the two axes; equal values take the combined
                        // readout, unequal ones the split X/Y readout.
                        if (Convert.ToInt32(X) == Convert.ToInt32(Y))
                        {

                            switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                            {
                                case 0x00:
                                    MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV1.png"), Color1);
                                    break;
                                case 0x01:
                                    MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV2.png"), Color1);
                                    break;
                                case 0x02:
                                    MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV3.png"), Color1);
                                    break;
                                case 0x03:
                                    MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV4.png"), Color1);
                                    break;
                            }
                            FDPI.Visibility = System.Windows.Visibility.Visible;
                          // FD0 is cleared because a four-digit value starts on FD1, so no image
                          // is left over from a five-digit readout.
                          FD0.Background = null;
                            PathDPIValuePic(FD1, X.Substring(0, 1), true);
                            PathDPIValuePic(FD2, X.Substring(1, 1), false);
                            PathDPIValuePic(FD3, X.Substring(2, 1), false);
                            PathDPIValuePic(FD4, X.Substring(3, 1), false);

                        }
                        else
                        {
                            switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                            {
                                case 0x00:
                                    MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV1.png"), Color1);
                                    break;
                                case 0x01:
                                    MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV2.png"), Color1);
                                    break;
                                case 0x02:
                                    MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV3.png"), Color1);
                                    break;
                                case 0x03:
                                    MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV4.png"), Color1);
                                    break;

                            }
                            NFDPI.Visibility = System.Windows.Visibility.Visible;
                            // Both zero labels are cleared for the same reason, then each row
                            // draws its four digits with only the first blanked when 0.
                            XFD0.Background = null;
                            YFD0.Background = null;
                            PathDPIValuePic(XFD1, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD2, X.Substring(1, 1), false);
                            PathDPIValuePic(XFD3, X.Substring(2, 1), false);
                            PathDPIValuePic(XFD4, X.Substring(3, 1), false);

                            PathDPIValuePic(YFD1, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD2, Y.Substring(1, 1), false);
                            PathDPIValuePic(YFD3, Y.Substring(2, 1), false);
                            PathDPIValuePic(YFD4, Y.Substring(3, 1), false);
                        }
                        break;
                    case "A203":
                        Profile.Visibility = System.Windows.Visibility.Visible;

                        // Profile index from characters 4–5 as decimal text; 00–04 select P1–P5.
                        switch (Convert.ToInt32(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P1.png"), Color1);
                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P2.png"), Color1);
                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P4.png"), Color1);
                                break;
                            case 0x04:
                                MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P5.png"), Color1);
                                break;
                        }
                        break;
                    case "A503":
                        // Launch with profile from characters 4–5 and button from characters 2–3,
                        // then break so no other case runs.
                        RunApp((Convert.ToInt32(getRawData.Substring(4, 2), 16)), (Convert.ToInt32(getRawData.Substring(2, 2), 16)), true, "VOLOS");
                        break;

                }
            }
        }


        /// <summary>
        /// Ten-digit handler with the same ×50 four-digit readout and tag switch as the previous
        /// one. The level byte has five cases here, 00–04, selecting FLV1–FLV5 or NFLV1–NFLV5.
        /// </summary>
        private void VENTUSROSD(ArrayList[] Data)
        {

            HiddenOSD();
            GRID.Visibility = System.Windows.Visibility.Visible;



            string getRawData = string.Format("{0:X10}", Data[3][0]);

            if (getRawData.Length > 10)
            {
                getRawData = getRawData.Substring(getRawData.Length - 10, 10);

            }
            if (getRawData.Length > 4)
            {
                if (Regkey.GetValue("VENTUSRHandle") != null)
                {
                    // Forwarded before the tag switch, so the other window receives launch and
                    // profile reports as well as DPI ones.
                    MainPage.NativeMethods.PostMessage((IntPtr)Convert.ToInt64(Regkey.GetValue("VENTUSRHandle")), 0xFF, (IntPtr)Convert.ToInt32(getRawData.Substring(getRawData.Length - 4, 4), 16), (IntPtr)Convert.ToInt32(getRawData.Substring(2, 6), 16));

                }
                switch (getRawData.Substring(getRawData.Length - 4, 4))
                {
                    case "A303":


                        String X;
                        String Y;
                        // X from characters 2–3 and Y from characters 0–1, each times 50; for
                        // example, 0x20 is 32, giving 1600.
                        X = (Convert.ToInt32(getRawData.Substring(2, 2), 16) * 50).ToString();
                        while (X.Length < 4)
                        {
                            X = "0" + X;
                        }

                        Y = (Convert.ToInt32(getRawData.Substring(0, 2), 16) * 50).ToString();
                        while (Y.Length < 4)
                        {
                            Y = "0" + Y;
                        }

                        if (Convert.ToInt32(X) == Convert.ToInt32(Y))
                        {

                            // Five level values are recognised here, one more than in the
                            // four-level handlers; 05 and above leave FLV unchanged.
                            switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                            {
                                case 0x00:
                                    MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV1.png"), Color1);
                                    break;
                                case 0x01:
                                    MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV2.png"), Color1);
                                    break;
                                case 0x02:
                                    MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV3.png"), Color1);
                                    break;
                                case 0x03:
                                    MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV4.png"), Color1);
                                    break;
                                case 0x04:
                                    MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV5.png"), Color1);
                                    break;
                            }
                            // FD0 is cleared before the panel is made visible; the order of these
                            // two lines does not matter, since nothing is drawn until the handler
                            // returns.
                            FD0.Background = null;
                            FDPI.Visibility = System.Windows.Visibility.Visible;

                            PathDPIValuePic(FD1, X.Substring(0, 1), true);
                            PathDPIValuePic(FD2, X.Substring(1, 1), false);
                            PathDPIValuePic(FD3, X.Substring(2, 1), false);
                            PathDPIValuePic(FD4, X.Substring(3, 1), false);

                        }
                        else
                        {
                            // Same five-value level choice for the split readout, on NFLV.
                            switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                            {
                                case 0x00:
                                    MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV1.png"), Color1);
                                    break;
                                case 0x01:
                                    MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV2.png"), Color1);
                                    break;
                                case 0x02:
                                    MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV3.png"), Color1);
                                    break;
                                case 0x03:
                                    MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV4.png"), Color1);
                                    break;
                                case 0x04:
                                    MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV5.png"), Color1);
                                    break;
                            }
                            NFDPI.Visibility = System.Windows.Visibility.Visible;
                            XFD0.Background = null;
                            YFD0.Background = null;
                            // Both rows use the four-digit layout with the first digit blanked
                            // when 0, after the zero labels were cleared above.
                            PathDPIValuePic(XFD1, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD2, X.Substring(1, 1), false);
                            PathDPIValuePic(XFD3, X.Substring(2, 1), false);
                            PathDPIValuePic(XFD4, X.Substring(3, 1), false);

                            PathDPIValuePic(YFD1, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD2, Y.Substring(1, 1), false);
                            PathDPIValuePic(YFD3, Y.Substring(2, 1), false);
                            PathDPIValuePic(YFD4, Y.Substring(3, 1), false);
                        }
                        break;
                    case "A203":
                        Profile.Visibility = System.Windows.Visibility.Visible;

                        // Profile index from characters 4–5 as decimal text; 00–04 select P1–P5.
                        switch (Convert.ToInt32(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P1.png"), Color1);
                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P2.png"), Color1);
                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P4.png"), Color1);
                                break;
                            case 0x04:
                                MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P5.png"), Color1);
                                break;
                        }
                        break;
                    case "A503":
                        // Launch with profile from characters 4–5 and button from characters 2–3
                        // against this model's subkey.
                        RunApp((Convert.ToInt32(getRawData.Substring(4, 2), 16)), (Convert.ToInt32(getRawData.Substring(2, 2), 16)), true, "VENTUSR");
                        break;

                }
            }
        }
        /// <summary>
        /// Ten-digit handler whose X and Y are (byte + 1) × 100 on five digits, so byte 0x00 shows
        /// 100 and 0xFF shows 25600. The level has five cases, FLV1–FLV5 and NFLV1–NFLV5.
        /// </summary>
        private void VENTUSXOPOSD(ArrayList[] Data)
        {

            HiddenOSD();
            GRID.Visibility = System.Windows.Visibility.Visible;



            string getRawData = string.Format("{0:X10}", Data[3][0]);

            if (getRawData.Length > 10)
            {
                getRawData = getRawData.Substring(getRawData.Length - 10, 10);

            }
            if (getRawData.Length > 4)
            {
                if (Regkey.GetValue("VENTUSXOPHandle") != null)
                {
                    // Posts the same wParam/lParam split as the other ten-digit handlers, under
                    // this model's own handle name.
                    MainPage.NativeMethods.PostMessage((IntPtr)Convert.ToInt64(Regkey.GetValue("VENTUSXOPHandle")), 0xFF, (IntPtr)Convert.ToInt32(getRawData.Substring(getRawData.Length - 4, 4), 16), (IntPtr)Convert.ToInt32(getRawData.Substring(2, 6), 16));

                }
                if (getRawData.Substring(getRawData.Length - 4, 4) == "A303")
                {


                    String X;
                    String Y;
                    // The +1 shifts the scale so no byte maps to 0. For example, 0x0F is 15, (15 +
                    // 1) × 100 = 1600, padded to 01600.
                    X = ((Convert.ToInt32(getRawData.Substring(2, 2), 16) + 1) * 100).ToString();
                    while (X.Length < 5)
                    {
                        X = "0" + X;
                    }

                    // Y uses the same +1 shift on the byte at characters 0–1, so equal bytes still
                    // give equal strings.
                    Y = ((Convert.ToInt32(getRawData.Substring(0, 2), 16) + 1) * 100).ToString();
                    while (Y.Length < 5)
                    {
                        Y = "0" + Y;
                    }

                    if (Convert.ToInt32(X) == Convert.ToInt32(Y))
                    {

                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV1.png"), Color1);
                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV2.png"), Color1);
                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV4.png"), Color1);
                                break;
                            case 0x04:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV5.png"), Color1);
                                break;
                        }
                        FDPI.Visibility = System.Windows.Visibility.Visible;

                        // 01600 takes the last branch: FD0 is blank for the leading 0, FD1 draws
                        // 1, then 6, 0, 0; 00100, from byte 0x00, takes the 00 branch and shows
                        // only 1, 0, 0.
                        if (X.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), true);
                        }
                        else if (X.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), true);
                        }
                        PathDPIValuePic(FD2, X.Substring(2, 1), false);
                        PathDPIValuePic(FD3, X.Substring(3, 1), false);
                        PathDPIValuePic(FD4, X.Substring(4, 1), false);

                    }
                    else
                    {
                        // Five-value level choice for the split readout.
                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV1.png"), Color1);
                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV2.png"), Color1);
                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV4.png"), Color1);
                                break;
                            case 0x04:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV5.png"), Color1);
                                break;
                        }
                        NFDPI.Visibility = System.Windows.Visibility.Visible;

                        if (X.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(XFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, X.Substring(1, 1), true);
                        }
                        else if (X.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(XFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, X.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(XFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, X.Substring(1, 1), true);
                        }
                        // The Y row applies the leading-digit rule on its own, independent of X.
                        if (Y.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(YFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, Y.Substring(1, 1), true);
                        }
                        else if (Y.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(YFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, Y.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(YFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, Y.Substring(1, 1), true);
                        }

                        PathDPIValuePic(XFD2, X.Substring(2, 1), false);
                        PathDPIValuePic(XFD3, X.Substring(3, 1), false);
                        PathDPIValuePic(XFD4, X.Substring(4, 1), false);

                        PathDPIValuePic(YFD2, Y.Substring(2, 1), false);
                        PathDPIValuePic(YFD3, Y.Substring(3, 1), false);
                        PathDPIValuePic(YFD4, Y.Substring(4, 1), false);
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "A203")
                {
                    Profile.Visibility = System.Windows.Visibility.Visible;

                    // Profile index from characters 4–5 as decimal text; 00–04 select P1–P5.
                    switch (Convert.ToInt32(getRawData.Substring(4, 2)))
                    {
                        case 0x00:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P1.png"), Color1);
                            break;
                        case 0x01:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P2.png"), Color1);
                            break;
                        case 0x02:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P3.png"), Color1);
                            break;
                        case 0x03:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P4.png"), Color1);
                            break;
                        case 0x04:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P5.png"), Color1);
                            break;
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "A503")
                {
                    // Launch with profile from characters 4–5 and button from characters 2–3.
                    RunApp((Convert.ToInt32(getRawData.Substring(4, 2), 16)), (Convert.ToInt32(getRawData.Substring(2, 2), 16)), true, "VENTUSXOP");
                }
            }
        }

        /// <summary>
        /// Ten-digit handler with raw bytes × 100 on five digits, like the earlier raw-byte
        /// handler, except that the split readout draws Y (characters 0–1) on the XFD row and X
        /// (characters 2–3) on the YFD row.
        /// </summary>
        private void L10MAIROSD(ArrayList[] Data)
        {
            HiddenOSD();
            GRID.Visibility = Visibility.Visible;
            string getRawData = string.Format("{0:X10}", Data[3][0]);

            if (getRawData.Length > 10)
            {
                getRawData = getRawData.Substring(getRawData.Length - 10, 10);

            }
            if (getRawData.Length > 4)
            {
                if (Regkey.GetValue("L10MAIRHandle") != null)
                {
                    // Forwarded with lParam from characters 2–7 and wParam from the tag, before
                    // any branch runs.
                    MainPage.NativeMethods.PostMessage((IntPtr)Convert.ToInt64(Regkey.GetValue("L10MAIRHandle")), 0xFF, (IntPtr)Convert.ToInt32(getRawData.Substring(getRawData.Length - 4, 4), 16), (IntPtr)Convert.ToInt32(getRawData.Substring(2, 6), 16));

                }
                if (getRawData.Substring(getRawData.Length - 4, 4) == "A303")
                {
                    String X;
                    String Y;
                    // X from characters 2–3 and Y from characters 0–1, each times 100 and padded
                    // to five characters.
                    X = (Convert.ToInt32(getRawData.Substring(2, 2), 16) * 100).ToString();
                    while (X.Length < 5)
                    {
                        X = "0" + X;
                    }

                    Y = (Convert.ToInt32(getRawData.Substring(0, 2), 16) * 100).ToString();
                    while (Y.Length < 5)
                    {
                        Y = "0" + Y;
                    }

                    // Equal axes give the combined readout, where the swap below makes no
                    // difference because both values are the same.
                    if (Convert.ToInt32(X) == Convert.ToInt32(Y))
                    {

                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV3.png"), Color1);





                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV4.png"), Color1);




                                break;
                        }
                        FDPI.Visibility = System.Windows.Visibility.Visible;

                        if (X.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), true);
                        }
                        else if (X.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), true);
                        }
                        PathDPIValuePic(FD2, X.Substring(2, 1), false);
                        PathDPIValuePic(FD3, X.Substring(3, 1), false);
                        PathDPIValuePic(FD4, X.Substring(4, 1), false);

                    }
                    else
                    {
                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV4.png"), Color1);



                                break;

                        }
                        NFDPI.Visibility = System.Windows.Visibility.Visible;
                        // In this branch the row names and sources cross: XFD0–XFD4 receive the Y
                        // string and YFD0–YFD4 receive the X string, each with the usual
                        // leading-digit rule.
                        if (Y.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(XFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, Y.Substring(1, 1), true);
                        }
                        else if (Y.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(XFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, Y.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(XFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, Y.Substring(1, 1), true);
                        }
                        if (X.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(YFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, X.Substring(1, 1), true);
                        }
                        else if (X.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(YFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, X.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(YFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, X.Substring(1, 1), true);
                        }
                        // Remaining three digits of each row, zeros included, keeping the same
                        // crossed sources as the leading digits above.
                        PathDPIValuePic(XFD2, Y.Substring(2, 1), false);
                        PathDPIValuePic(XFD3, Y.Substring(3, 1), false);
                        PathDPIValuePic(XFD4, Y.Substring(4, 1), false);

                        PathDPIValuePic(YFD2, X.Substring(2, 1), false);
                        PathDPIValuePic(YFD3, X.Substring(3, 1), false);
                        PathDPIValuePic(YFD4, X.Substring(4, 1), false);

                    }

                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "A203")
                {
                    Profile.Visibility = System.Windows.Visibility.Visible;

                    // Profile index from characters 4–5 as decimal text; 00–04 select P1–P5.
                    switch (Convert.ToInt32(getRawData.Substring(4, 2)))
                    {
                        case 0x00:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P1.png"), Color1);
                            break;
                        case 0x01:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P2.png"), Color1);
                            break;
                        case 0x02:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P3.png"), Color1);
                            break;
                        case 0x03:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P4.png"), Color1);
                            break;
                        case 0x04:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P5.png"), Color1);
                            break;
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "A503")
                {
                    // Launch with profile from characters 4–5 and button from characters 2–3
                    // against this model's subkey.
                    RunApp((Convert.ToInt32(getRawData.Substring(4, 2), 16)), (Convert.ToInt32(getRawData.Substring(2, 2), 16)), true, "Level 10 M ADVANCE");
                }
            }
        }
        /// <summary>
        /// Handler that WndProc calls for type-2 reports from the matched devices. Same raw × 100
        /// five-digit readout and tags as the other ten-digit handlers, but X is read from
        /// characters 0–1 and Y from characters 2–3, the reverse of most of them.
        /// </summary>
        private void WL10MOSD(ArrayList[] Data)
        {
            HiddenOSD();
            GRID.Visibility = Visibility.Visible;
            string getRawData = string.Format("{0:X10}", Data[3][0]);

            if (getRawData.Length > 10)
            {
                getRawData = getRawData.Substring(getRawData.Length - 10, 10);

            }
            if (getRawData.Length > 4)
            {
                if (Regkey.GetValue("WL10MHandle") != null)
                {
                    // lParam still takes characters 2–7, so for this model it starts with the Y
                    // byte rather than the X byte.
                    MainPage.NativeMethods.PostMessage((IntPtr)Convert.ToInt64(Regkey.GetValue("WL10MHandle")), 0xFF, (IntPtr)Convert.ToInt32(getRawData.Substring(getRawData.Length - 4, 4), 16), (IntPtr)Convert.ToInt32(getRawData.Substring(2, 6), 16));

                }
                if (getRawData.Substring(getRawData.Length - 4, 4) == "A303")
                {
                    String X;
                    String Y;
                    // X byte at characters 0–1: 0x10 is 16, times 100 gives 1600, padded to 01600.
                    X = (Convert.ToInt32(getRawData.Substring(0, 2), 16) * 100).ToString();
                    while (X.Length < 5)
                    {
                        X = "0" + X;
                    }

                    Y = (Convert.ToInt32(getRawData.Substring(2, 2), 16) * 100).ToString();
                    while (Y.Length < 5)
                    {
                        Y = "0" + Y;
                    }

                    // Numeric comparison; only matching axes use the single FD readout.
                    if (Convert.ToInt32(X) == Convert.ToInt32(Y))
                    {

                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV3.png"), Color1);





                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV4.png"), Color1);




                                break;
                        }
                        FDPI.Visibility = System.Windows.Visibility.Visible;

                        // Leading-digit rule on the combined readout: 00 blanks two labels, a
                        // leading 1 keeps a 0 second digit visible, and otherwise a leading 0 is
                        // blanked.
                        if (X.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), true);
                        }
                        else if (X.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(FD0, X.Substring(0, 1), true);
                            PathDPIValuePic(FD1, X.Substring(1, 1), true);
                        }
                        PathDPIValuePic(FD2, X.Substring(2, 1), false);
                        PathDPIValuePic(FD3, X.Substring(3, 1), false);
                        PathDPIValuePic(FD4, X.Substring(4, 1), false);

                    }
                    else
                    {
                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV4.png"), Color1);



                                break;

                        }
                        NFDPI.Visibility = System.Windows.Visibility.Visible;
                        // The split readout keeps the rows matched to their names: XFD shows X and
                        // YFD shows Y.
                        if (X.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(XFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, X.Substring(1, 1), true);
                        }
                        else if (X.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(XFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, X.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(XFD0, X.Substring(0, 1), true);
                            PathDPIValuePic(XFD1, X.Substring(1, 1), true);
                        }
                        if (Y.Substring(0, 2) == "00")
                        {
                            PathDPIValuePic(YFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, Y.Substring(1, 1), true);
                        }
                        else if (Y.Substring(0, 1) == "1")
                        {
                            PathDPIValuePic(YFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, Y.Substring(1, 1), false);
                        }
                        else
                        {
                            PathDPIValuePic(YFD0, Y.Substring(0, 1), true);
                            PathDPIValuePic(YFD1, Y.Substring(1, 1), true);
                        }
                        PathDPIValuePic(XFD2, X.Substring(2, 1), false);
                        PathDPIValuePic(XFD3, X.Substring(3, 1), false);
                        PathDPIValuePic(XFD4, X.Substring(4, 1), false);

                        PathDPIValuePic(YFD2, Y.Substring(2, 1), false);
                        PathDPIValuePic(YFD3, Y.Substring(3, 1), false);
                        PathDPIValuePic(YFD4, Y.Substring(4, 1), false);
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "A203")
                {
                    Profile.Visibility = System.Windows.Visibility.Visible;

                    // Profile index from characters 4–5 as decimal text; 00–04 select P1–P5.
                    switch (Convert.ToInt32(getRawData.Substring(4, 2)))
                    {
                        case 0x00:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P1.png"), Color1);
                            break;
                        case 0x01:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P2.png"), Color1);
                            break;
                        case 0x02:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P3.png"), Color1);
                            break;
                        case 0x03:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P4.png"), Color1);
                            break;
                        case 0x04:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P5.png"), Color1);
                            break;
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "A503")
                {
                    // Launch with profile from characters 4–5 and button from characters 2–3, the
                    // same offsets as the other ten-digit handlers even though the axes are read
                    // the other way round.
                    RunApp((Convert.ToInt32(getRawData.Substring(4, 2), 16)), (Convert.ToInt32(getRawData.Substring(2, 2), 16)), true, "Level 10 M Wireless");
                }
            }
        }
        /// <summary>
        /// Ten-digit handler with a different tag set: 02A4 draws DPI, 01A4 a profile image and
        /// 00A4 launches a program. X and Y pass through A95PathSliderValue onto four digits. The
        /// launch code comes from Data[3][1], not from the hex string, and goes to this model's
        /// packed-code launcher.
        /// </summary>
        private void BLACKV2OSD(ArrayList[] Data)
        {
            HiddenOSD();
            GRID.Visibility = System.Windows.Visibility.Visible;


            string getRawData = string.Format("{0:X10}", Data[3][0]);

            if (getRawData.Length > 10)
            {
                getRawData = getRawData.Substring(getRawData.Length - 10, 10);
            }
            if (getRawData.Length > 4)
            {

                if (Regkey.GetValue("BLACKV2Handle") != null)
                {
                    // Forwarded before the tag tests, with wParam from the last four digits and
                    // lParam from characters 2–7.
                    MainPage.NativeMethods.PostMessage((IntPtr)Convert.ToInt64(Regkey.GetValue("BLACKV2Handle")), 0xFF, (IntPtr)Convert.ToInt32(getRawData.Substring(getRawData.Length - 4, 4), 16), (IntPtr)Convert.ToInt32(getRawData.Substring(2, 6), 16));

                }
                // Tag 02A4 selects the DPI readout; the byte offsets for X and Y are the same as
                // in the A303 handlers.
                if (getRawData.Substring(getRawData.Length - 4, 4) == "02A4")
                {



                    String X;
                    String Y;
                    X = (MainPage.Functions.A95PathSliderValue(Convert.ToInt32(getRawData.Substring(2, 2), 16)) * 100).ToString();
                    while (X.Length < 4)
                    {
                        X = "0" + X;
                    }

                    Y = (MainPage.Functions.A95PathSliderValue(Convert.ToInt32(getRawData.Substring(0, 2), 16)) * 100).ToString();
                    while (Y.Length < 4)
                    {
                        Y = "0" + Y;
                    }

                    if (Convert.ToInt32(X) == Convert.ToInt32(Y))
                    {

                        // The combined readout reads only character 5, the low digit of the level
                        // byte, while the split readout below reads characters 4–5. Both choose
                        // the same case whenever character 4 is 0.
                        switch (Convert.ToInt16(getRawData.Substring(5, 1)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV3.png"), Color1);





                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV4.png"), Color1);




                                break;
                        }
                        FDPI.Visibility = System.Windows.Visibility.Visible;
                        // Four-digit layout: FD0 cleared, FD1 blank when the thousands digit is 0,
                        // and the last three digits always drawn.
                        FD0.Background = null;
                        PathDPIValuePic(FD1, X.Substring(0, 1), true);
                        PathDPIValuePic(FD2, X.Substring(1, 1), false);
                        PathDPIValuePic(FD3, X.Substring(2, 1), false);
                        PathDPIValuePic(FD4, X.Substring(3, 1), false);

                    }
                    else
                    {
                        // The split readout reads the full two characters 4–5 as decimal text, so
                        // 00–03 select NFLV1–NFLV4.
                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV4.png"), Color1);



                                break;

                        }
                        NFDPI.Visibility = System.Windows.Visibility.Visible;

                        // Both rows are cleared at position 0 and drawn on four digits, X from
                        // characters 2–3 and Y from characters 0–1.
                        XFD0.Background = null;
                        YFD0.Background = null;
                        PathDPIValuePic(XFD1, X.Substring(0, 1), true);
                        PathDPIValuePic(XFD2, X.Substring(1, 1), false);
                        PathDPIValuePic(XFD3, X.Substring(2, 1), false);
                        PathDPIValuePic(XFD4, X.Substring(3, 1), false);

                        PathDPIValuePic(YFD1, Y.Substring(0, 1), true);
                        PathDPIValuePic(YFD2, Y.Substring(1, 1), false);
                        PathDPIValuePic(YFD3, Y.Substring(2, 1), false);
                        PathDPIValuePic(YFD4, Y.Substring(3, 1), false);

                    }

                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "01A4")
                {
                    Profile.Visibility = System.Windows.Visibility.Visible;

                    // The profile index is the single character 4, the high digit of that byte,
                    // read as decimal; 0–4 select P1–P5.
                    switch (Convert.ToInt32(getRawData.Substring(4, 1)))
                    {
                        case 0x00:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P1.png"), Color1);
                            break;
                        case 0x01:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P2.png"), Color1);
                            break;
                        case 0x02:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P3.png"), Color1);
                            break;
                        case 0x03:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P4.png"), Color1);
                            break;
                        case 0x04:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P5.png"), Color1);
                            break;
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "00A4")
                {

                    // The launch code is the second item of Data[3], converted through its string
                    // form, and split into profile and button by the packed-code rule (code − 0x80
                    // = profile × 11 + button).
                    BLACKV2RunApp((Convert.ToInt32(Data[3][1].ToString())), true);
                }
            }
        }
        /// <summary>
        /// Same 02A4, 01A4 and 00A4 handling and four-digit A95PathSliderValue readout as the
        /// previous handler, with its own forwarding handle name and launch subkey.
        /// </summary>
        private void VENTUSOSD(ArrayList[] Data)
        {


            HiddenOSD();
            GRID.Visibility = Visibility.Visible;

            string getRawData = string.Format("{0:X10}", Data[3][0]);
            if (getRawData.Length > 10)
            {
                getRawData = getRawData.Substring(getRawData.Length - 10, 10);

            }
            if (getRawData.Length > 4)
            {
                if (Regkey.GetValue("VENTUSHandle") != null)
                {
                    // Posted under this model's handle name before the tag tests, so every report
                    // reaches the receiving window.
                    MainPage.NativeMethods.PostMessage((IntPtr)Convert.ToInt64(Regkey.GetValue("VENTUSHandle")), 0xFF, (IntPtr)Convert.ToInt32(getRawData.Substring(getRawData.Length - 4, 4), 16), (IntPtr)Convert.ToInt32(getRawData.Substring(2, 6), 16));

                }
                if (getRawData.Substring(getRawData.Length - 4, 4) == "02A4")
                {
                    String X;
                    String Y;
                    // X from characters 2–3 and Y from characters 0–1, converted and multiplied by
                    // 100, then padded to four characters.
                    X = (MainPage.Functions.A95PathSliderValue(Convert.ToInt32(getRawData.Substring(2, 2), 16)) * 100).ToString();
                    while (X.Length < 4)
                    {
                        X = "0" + X;
                    }

                    Y = (MainPage.Functions.A95PathSliderValue(Convert.ToInt32(getRawData.Substring(0, 2), 16)) * 100).ToString();
                    while (Y.Length < 4)
                    {
                        Y = "0" + Y;
                    }

                    if (Convert.ToInt32(X) == Convert.ToInt32(Y))
                    {

                        // Combined readout uses only character 5 for the level, the split readout
                        // characters 4–5; both agree whenever character 4 is 0.
                        switch (Convert.ToInt16(getRawData.Substring(5, 1)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV3.png"), Color1);





                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV4.png"), Color1);




                                break;
                        }
                        FDPI.Visibility = System.Windows.Visibility.Visible;
                        FD0.Background = null;
                        PathDPIValuePic(FD1, X.Substring(0, 1), true);
                        PathDPIValuePic(FD2, X.Substring(1, 1), false);
                        PathDPIValuePic(FD3, X.Substring(2, 1), false);
                        PathDPIValuePic(FD4, X.Substring(3, 1), false);

                    }
                    else
                    {
                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV4.png"), Color1);



                                break;

                        }
                        NFDPI.Visibility = System.Windows.Visibility.Visible;

                        // Zero labels are cleared, and each row draws four digits with only the
                        // first blanked when 0.
                        XFD0.Background = null;
                        YFD0.Background = null;
                        PathDPIValuePic(XFD1, X.Substring(0, 1), true);
                        PathDPIValuePic(XFD2, X.Substring(1, 1), false);
                        PathDPIValuePic(XFD3, X.Substring(2, 1), false);
                        PathDPIValuePic(XFD4, X.Substring(3, 1), false);

                        PathDPIValuePic(YFD1, Y.Substring(0, 1), true);
                        PathDPIValuePic(YFD2, Y.Substring(1, 1), false);
                        PathDPIValuePic(YFD3, Y.Substring(2, 1), false);
                        PathDPIValuePic(YFD4, Y.Substring(3, 1), false);

                    }

                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "01A4")
                {
                    Profile.Visibility = System.Windows.Visibility.Visible;

                    // Profile index from the single character 4, decimal; 0–4 select P1–P5.
                    switch (Convert.ToInt32(getRawData.Substring(4, 1)))
                    {
                        case 0x00:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P1.png"), Color1);
                            break;
                        case 0x01:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P2.png"), Color1);
                            break;
                        case 0x02:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P3.png"), Color1);
                            break;
                        case 0x03:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P4.png"), Color1);
                            break;
                        case 0x04:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P5.png"), Color1);
                            break;
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "00A4")
                {
                    // Launch code from Data[3][1], decoded by this model's packed-code launcher
                    // into profile and button.
                    VENTUSRunApp(Convert.ToInt32(Data[3][1].ToString()), true);
                }
            }
        }

        /// <summary>
        /// Third handler with the 02A4, 01A4 and 00A4 tags and a four-digit A95PathSliderValue
        /// readout; it differs from the previous two only in its forwarding handle name and launch
        /// subkey.
        /// </summary>
        private void THERONOSD(ArrayList[] Data)
        {
            HiddenOSD();
            GRID.Visibility = System.Windows.Visibility.Visible;


            string getRawData = string.Format("{0:X10}", Data[3][0]);

            if (getRawData.Length > 10)
            {
                getRawData = getRawData.Substring(getRawData.Length - 10, 10);

            }
            if (getRawData.Length > 4)
            {
                if (Regkey.GetValue("THERONHandle") != null)
                {
                    // Forwarded first, under this model's handle name, with the usual
                    // wParam/lParam split.
                    MainPage.NativeMethods.PostMessage((IntPtr)Convert.ToInt64(Regkey.GetValue("THERONHandle")), 0xFF, (IntPtr)Convert.ToInt32(getRawData.Substring(getRawData.Length - 4, 4), 16), (IntPtr)Convert.ToInt32(getRawData.Substring(2, 6), 16));

                }
                if (getRawData.Substring(getRawData.Length - 4, 4) == "02A4")
                {
                    String X;
                    String Y;
                    // X from characters 2–3 and Y from characters 0–1, each through
                    // A95PathSliderValue, times 100 and padded to four characters.
                    X = (MainPage.Functions.A95PathSliderValue(Convert.ToInt32(getRawData.Substring(2, 2), 16)) * 100).ToString();
                    while (X.Length < 4)
                    {
                        X = "0" + X;
                    }

                    Y = (MainPage.Functions.A95PathSliderValue(Convert.ToInt32(getRawData.Substring(0, 2), 16)) * 100).ToString();
                    while (Y.Length < 4)
                    {
                        Y = "0" + Y;
                    }

                    if (Convert.ToInt32(X) == Convert.ToInt32(Y))
                    {

                        // Single-character level read from character 5 for the combined readout;
                        // 0–3 select FLV1–FLV4.
                        switch (Convert.ToInt16(getRawData.Substring(5, 1)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV3.png"), Color1);





                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV4.png"), Color1);




                                break;
                        }
                        FDPI.Visibility = System.Windows.Visibility.Visible;
                        FD0.Background = null;
                        PathDPIValuePic(FD1, X.Substring(0, 1), true);
                        PathDPIValuePic(FD2, X.Substring(1, 1), false);
                        PathDPIValuePic(FD3, X.Substring(2, 1), false);
                        PathDPIValuePic(FD4, X.Substring(3, 1), false);

                    }
                    else
                    {
                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV4.png"), Color1);



                                break;

                        }
                        NFDPI.Visibility = System.Windows.Visibility.Visible;
                        // Split readout on four digits per row, with the zero labels cleared
                        // first.
                        XFD0.Background = null;
                        YFD0.Background = null;
                        PathDPIValuePic(XFD1, X.Substring(0, 1), true);
                        PathDPIValuePic(XFD2, X.Substring(1, 1), false);
                        PathDPIValuePic(XFD3, X.Substring(2, 1), false);
                        PathDPIValuePic(XFD4, X.Substring(3, 1), false);

                        PathDPIValuePic(YFD1, Y.Substring(0, 1), true);
                        PathDPIValuePic(YFD2, Y.Substring(1, 1), false);
                        PathDPIValuePic(YFD3, Y.Substring(2, 1), false);
                        PathDPIValuePic(YFD4, Y.Substring(3, 1), false);

                    }

                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "01A4")
                {
                    Profile.Visibility = System.Windows.Visibility.Visible;

                    // Profile index from character 4 only, decimal; 0–4 select P1–P5.
                    switch (Convert.ToInt32(getRawData.Substring(4, 1)))
                    {
                        case 0x00:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P1.png"), Color1);
                            break;
                        case 0x01:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P2.png"), Color1);
                            break;
                        case 0x02:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P3.png"), Color1);
                            break;
                        case 0x03:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P4.png"), Color1);
                            break;
                        case 0x04:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P5.png"), Color1);
                            break;
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "00A4")
                {
                    // Launch code from Data[3][1], decoded into profile and button by this model's
                    // packed-code launcher.
                    THERONRunApp(Convert.ToInt32(Data[3][1].ToString()), true);
                }
            }



        }
        /// <summary>
        /// Handler with the 02A4, 01A4 and 00A4 tag set, but X and Y are the plain bytes × 50 on
        /// four digits rather than passed through A95PathSliderValue.
        /// </summary>
        private void L10MOSD(ArrayList[] Data)
        {
            HiddenOSD();
            GRID.Visibility = System.Windows.Visibility.Visible;



            string getRawData = string.Format("{0:X10}", Data[3][0]);

            if (getRawData.Length > 10)
            {
                getRawData = getRawData.Substring(getRawData.Length - 10, 10);

            }
            if (getRawData.Length > 4)
            {
                if (Regkey.GetValue("L10MHandle") != null)
                {
                    // Forwarded under this model's handle name before the tag tests.
                    MainPage.NativeMethods.PostMessage((IntPtr)Convert.ToInt64(Regkey.GetValue("L10MHandle")), 0xFF, (IntPtr)Convert.ToInt32(getRawData.Substring(getRawData.Length - 4, 4), 16), (IntPtr)Convert.ToInt32(getRawData.Substring(2, 6), 16));

                }
                if (getRawData.Substring(getRawData.Length - 4, 4) == "02A4")
                {
                    String X;
                    String Y;
                    // Byte 0x28 is 40, and 40 × 50 gives 2000, which already fills four
                    // characters, so no padding is added.
                    X = (Convert.ToInt32(getRawData.Substring(2, 2), 16) * 50).ToString();
                    while (X.Length < 4)
                    {
                        X = "0" + X;
                    }

                    Y = (Convert.ToInt32(getRawData.Substring(0, 2), 16) * 50).ToString();
                    while (Y.Length < 4)
                    {
                        Y = "0" + Y;
                    }

                    // Equal products give the combined readout; with ×50 scaling, equal bytes
                    // always give equal strings.
                    if (Convert.ToInt32(X) == Convert.ToInt32(Y))
                    {

                        // Level from character 5 only for the combined readout; 0–3 select
                        // FLV1–FLV4.
                        switch (Convert.ToInt16(getRawData.Substring(5, 1)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV3.png"), Color1);





                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(FLV, new Uri("pack://application:,,,/Resources/FLV4.png"), Color1);




                                break;
                        }
                        FDPI.Visibility = System.Windows.Visibility.Visible;
                        FD0.Background = null;
                        PathDPIValuePic(FD1, X.Substring(0, 1), true);
                        PathDPIValuePic(FD2, X.Substring(1, 1), false);
                        PathDPIValuePic(FD3, X.Substring(2, 1), false);
                        PathDPIValuePic(FD4, X.Substring(3, 1), false);

                    }
                    else
                    {
                        switch (Convert.ToInt16(getRawData.Substring(4, 2)))
                        {
                            case 0x00:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV1.png"), Color1);


                                break;
                            case 0x01:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV2.png"), Color1);



                                break;
                            case 0x02:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV3.png"), Color1);
                                break;
                            case 0x03:
                                MainPage.LabelSet.BackGround(NFLV, new Uri("pack://application:,,,/Resources/NFLV4.png"), Color1);



                                break;

                        }
                        NFDPI.Visibility = System.Windows.Visibility.Visible;
                        // Both rows use the four-digit layout with the zero labels cleared.
                        XFD0.Background = null;
                        YFD0.Background = null;
                        PathDPIValuePic(XFD1, X.Substring(0, 1), true);
                        PathDPIValuePic(XFD2, X.Substring(1, 1), false);
                        PathDPIValuePic(XFD3, X.Substring(2, 1), false);
                        PathDPIValuePic(XFD4, X.Substring(3, 1), false);

                        PathDPIValuePic(YFD1, Y.Substring(0, 1), true);
                        PathDPIValuePic(YFD2, Y.Substring(1, 1), false);
                        PathDPIValuePic(YFD3, Y.Substring(2, 1), false);
                        PathDPIValuePic(YFD4, Y.Substring(3, 1), false);

                    }

                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "01A4")
                {
                    Profile.Visibility = System.Windows.Visibility.Visible;

                    // Profile index from character 4 only, decimal; 0–4 select P1–P5.
                    switch (Convert.ToInt32(getRawData.Substring(4, 1)))
                    {
                        case 0x00:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P1.png"), Color1);
                            break;
                        case 0x01:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P2.png"), Color1);
                            break;
                        case 0x02:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P3.png"), Color1);
                            break;
                        case 0x03:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P4.png"), Color1);
                            break;
                        case 0x04:
                            MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P5.png"), Color1);
                            break;
                    }
                }
                else if (getRawData.Substring(getRawData.Length - 4, 4) == "00A4")
                {
                    // Launch code from Data[3][1], decoded into profile and button by this model's
                    // packed-code launcher.
                    L10MRunApp(Convert.ToInt32(Data[3][1].ToString()), true);
                }
            }

        }

        /// <summary>
        /// Hook that sees every message sent to the window. First, 0xFFFF carries a profile index
        /// in wParam and is shown as P1–P10. Then 0xFF is decoded as raw input, drawn for matching
        /// devices, and used to restart or stop the hide timer. handled is never set and
        /// IntPtr.Zero is returned, so WPF still processes each message normally.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {


            if (Msg == 0xFFFF)
            {
                // Refreshes the shared Regkey before the OSD value is read below, then resets all
                // panels.
                SetRegKey();
                HiddenOSD();


                // wParam values 0–9 select P1–P10, and other values keep the previous image. The
                // image is set while Profile is still hidden, so the OSD check below decides
                // whether it appears.
                switch ((int)wParam)
                {
                    case 0x00:
                        MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P1.png"), Color1);
                        break;
                    case 0x01:
                        MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P2.png"), Color1);
                        break;
                    case 0x02:
                        MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P3.png"), Color1);
                        break;
                    case 0x03:
                        MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P4.png"), Color1);
                        break;
                    case 0x04:
                        MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P5.png"), Color1);
                        break;
                    case 0x05:
                        MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P6.png"), Color1);
                        break;
                    case 0x06:
                        MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P7.png"), Color1);
                        break;
                    case 0x07:
                        MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P8.png"), Color1);
                        break;
                    case 0x08:
                        MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P9.png"), Color1);
                        break;
                    case 0x09:
                        MainPage.LabelSet.BackGround(Profile, new Uri("pack://application:,,,/Resources/P10.png"), Color1);
                        break;
                }


                // With no OSD value, neither branch runs: the image is loaded but Profile stays
                // hidden and GRID keeps its state. FALSE hides both; TRUE shows both and restarts
                // the 4-second countdown. Any other string behaves like a missing value.
                if (Regkey.GetValue("OSD") != null)
                {
                    if ((string)(Regkey.GetValue("OSD")) == "FALSE")
                    {
                        GRID.Visibility = System.Windows.Visibility.Hidden;
                        Profile.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {

                        if ((string)(Regkey.GetValue("OSD")) == "TRUE")
                        {

                            GRID.Visibility = System.Windows.Visibility.Visible;
                            Profile.Visibility = System.Windows.Visibility.Visible;
                            OSD.Stop();
                            OSD.Start();
                        }
                    }
                }
               
            }
            // A 0xFFFF message also reaches this switch but matches no case, so only 0xFF does
            // more work.
            switch (Msg)
            {
                case 0xFF:
                    // GetRawData turns lParam into an ArrayList array. Data[0][1] selects the
                    // branch below, Data[0][2] is the device handle passed to
                    // GetRawInputDeviceInfo, Data[2][4] holds button bits and Data[3] holds the
                    // report the model handlers format.
                    ArrayList[] Data = MainPage.Functions.GetRawData(lParam);
                    UInt32 pcbSize = 0; ;
                    // Called twice: first with a zero buffer so pcbSize receives the needed size,
                    // then with an unmanaged buffer of that size. The buffer is read back as an
                    // ANSI string and freed right after, before the string is used.
                    MainPage.RawHIDInput.GetRawInputDeviceInfo((IntPtr)Data[0][2], 0x20000007, IntPtr.Zero, ref pcbSize);
                    IntPtr pData = Marshal.AllocHGlobal((int)pcbSize);
                    MainPage.RawHIDInput.GetRawInputDeviceInfo((IntPtr)Data[0][2], 0x20000007, pData, ref pcbSize);
                    string cName = Marshal.PtrToStringAnsi(pData);
                    Marshal.FreeHGlobal(pData);
                    // Upper-casing lets the ID tests below match regardless of the case of the
                    // returned name.
                    cName = cName.ToUpper();

                    // Only names that contain the vendor ID together with one of the two product
                    // IDs get the on-screen handling. Input from every other device skips straight
                    // to the OSD check below.
                    if ((cName.Contains("PID_1008") && cName.Contains("VID_264A")) ||
                           (cName.Contains("PID_1002") && cName.Contains("VID_264A")))
                    {
                        // Type 0 draws a forward or back image from button bits; type 2 hands the
                        // whole report to the model handler.
                        switch (Convert.ToInt32(Data[0][1]))
                        {
                            case 0x00:
                                {
                                    String ButtonBits;
                                    // Button bits as a binary string left-padded to 10 characters,
                                    // so position 1 is bit 8 (0x100) and position 3 is bit 6
                                    // (0x40). For example, 256 becomes 0100000000 and shows
                                    // Forward.png, and 64 becomes 0001000000 and shows
                                    // Backward.png. Values wider than 10 bits are not trimmed, so
                                    // the positions then fall on higher bits.
                                    ButtonBits = Convert.ToString(Convert.ToInt32(Data[2][4]), 2);


                                    {
                                        while (ButtonBits.Length < 10)
                                        {
                                            ButtonBits = "0" + ButtonBits;
                                        }
                                    }
                                    // Forward is tested first, so when both bits are set only
                                    // Forward.png is shown. With neither bit set, nothing is reset
                                    // or drawn.
                                    if (ButtonBits.Substring(1, 1) == "1")
                                    {
                                        HiddenOSD();
                                        GRID.Visibility = System.Windows.Visibility.Visible;
                                        BF.Visibility = Visibility.Visible;
                                        MainPage.LabelSet.BackGround(BF, new Uri("pack://application:,,,/Resources/Forward.png"), Color1);
                                    }
                                    else
                                    {
                                        if (ButtonBits.Substring(3, 1) == "1")
                                        {
                                            HiddenOSD();
                                            GRID.Visibility = System.Windows.Visibility.Visible;
                                            BF.Visibility = Visibility.Visible;
                                            MainPage.LabelSet.BackGround(BF, new Uri("pack://application:,,,/Resources/Backward.png"), Color1);
                                        }
                                    }
                                    break;
                                }
                            case 0x02:
                                {
                                    // The model handler resets the panels, shows GRID and draws
                                    // the readout, profile or launch for this report.
                                    WL10MOSD(Data);
                                    break;
                                }

                        }
                    }
                    // Runs for every raw-input message, from a matching device or not, and
                    // refreshes Regkey before OSD is read.
                    SetRegKey();
                    // OSD FALSE hides GRID at once, so a readout drawn just above never stays up,
                    // and a missing OSD value also hides it (the last else). Only TRUE keeps GRID
                    // as the handler left it and may restart the countdown.
                    if (Regkey.GetValue("OSD") != null)
                    {
                        if ((string)(Regkey.GetValue("OSD")) == "FALSE")
                        {
                            GRID.Visibility = System.Windows.Visibility.Hidden;
                        }
                        else
                        {

                            if ((string)(Regkey.GetValue("OSD")) == "TRUE")
                            {



                                // Uses the same branch key as the drawing switch above, so the
                                // timer is restarted only for the kinds of input that were drawn.
                                switch (Convert.ToInt32(Data[0][1]))
                                {
                                    case 0x00:
                                        {
                                            String ButtonBits;
                                            ButtonBits = Convert.ToString(Convert.ToInt32(Data[2][4]), 2);


                                            {
                                                while (ButtonBits.Length < 10)
                                                {
                                                    ButtonBits = "0" + ButtonBits;
                                                }
                                            }
                                            // Restarts the countdown only when the forward or back
                                            // bit is set, the same bits that selected an image
                                            // above.
                                            if ((ButtonBits.Substring(1, 1) == "1") || (ButtonBits.Substring(3, 1) == "1"))
                                            {
                                                OSD.Stop();
                                                OSD.Start();
                                            }
                                            break;
                                        }
                                    case 0x02:
                                        {
                                            // Rebuilds the same ten-digit string the model handler
                                            // used, only to read its tag.
                                            String getRawData2 = string.Format("{0:X10}", Data[3][0]);
                                            if (getRawData2.Length > 10)
                                            {
                                                getRawData2 = getRawData2.Substring(getRawData2.Length - 10, 10);

                                            }
                                            // Reports tagged A703 leave the countdown as it was;
                                            // every other tag restarts the full 4 seconds.
                                            if (getRawData2.Substring(getRawData2.Length - 4, 4) != "A703")
                                            {
                                                OSD.Stop();
                                                OSD.Start();
                                            }
                                            break;
                                        }

                                }



                            }
                        }
                    }
                    else
                    {
                        // No OSD value at all hides GRID, so the overlay stays off until the
                        // setting is written.
                        GRID.Visibility = System.Windows.Visibility.Hidden;
                    }
                    break;
            }
            // Returning zero with handled still false lets WPF process the message as usual.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Stopping first makes the timer one-shot; it runs again only when an event calls Start.
        /// Only GRID is hidden; the inner panels keep their state until HiddenOSD runs on the next
        /// event.
        /// </summary>
        private void OSD_Tick(object sender, EventArgs e)
        {
            OSD.Stop();
            GRID.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Runs once the window has an HWND. The hook, the raw-input registration and the stored
        /// handle all need it, and WindowInteropHelper.Handle is still zero in the constructor.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // Day, hour and minute are 0 and seconds are 4, so the overlay hides 4 seconds after
            // the last restart.
            OSD.Interval = new TimeSpan(0, 0, 0, 4, 0);
            // Attached here, before any input can arrive, so the first Start already has a handler
            // to stop the timer and hide GRID.
            OSD.Tick += new EventHandler(OSD_Tick);


            HwndSource hwndSource = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            // Adds WndProc to this window's message chain; from here on every message to the
            // window passes through it.
            hwndSource.AddHook(new HwndSourceHook(WndProc));


            // RegRawInput receives this window's handle, and WndProc then treats 0xFF messages
            // arriving here as raw input.
            MainPage.Functions.RegRawInput(new WindowInteropHelper(this).Handle);
            MainPage.NativeMethods.SetWindowLong(new WindowInteropHelper(this).Handle, -20, 0x000800A0);
            // Doubles the current Top, moving the window down by as much as its initial distance
            // from the screen top.
            Top = Top * 2;

            // Sets the shared Regkey before any message can reach the handlers that read it.
            SetRegKey();
            // RegistryKey.SetValue stores an object that is neither int nor string as its ToString
            // text, so the handle is saved as a decimal string. That is the same form the handlers
            // parse with Convert.ToInt64 when they read other programs' Handle values.
            Regkey.SetValue("OSDHandle", new WindowInteropHelper(this).Handle);
        }

        /// <summary>
        /// Marks Alt+F4 as handled so it does not close the overlay. WPF reports Alt combinations
        /// as Key.System, with the real key in SystemKey, so both must be checked.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.System) && (e.SystemKey == Key.F4))
            {
                e.Handled = true;
            }
        }
    }
}
