/*
 * Runs a window that edits five device profiles through one shared 2433-byte buffer,
 * EEPROM.EEPROMAddress.ProfileData, and saves each profile as a .pf file in the profile folder.
 * Choosing a profile sends its number to the device, then ReadP starts LoadProfileData on a worker
 * thread, which fills the buffer from the device or from that profile's cache. LIMG_Tick polls the
 * thread every 200 ms and, once it stops, reads the profile number and battery state and shows the
 * settings. Dialogs edit the buffer; WriteProfileData sends the settings bytes that differ from
 * ProfileDataTemp, refreshes the cache and saves the file. WndProc relays profile changes that
 * arrive as window message 0xFF.
 */
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using PritaTix.Properties;
using System;
using Application = System.Windows.Forms.Application;
using Cursors = System.Windows.Input.Cursors;
using Image = System.Windows.Controls.Image;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Point = System.Windows.Point;
using Registry = Microsoft.Win32.Registry;

namespace PritaTix.WindowControl.WirelessLevel10M
{
    public partial class WirelessLevel10M
    {
        /// <summary>
        /// Puts the language list on the index LanNumberReturn gives, then hands the children of
        /// MainG to the shared PathUIString. The constructor calls this after InitializeComponent,
        /// which creates both elements.
        /// </summary>
        private void PathUIString()
        {
            Lan.SelectedIndex = MainPage.Functions.LanNumberReturn();
            MainPage.Functions.PathUIString(MainG.Children);
        }

        /// <summary>
        /// Indexes into ProfileData of the five assignment bytes of each button. Button b, counted
        /// from 0 with B1Byte as 0, starts at 19 + 5 * b, so B9Byte ends at 63. WriteProfileData
        /// uses the same 19 + 5 * b rule to find macro buttons. ShowDeviceSetting, LoadProfileData
        /// and MButtomLeftButtonUp pass the arrays in this order with button indexes 0 to 8; B8Byte
        /// belongs to the WU label and B9Byte to WD.
        /// </summary>
        private byte[] B1Byte = {19, 20, 21, 22, 23};
        private byte[] B2Byte = {24, 25, 26, 27, 28};
        private byte[] B3Byte = {29, 30, 31, 32, 33};
        private byte[] B4Byte = {34, 35, 36, 37, 38};
        private byte[] B5Byte = {39, 40, 41, 42, 43};
        private byte[] B6Byte = {44, 45, 46, 47, 48};
        private byte[] B7Byte = {49, 50, 51, 52, 53};
        private byte[] B8Byte = {54, 55, 56, 57, 58};
        private byte[] B9Byte = {59, 60, 61, 62, 63};
        /// <summary>
        /// Two ProfileData indexes that BattleB_Checked sets together. ShowDeviceSetting treats
        /// value 3 at the first one as the battle mode, and the normal branch rewrites each index
        /// together with the three bytes after it, that is 11 to 14 and 15 to 18.
        /// </summary>
        private byte[] LEDMode = {11, 15};

        /// <summary>
        /// Worker that runs LoadProfileData, replaced on each ReadP. It stays null until the first
        /// ReadP, and LIMG_Tick reads its ThreadState directly, so LIMG may only be started after
        /// ReadP, as every Start call in this window is.
        /// </summary>
        Thread ReadWriteThread;
        /// <summary>
        /// Loader timer with a 200 ms interval. LIMG_Tick animates Limg while the worker runs and
        /// finishes the load once it stops. BattleB_Checked reads IsEnabled to tell whether a load
        /// is under way.
        /// </summary>
        private readonly DispatcherTimer LIMG = new DispatcherTimer();

        /// <summary>
        /// Timer with a 400 ms interval for Battery_Tick. LIMG_Tick starts it when the battery
        /// reply shows a level of 64 or less with byte 6 equal to 1, and Battery_Tick stops it once
        /// the level rises above 64.
        /// </summary>
        private readonly DispatcherTimer BatteryTimer = new DispatcherTimer();

        /// <summary>
        /// Cursor position relative to the window. Window_MouseMove stores it and
        /// Window_MouseLeftButtonDown reads it to allow dragging only from the top strip.
        /// </summary>
        private Point WindowMouseXY = new Point(0, 0);
        /// <summary>
        /// This window's profile index, 0 to 4, which picks the cache, the device address block and
        /// the registry value names. MainPage.Define.NowProfile is shared and can be changed by
        /// dialogs or by WndProc. The dialog handlers compare the two afterwards and check the
        /// shared profile's radio to catch up.
        /// </summary>
        private byte NowProfile;
        /// <summary>
        /// Eight-character binary text of the device byte that enables profiles, most significant
        /// bit first. Characters 7, 6, 5, 4 and 3 belong to profiles 1 to 5, and "0" means enabled,
        /// shown as a checked ProfileNBT box. Profile1BT_Checked and Profile1BT_Unchecked change
        /// one character and send the whole byte back through Convert.ToByte(ProfileOFF, 2).
        /// </summary>
        private String ProfileOFF = "";
        /// <summary>
        /// Buffer length: a 128-byte settings block, nine 256-byte macro copies at 128 + 256 *
        /// button, and one trailing byte. 128 + 9 * 256 + 1 = 2433, so the trailing byte sits at
        /// index 2432, the index that WriteProfileData sends to device address 161 + profile.
        /// </summary>
        private const int Plength = 2433;       

        /// <summary>
        /// White brush passed as the third argument of LabelSet.BackGround for most images shown on
        /// this window's labels.
        /// </summary>
        private readonly SolidColorBrush Color1 = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        /// <summary>
        /// Numeric suffix for NewFile retries, formatted with two digits. A NewFile call with
        /// suffix "01" resets it to 1 once its file has opened.
        /// </summary>
        private int filecount = 1;

        /// <summary>
        /// Loader animation frame, 0 to 11. LIMG_Tick advances it, and ReadP resets it to 0 so each
        /// load starts on the first image.
        /// </summary>
        private int Conuter;

        /// <summary>
        /// lParam of a 0xa203 whose profile is being read; LIMG_Tick forwards it to the first owned
        /// window once the read is done.
        /// </summary>
        private IntPtr? ProfileMessage;

        /// <summary>
        /// Sets up shared paths, buffers and the profile-enable boxes before the window is shown.
        /// Two device queries run here on the UI thread: the active profile number, stored for
        /// Window_Loaded, and the byte that fills ProfileOFF.
        /// </summary>
        public WirelessLevel10M()
        {
            // The model name is part of both folder paths below and of the registry key that
            // ShowDeviceSetting and the link handlers open, so it is set first.
            MainPage.Define.ModelName = "Level 10 M Wireless";
            // SpecialFolder.Personal is the user's Documents folder. Both paths end in a backslash
            // because file names are appended to them directly throughout the window.
            MainPage.Define.MacroFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) +
                                          @"\PelbeRex\GAMING MOUSE\" + MainPage.Define.ModelName + @"\Macro\";
            MainPage.Define.ProfileFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) +
                                          @"\PelbeRex\GAMING MOUSE\" + MainPage.Define.ModelName + @"\Profile\";

            // InitializeComponent creates the named elements. The timers' handlers and
            // PathUIString touch Lan, MainG and the labels, so they are wired only after it.
            InitializeComponent();
            LIMG.Interval = new TimeSpan(0, 0, 0, 0, 200); //Initialize a timer and interval
            LIMG.Tick += LIMG_Tick;
            BatteryTimer.Interval = new TimeSpan(0, 0, 0, 0, 400);
            BatteryTimer.Tick += Battery_Tick;
            PathUIString(); //Replace the UI path string
            // Shared delay value for device commands. BattleB_Checked raises it to 150 while it
            // sends its reports and leaves it at 25 afterwards.
            MainPage.Define.CommandDelay = 50;

            // Fresh buffers and empty caches mean each profile is read from the device the first
            // time this window shows it. LoadProfileData fills ProfileDataTemp alongside
            // ProfileData, so WriteProfileData can compare against what was read.
            EEPROM.EEPROMAddress.ProfileData = new byte[Plength];
            EEPROM.EEPROMAddress.ProfileDataTemp = new byte[Plength];
            EEPROM.EEPROMAddress.Profile1Data = null;
            EEPROM.EEPROMAddress.Profile2Data = null;
            EEPROM.EEPROMAddress.Profile3Data = null;
            EEPROM.EEPROMAddress.Profile4Data = null;
            EEPROM.EEPROMAddress.Profile5Data = null;

            // CreateDirectory does nothing when the folder already exists. ListProfile and every
            // file handler expect both folders to be present.
            Directory.CreateDirectory(MainPage.Define.ProfileFolder);
            Directory.CreateDirectory(MainPage.Define.MacroFolder);

            // The profile number is the low hex digit of data[5]. Example: 0x23 formats as "23",
            // Substring(1, 1) is "3", giving 3; the high digit is ignored. It goes into
            // MainPage.Define.NowProfile, which Window_Loaded starts this window on. The reply is
            // to request 0xdf 0x19, the one LIMG_Tick uses.
            MainPage.Functions.SetFeature(new byte[] { 0, 0xdf, 0x19, 0, 0 }, MainPage.Define.MouseDevice, 9);
            var data = MainPage.Functions.GetFeature(0, MainPage.Define.MouseDevice, 9);
            //check profile#
            MainPage.Define.NowProfile =
                Convert.ToByte(string.Format("{0:X2}", data[5]).Substring(1, 1), 16);
            //Send command to device
            MainPage.Functions.SetFeature(new byte[] { 0, 223, 15, 00, 00 }, MainPage.Define.MouseDevice, 9); //enable auto reporting
            data = MainPage.Functions.GetFeature(0, MainPage.Define.MouseDevice, 9); //check memory
            // Convert.ToString with base 2 drops leading zeros, so the loop pads the text to eight
            // characters. Example: a reply byte of 0x1A gives "11010", which is padded to
            // "00011010".
            ProfileOFF = Convert.ToString(data[5], 2);         
            var number = 0;
            while (ProfileOFF.Length < 8)
            {
                ProfileOFF = "0" + ProfileOFF;
                number++;
            }

            // The profile-enable handlers are detached while the boxes get their first state,
            // because each Checked or Unchecked call would send the enable byte and a 0xc4 command
            // back to the device.
            Profile1BT.Checked -= Profile1BT_Checked;
            Profile2BT.Checked -= Profile1BT_Checked;
            Profile3BT.Checked -= Profile1BT_Checked;
            Profile4BT.Checked -= Profile1BT_Checked;
            Profile5BT.Checked -= Profile1BT_Checked;
            Profile1BT.Unchecked -= Profile1BT_Unchecked;
            Profile2BT.Unchecked -= Profile1BT_Unchecked;
            Profile3BT.Unchecked -= Profile1BT_Unchecked;
            Profile4BT.Unchecked -= Profile1BT_Unchecked;
            Profile5BT.Unchecked -= Profile1BT_Unchecked;

            // Example with "00011010": character 7 is "0", so Profile1BT starts checked.
            // Characters 6, 4 and 3 are "1", so Profile2BT, Profile4BT and Profile5BT start
            // unchecked. Character 5 is "0", so Profile3BT starts checked.
            if (ProfileOFF.Substring(7, 1) == "0")
                Profile1BT.IsChecked = true;
            else Profile1BT.IsChecked = false;

            if (ProfileOFF.Substring(6, 1) == "0")
                Profile2BT.IsChecked = true;
            else Profile2BT.IsChecked = false;

            if (ProfileOFF.Substring(5, 1) == "0")
                Profile3BT.IsChecked = true;
            else Profile3BT.IsChecked = false;

            if (ProfileOFF.Substring(4, 1) == "0")
                Profile4BT.IsChecked = true;
            else Profile4BT.IsChecked = false;

            if (ProfileOFF.Substring(3, 1) == "0")
                Profile5BT.IsChecked = true;
            else Profile5BT.IsChecked = false;

            // The handlers are reattached only after all five boxes are set, so only later clicks
            // reach the device.
            Profile1BT.Checked += Profile1BT_Checked;
            Profile2BT.Checked += Profile1BT_Checked;
            Profile3BT.Checked += Profile1BT_Checked;
            Profile4BT.Checked += Profile1BT_Checked;
            Profile5BT.Checked += Profile1BT_Checked;
            Profile1BT.Unchecked += Profile1BT_Unchecked;
            Profile2BT.Unchecked += Profile1BT_Unchecked;
            Profile3BT.Unchecked += Profile1BT_Unchecked;
            Profile4BT.Unchecked += Profile1BT_Unchecked;
            Profile5BT.Unchecked += Profile1BT_Unchecked;
        }

        /// <summary>
        /// Rebuilds ProfileList from every .pf file in the profile folder and its subfolders. When
        /// there is none, NewFile first creates a "Default" file from
        /// Properties.Resources.Default1. Afterwards the item whose shown text equals
        /// ProTextBox.Text is selected, or the selection is cleared.
        /// </summary>
        private void ListProfile() //List the all file in list
        {
            ProfileList.Items.Clear();
            // With AllDirectories, a file in a subfolder keeps its folder in the item name:
            // ProfileFolder\Old\Game.pf becomes "Old\Game".
            var files = Directory.GetFiles(MainPage.Define.ProfileFolder, "*.pf", SearchOption.AllDirectories);
            if (files.Length == 0
            ) //If folder is empty create a default file
                NewFile(".pf", Properties.Resources.Default1, MainPage.Define.ProfileFolder, "Default", "");
            // The folder is enumerated again so the list includes a file that NewFile may just
            // have created.
            files = Directory.GetFiles(MainPage.Define.ProfileFolder, "*.pf", SearchOption.AllDirectories);
            for (var i = 0; files.Length > i; i++) //Number of file
            {
                var s = new ComboBoxItem();
                s.VerticalAlignment = VerticalAlignment.Stretch;
                s.HorizontalAlignment = HorizontalAlignment.Stretch;
                s.Width = 190;
                s.Height = 25;
                s.MaxWidth = 190;
                s.MinHeight = 190;
                s.MaxHeight = 25;
                s.MinHeight = 25;
                s.Style = (Style) TryFindResource("TtComboBoxItemII");
                s.FontSize = 14;
                // Content is the name shortened by SmallerString to 28 characters for display.
                // ToolTip keeps the full name without folder and extension, and the file handlers
                // rebuild paths from the ToolTip. Replace removes every ".pf" in the name, not
                // only the extension.
                s.Content =
                    MainPage.Functions.SmallerString(
                        files[i].Replace(@"\\", @"\").Replace(MainPage.Define.ProfileFolder, "")
                            .Replace(".pf", ""), 28);
                s.ToolTip =
                    files[i].Replace(@"\\", @"\").Replace(MainPage.Define.ProfileFolder, "").Replace(".pf", ""); //Get file name 
                ProfileList.Items.Add(s); //Add file name to list
                s = null;
            }

            // Matches on Content, the shortened text. When nothing matches, the test on the last
            // item sets SelectedIndex to -1. Changing SelectedIndex raises the list's
            // SelectionChanged event.
            for (var i = 0; ProfileList.Items.Count > i; i++)
            {
                if (((ComboBoxItem) ProfileList.Items[i]).Content.ToString() == ProTextBox.Text.ToString())
                {
                    ProfileList.SelectedIndex = i;
                    break;
                }
                if (ProfileList.Items.Count == i + 1)
                    ProfileList.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Same as ListProfile(), but selects the item whose ToolTip, the full name, equals
        /// SelectName.
        /// </summary>
        private void ListProfile(String SelectName) //List the all file in list
        {
            ProfileList.Items.Clear();

            var files = Directory.GetFiles(MainPage.Define.ProfileFolder, "*.pf", SearchOption.AllDirectories);
            if (files.Length == 0
            ) //If folder is empty create a default file
                NewFile(".pf", Properties.Resources.Default1, MainPage.Define.ProfileFolder, "Default", "");
            files = Directory.GetFiles(MainPage.Define.ProfileFolder, "*.pf", SearchOption.AllDirectories);
            for (var i = 0; files.Length > i; i++) //Number of file
            {
                var s = new ComboBoxItem();
                s.VerticalAlignment = VerticalAlignment.Stretch;
                s.HorizontalAlignment = HorizontalAlignment.Stretch;
                s.Width = 190;
                s.Height = 25;
                s.MaxWidth = 190;
                s.MinHeight = 190;
                s.MaxHeight = 25;
                s.MinHeight = 25;
                s.Style = (Style)TryFindResource("TtComboBoxItemII");
                s.FontSize = 14;
                s.Content =
                    MainPage.Functions.SmallerString(
                        files[i].Replace(@"\\", @"\").Replace(MainPage.Define.ProfileFolder, "")
                            .Replace(".pf", ""), 28);
                s.ToolTip =
                    files[i].Replace(@"\\", @"\").Replace(MainPage.Define.ProfileFolder, "").Replace(".pf", ""); //Get file name 
                ProfileList.Items.Add(s); //Add file name to list
                s = null;
            }

            for (var i = 0; ProfileList.Items.Count > i; i++)
            {
                // ToolTip is the full name without extension, so callers pass names such as "Game"
                // or "Old\Game", not the shortened Content.
                if (((ComboBoxItem)ProfileList.Items[i]).ToolTip.ToString() == SelectName)
                {
                    ProfileList.SelectedIndex = i;
                    break;
                }
                if (ProfileList.Items.Count == i + 1)
                    ProfileList.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Sets both profile fields to the same value and checks that profile's radio. Checking a
        /// radio that is not yet checked raises Profile1B_Checked, which sends the profile to the
        /// device and starts a read. If the radio is already checked, nothing further happens. A
        /// value outside 0 to 4 changes nothing.
        /// </summary>
        private void switchProfile()
        {
            switch (NowProfile) //Switch profile
            {
                case 0:
                    MainPage.Define.NowProfile = 0;
                    NowProfile = 0;
                    Profile1B.IsChecked = true;
                    break;

                case 1:
                    MainPage.Define.NowProfile = 1;
                    NowProfile = 1;
                    Profile2B.IsChecked = true;
                    break;

                case 2:
                    MainPage.Define.NowProfile = 2;
                    NowProfile = 2;
                    Profile3B.IsChecked = true;
                    break;

                case 3:
                    MainPage.Define.NowProfile = 3;
                    NowProfile = 3;
                    Profile4B.IsChecked = true;
                    break;

                case 4:
                    MainPage.Define.NowProfile = 4;
                    NowProfile = 4;
                    Profile5B.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// Copies ProfileData into the controls: the mode radio, the nine button captions and
        /// tooltips from LoadKey, the LinkB state from the registry, and the localised tooltips. It
        /// reads the buffer as it stands, so callers run it after a load finishes or after a dialog
        /// returns.
        /// </summary>
        private void ShowDeviceSetting() //Show all setting to UI
        {
            #region Click Mode

            // Both handlers are detached so showing a profile neither prompts nor rewrites its
            // lighting bytes 11 and 15 with the normal-mode values.
            if (EEPROM.EEPROMAddress.ProfileData[11] == 3) { BattleB.Checked -= BattleB_Checked; BattleB.IsChecked = true; BattleB.Checked += BattleB_Checked; }
            else { NormalB.Checked -= BattleB_Checked; NormalB.IsChecked = true; NormalB.Checked += BattleB_Checked; }

            #endregion

            #region LoadKey #
            // LoadKey turns the five assignment bytes into caption text. The sixth argument is the
            // button index, 0 to 8, and the last is the profile; LoadProfileData passes the same
            // pairs on the worker thread.
            B1.Content = MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B1Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B1Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B1Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B1Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B1Byte[4]],
                                            0, NowProfile);
            B1.ToolTip = B1.Content;

            B2.Content = MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B2Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B2Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B2Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B2Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B2Byte[4]],
                                            1, NowProfile);
            B2.ToolTip = B2.Content;

            B3.Content = MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B3Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B3Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B3Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B3Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B3Byte[4]],
                                            2, NowProfile);
            B3.ToolTip = B3.Content;

            B4.Content = MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B4Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B4Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B4Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B4Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B4Byte[4]],
                                            3, NowProfile);
            B4.ToolTip = B4.Content;

            B5.Content = MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B5Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B5Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B5Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B5Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B5Byte[4]],
                                            4, NowProfile);
            B5.ToolTip = B5.Content;

            B6.Content = MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B6Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B6Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B6Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B6Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B6Byte[4]],
                                            5, NowProfile);
            B6.ToolTip = B6.Content;

            B7.Content = MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B7Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B7Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B7Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B7Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B7Byte[4]],
                                            6, NowProfile);
            B7.ToolTip = B7.Content;

            // WU uses the eighth byte group and index 7; WD uses the ninth group and index 8.
            WU.Content = MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B8Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B8Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B8Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B8Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B8Byte[4]],
                                            7, NowProfile);
            WU.ToolTip = WU.Content;

            WD.Content = MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B9Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B9Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B9Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B9Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B9Byte[4]],
                                            8, NowProfile);
            WD.ToolTip = WD.Content;

            #endregion

            try
            {
                // Each step reopens from HKEY_CURRENT_USER and creates one more level. The chain
                // therefore leaves g as a writable handle to the model key even on a first run,
                // because CreateSubKey also opens a key that already exists.
                var g = Registry.CurrentUser;
                g = g.OpenSubKey("Software", true);
                g = g.CreateSubKey("PelbeRex");
                g = Registry.CurrentUser;
                g = g.OpenSubKey("Software", true);
                g = g.OpenSubKey("PelbeRex", true);
                g = g.CreateSubKey("GAMING MOUSE");
                g = Registry.CurrentUser;
                g = g.OpenSubKey("Software", true);
                g = g.OpenSubKey("PelbeRex", true);
                g = g.OpenSubKey("GAMING MOUSE", true);
                g = g.CreateSubKey(MainPage.Define.ModelName);
                g = Registry.CurrentUser;
                g = g.OpenSubKey("Software", true);
                g = g.OpenSubKey("PelbeRex", true);
                g = g.OpenSubKey("GAMING MOUSE", true);
                g = g.OpenSubKey(MainPage.Define.ModelName, true);

                // The value name carries the profile index, 0 to 4, taken from
                // MainPage.Define.NowProfile. A missing value makes GetValue return null, and
                // ToString on null throws NullReferenceException, a SystemException, so the catch
                // below shows LinkB unchecked.
                switch (MainPage.Define.NowProfile)
                {
                    case 0:
                        if (g.GetValue(@"Profile0LinkON").ToString() == "TRUE")
                            LinkB.IsChecked = true;
                        else LinkB.IsChecked = false;
                        break;

                    case 1:
                        if (g.GetValue(@"Profile1LinkON").ToString() == "TRUE")
                            LinkB.IsChecked = true;
                        else LinkB.IsChecked = false;
                        break;

                    case 2:
                        if (g.GetValue(@"Profile2LinkON").ToString() == "TRUE")
                            LinkB.IsChecked = true;
                        else LinkB.IsChecked = false;
                        break;

                    case 3:
                        if (g.GetValue(@"Profile3LinkON").ToString() == "TRUE")
                            LinkB.IsChecked = true;
                        else LinkB.IsChecked = false;
                        break;

                    case 4:
                        if (g.GetValue(@"Profile4LinkON").ToString() == "TRUE")
                            LinkB.IsChecked = true;
                        else LinkB.IsChecked = false;
                        break;
                }
            }
            catch (SystemException)
            {
                // This is also reached when OpenSubKey returns null somewhere in the chain,
                // because the next call on that null then throws.
                LinkB.IsChecked = false;
            }

            Profile1B.ToolTip = MainPage.Language.Text042;
            Profile2B.ToolTip = MainPage.Language.Text043;
            Profile3B.ToolTip = MainPage.Language.Text044;
            Profile4B.ToolTip = MainPage.Language.Text045;
            Profile5B.ToolTip = MainPage.Language.Text046;
            ApplyB.ToolTip = MainPage.Language.Text068;
            CancelB.ToolTip = MainPage.Language.Text161;
            OKB.ToolTip = MainPage.Language.Text067;
        }

        /// <summary>
        /// Polled every 200 ms after ReadP. While the worker is Running, it shows the next of
        /// twelve loader images and returns. Once the worker is Stopped, the timer stops and the
        /// load is finished on the UI thread: failure check, profile number, battery state,
        /// settings display and profile name. Any other thread state, such as WaitSleepJoin, skips
        /// both branches and only disables Apply and OK.
        /// </summary>
        private void LIMG_Tick(object sender, EventArgs e)
        {
            if (ReadWriteThread.ThreadState == ThreadState.Running)
            {
                // Frames run from Load_1 to Load_12. Frame 11 sets the counter to -1 so the
                // increment below returns it to 0, which repeats the cycle every 12 ticks, or 2.4
                // s.
                switch (Conuter)
                {
                    case 0: MainPage.LabelSet.BackGround(Limg, new Uri("pack://application:,,,/Resources/Load_1.png", UriKind.Absolute));
                        break;
                    case 1: MainPage.LabelSet.BackGround(Limg, new Uri("pack://application:,,,/Resources/Load_2.png", UriKind.Absolute));
                        break;
                    case 2: MainPage.LabelSet.BackGround(Limg, new Uri("pack://application:,,,/Resources/Load_3.png", UriKind.Absolute));
                        break;
                    case 3: MainPage.LabelSet.BackGround(Limg, new Uri("pack://application:,,,/Resources/Load_4.png", UriKind.Absolute));
                        break;
                    case 4: MainPage.LabelSet.BackGround(Limg, new Uri("pack://application:,,,/Resources/Load_5.png", UriKind.Absolute));
                        break;
                    case 5: MainPage.LabelSet.BackGround(Limg, new Uri("pack://application:,,,/Resources/Load_6.png", UriKind.Absolute));
                        break;
                    case 6: MainPage.LabelSet.BackGround(Limg, new Uri("pack://application:,,,/Resources/Load_7.png", UriKind.Absolute));
                        break;
                    case 7: MainPage.LabelSet.BackGround(Limg, new Uri("pack://application:,,,/Resources/Load_8.png", UriKind.Absolute));
                        break;
                    case 8: MainPage.LabelSet.BackGround(Limg, new Uri("pack://application:,,,/Resources/Load_9.png", UriKind.Absolute));
                        break;
                    case 9: MainPage.LabelSet.BackGround(Limg, new Uri("pack://application:,,,/Resources/Load_10.png", UriKind.Absolute));
                        break;
                    case 10: MainPage.LabelSet.BackGround(Limg, new Uri("pack://application:,,,/Resources/Load_11.png", UriKind.Absolute));
                        break;
                    case 11: MainPage.LabelSet.BackGround(Limg, new Uri("pack://application:,,,/Resources/Load_12.png", UriKind.Absolute));
                        Conuter = -1;
                        break;

                }
                Conuter++;
                return;
            }
            else if (ReadWriteThread.ThreadState == ThreadState.Stopped)
            {
                // The timer is stopped before the checks, so a failed load does not run this
                // branch a second time.
                LIMG.Stop();
                // LoadProfileData sets ProfileData to null when 300 requests pass without a
                // matching reply. In that case the window warns and closes.
                if (EEPROM.EEPROMAddress.ProfileData == null)
                {
                    // Close raises Window_Closing, which closes owned windows, stops LIMG and
                    // aborts a worker that is still Running.
                    MainPage.Functions.ShowPopOneWindow("Warning!", "Mouse unlink to receiver!", this);
                    Close(); return;
                }
                byte[] data;
                var Temp = (byte)0;
                // Requests the status again until a reply carries 0xb0 in byte 1, for up to 200
                // tries. Temp is a byte, and 200 fits in its range.
                do
                {
                    Temp++;
                    MainPage.Functions.SetFeature(new byte[] { 0, 0xdf, 0x19, 0, 0 }, MainPage.Define.MouseDevice, 9);
                    data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                } while (data[1] != 0xb0 && Temp != 200);
                if (Temp >= 200) 
                {
                    MainPage.Functions.ShowPopOneWindow("Warning!", "Mouse unlink to receiver!", this);
                    Close(); return;
                }

                //check profile#
                NowProfile =
                    Convert.ToByte(string.Format("{0:X2}", data[5]).Substring(1, 1), 16);

                // The device's reply decides the profile index, and both fields follow it, even
                // when it differs from the radio that started the read.
                MainPage.Define.NowProfile = NowProfile;

                Temp = 0;
                // Battery query using the same retry pattern with 0xc4 0x11. Byte 5 of the reply
                // is the level tested below, and byte 6 selects the plug image.
                do
                {
                    Temp++;
                    MainPage.Functions.SetFeature(new byte[] { 0, 0xc4, 0x11, 0, 0 }, MainPage.Define.MouseDevice, 9);
                    data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                } while (data[1] != 0xb0 && Temp != 200);
                if (Temp >= 200)
                {
                    MainPage.Functions.ShowPopOneWindow("Warning!", "Mouse unlink to receiver!", this);
                    Close(); return;
                }

                // Levels map to five images in steps of three: 55 or less gives b1, 56 to 58 gives
                // b2, 59 to 61 gives b3, 62 to 64 gives b4, and 65 to 67 gives b5. Example: a
                // level of 60 gives b3. Above 67 no branch matches, and the previous image stays.
                if (data[5] <= 55)
                    MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b1.png", UriKind.Absolute), Color1);
                else if (data[5] <= 58)
                    MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b2.png", UriKind.Absolute), Color1);
                else if (data[5] <= 61)
                    MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b3.png", UriKind.Absolute), Color1);
                else if (data[5] <= 64)
                    MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b4.png", UriKind.Absolute), Color1);
                else if (data[5] <= 67)
                    MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b5.png", UriKind.Absolute), Color1);

                // Battery_Tick cycles the images only when the level is 64 or less and byte 6 is
                // 1. It stops itself once the level passes 64.
                if (data[5] <= 64 && data[6] == 1)
                    BatteryTimer.Start();

                if (data[6] == 1)
                    MainPage.LabelSet.BackGround(batteryplug, new Uri("pack://application:,,,/Resources/WL10M/bplug.png", UriKind.Absolute), Color1);    
                else 
                    batteryplug.Background = Brushes.Transparent;

                // The worker has finished with ProfileData, so the UI reads it here, before MainG
                // is enabled again for editing.
                ShowDeviceSetting();

                Limg.Source = null;
                Limg.Visibility = Visibility.Hidden;
                MainG.IsEnabled = true;

                // The profile name occupies bytes 82 to 127, 46 bytes of UTF-16 text, with its
                // byte count at 81; dividing that count by 2 gives characters. Example: 81 holding
                // 12 keeps the first 6 characters. Remove needs the count to be at most 23, the
                // number of characters in 46 bytes.
                var Temp2 = new byte[46];
                for (var i = 0; 46 > i; i++)
                {
                    Temp2[i] = EEPROM.EEPROMAddress.ProfileData[i + 82];
                }
                ProTextBox.Text = Encoding.Unicode.GetString(Temp2).Remove(EEPROM.EEPROMAddress.ProfileData[81] / 2);

                #region Auto New Profile 
                // An unnamed profile is called "Profile#" plus its index, so the third profile
                // becomes "Profile#2".
                if (ProTextBox.Text == "") 
                {
                    ProTextBox.Text = "Profile#" + NowProfile;

                }
                // A name already in the list selects that item and leaves Apply and OK disabled.
                // Otherwise, at the last item, the buffer is saved as a new .pf under the name and
                // the list is rebuilt with it selected. With an empty list the loop does not run
                // and no file is written.
                for (var i = 0; ProfileList.Items.Count > i; i++)
                {
                    if (((ComboBoxItem)ProfileList.Items[i]).Content.ToString() == ProTextBox.Text.ToString())
                    {
                        ProfileList.SelectedIndex = i; ApplyB.IsEnabled = false; OKB.IsEnabled = false;
                        break;
                    }
                    if (ProfileList.Items.Count == i + 1)
                    {
                        ProfileList.SelectedIndex = -1;
                        // The file goes into the root of the profile folder; ListProfile(string)
                        // then selects it through its ToolTip, which equals the name.
                        File.WriteAllBytes(MainPage.Define.ProfileFolder + ProTextBox.Text + ".pf", EEPROM.EEPROMAddress.ProfileData);
                        ListProfile(ProTextBox.Text);
                    }

                }
                #endregion

                // The 0xa203 that started this load is passed on only now, so an owned window
                // learns of the new profile after the buffer holds it. Clearing the field lets
                // WndProc forward the next 0xa203 at once.
                if (ProfileMessage != null && OwnedWindows.Count > 0)
                {
                    MainPage.NativeMethods.PostMessage(
                        new System.Windows.Interop.WindowInteropHelper(OwnedWindows[0]).Handle, 0xFF, (IntPtr)0xa203,
                        ProfileMessage.Value);
                }
                ProfileMessage = null;
            }
            // This runs after a successful Stopped branch and on ticks in any other thread state;
            // the Running branch returns before reaching it.
            ApplyB.IsEnabled = false; OKB.IsEnabled = false;
        }

        private int BatConuter;
        /// <summary>
        /// Cycles b1 to b5 on the battery label, one image per 400 ms tick. On the b5 frame, every
        /// fifth tick, it queries the level with 0xc4 0x11. Above 64 it leaves b5 shown and stops
        /// the timer. BatConuter wraps through -1 back to 0, as Conuter does in LIMG_Tick.
        /// </summary>
        private void Battery_Tick(object sender, EventArgs e)
        {
            switch (BatConuter)
            {
                case 0: MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b1.png", UriKind.Absolute), Color1);
                    break;
                case 1: MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b2.png", UriKind.Absolute), Color1);
                    break;
                case 2: MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b3.png", UriKind.Absolute), Color1);
                    break;
                case 3: MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b4.png", UriKind.Absolute), Color1);
                    break;
                case 4: MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b5.png", UriKind.Absolute), Color1);
                    BatConuter = -1;
                    byte[] data;
                    var Temp = (byte)0;
                    // This loop has no failure branch: after 200 tries, byte 5 of the last reply
                    // is tested as it is.
                    do
                    {
                        Temp++;
                        MainPage.Functions.SetFeature(new byte[] { 0, 0xc4, 0x11, 0, 0 }, MainPage.Define.MouseDevice, 9);
                        data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                    } while (data[1] != 0xb0 && Temp != 200);
                    if (data[5] > 64)
                    {
                        MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b5.png", UriKind.Absolute),Color1);
                        BatteryTimer.Stop();
                    }
                    break;
            }
            BatConuter++;

        }

        /// <summary>
        /// Runs on ReadWriteThread and touches no controls. For NowProfile it fills ProfileData
        /// either from the device, also filling ProfileDataTemp and then creating the cache, or
        /// from the existing cache. Any timeout sets ProfileData to null and returns, which
        /// LIMG_Tick reports. The five cases differ only in the cache they use and in the
        /// trailing-byte request.
        /// </summary>
        private void LoadProfileData()
        {
            switch (NowProfile)
            {
                #region Profile1
                case 0:
                    if (EEPROM.EEPROMAddress.Profile1Data == null)
                    {
                        byte[] data;
                        // Reads the 128-byte block four bytes at a time. Indexes 0 to 127 and the
                        // last index (2432) of ProfileData come from the device here; the macro
                        // copies between them are cleared below.
                        for (var i = 0; 128 > i; i += 4)
                        {
                            var Temp = 0;
                            // Repeats the request until the reply carries 0xb0 in byte 1 or echoes
                            // both address bytes in bytes 3 and 4; reaching 300 tries counts as
                            // failure.
                            do
                            {
                                // Device address = i + 0x100 + 128 * profile, sent low byte first,
                                // then high byte. Example: profile index 2 with i = 8 gives 8 +
                                // 256 + 256 = 520 = 0x208, so the bytes are 0x08 and 0x02.
                                // WriteProfileData writes with the same formula.
                                MainPage.Functions.SetFeature(
                                    new byte[]
                                    {
                                        0, 0xdd, (byte) ((i + 0x100 + 128*NowProfile)%0x100),
                                        (byte) ((i + 0x100 + 128*NowProfile)/0x100)
                                    }, MainPage.Define.MouseDevice, 9);
                                data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                Temp++;
                            } while (data[1] != 0xb0 && Temp != 300 &&
                                     (data[3] != (i + 0x100 + 128*NowProfile)%0x100 ||
                                      data[4] != (i + 0x100 + 128*NowProfile)/0x100));
                            if (Temp >= 300)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null; return;
                            }
                            // Reply bytes 5 to 8 hold the four values starting at the requested
                            // address.
                            EEPROM.EEPROMAddress.ProfileData[i] = data[5];
                            EEPROM.EEPROMAddress.ProfileData[i + 1] = data[6];
                            EEPROM.EEPROMAddress.ProfileData[i + 2] = data[7];
                            EEPROM.EEPROMAddress.ProfileData[i + 3] = data[8];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i] = data[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 1] = data[6];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 2] = data[7];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 3] = data[8];
                        }
                        // The trailing byte is read with 0xdf and 0xa1 + profile, which is 0xa1
                        // for this first profile. This loop stops on 0xb0 in byte 1, after 300
                        // tries, when byte 3 equals 161, or when byte 4 equals 0.
                        var Temp2 = 0;
                        do
                        {
                            MainPage.Functions.SetFeature(new byte[] { 0, 0xdf, 0xa1, 0 }, MainPage.Define.MouseDevice, 9);
                            data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                            Temp2++;
                        } while (data[1] != 0xb0 && Temp2 != 300 && (data[3] != 161 && data[4] != 0));
                        if (Temp2 >= 300)
                        {
                            EEPROM.EEPROMAddress.ProfileData = null; return;
                        }
                        // Stored at index 2432, the last of 2433. WriteProfileData writes it back
                        // to address 161 + profile.
                        EEPROM.EEPROMAddress.ProfileData[EEPROM.EEPROMAddress.ProfileData.Length - 1] = data[5];
                        EEPROM.EEPROMAddress.ProfileDataTemp[EEPROM.EEPROMAddress.ProfileData.Length - 1] = data[5];

                        // The macro copies (128 to 2431) of another profile or file are cleared:
                        // the LoadKey calls below read this profile's macro names and repeat
                        // modes into them, and the cache is created after those.
                        Array.Clear(EEPROM.EEPROMAddress.ProfileData, 128, Plength - 129);
                        // Plength - 129 is 2304, so indexes 128 to 2431 are cleared, and index
                        // 2432, which was just read, is kept.
                        Array.Clear(EEPROM.EEPROMAddress.ProfileDataTemp, 128, Plength - 129);
                    }
                    else
                    {
                        // Only ProfileData comes from the cache. ProfileDataTemp keeps whatever it
                        // last held, and WriteProfileData compares against that.
                        for (var i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile1Data[i];
                        }
                    }
                    break;
                #endregion

                #region Profile2
                case 1:

                    // Same read as the first case; only the cache checked and the trailing-byte
                    // request differ.
                    if (EEPROM.EEPROMAddress.Profile2Data == null)
                    {
                        byte[] data;
                        for (var i = 0; 128 > i; i = i + 4)
                        {
                            var Temp = 0;
                            do
                            {
                                MainPage.Functions.SetFeature(
                                    new byte[]
                                    {
                                        0, 0xdd, (byte) ((i + 0x100 + 128*NowProfile)%0x100),
                                        (byte) ((i + 0x100 + 128*NowProfile)/0x100)
                                    }, MainPage.Define.MouseDevice, 9);
                                data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                Temp++;
                            } while (data[1] != 0xb0 && Temp != 300
                                     && (data[3] != (i + 0x100 + 128*NowProfile)%0x100 ||
                                         data[4] != (i + 0x100 + 128*NowProfile)/0x100));
                            if (Temp >= 300)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null; return;
                            }
                            EEPROM.EEPROMAddress.ProfileData[i] = data[5];
                            EEPROM.EEPROMAddress.ProfileData[i + 1] = data[6];
                            EEPROM.EEPROMAddress.ProfileData[i + 2] = data[7];
                            EEPROM.EEPROMAddress.ProfileData[i + 3] = data[8];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i] = data[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 1] = data[6];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 2] = data[7];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 3] = data[8];
                        }


                        var Temp2 = 0;
                        do
                        {
                            // The second profile uses 162, or 0xa2. The loop stops on byte 3 equal
                            // to 162 or byte 4 equal to 0, as in the first case.
                            MainPage.Functions.SetFeature(new byte[] { 0, 0xdf, 162, 0 }, MainPage.Define.MouseDevice, 9);
                            data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                            Temp2++;
                        } while (data[1] != 0xb0 && Temp2 != 300
                                 && (data[3] != 162 && data[4] != 0));
                        if (Temp2 >= 300)
                        {
                            EEPROM.EEPROMAddress.ProfileData = null; return;
                        }
                        EEPROM.EEPROMAddress.ProfileData[EEPROM.EEPROMAddress.ProfileData.Length - 1] = data[5];
                        EEPROM.EEPROMAddress.ProfileDataTemp[EEPROM.EEPROMAddress.ProfileData.Length - 1] = data[5];

                        Array.Clear(EEPROM.EEPROMAddress.ProfileData, 128, Plength - 129);
                        Array.Clear(EEPROM.EEPROMAddress.ProfileDataTemp, 128, Plength - 129);
                    }
                    else
                    {
                        for (var i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile2Data[i];
                        }
                    }
                    break;
                #endregion

                #region Profile3
                case 2:
                    if (EEPROM.EEPROMAddress.Profile3Data == null)
                    {
                        byte[] data;
                        for (var i = 0; 128 > i; i = i + 4)
                        {
                            var Temp = 0;
                            do
                            {
                                MainPage.Functions.SetFeature(
                                    new byte[]
                                    {
                                        0, 0xdd, (byte) ((i + 0x100 + 128*NowProfile)%0x100),
                                        (byte) ((i + 0x100 + 128*NowProfile)/0x100)
                                    }, MainPage.Define.MouseDevice, 9);
                                data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                Temp++;
                            } while (data[1] != 0xb0 && Temp != 300
                                     && (data[3] != (i + 0x100 + 128*NowProfile)%0x100 ||
                                         data[4] != (i + 0x100 + 128*NowProfile)/0x100));
                            if (Temp >= 300)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null; return;
                            }
                            EEPROM.EEPROMAddress.ProfileData[i] = data[5];
                            EEPROM.EEPROMAddress.ProfileData[i + 1] = data[6];
                            EEPROM.EEPROMAddress.ProfileData[i + 2] = data[7];
                            EEPROM.EEPROMAddress.ProfileData[i + 3] = data[8];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i] = data[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 1] = data[6];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 2] = data[7];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 3] = data[8];
                        }
                        var Temp2 = 0;
                        do
                        {
                            // The third profile requests its trailing byte with 163.
                            MainPage.Functions.SetFeature(new byte[] { 0, 0xdf, 163, 0 }, MainPage.Define.MouseDevice, 9);
                            data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                            Temp2++;
                        } while (data[1] != 0xb0 && Temp2 != 300
                                 && (data[3] != 163 && data[4] != 0));
                        if (Temp2 >= 300)
                        {
                            EEPROM.EEPROMAddress.ProfileData = null; return;
                        }
                        EEPROM.EEPROMAddress.ProfileData[EEPROM.EEPROMAddress.ProfileData.Length - 1] = data[5];
                        EEPROM.EEPROMAddress.ProfileDataTemp[EEPROM.EEPROMAddress.ProfileData.Length - 1] = data[5];

                        Array.Clear(EEPROM.EEPROMAddress.ProfileData, 128, Plength - 129);
                        Array.Clear(EEPROM.EEPROMAddress.ProfileDataTemp, 128, Plength - 129);
                    }
                    else
                    {
                        for (var i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile3Data[i];
                        }
                    }
                    break;
                #endregion

                #region Profile4
                case 3:
                    if (EEPROM.EEPROMAddress.Profile4Data == null)
                    {
                        byte[] data;
                        for (var i = 0; 128 > i; i = i + 4)
                        {
                            var Temp = 0;
                            do
                            {
                                MainPage.Functions.SetFeature(
                                    new byte[]
                                    {
                                        0, 0xdd, (byte) ((i + 0x100 + 128*NowProfile)%0x100),
                                        (byte) ((i + 0x100 + 128*NowProfile)/0x100)
                                    }, MainPage.Define.MouseDevice, 9);
                                data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                Temp++;
                            } while (data[1] != 0xb0 && Temp != 300
                                     && (data[3] != (i + 0x100 + 128*NowProfile)%0x100 ||
                                         data[4] != (i + 0x100 + 128*NowProfile)/0x100));
                            if (Temp >= 300)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null; return;
                            }
                            EEPROM.EEPROMAddress.ProfileData[i] = data[5];
                            EEPROM.EEPROMAddress.ProfileData[i + 1] = data[6];
                            EEPROM.EEPROMAddress.ProfileData[i + 2] = data[7];
                            EEPROM.EEPROMAddress.ProfileData[i + 3] = data[8];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i] = data[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 1] = data[6];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 2] = data[7];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 3] = data[8];
                        }
                        var Temp2 = 0;
                        do
                        {
                            // The fourth profile requests its trailing byte with 164.
                            MainPage.Functions.SetFeature(new byte[] { 0, 0xdf, 164, 0 }, MainPage.Define.MouseDevice, 9);
                            data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                            Temp2++;
                        } while (data[1] != 0xb0 && Temp2 != 300 && (data[3] != 164 && data[4] != 0));
                        if (Temp2 >= 300)
                        {
                            EEPROM.EEPROMAddress.ProfileData = null; return;
                        }
                        EEPROM.EEPROMAddress.ProfileData[EEPROM.EEPROMAddress.ProfileData.Length - 1] = data[5];
                        EEPROM.EEPROMAddress.ProfileDataTemp[EEPROM.EEPROMAddress.ProfileData.Length - 1] = data[5];

                        Array.Clear(EEPROM.EEPROMAddress.ProfileData, 128, Plength - 129);
                        Array.Clear(EEPROM.EEPROMAddress.ProfileDataTemp, 128, Plength - 129);
                    }
                    else
                    {
                        for (var i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile4Data[i];
                        }
                    }
                    break;
                #endregion

                #region Profile5
                case 4:
                    if (EEPROM.EEPROMAddress.Profile5Data == null)
                    {
                        byte[] data;
                        for (var i = 0; 128 > i; i += 4)
                        {
                            var Temp = 0;
                            do
                            {
                                MainPage.Functions.SetFeature(
                                    new byte[]
                                    {
                                        0, 0xdd, (byte) ((i + 0x100 + 128*NowProfile)%0x100),
                                        (byte) ((i + 0x100 + 128*NowProfile)/0x100)
                                    }, MainPage.Define.MouseDevice, 9);
                                data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                Temp++;
                            } while (data[1] != 0xb0 && Temp != 300
                                     && (data[3] != (i + 0x100 + 128*NowProfile)%0x100 ||
                                         data[4] != (i + 0x100 + 128*NowProfile)/0x100));
                            if (Temp >= 300)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null; return;
                            }
                            EEPROM.EEPROMAddress.ProfileData[i] = data[5];
                            EEPROM.EEPROMAddress.ProfileData[i + 1] = data[6];
                            EEPROM.EEPROMAddress.ProfileData[i + 2] = data[7];
                            EEPROM.EEPROMAddress.ProfileData[i + 3] = data[8];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i] = data[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 1] = data[6];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 2] = data[7];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i + 3] = data[8];
                        }

                        var Temp2 = 0;
                        do
                        {
                            // The fifth profile requests its trailing byte with 165, the highest
                            // value of the 161 + profile series.
                            MainPage.Functions.SetFeature(new byte[] { 0, 0xdf, 165, 0 }, MainPage.Define.MouseDevice, 9);
                            data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                            Temp2++;
                        } while (data[1] != 0xb0 && Temp2 != 300 && (data[3] != 165 && data[4] != 0));
                        if (Temp2 >= 300)
                        {
                            EEPROM.EEPROMAddress.ProfileData = null; return;
                        }
                        EEPROM.EEPROMAddress.ProfileData[EEPROM.EEPROMAddress.ProfileData.Length - 1] = data[5];
                        EEPROM.EEPROMAddress.ProfileDataTemp[EEPROM.EEPROMAddress.ProfileData.Length - 1] = data[5];

                        Array.Clear(EEPROM.EEPROMAddress.ProfileData, 128, Plength - 129);
                        Array.Clear(EEPROM.EEPROMAddress.ProfileDataTemp, 128, Plength - 129);
                    }
                    else
                    {
                        for (var i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile5Data[i];
                        }
                    }
                    break;
                #endregion
            }
            // The returned captions are discarded here. ShowDeviceSetting makes the same calls on
            // the UI thread to fill the labels.
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B1Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B1Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B1Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B1Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B1Byte[4]],
                                            0, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B2Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B2Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B2Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B2Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B2Byte[4]],
                                            1, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B3Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B3Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B3Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B3Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B3Byte[4]],
                                            2, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B4Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B4Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B4Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B4Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B4Byte[4]],
                                            3, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B5Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B5Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B5Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B5Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B5Byte[4]],
                                            4, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B6Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B6Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B6Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B6Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B6Byte[4]],
                                            5, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B7Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B7Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B7Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B7Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B7Byte[4]],
                                            6, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B8Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B8Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B8Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B8Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B8Byte[4]],
                                            7, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B9Byte[0]],
                                            EEPROM.EEPROMAddress.ProfileData[B9Byte[1]],
                                            EEPROM.EEPROMAddress.ProfileData[B9Byte[2]],
                                            EEPROM.EEPROMAddress.ProfileData[B9Byte[3]],
                                            EEPROM.EEPROMAddress.ProfileData[B9Byte[4]],
                                            8, NowProfile);
            // A profile read from the mouse gets its cache only now, after the LoadKey calls, and
            // the cache keeps the whole buffer with the macro names and repeat modes they read.
            switch (NowProfile)
            {
                case 0:
                    // When a cache already exists, ?? keeps that same array, which this load
                    // copied from.
                    EEPROM.EEPROMAddress.Profile1Data = EEPROM.EEPROMAddress.Profile1Data ?? (byte[])EEPROM.EEPROMAddress.ProfileData.Clone();
                    break;
                case 1:
                    EEPROM.EEPROMAddress.Profile2Data = EEPROM.EEPROMAddress.Profile2Data ?? (byte[])EEPROM.EEPROMAddress.ProfileData.Clone();
                    break;
                case 2:
                    EEPROM.EEPROMAddress.Profile3Data = EEPROM.EEPROMAddress.Profile3Data ?? (byte[])EEPROM.EEPROMAddress.ProfileData.Clone();
                    break;
                case 3:
                    EEPROM.EEPROMAddress.Profile4Data = EEPROM.EEPROMAddress.Profile4Data ?? (byte[])EEPROM.EEPROMAddress.ProfileData.Clone();
                    break;
                case 4:
                    EEPROM.EEPROMAddress.Profile5Data = EEPROM.EEPROMAddress.Profile5Data ?? (byte[])EEPROM.EEPROMAddress.ProfileData.Clone();
                    break;
            }
        }

        /// <summary>
        /// Hooked in Window_Loaded. It handles message 0xFF, whose wParam names the event and whose
        /// lParam carries a value in bits 8 to 15. lParam is printed as six hex digits and
        /// characters 2 and 3 are parsed. Example: lParam 0x0003A5 prints "0003A5", which gives 3.
        /// handled is never set and IntPtr.Zero is returned, so every message also reaches the
        /// window's normal processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (Msg == 0xFF)
            {
                var Temp = string.Format("{0:X6}", (int) lParam);
                switch ((int) wParam)
                {
                    // 0xa203: profile number reported in lParam. Only a change from this window's
                    // profile has an effect: the radios are updated, then the new profile is
                    // loaded.
                    case 0xa203:
                        // The wait cursor covers only the radio switch. It is reset before the
                        // case ends, while the read carries on in the worker.
                        Cursor = Cursors.Wait;
                        // The shared field is updated even when the value matches. The window
                        // reloads only when the new value differs from its own NowProfile.
                        MainPage.Define.NowProfile = Convert.ToByte(Temp.Substring(2, 2), 16);
                        if (NowProfile != MainPage.Define.NowProfile)
                        {
                            NowProfile = MainPage.Define.NowProfile;
                            // The radios change with Profile1B_Checked detached, so no profile
                            // command goes back to the device and no Apply prompt appears; the
                            // device has already reported this profile.
                            Profile1B.Checked -= Profile1B_Checked;
                            Profile2B.Checked -= Profile1B_Checked;
                            Profile3B.Checked -= Profile1B_Checked;
                            Profile4B.Checked -= Profile1B_Checked;
                            Profile5B.Checked -= Profile1B_Checked;
                            switch (MainPage.Define.NowProfile)
                            {
                                case 0:
                                    Profile1B.IsChecked = true;
                                    break;

                                case 1:
                                    Profile2B.IsChecked = true;
                                    break;

                                case 2:
                                    Profile3B.IsChecked = true;
                                    break;

                                case 3:
                                    Profile4B.IsChecked = true;
                                    break;

                                case 4:
                                    Profile5B.IsChecked = true;
                                    break;
                            }

                            Profile1B.Checked += Profile1B_Checked;
                            Profile2B.Checked += Profile1B_Checked;
                            Profile3B.Checked += Profile1B_Checked;
                            Profile4B.Checked += Profile1B_Checked;
                            Profile5B.Checked += Profile1B_Checked;
                            // Stored so that LIMG_Tick forwards this message after the read. The
                            // forwarding code below skips a 0xa203 while this field is set.
                            ProfileMessage = lParam;
                            ReadP();
                            LIMG.Start();
                        }
                        Cursor = null;
                        break;

                    // 0xa303: a value 0 to 3 replaces the two low bits of ProfileData[2] and keeps
                    // the upper six. Example: ProfileData[2] = 0xA5 (10100101) and value 2 give
                    // 10100110 = 0xA6. Other values leave the byte as it is. Nothing is sent to
                    // the device and Apply is not enabled.
                    case 0xa303:
                        // The binary text is padded to eight characters, so Substring(0, 6) is
                        // always the six high bits.
                        var LevelBits = Convert.ToString(EEPROM.EEPROMAddress.ProfileData[2], 2);
                        if (LevelBits.Length < 8)
                        {
                            var number = 0;
                            while (LevelBits.Length < 8)
                            {
                                LevelBits = "0" + LevelBits;
                                number++;
                            }
                        }

                        // Parsed from the same two hex characters as the profile number. Values of
                        // 4 and above match no case.
                        switch (Convert.ToInt16(Temp.Substring(2, 2), 16))
                        {
                            case 0x00:
                                EEPROM.EEPROMAddress.ProfileData[2] = Convert.ToByte(LevelBits.Substring(0, 6) + "00", 2);
                                break;

                            case 0x01:
                                EEPROM.EEPROMAddress.ProfileData[2] = Convert.ToByte(LevelBits.Substring(0, 6) + "01", 2);
                                break;

                            case 0x02:
                                EEPROM.EEPROMAddress.ProfileData[2] = Convert.ToByte(LevelBits.Substring(0, 6) + "10", 2);
                                break;

                            case 0x03:
                                EEPROM.EEPROMAddress.ProfileData[2] = Convert.ToByte(LevelBits.Substring(0, 6) + "11", 2);
                                break;
                        }
                        break;
                }
                // Both events are forwarded to the first owned window, so an open settings dialog
                // sees them as well; a 0xa203 that started a read only once LIMG_Tick has it.
                if (OwnedWindows.Count > 0)
                {
                    // Example: a 0xa203 naming the profile already shown leaves ProfileMessage
                    // null and is forwarded at once. While an earlier read still holds
                    // ProfileMessage, such a message is not forwarded. A 0xa303 is always
                    // forwarded.
                    switch ((int)wParam)
                    {
                        case 0xa203 when ProfileMessage == null:
                        case 0xa303:
                            MainPage.NativeMethods.PostMessage(
                                new System.Windows.Interop.WindowInteropHelper(OwnedWindows[0]).Handle, 0xFF, wParam,
                                lParam);
                            break;
                    }
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Runs once the window has a handle. It adds WndProc, publishes the handle, lists the
        /// profile files and starts on the device's profile.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Interop.HwndSource.FromHwnd(new System.Windows.Interop.WindowInteropHelper(this).Handle)
                .AddHook(WndProc);

            // Creates the key chain as ShowDeviceSetting does and stores this window's handle as a
            // value in the GAMING MOUSE key. SetValue stores an IntPtr as its ToString text.
            var g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            // ReSharper disable once UnusedVariable
            g = g.CreateSubKey("PelbeRex");
            g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.OpenSubKey("PelbeRex", true);
            // ReSharper disable once UnusedVariable
            g = g.CreateSubKey("GAMING MOUSE");
            g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.OpenSubKey("PelbeRex", true);
            g = g.OpenSubKey("GAMING MOUSE", true);
            g.SetValue(@"WL10MHandle",
                new System.Windows.Interop.WindowInteropHelper(this).Handle);

            // The list is built before the first read starts, so LIMG_Tick can match the device's
            // profile name against it.
            ListProfile(); //List all profile file
            // Starts on the profile the constructor read from the device: its radio is checked,
            // and its Checked event runs Profile1B_Checked, which sends the (same) profile number
            // and starts the first device read.
            NowProfile = MainPage.Define.NowProfile;
            switchProfile();
        }

        /// <summary>
        /// Closes owned dialogs first, then stops the loader, then aborts a worker that is still
        /// Running. Exceptions from Abort are swallowed.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            foreach (var Win in OwnedWindows.Cast<Window>())
            {
                Win.Close();
            }
            LIMG.Stop();
            if (ReadWriteThread != null && ReadWriteThread.ThreadState == ThreadState.Running)
                try
                {
                    ReadWriteThread.Abort();
                }
                catch (Exception)
                {
                    // ignored
                }
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // Also copies the window position into MainPage.Define.Top and MainPage.Define.Left on
            // every mouse move over the window.
            WindowMouseXY = System.Windows.Input.Mouse.GetPosition(this); //Get the mouse position
            MainPage.Define.Top = Top;
            MainPage.Define.Left = Left;
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Dragging starts only within an area 1048 px wide and 45 px tall at the top left.
                // DragMove throws InvalidOperationException when the left button is no longer
                // down, and that exception is caught.
                if (WindowMouseXY.X < 1048 && WindowMouseXY.Y < 45)
                    DragMove();
            }
            catch (InvalidOperationException)
            {
            }
        }
        #region Mouse and Profile UI
        /// <summary>
        /// Marks the press as handled, so it travels no further up the element tree, for example to
        /// the window's drag handler.
        /// </summary>
        private void MouseDownHandle(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Hover images for B1 to B7 and LinkToPB. The label gets its lit image, and MouseLine
        /// shows the line image for that button. Names outside the switch are ignored.
        /// </summary>
        private void MButtonEnter(object sender, MouseEventArgs e)
        {
            switch (((Label)sender).Name)
            {
                case "B1":      
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/19.png", UriKind.Absolute), Color1);
                    MainPage.LabelSet.BackGround(MouseLine, new Uri("pack://application:,,,/Resources/WL10M/1.png", UriKind.Absolute), Color1);                                     
                    break;
                case "B2":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/19.png", UriKind.Absolute), Color1);
                    MainPage.LabelSet.BackGround(MouseLine, new Uri("pack://application:,,,/Resources/WL10M/3.png", UriKind.Absolute), Color1);  
                    break;
                case "B3":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/19.png", UriKind.Absolute), Color1);
                    MainPage.LabelSet.BackGround(MouseLine, new Uri("pack://application:,,,/Resources/WL10M/2.png", UriKind.Absolute), Color1);  
                    break;
                case "B4":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/19.png", UriKind.Absolute), Color1);
                    MainPage.LabelSet.BackGround(MouseLine, new Uri("pack://application:,,,/Resources/WL10M/4.png", UriKind.Absolute), Color1);  
                    break;
                case "B5":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/19.png", UriKind.Absolute), Color1);
                    MainPage.LabelSet.BackGround(MouseLine, new Uri("pack://application:,,,/Resources/WL10M/5.png", UriKind.Absolute), Color1);
                    break;
                case "B6":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/15.png", UriKind.Absolute), Color1);
                    MainPage.LabelSet.BackGround(MouseLine, new Uri("pack://application:,,,/Resources/WL10M/7.png", UriKind.Absolute), Color1);  
                    break;
                case "B7":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/17.png", UriKind.Absolute), Color1);
                    MainPage.LabelSet.BackGround(MouseLine, new Uri("pack://application:,,,/Resources/WL10M/6.png", UriKind.Absolute), Color1); 
                    break;
                case "LinkToPB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/MButtonON.png", UriKind.Absolute), Color1);
                    break;
            }
        }

        /// <summary>
        /// Restores each label's normal image, then clears MouseLine for every sender.
        /// </summary>
        private void MButtonLeave(object sender, MouseEventArgs e)
        {
            switch (((Label)sender).Name)
            {
                case "B1":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/18.png", UriKind.Absolute), Color1);
                    break;
                case "B2":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/18.png", UriKind.Absolute), Color1);
                    break;
                case "B3":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/18.png", UriKind.Absolute), Color1);
                    break;
                case "B4":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/18.png", UriKind.Absolute), Color1);
                    break;
                case "B5":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/18.png", UriKind.Absolute), Color1);
                    break;
                case "B6":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/11.png", UriKind.Absolute), Color1);
                    break;
                case "B7":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/13.png", UriKind.Absolute), Color1);
                    break;
                case "LinkToPB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/MButtonOFF.png", UriKind.Absolute), Color1);
                    break;
            }
            MouseLine.Background = null;
        }

        /// <summary>
        /// Opens the assignment editor for one of the nine buttons on ProfileData. Afterwards it
        /// follows a change of the shared profile and redraws the captions.
        /// </summary>
        private void MButtomLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (((Label) sender).Content.ToString() == MainPage.Language.Text001)
            {
                var ComboNumber = 0;
                // Counts buttons whose first two assignment bytes are both 1, read at each button's
                // base index of the current profile's block. If exactly one matches, clicking a
                // button showing Text001 gives warning Text101 and the editor does not open.
                if (EEPROM.EEPROMAddress.ProfileData[B1Byte[0]] == 1 &&
                    EEPROM.EEPROMAddress.ProfileData[B1Byte[1]] == 1)
                {
                    ComboNumber++;
                }
                if (EEPROM.EEPROMAddress.ProfileData[B2Byte[0]] == 1 &&
                    EEPROM.EEPROMAddress.ProfileData[B2Byte[1]] == 1)
                {
                    ComboNumber++;
                }
                if (EEPROM.EEPROMAddress.ProfileData[B3Byte[0]] == 1 &&
                    EEPROM.EEPROMAddress.ProfileData[B3Byte[1]] == 1)
                {
                    ComboNumber++;
                }
                if (EEPROM.EEPROMAddress.ProfileData[B4Byte[0]] == 1 &&
                    EEPROM.EEPROMAddress.ProfileData[B4Byte[1]] == 1)
                {
                    ComboNumber++;
                }
                if (EEPROM.EEPROMAddress.ProfileData[B5Byte[0]] == 1 &&
                    EEPROM.EEPROMAddress.ProfileData[B5Byte[1]] == 1)
                {
                    ComboNumber++;
                }
                if (EEPROM.EEPROMAddress.ProfileData[B6Byte[0]] == 1 &&
                    EEPROM.EEPROMAddress.ProfileData[B6Byte[1]] == 1)
                {
                    ComboNumber++;
                }
                if (EEPROM.EEPROMAddress.ProfileData[B7Byte[0]] == 1 &&
                    EEPROM.EEPROMAddress.ProfileData[B7Byte[1]] == 1)
                {
                    ComboNumber++;
                }
                if (EEPROM.EEPROMAddress.ProfileData[B8Byte[0]] == 1 &&
                    EEPROM.EEPROMAddress.ProfileData[B8Byte[1]] == 1)
                {
                    ComboNumber++;
                }
                if (EEPROM.EEPROMAddress.ProfileData[B9Byte[0]] == 1 &&
                    EEPROM.EEPROMAddress.ProfileData[B9Byte[1]] == 1)
                {
                    ComboNumber++;
                }
                if (ComboNumber == 1)
                {
                    MainPage.Functions.ShowPopOneWindow("Warning!", MainPage.Language.Text101, this);
                    return;
                }
            }
            // Names not listed keep index 0, the B1 group.
            var ButtonIndex = 0; //Setting the button ID  
            switch (((Label) sender).Name)
            {
                case "B1":
                    ButtonIndex = 0;
                    break;

                case "B2":
                    ButtonIndex = 1;
                    break;

                case "B3":
                    ButtonIndex = 2;
                    break;

                case "B4":
                    ButtonIndex = 3;
                    break;

                case "B5":
                    ButtonIndex = 4;
                    break;

                case "B6":
                    ButtonIndex = 5;
                    break;

                case "B7":
                    ButtonIndex = 6;
                    break;

                case "WU":
                    ButtonIndex = 7;
                    break;

                case "WD":
                    ButtonIndex = 8;
                    break;
            }
            // ButtonAssBackGround edits ProfileData in place. When ShowWindow returns true, Apply
            // and OK are enabled so the change can be written.
            if (
                MainPage.Functions.ShowWindow(
                    new ButtonAssBackGround(EEPROM.EEPROMAddress.ProfileData, ButtonIndex), this))
            //Open button windows
            {
                ApplyB.IsEnabled = true;
                OKB.IsEnabled = true;
            }
            // If the shared profile moved while the dialog was open, its radio is checked. When
            // that radio was not already checked, Profile1B_Checked runs: it prompts if Apply is
            // enabled, and otherwise caches the buffer under the old profile and reads the new
            // one.
            if (NowProfile != MainPage.Define.NowProfile) //Switch to the polling profile
            {
                switch (MainPage.Define.NowProfile)
                {
                    case 0:
                        Profile1B.IsChecked = true;
                        break;

                    case 1:
                        Profile2B.IsChecked = true;
                        break;

                    case 2:
                        Profile3B.IsChecked = true;
                        break;

                    case 3:
                        Profile4B.IsChecked = true;
                        break;

                    case 4:
                        Profile5B.IsChecked = true;
                        break;
                }
                NowProfile = MainPage.Define.NowProfile;
            }
            // Refreshes the captions from ProfileData whether or not anything changed.
            ShowDeviceSetting();
        }

        /// <summary>
        /// Hover image for a scroll label. Only WU also lights its line image, so the handler can
        /// be shared by other labels.
        /// </summary>
        private void WU_MouseEnter(object sender, MouseEventArgs e)
        {           
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/16.png", UriKind.Absolute), Color1);
            if (((Label)sender).Name == "WU")
                MainPage.LabelSet.BackGround(MouseLine, new Uri("pack://application:,,,/Resources/WL10M/8.png", UriKind.Absolute), Color1);
            
        }

        /// <summary>
        /// Normal image and a cleared line image when the pointer leaves.
        /// </summary>
        private void WU_MouseLeave(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/12.png", UriKind.Absolute), Color1);

            MouseLine.Background = null;
        }

        /// <summary>
        /// Same pattern for WD, with its own lit image and line image.
        /// </summary>
        private void WD_MouseEnter(object sender, MouseEventArgs e)
        { 
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/14.png", UriKind.Absolute), Color1);
            if (((Label)sender).Name == "WD")           
                MainPage.LabelSet.BackGround(MouseLine, new Uri("pack://application:,,,/Resources/WL10M/9.png", UriKind.Absolute), Color1);
            
        }

        private void WD_MouseLeave(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/10.png", UriKind.Absolute), Color1);

            MouseLine.Background = null;
        }


        /// <summary>
        /// Lit images for the title-bar labels; each name picks its own image.
        /// </summary>
        private void CloseB_MouseEnter(object sender, MouseEventArgs e)
        {
            var Temp = (Label)sender;
            switch (Temp.Name)
            {
                case "CloseB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/CloseON.png", UriKind.Absolute), Color1);
                    break;
                case "HelpB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/HelpON.png", UriKind.Absolute), Color1);
                    break;
                case "WebB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/WebON.png", UriKind.Absolute), Color1);
                    break;
                case "RestoreB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/RestoreON.png", UriKind.Absolute), Color1);
                    break;
                case "Setting":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/Setting_D.png", UriKind.Absolute), Color1);
                    break;
            }
        }

        private void CloseB_MouseLeave(object sender, MouseEventArgs e)
        {
            var Temp = (Label)sender;
            switch (Temp.Name)
            {
                case "CloseB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/CloseOFF.png", UriKind.Absolute), Color1);
                    break;
                case "HelpB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/HelpOFF.png", UriKind.Absolute), Color1);
                    break;
                case "WebB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/WebOFF.png", UriKind.Absolute), Color1);
                    break;
                case "RestoreB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/RestoreOFF.png", UriKind.Absolute), Color1);
                    break;
                case "Setting":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/Setting_N.png", UriKind.Absolute), Color1);
                    break;
            }
        }

        /// <summary>
        /// Opens the language dialog. Setting SelectedIndex to -1 and then back makes each later
        /// assignment a real change, so Lan raises SelectionChanged and the texts are applied again
        /// even when the index stays the same. After OK, the list then moves to the index
        /// LanNumberReturn gives.
        /// </summary>
        private void Setting_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var win = new Language {Owner = this};
            win.ShowDialog();
            if (win.DialogResult.Value)
            {
                #region MultiLanguage
                var SelectNow = MainPage.Functions.LanNumberReturn();
                int SaveNowSelcet = Lan.SelectedIndex;
                Lan.SelectedIndex = -1;
                Lan.SelectedIndex = SaveNowSelcet;
                Lan.SelectedIndex = SelectNow;
                #endregion
            }
            else
            {
                #region MultiLanguage
                int SaveNowSelcet = Lan.SelectedIndex;
                Lan.SelectedIndex = -1;
                Lan.SelectedIndex = SaveNowSelcet;
                #endregion
            }
        }

        #endregion

        #region File Choose UI

        /// <summary>
        /// Hover images for the file-handling labels FileB, DeleteB, CopyB, ImportB and ExportB.
        /// </summary>
        private void FileB_MouseEnter(object sender, MouseEventArgs e)
        {
            var Temp = (Label)sender;
            switch (Temp.Name)
            {
                case "FileB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/FileOFF.png", UriKind.Absolute), Color1);
                    break;
                case "DeleteB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/deleteON.png", UriKind.Absolute), Color1);
                    break;
                case "CopyB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/copyON.png", UriKind.Absolute), Color1);
                    break;
                case "ImportB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/importON.png", UriKind.Absolute), Color1);
                    break;
                case "ExportB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/exportON.png", UriKind.Absolute), Color1);
                    break;
            }
        }

        private void FileB_MouseLeave(object sender, MouseEventArgs e)
        {
            var Temp = (Label)sender;
            switch (Temp.Name)
            {
                case "FileB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/FileON.png", UriKind.Absolute), Color1);
                    break;
                case "DeleteB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/deleteOFF.png", UriKind.Absolute), Color1);
                    break;
                case "CopyB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/copyOFF.png", UriKind.Absolute), Color1);
                    break;
                case "ImportB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/importOFF.png", UriKind.Absolute), Color1);
                    break;
                case "ExportB":
                    MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/exportOFF.png", UriKind.Absolute), Color1);
                    break;
            }
        }

        #endregion

        #region Apply UI

        /// <summary>
        /// Hover image for the performance label; the leave handler below restores it.
        /// </summary>
        private void PerformaceB_MouseEnter(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/PerformaceON.png", UriKind.Absolute), Color1);


        }

        private void PerformaceB_MouseLeave(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/PerformaceOFF.png", UriKind.Absolute), Color1);
        }

        /// <summary>
        /// Shared hover for two groups: the five ProfileNBT boxes, which light their matching
        /// ProfileNB radio, and ApplyB, CancelB and OKB. Each group has its own switch.
        /// </summary>
        private void Profile1BT_MouseEnter(object sender, MouseEventArgs e)
        {
            var Temp = (Control)sender;
            switch (Temp.Name)
            {
                case "Profile1BT":
                    MainPage.LabelSet.BackGround(Profile1B, new Uri("pack://application:,,,/Resources/VENTUSX/ProfileON.png", UriKind.Absolute));
                    break;
                case "Profile2BT":
                    MainPage.LabelSet.BackGround(Profile2B, new Uri("pack://application:,,,/Resources/VENTUSX/ProfileON.png", UriKind.Absolute));
                    break;
                case "Profile3BT":
                    MainPage.LabelSet.BackGround(Profile3B, new Uri("pack://application:,,,/Resources/VENTUSX/ProfileON.png", UriKind.Absolute));
                    break;
                case "Profile4BT":
                    MainPage.LabelSet.BackGround(Profile4B, new Uri("pack://application:,,,/Resources/VENTUSX/ProfileON.png", UriKind.Absolute));
                    break;
                case "Profile5BT":
                    MainPage.LabelSet.BackGround(Profile5B, new Uri("pack://application:,,,/Resources/VENTUSX/ProfileON.png", UriKind.Absolute));
                    break;
            }
            switch (Temp.Name)
            {
                case "ApplyB":
                    MainPage.LabelSet.BackGround(ApplyB, new Uri("pack://application:,,,/Resources/VENTUSXOP/MainApplyON.png", UriKind.Absolute), Color1);
                    break;
                case "CancelB":
                    MainPage.LabelSet.BackGround(CancelB, new Uri("pack://application:,,,/Resources/VENTUSXOP/MainCancelON.png", UriKind.Absolute), Color1);
                    break;
                case "OKB":
                    MainPage.LabelSet.BackGround(OKB, new Uri("pack://application:,,,/Resources/VENTUSXOP/MainOKON.png", UriKind.Absolute), Color1);
                    break;
            }
        }

        private void Profile1BT_MouseLeave(object sender, MouseEventArgs e)
        {
            var Temp = (Control)sender;
            switch (Temp.Name)
            {
                case "Profile1BT":
                    MainPage.LabelSet.BackGround(Profile1B, new Uri("pack://application:,,,/Resources/VENTUSX/ProfileOFF.png", UriKind.Absolute));
                    break;
                case "Profile2BT":
                    MainPage.LabelSet.BackGround(Profile2B, new Uri("pack://application:,,,/Resources/VENTUSX/ProfileOFF.png", UriKind.Absolute));
                    break;
                case "Profile3BT":
                    MainPage.LabelSet.BackGround(Profile3B, new Uri("pack://application:,,,/Resources/VENTUSX/ProfileOFF.png", UriKind.Absolute));
                    break;
                case "Profile4BT":
                    MainPage.LabelSet.BackGround(Profile4B, new Uri("pack://application:,,,/Resources/VENTUSX/ProfileOFF.png", UriKind.Absolute));
                    break;
                case "Profile5BT":
                    MainPage.LabelSet.BackGround(Profile5B, new Uri("pack://application:,,,/Resources/VENTUSX/ProfileOFF.png", UriKind.Absolute));
                    break;
            }
            switch (Temp.Name)
            {
                case "ApplyB":
                    MainPage.LabelSet.BackGround(ApplyB, new Uri("pack://application:,,,/Resources/VENTUSXOP/MainApplyOFF.png", UriKind.Absolute), Color1);
                    break;
                case "CancelB":
                    MainPage.LabelSet.BackGround(CancelB, new Uri("pack://application:,,,/Resources/VENTUSXOP/MainCancelOFF.png", UriKind.Absolute), Color1);
                    break;
                case "OKB":
                    MainPage.LabelSet.BackGround(OKB, new Uri("pack://application:,,,/Resources/VENTUSXOP/MainOKOFF.png", UriKind.Absolute), Color1);
                    break;
            }
        }

        #endregion

        #region Main UI

        /// <summary>
        /// Hide does not close the window, so its closing handlers do not run, and the WndProc
        /// hook, the handle stored in Window_Loaded and the timers stay alive.
        /// </summary>
        private void CloseB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Starts a profile load. It resets the loader frame, aborts any earlier worker, runs
        /// LoadProfileData on a new thread, disables MainG so no control edits ProfileData during
        /// the read, and shows the loader. Callers start LIMG right after this; LIMG_Tick enables
        /// MainG again when the thread stops.
        /// </summary>
        private void ReadP()
        {
            Conuter = 0;
            if (ReadWriteThread != null)
            {
                ReadWriteThread.Abort();
                ReadWriteThread = null;
            }

            ReadWriteThread = new Thread(LoadProfileData);
            ReadWriteThread.Start(); //Load profile data 
            MainG.IsEnabled = false;
            Limg.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shared Checked handler of the five profile radios. With unsaved changes (Apply enabled),
        /// a confirmed warning re-checks the current radio and keeps the profile. Otherwise the
        /// buffer is copied into the old profile's cache, the new index is taken from the sender's
        /// name and sent with 0xc4 0x07, and after a 500 ms wait on the UI thread a read starts.
        /// </summary>
        private void Profile1B_Checked(object sender, RoutedEventArgs e)
        {
            if (ApplyB.IsEnabled)
            {
                if (MainPage.Functions.ShowPopOneWindow("Warning!", "Please save the setting by each individual game profile", this))
                {
                    // The old radio is re-checked with the handler detached, so this method does
                    // not run again for it.
                    switch (NowProfile)
                    {
                        case 0:
                            Profile1B.Checked -= Profile1B_Checked;
                            Profile1B.IsChecked = true;
                            Profile1B.Checked += Profile1B_Checked;
                            break;

                        case 1:
                            Profile2B.Checked -= Profile1B_Checked;
                            Profile2B.IsChecked = true;
                            Profile2B.Checked += Profile1B_Checked;
                            break;

                        case 2:
                            Profile3B.Checked -= Profile1B_Checked;
                            Profile3B.IsChecked = true;
                            Profile3B.Checked += Profile1B_Checked;
                            break;

                        case 3:
                            Profile4B.Checked -= Profile1B_Checked;
                            Profile4B.IsChecked = true;
                            Profile4B.Checked += Profile1B_Checked;
                            break;

                        case 4:
                            Profile5B.Checked -= Profile1B_Checked;
                            Profile5B.IsChecked = true;
                            Profile5B.Checked += Profile1B_Checked;
                            break;
                    }
                    return;
                }
            }

            var Temp = (RadioButton) sender;
            // Keeps unapplied edits in the cache of the profile being left, when that cache
            // exists, so returning to the profile shows them; the device still holds the bytes
            // last written to it.
            switch (NowProfile)
            {
                case 0:
                    if (EEPROM.EEPROMAddress.Profile1Data != null)
                    {
                        for (var i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.Profile1Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                        }
                    }
                    break;

                case 1:
                    if (EEPROM.EEPROMAddress.Profile2Data != null)
                    {
                        for (var i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.Profile2Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                        }
                    }
                    break;

                case 2:
                    if (EEPROM.EEPROMAddress.Profile3Data != null)
                    {
                        for (var i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.Profile3Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                        }
                    }
                    break;

                case 3:
                    if (EEPROM.EEPROMAddress.Profile4Data != null)
                    {
                        for (var i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.Profile4Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                        }
                    }
                    break;

                case 4:
                    if (EEPROM.EEPROMAddress.Profile5Data != null)
                    {
                        for (var i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.Profile5Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                        }
                    }
                    break;
            }

            // A sender name outside these five leaves the previous index.
            if (Temp.Name == "Profile1B")
                NowProfile = 0;
            else if (Temp.Name == "Profile2B") NowProfile = 1;
            else if (Temp.Name == "Profile3B") NowProfile = 2;
            else if (Temp.Name == "Profile4B") NowProfile = 3;
            else if (Temp.Name == "Profile5B") NowProfile = 4;
            MainPage.Define.NowProfile = NowProfile;
            // Example: checking Profile3B sends {0, 0xc4, 0x07, 2}.
            MainPage.Functions.SetFeature(new byte[] { 0, 0xc4, 0x07, NowProfile }, MainPage.Define.MouseDevice, 9);
            // The wait falls between the switch command and the first read request that ReadP's
            // worker sends.
            MainPage.Functions.DelayTime(500);
            ReadP();
            LIMG.Start();

        }

        /// <summary>
        /// Writes the edited profile: the changed settings bytes, the trailing byte, the full
        /// macros when savemacro is set, then the cache and the .pf file, and finally 0xc4 0x00. It
        /// runs on the UI thread under a wait cursor and always ends with Apply and OK disabled.
        /// </summary>
        private void WriteProfileData(object sender, bool savemacro)
        {
            System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
            int i;
            // Only bytes 0 to 127 that differ from ProfileDataTemp are sent, and ProfileDataTemp
            // takes the new value, so it matches what was last sent. Example: for profile index 1,
            // byte 19 goes to 19 + 256 + 128 = 403 = 0x193, sent as 0x93 and 0x01. The report for
            // each changed byte goes out twice.
            for (i = 0; 128 > i; i++)
            {
                if (EEPROM.EEPROMAddress.ProfileData[i] != EEPROM.EEPROMAddress.ProfileDataTemp[i])
                {
                    EEPROM.EEPROMAddress.ProfileDataTemp[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    MainPage.Functions.SetFeature(
                        new[]
                        {
                            (byte) 0, (byte) 0xde, (byte) ((i + 0x100 + 128*NowProfile)%0x100),
                            (byte) ((i + 0x100 + 128*NowProfile)/0x100), EEPROM.EEPROMAddress.ProfileData[i]
                        },
                        MainPage.Define.MouseDevice, 9);
                    MainPage.Functions.SetFeature(
                        new[]
                        {
                            (byte) 0, (byte) 0xde, (byte) ((i + 0x100 + 128*NowProfile)%0x100),
                            (byte) ((i + 0x100 + 128*NowProfile)/0x100), EEPROM.EEPROMAddress.ProfileData[i]
                        },
                        MainPage.Define.MouseDevice, 9);
                }
            }

            // Trailing byte 2432 goes to address 161 + profile, with high byte 0 for every index
            // from 0 to 4; profile index 4 uses 165, or 0xA5. It is sent every time, twice.
            MainPage.Functions.SetFeature(
                new byte[]
                {
                    0, 0xde, (byte) ((161 + NowProfile)%0x100), (byte) ((161 + NowProfile)/0x100),
                    EEPROM.EEPROMAddress.ProfileData[2432]
                }, MainPage.Define.MouseDevice, 9);
            MainPage.Functions.SetFeature(
                new byte[]
                {
                    0, 0xde, (byte) ((161 + NowProfile)%0x100), (byte) ((161 + NowProfile)/0x100),
                    EEPROM.EEPROMAddress.ProfileData[2432]
                }, MainPage.Define.MouseDevice, 9);

            // savemacro (a .pf loaded or imported) also sends each macro button's (type 6) block
            // from its copy at 128 + 256 * button to the device block at 1024 + 256 * (12 *
            // profile + button), 46 + step bytes as ButtonAssBackGround.WriteMacro does. Only a
            // copy that holds a whole macro (byte 2 is 0x0A, as WriteMacro writes it) is sent, not
            // one with only the name and repeat mode read from the mouse.
            if (savemacro)
            {
                // Example: profile index 1, button 2 copies from m = 128 + 512 = 640 to 1024 + 256
                // * (12 + 2) = 4608 = 0x1200, sent as bytes 0x00 and 0x12. With 10 steps at m + 3,
                // 56 bytes go out, each report followed by an L10MGetFeature read.
                for (var b = 0; 9 > b; b++)
                {
                    var m = 128 + 256*b;
                    if (EEPROM.EEPROMAddress.ProfileData[19 + 5*b] != 6 || EEPROM.EEPROMAddress.ProfileData[m + 2] != 0x0A) continue;
                    for (i = 0; 46 + EEPROM.EEPROMAddress.ProfileData[m + 3] > i; i++)
                    {
                        var a = 1024 + 256*(12*NowProfile + b) + i;
                        MainPage.Functions.SetFeature(new[] {(byte) 0, (byte) 0xde, (byte) (a%0x100), (byte) (a/0x100), EEPROM.EEPROMAddress.ProfileData[m + i], (byte) 0}, MainPage.Define.MouseDevice, 9);
                        MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                    }
                }
                // Sent once, after all macro blocks.
                MainPage.Functions.SetFeature(new byte[] {0, 0xc4, 0x02, 0, 0}, MainPage.Define.MouseDevice, 9);
            }

            // The current profile's cache, when present, takes the whole buffer, so switching away
            // and back shows the written state.
            switch (NowProfile)
            {
                #region Write DPI Step Data
                case 0:
                {
                    for (i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                    {
                        if (EEPROM.EEPROMAddress.Profile1Data != null)
                        {
                            EEPROM.EEPROMAddress.Profile1Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                        }
                    }
                }
                    break;

                case 1:
                {
                    for (i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                    {
                        if (EEPROM.EEPROMAddress.Profile2Data != null)
                        {
                            EEPROM.EEPROMAddress.Profile2Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                        }
                    }
                }
                    break;

                case 2:
                {
                    for (i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                    {
                        if (EEPROM.EEPROMAddress.Profile3Data != null)
                        {
                            EEPROM.EEPROMAddress.Profile3Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                        }
                    }
                }
                    break;

                case 3:
                {
                    for (i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                    {
                        if (EEPROM.EEPROMAddress.Profile4Data != null)
                        {
                            EEPROM.EEPROMAddress.Profile4Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                        }
                    }
                }
                    break;

                case 4:
                {
                    for (i = 0; EEPROM.EEPROMAddress.ProfileData.Length > i; i++)
                    {
                        if (EEPROM.EEPROMAddress.Profile5Data != null)
                        {
                            EEPROM.EEPROMAddress.Profile5Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                        }
                    }
                }
                    break;
                #endregion
            }

            // With no list selection the file is named after ProTextBox; otherwise it overwrites
            // the selected item's file, named from the item ToolTip (the full name).
            if (ProfileList.SelectedIndex < 0)
                File.WriteAllBytes(MainPage.Define.ProfileFolder + ProTextBox.Text + ".pf",
                    EEPROM.EEPROMAddress.ProfileData);
            //Save the profile
            else
                File.WriteAllBytes(
                    MainPage.Define.ProfileFolder +
                    ((ComboBoxItem) ProfileList.Items[ProfileList.SelectedIndex]).ToolTip + ".pf",
                    EEPROM.EEPROMAddress.ProfileData);

            // The Profile1BT handlers send the same 0xc4 0 report after changing the enable byte.
            MainPage.Functions.SetFeature(new byte[] {0, 0xc4, 0x00}, MainPage.Define.MouseDevice, 9);
            MainPage.Functions.DelayTime(500);

            ApplyB.IsEnabled = false;
            OKB.IsEnabled = false;
            System.Windows.Input.Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Writes without macros, then rebuilds the list and reselects the item whose text matches
        /// ProTextBox.
        /// </summary>
        private void ApplyB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            WriteProfileData(sender, false);
            ListProfile();
        }

        /// <summary>
        /// Shared Checked handler of BattleB and NormalB. BattleB, when no load is running, asks
        /// for confirmation and sets bytes 11 and 15 to 3, sending each with 0xc4 15. NormalB sets
        /// 11 to 1 and 15 to 2 and resends each with its three following bytes. Every call ends
        /// with CommandDelay 25 and Apply and OK enabled, whether or not anything was written.
        /// </summary>
        private void BattleB_Checked(object sender, RoutedEventArgs e)
        {
            MainPage.Define.CommandDelay = 150;
            if (((RadioButton)sender).Name == "BattleB")
            {
                // While LIMG is enabled a load is in progress, and this check then skips the
                // prompt and writes nothing.
                if (!LIMG.IsEnabled)
                {
                    if (MainPage.Functions.ShowPopWindow("Warning!", MainPage.Language.Text098, this))
                    {
                        EEPROM.EEPROMAddress.ProfileData[LEDMode[0]] = 3;
                        EEPROM.EEPROMAddress.ProfileData[LEDMode[1]] = 3;

                        // Report layout used by both branches: 0xc4, 15, 0, the buffer index, then
                        // its value.
                        MainPage.Functions.SetFeature(new byte[] { 0, 196, 15, 0, LEDMode[0], EEPROM.EEPROMAddress.ProfileData[LEDMode[0]] }, MainPage.Define.MouseDevice, 9);
                        MainPage.Functions.SetFeature(new byte[] { 0, 196, 15, 0, LEDMode[1], EEPROM.EEPROMAddress.ProfileData[LEDMode[1]] }, MainPage.Define.MouseDevice, 9);                               
                    }
                    else
                    {
                        // Declining re-checks NormalB with its handler detached, so the lighting
                        // bytes keep the values they had.
                        NormalB.Checked -= BattleB_Checked; NormalB.IsChecked = true; NormalB.Checked += BattleB_Checked;
                    }
                }
            }
            else if (((RadioButton)sender).Name == "NormalB")
            {
                EEPROM.EEPROMAddress.ProfileData[LEDMode[0]] = 1;
                MainPage.Functions.SetFeature(new byte[] { 0, 196, 15, 0, LEDMode[0], EEPROM.EEPROMAddress.ProfileData[LEDMode[0]] }, MainPage.Define.MouseDevice, 9);

                // Bytes 12 to 14 and 16 to 18 are resent as the buffer holds them, from LEDMode[0]
                // + 1 to + 3 and LEDMode[1] + 1 to + 3.
                MainPage.Functions.SetFeature(new byte[] { 0, 196, 15, 0, (byte)(LEDMode[0] + 1), EEPROM.EEPROMAddress.ProfileData[LEDMode[0] + 1] }, MainPage.Define.MouseDevice, 9);
                MainPage.Functions.SetFeature(new byte[] { 0, 196, 15, 0, (byte)(LEDMode[0] + 2), EEPROM.EEPROMAddress.ProfileData[LEDMode[0] + 2] }, MainPage.Define.MouseDevice, 9);
                MainPage.Functions.SetFeature(new byte[] { 0, 196, 15, 0, (byte)(LEDMode[0] + 3), EEPROM.EEPROMAddress.ProfileData[LEDMode[0] + 3] }, MainPage.Define.MouseDevice, 9);

                EEPROM.EEPROMAddress.ProfileData[LEDMode[1]] = 2;
                MainPage.Functions.SetFeature(new byte[] { 0, 196, 15, 0, LEDMode[1], EEPROM.EEPROMAddress.ProfileData[LEDMode[1]] }, MainPage.Define.MouseDevice, 9);

                MainPage.Functions.SetFeature(new byte[] { 0, 196, 15, 0, (byte)(LEDMode[1] + 1), EEPROM.EEPROMAddress.ProfileData[LEDMode[1] + 1] }, MainPage.Define.MouseDevice, 9);
                MainPage.Functions.SetFeature(new byte[] { 0, 196, 15, 0, (byte)(LEDMode[1] + 2), EEPROM.EEPROMAddress.ProfileData[LEDMode[1] + 2] }, MainPage.Define.MouseDevice, 9);
                MainPage.Functions.SetFeature(new byte[] { 0, 196, 15, 0, (byte)(LEDMode[1] + 3), EEPROM.EEPROMAddress.ProfileData[LEDMode[1] + 3] }, MainPage.Define.MouseDevice, 9);
            }

            MainPage.Define.CommandDelay = 25;
            ApplyB.IsEnabled = true;
            OKB.IsEnabled = true;
        }

        /// <summary>
        /// Opens LightOption on ProfileData and enables Apply and OK when it returns true. It then
        /// follows a change of the shared profile, as MButtomLeftButtonUp does, and redraws the
        /// settings.
        /// </summary>
        private void LightOptionB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (MainPage.Functions.ShowWindow(new LightOption(EEPROM.EEPROMAddress.ProfileData), this))
            {
                ApplyB.IsEnabled = true;
                OKB.IsEnabled = true;
            }
            if (NowProfile != MainPage.Define.NowProfile)
            {
                switch (MainPage.Define.NowProfile)
                {
                    case 0:
                        Profile1B.IsChecked = true;
                        break;

                    case 1:
                        Profile2B.IsChecked = true;
                        break;

                    case 2:
                        Profile3B.IsChecked = true;
                        break;

                    case 3:
                        Profile4B.IsChecked = true;
                        break;

                    case 4:
                        Profile5B.IsChecked = true;
                        break;
                }
                NowProfile = MainPage.Define.NowProfile;
            }
            ShowDeviceSetting();
        }

        /// <summary>
        /// Copies this window's profile into the shared field first, so Performace opens on it.
        /// Afterwards a different shared value checks that profile's radio. The settings are not
        /// redrawn here.
        /// </summary>
        private void PerformaceB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MainPage.Define.NowProfile = NowProfile;
            if (MainPage.Functions.ShowWindow(new Performace(EEPROM.EEPROMAddress.ProfileData), this))
            {
                ApplyB.IsEnabled = true;
                OKB.IsEnabled = true;
            }
            if (NowProfile != MainPage.Define.NowProfile)
            {
                switch (MainPage.Define.NowProfile)
                {
                    case 0:
                        Profile1B.IsChecked = true;
                        break;

                    case 1:
                        Profile2B.IsChecked = true;
                        break;

                    case 2:
                        Profile3B.IsChecked = true;
                        break;

                    case 3:
                        Profile4B.IsChecked = true;
                        break;

                    case 4:
                        Profile5B.IsChecked = true;
                        break;
                }
                NowProfile = MainPage.Define.NowProfile;
            }
        }

        /// <summary>
        /// Opens the help page from a path under the application's startup folder. Process.Start
        /// failures such as a missing file derive from SystemException and are ignored.
        /// </summary>
        private void HelpB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Application.StartupPath + @"\VENTUS X\Help\QIG_en.html");
            }
            catch (SystemException)
            {
            }
        }

        /// <summary>
        /// Opens the support web page with the default shell handler; exceptions from Process.Start
        /// are not caught here.
        /// </summary>
        private void WebB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("http://support.vendor.example/");
        }

        /// <summary>
        /// After confirmation, resets the 128 settings bytes of this profile from the embedded
        /// default table, reading at 0x100 + 128 * profile, the same offsets as device addresses;
        /// profile index 2 reads 512 to 639. The cache gets the same bytes, so it must exist, as it
        /// does once the profile has been loaded. Macro copies and byte 2432 stay as they are.
        /// </summary>
        private void RestoreB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!MainPage.Functions.ShowPopWindow("Warning!", "Press ''OK'' and the device will be reset to the original default, " +
                                                                                                                 "all settings will be lost",
                this))
                return;
            Cursor = Cursors.Wait;

            switch (NowProfile)
            {
                case 0:
                    for (var i = 0; 128 > i; i++)
                    {
                        EEPROM.EEPROMAddress.ProfileData[i] =
                            Properties.Resources.WL10M[i + 0x100 + 128*NowProfile]; //Restore to default setting
                        // Each restored byte goes into both ProfileData and the cache, so the
                        // cache matches what WriteProfileData is about to send.
                        EEPROM.EEPROMAddress.Profile1Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    }
                    break;

                case 1:
                    for (var i = 0; 128 > i; i++)
                    {
                        EEPROM.EEPROMAddress.ProfileData[i] =
                            Properties.Resources.WL10M[i + 0x100 + 128*NowProfile]; //Restore to default setting
                        EEPROM.EEPROMAddress.Profile2Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    }
                    break;

                case 2:
                    for (var i = 0; 128 > i; i++)
                    {
                        EEPROM.EEPROMAddress.ProfileData[i] =
                            Properties.Resources.WL10M[i + 0x100 + 128*NowProfile]; //Restore to default setting
                        EEPROM.EEPROMAddress.Profile3Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    }
                    break;

                case 3:
                    for (var i = 0; 128 > i; i++)
                    {
                        EEPROM.EEPROMAddress.ProfileData[i] =
                            Properties.Resources.WL10M[i + 0x100 + 128*NowProfile]; //Restore to default setting
                        EEPROM.EEPROMAddress.Profile4Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    }
                    break;

                case 4:
                    for (var i = 0; 128 > i; i++)
                    {
                        EEPROM.EEPROMAddress.ProfileData[i] =
                            Properties.Resources.WL10M[i + 0x100 + 128*NowProfile]; //Restore to default setting
                        EEPROM.EEPROMAddress.Profile5Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    }
                    break;
            }
            // ApplyB is passed as sender and savemacro is false, so only the differing settings
            // bytes and the trailing byte are sent, and the .pf file is saved as well.
            WriteProfileData(ApplyB, false);
            ShowDeviceSetting();
            Cursor = null;
        }

        /// <summary>
        /// Lets the user pick a link target with SelectLinkFile and stores element 2 of its result
        /// as this profile's ProfileNLinkName. The value is written under the same key chain that
        /// ShowDeviceSetting opens.
        /// </summary>
        private void LinkToPB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.CreateSubKey("PelbeRex");
            g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.OpenSubKey("PelbeRex", true);
            g = g.CreateSubKey("GAMING MOUSE");
            g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.OpenSubKey("PelbeRex", true);
            g = g.OpenSubKey("GAMING MOUSE", true);
            g = g.CreateSubKey(MainPage.Define.ModelName);
            g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.OpenSubKey("PelbeRex", true);
            g = g.OpenSubKey("GAMING MOUSE", true);
            g = g.OpenSubKey(MainPage.Define.ModelName, true);
            var Temp = MainPage.WinFormControls.SelectLinkFile(true);

            switch (NowProfile)
            {
                case 0:
                    g.SetValue(@"Profile0LinkName", Temp[2]);
                    break;

                case 1:
                    g.SetValue(@"Profile1LinkName", Temp[2]);
                    break;

                case 2:
                    g.SetValue(@"Profile2LinkName", Temp[2]);
                    break;

                case 3:
                    g.SetValue(@"Profile3LinkName", Temp[2]);
                    break;

                case 4:
                    g.SetValue(@"Profile4LinkName", Temp[2]);
                    break;
            }
            // LinkB is first set to the opposite state, so the final assignment always changes it
            // and raises Checked or Unchecked. An empty name ends unchecked; any other name ends
            // checked.
            if (Temp[2] == "")
            {
                LinkB.IsChecked = true;
                LinkB.IsChecked = false;
            }
            else
            {
                LinkB.IsChecked = false;
                LinkB.IsChecked = true;
            }
        }

        /// <summary>
        /// Copies the selected item's .pf file to the path chosen in the save dialog, overwriting
        /// it; with no selection the method returns. The copy is made in both places below. A
        /// cancelled dialog leaves FileName empty, so the first copy throws and the exception is
        /// ignored, and the second copy is skipped.
        /// </summary>
        private void ExportB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var SaveF = new Microsoft.Win32.SaveFileDialog
            {
                FileName = "",
                InitialDirectory = MainPage.Define.ProfileFolder,
                Filter = "Profile File(*.Pf)|*.pf"
            };
            SaveF.ShowDialog(); //Open save file dialog

            var Temp = new ComboBoxItem();
            if (ProfileList.Items.Count > 0 && ProfileList.SelectedIndex > -1)
            {
                Temp = (ComboBoxItem) ProfileList.Items[ProfileList.SelectedIndex];

                try
                {
                    File.Copy(MainPage.Define.ProfileFolder + Temp.ToolTip + ".pf", SaveF.FileName, true);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                Temp = null;
                return;
            }

            if (SaveF.FileName != string.Empty) //If is vaild file string
            {
                try
                {
                    File.Copy(MainPage.Define.ProfileFolder + Temp.ToolTip + ".pf", SaveF.FileName, true);
                }
                catch (SystemException)
                {
                }
            }
            Temp = null;
        }

        /// <summary>
        /// Imports a .pf into the profile folder and selects it. It then stamps the ProTextBox name
        /// into the buffer, saves a file under that name, and writes the profile to the device
        /// without macros.
        /// </summary>
        private void ImportB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // ** Select a Profile File ** ///  
            var LoafF = new Microsoft.Win32.OpenFileDialog
            {
                FileName = "",
                InitialDirectory = MainPage.Define.ProfileFolder,
                Filter = "Profile File(*.Pf)|*.pf"
            };
            LoafF.ShowDialog(); //Open dialog

            if (LoafF.FileName != string.Empty) //If is vaild file string
            {
                try
                {
                    // Overwrites a file of the same name in the profile folder. Copy errors are
                    // ignored, and the steps below still run.
                    File.Copy(LoafF.FileName, MainPage.Define.ProfileFolder + LoafF.SafeFileName, true);
                }
                catch (SystemException)
                {
                }
            }
            // SafeFileName is the name with its extension and without a folder; removing ".pf"
            // makes it comparable with the item ToolTip. A cancelled dialog gives an empty name.
            ListProfile(LoafF.SafeFileName.Replace(".pf", ""));
            Cursor = Cursors.Wait;
            // Name stamp: UTF-16 bytes, two per character, from index 82 on, with the count at 81,
            // as LIMG_Tick reads it. Example: "Aim" gives 6 bytes at 82 to 87. Bytes after the new
            // name keep older contents, which the count at 81 leaves out.
            var Temp = Encoding.Unicode.GetBytes(ProTextBox.Text);
            EEPROM.EEPROMAddress.ProfileData[81] = (byte)Temp.Length;
            for (var i = 0; Temp.Length > i; i++)
            {
                EEPROM.EEPROMAddress.ProfileData[82 + i] = Temp[i];
            }
            // With a selection, the file keeps its own bytes from index 128 on and takes the
            // buffer's 128 settings bytes, which include the new name.
            if (ProfileList.SelectedIndex > -1)
            {
                var FileBytes =
                    File.ReadAllBytes(MainPage.Define.ProfileFolder +
                                      ((ComboBoxItem) ProfileList.Items[ProfileList.SelectedIndex]).ToolTip + ".pf");
                for (var i = 0; 128 > i; i++)
                {
                    FileBytes[i] = EEPROM.EEPROMAddress.ProfileData[i];
                }
                // Saved under the ProTextBox name. When that differs from the imported file's
                // name, both files remain in the folder.
                File.WriteAllBytes(MainPage.Define.ProfileFolder + ProTextBox.Text + ".pf", FileBytes);
            }
            else
                File.WriteAllBytes(MainPage.Define.ProfileFolder + ProTextBox.Text + ".pf",
                    EEPROM.EEPROMAddress.ProfileData);
            WriteProfileData(ApplyB, false);
            Cursor = null;
        }


        /// <summary>
        /// Copies BasePath + Extension to the first free BasePath_N + Extension, counting N up from
        /// FileCount. Example: base "Game" with Game_1.pf taken copies Game.pf to Game_2.pf. The
        /// recursive call always passes ".pf".
        /// </summary>
        private void CopyFile(string BasePath, int FileCount, string Extension)
        {
            // Each suffix that is already taken recurses with the next number, so the recursion
            // depth grows by one for each existing copy.
            if (File.Exists(BasePath + "_" + FileCount + Extension))
            {
                FileCount++;
                CopyFile(BasePath, FileCount, ".pf");
            }
            else File.Copy(BasePath + Extension, BasePath + "_" + FileCount + Extension);
        }


        /// <summary>
        /// Duplicates the selected profile file under the first free _N suffix, then relists.
        /// </summary>
        private void CopyB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (ProfileList.Items.Count > 0 && ProfileList.SelectedIndex > -1)
            {
                var Temp = new ComboBoxItem();
                Temp = (ComboBoxItem) ProfileList.Items[ProfileList.SelectedIndex];

                try
                {
                    // The base is the name up to its first "_": "Game_1" copies Game.pf to the
                    // next free Game_N.pf. A name with no "_" makes IndexOf return -1 and Remove
                    // throw, and a missing base file makes File.Copy throw. In either case the
                    // catch copies the selected file itself, so "Game" becomes Game_1.pf.
                    CopyFile(MainPage.Define.ProfileFolder + Temp.ToolTip.ToString().Remove(Temp.ToolTip.ToString().IndexOf("_")), 1,
                        ".pf");
                }
                catch (SystemException)
                {
                    CopyFile(MainPage.Define.ProfileFolder + Temp.ToolTip, 1, ".pf");
                }
                ListProfile();

                Temp = null;
            }
        }

        /// <summary>
        /// Deletes the selected file only when at least two items exist, so the folder keeps at
        /// least one profile. The list is then rebuilt, and the first item is selected in every
        /// case.
        /// </summary>
        private void DeleteB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (ProfileList.Items.Count > 1 && ProfileList.SelectedIndex > -1)
            {
                var Temp = new ComboBoxItem();
                Temp = (ComboBoxItem) ProfileList.Items[ProfileList.SelectedIndex];
                // The path is rebuilt from the ToolTip, so a file in a subfolder is deleted from
                // that subfolder.
                File.Delete(MainPage.Define.ProfileFolder + Temp.ToolTip + ".pf");
                ListProfile();
                Temp = null;
            }
            ProfileList.SelectedIndex = 0;
        }

        /// <summary>
        /// Creates FileFloder\FileName + FileCount + FileExtension from the template bytes and
        /// stamps the name into bytes 81 to 126. FileMode.CreateNew throws IOException when the
        /// file exists, and the catch retries with a two-digit suffix up to 99.
        /// </summary>
        private void NewFile(string FileExtension, byte[] File, string FileFloder, string FileName, string FileCount)
        {
            try
            {
                var NewF = new FileStream(FileFloder + "\\" + FileName + FileCount + FileExtension, FileMode.CreateNew);
                // This line is reached only after the file has opened, so filecount returns to 1
                // only when a "01" name was free.
                if (FileCount == "01") filecount = 1; //Reset the RepeatTime number
                using (var NewB = new BinaryWriter(NewF))
                {
                    // Newup[0] holds the name's UTF-16 byte count, and the name follows it. Newup
                    // has 47 bytes, so names of up to 23 characters fit. Example: "Profile#01" has
                    // 10 characters, or 20 bytes.
                    var Temp = Encoding.Unicode.GetBytes(FileName + FileCount);
                    var Newup = new byte[47];
                    Newup[0] = (byte) Temp.Length;
                    for (var i = 1; Temp.Length + 1 > i; i++)
                    {
                        Newup[i] = Temp[i - 1];
                    }
                    // Copies the first 46 header bytes into the template at 81 to 126: the byte
                    // count at 81 and the name from 82, where LIMG_Tick reads them.
                    for (var i = 0; 46 > i; i++)
                    {
                        File[i + 81] = Newup[i];
                    }
                    // The template array is written whole, so the file is as long as the template,
                    // with its bytes 81 to 126 now holding the new name.
                    for (var i = 0; File.Length > i; i++)
                    {
                        NewB.BaseStream.WriteByte(File[i]);
                    }
                    NewB.Close();
                }
                NewF.Dispose();
            }
            catch (IOException)
            {
                // An empty suffix is retried with the current filecount. Example: with filecount 1
                // and both Profile#01.pf and Profile#02.pf present, "01" fails and filecount
                // becomes 2; "02" fails and it becomes 3; Profile#03.pf is created. When filecount
                // reaches 100, the retries stop and no file is written.
                if (FileCount == "") NewFile(FileExtension, File, FileFloder, FileName, string.Format("{0:00}", filecount)); //If the file name is duplicated
                else
                {
                    filecount++;
                    if (filecount < 100)
                        NewFile(FileExtension, File, FileFloder, FileName, string.Format("{0:00}", filecount)); //If the file name is duplicated
                }
            }
        }

        /// <summary>
        /// Creates a new profile from the template, named "Profile#" plus the first free two-digit
        /// suffix, then relists.
        /// </summary>
        private void FileB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Cursor = Cursors.Wait;
            NewFile(".pf", Properties.Resources.Default1, MainPage.Define.ProfileFolder, "Profile#",
                "01"); //New a default profile
            ListProfile(); //List all profile file
            Cursor = null;
        }


        /// <summary>
        /// Renames the profile on Enter. It stamps the name into the buffer, writes the selected
        /// file's bytes with the new settings block under the new name, deletes the old file and
        /// clears the selection, then writes to the device and relists. Only a key whose name
        /// prints as "Return" triggers this.
        /// </summary>
        private void SaveProfileName(object sender, string e) //Auto save when pressed enter              
        {
            if (e == "Return")
            {
                Cursor = Cursors.Wait;
                // Same name stamp as in ImportB_MouseLeftButtonUp: UTF-16 bytes from index 82,
                // with the byte count at 81.
                var Temp = Encoding.Unicode.GetBytes(ProTextBox.Text); //Transfer the name to byte
                EEPROM.EEPROMAddress.ProfileData[81] = (byte)Temp.Length; //Length of the name with byte
                for (var i = 0; Temp.Length > i; i++)
                {
                    EEPROM.EEPROMAddress.ProfileData[82 + i] = Temp[i]; //Write the name to memory
                }
                if (ProfileList.SelectedIndex > -1) //If is vaild index 
                {
                    var FileBytes =
                        File.ReadAllBytes(MainPage.Define.ProfileFolder +
                                          ((ComboBoxItem) ProfileList.Items[ProfileList.SelectedIndex]).ToolTip +
                                          ".pf"); //Read the profile make a temporary memory

                    for (var i = 0; 128 > i; i++)
                        FileBytes[i] = EEPROM.EEPROMAddress.ProfileData[i]; //Add the memory
                    File.WriteAllBytes(MainPage.Define.ProfileFolder + ProTextBox.Text + ".pf",
                        FileBytes); //Create a new file with old memory           
                    File.Delete(MainPage.Define.ProfileFolder +
                                ((ComboBoxItem) ProfileList.Items[ProfileList.SelectedIndex]).ToolTip +
                                ".pf"); //Delete old file           
                    // With the selection cleared, WriteProfileData below also saves ProfileData
                    // under the ProTextBox name.
                    ProfileList.SelectedIndex = -1; //Clear the list is vaild index
                }
                else File.WriteAllBytes(MainPage.Define.ProfileFolder + ProTextBox.Text + ".pf",
                    EEPROM.EEPROMAddress.ProfileData);

                WriteProfileData(ApplyB, false);
                ListProfile();
                Cursor = null;
            }
        }

        private void ProTextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            SaveProfileName(sender, e.Key.ToString());
        }

        /// <summary>
        /// Strips characters that Windows does not allow in file names, because this text becomes a
        /// file name. Each pass removes one kind, but setting Text raises TextChanged again, so the
        /// next kind is removed in the nested call. Example: "a/b:c" loses "/" and becomes "ab:c",
        /// and the nested call removes ":" to give "abc".
        /// </summary>
        private void ProTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var Temp31 = (TextBox) sender;
            if (Temp31.Text.Contains(@"\"))
                Temp31.Text = Temp31.Text.Replace(@"\", "");
            else if (Temp31.Text.Contains("/")) //Check is it vaild string
                Temp31.Text = Temp31.Text.Replace("/", "");
            else if (Temp31.Text.Contains(":")) //As above
                Temp31.Text = Temp31.Text.Replace(":", "");
            else if (Temp31.Text.Contains("*")) //As above
                Temp31.Text = Temp31.Text.Replace("*", "");
            else if (Temp31.Text.Contains("?")) //As above
                Temp31.Text = Temp31.Text.Replace("?", "");
            else if (Temp31.Text.Contains("\"")) //As above
                Temp31.Text = Temp31.Text.Replace(@"""", "");
            else if (Temp31.Text.Contains("<")) //As above
                Temp31.Text = Temp31.Text.Replace("<", "");
            else if (Temp31.Text.Contains(">")) //As above
                Temp31.Text = Temp31.Text.Replace(">", "");
            else if (Temp31.Text.Contains("|")) //As above
                Temp31.Text = Temp31.Text.Replace("|", "");
            // Fourteen characters are 28 UTF-16 bytes, well inside the 46-byte name field that
            // starts at index 82. The caret then moves to the end.
            if (Temp31.Text.Length >= 15) //Control the profile name length
                Temp31.Text = Temp31.Text.Substring(0, 14); //Only allow input 14 characters
            Temp31.Select(Temp31.Text.Length, 0);
        }

        #endregion

        /// <summary>
        /// Loads a list item: the file is copied over ProfileData and into a fresh cache for the
        /// current profile, then written to the device with macros and shown. A read failure
        /// restores the cursor and returns. A deselection to -1 only resets the cursor.
        /// </summary>
        private void ProfileList_SelectionChanged(object sender, SelectionChangedEventArgs e) //When select to diffrent file
        {
            System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
            if (ProfileList.SelectedIndex > -1)
            {
                byte[] Temp;
                try
                {
                    ProfileList.ToolTip = ((ComboBoxItem) ProfileList.Items[ProfileList.SelectedIndex]).Content; //Get the name in list
                    ProTextBox.Text = ProfileList.ToolTip.ToString(); //Send the name to TextBox
                    ProTextBox.ToolTip = ProfileList.ToolTip.ToString(); //Send the name to TextBox
                    // The shown name is the item Content, the SmallerString text; the file is
                    // read by the item ToolTip, the full name.
                    Temp = File.ReadAllBytes(MainPage.Define.ProfileFolder + ((ComboBoxItem) ProfileList.Items[ProfileList.SelectedIndex]).ToolTip + ".pf");
                    //Find the vaild profile and read bytes are to temporary memory
                }
                catch (Exception)
                {
                    System.Windows.Input.Mouse.OverrideCursor = Cursors.Arrow;
                    return;
                }

                // The file is copied byte for byte from index 0, so it may be at most 2433 bytes
                // long. A shorter file leaves the buffer's later bytes as they were.
                for (var i = 0; Temp.Length > i; i++)
                {
                    EEPROM.EEPROMAddress.ProfileData[i] = Temp[i]; //Send bytes to memory
                }

                switch (NowProfile)
                {
                    #region Get DPI Setting
                    case 0:
                    {
                        // The cache is a new Plength array, so bytes past the end of a short file
                        // are zero here, unlike in ProfileData.
                        EEPROM.EEPROMAddress.Profile1Data = new byte[Plength];
                        for (var i = 0; Temp.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.Profile1Data[i] = Temp[i];
                        }
                    }
                        break;

                    case 1:
                    {
                        EEPROM.EEPROMAddress.Profile2Data = new byte[Plength];
                        for (var i = 0; Temp.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.Profile2Data[i] = Temp[i];
                        }
                    }
                        break;

                    case 2:
                    {
                        EEPROM.EEPROMAddress.Profile3Data = new byte[Plength];
                        for (var i = 0; Temp.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.Profile3Data[i] = Temp[i];
                        }
                    }
                        break;

                    case 3:
                    {
                        EEPROM.EEPROMAddress.Profile4Data = new byte[Plength];
                        for (var i = 0; Temp.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.Profile4Data[i] = Temp[i];
                        }
                    }
                        break;

                    case 4:
                    {
                        EEPROM.EEPROMAddress.Profile5Data = new byte[Plength];
                        for (var i = 0; Temp.Length > i; i++)
                        {
                            EEPROM.EEPROMAddress.Profile5Data[i] = Temp[i];
                        }
                    }
                        break;
                        #endregion
                }

                // With savemacro set to true, the file's macro blocks are sent too.
                // WriteProfileData also saves the buffer back to this selected file.
                WriteProfileData(ApplyB, true);
                ShowDeviceSetting(); //Show memory to UI
            }
            System.Windows.Input.Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// The red foreground marks the macro label under the pointer; MacroP_MouseLeave sets it
        /// back to white.
        /// </summary>
        private void MacroP_MouseEnter(object sender, MouseEventArgs e)
        {
            MacroP.Foreground = Brushes.Red;
        }

        /// <summary>
        /// Opens Battery on ProfileData after syncing the shared profile, then follows a profile
        /// change the way PerformaceB_MouseLeftButtonUp does.
        /// </summary>
        private void battery_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MainPage.Define.NowProfile = NowProfile;
            if (MainPage.Functions.ShowWindow(new Battery(EEPROM.EEPROMAddress.ProfileData), this))
            {
                ApplyB.IsEnabled = true;
                OKB.IsEnabled = true;
            }
            if (NowProfile != MainPage.Define.NowProfile)
            {
                switch (MainPage.Define.NowProfile)
                {
                    case 0:
                        Profile1B.IsChecked = true;
                        break;

                    case 1:
                        Profile2B.IsChecked = true;
                        break;

                    case 2:
                        Profile3B.IsChecked = true;
                        break;

                    case 3:
                        Profile4B.IsChecked = true;
                        break;

                    case 4:
                        Profile5B.IsChecked = true;
                        break;
                }
                NowProfile = MainPage.Define.NowProfile;
            }
        }

        /// <summary>
        /// Outline image while hovering; leaving clears the background to transparent.
        /// </summary>
        private void batteryout_MouseEnter(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/WL10M/boutl.png", UriKind.Absolute), Color1);
        }

        private void batteryout_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Label)sender).Background = Brushes.Transparent;
        }

        private void MacroP_MouseLeave(object sender, MouseEventArgs e)
        {
            MacroP.Foreground = Brushes.White;
        }

        /// <summary>
        /// Opens MacroPage, owned by this window.
        /// </summary>
        private void MacroP_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MacroP.Foreground = Brushes.Red;
            MainPage.Functions.ShowWindow(new MacroPage(), this);
        }

        /// <summary>
        /// Writes "TRUE" as this profile's ProfileNLinkON value, where N is NowProfile, after
        /// creating the key chain; ShowDeviceSetting reads the value back.
        /// </summary>
        private void LinkB_Checked(object sender, RoutedEventArgs e)
        {
            var g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.CreateSubKey("PelbeRex");
            g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.OpenSubKey("PelbeRex", true);
            g = g.CreateSubKey("GAMING MOUSE");
            g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.OpenSubKey("PelbeRex", true);
            g = g.OpenSubKey("GAMING MOUSE", true);
            g = g.CreateSubKey(MainPage.Define.ModelName);
            g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.OpenSubKey("PelbeRex", true);
            g = g.OpenSubKey("GAMING MOUSE", true);
            g = g.OpenSubKey(MainPage.Define.ModelName, true);

            switch (NowProfile)
            {
                case 0:
                    g.SetValue(@"Profile0LinkON", "TRUE");
                    break;

                case 1:
                    g.SetValue(@"Profile1LinkON", "TRUE");
                    break;

                case 2:
                    g.SetValue(@"Profile2LinkON", "TRUE");
                    break;

                case 3:
                    g.SetValue(@"Profile3LinkON", "TRUE");
                    break;

                case 4:
                    g.SetValue(@"Profile4LinkON", "TRUE");
                    break;
            }
        }

        /// <summary>
        /// Same key chain as LinkB_Checked, but writes "FALSE" for this profile.
        /// </summary>
        private void LinkB_Unchecked(object sender, RoutedEventArgs e)
        {
            var g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.CreateSubKey("PelbeRex");
            g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.OpenSubKey("PelbeRex", true);
            g = g.CreateSubKey("GAMING MOUSE");
            g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.OpenSubKey("PelbeRex", true);
            g = g.OpenSubKey("GAMING MOUSE", true);
            g = g.CreateSubKey(MainPage.Define.ModelName);
            g = Registry.CurrentUser;
            g = g.OpenSubKey("Software", true);
            g = g.OpenSubKey("PelbeRex", true);
            g = g.OpenSubKey("GAMING MOUSE", true);
            g = g.OpenSubKey(MainPage.Define.ModelName, true);

            switch (NowProfile)
            {
                case 0:
                    g.SetValue(@"Profile0LinkON", "FALSE");
                    break;

                case 1:
                    g.SetValue(@"Profile1LinkON", "FALSE");
                    break;

                case 2:
                    g.SetValue(@"Profile2LinkON", "FALSE");
                    break;

                case 3:
                    g.SetValue(@"Profile3LinkON", "FALSE");
                    break;

                case 4:
                    g.SetValue(@"Profile4LinkON", "FALSE");
                    break;
            }
        }

        /// <summary>
        /// Dims the window to MainPage.Define.Opacity when it loses focus while it owns another
        /// window.
        /// </summary>
        private void Window_Deactivated(object sender, EventArgs e)
        {
            if (OwnedWindows.Count > 0)
            //Reduce the window opacity when setting window is open
            {
                Opacity = MainPage.Define.Opacity;
            }
        }

        /// <summary>
        /// Restores full opacity when no owned window exists, or when the first owned window's
        /// DialogResult is already set. An exception while reading DialogResult also restores it.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            if (OwnedWindows.Count > 0)
            //If is has setting window and active setting window recover the opacity
            {
                try
                {
                    var holdValue = OwnedWindows[0].DialogResult;
                    if (holdValue != null) //If setting window not open
                    {
                        Opacity = 1;
                    }
                }
                catch (Exception)
                {
                    Opacity = 1;
                }
            }
            else //If no setting window open
            {
                Opacity = 1;
            }
        }

        /// <summary>
        /// Aborts a worker that is still Running after the window has closed.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (ReadWriteThread != null && ReadWriteThread.ThreadState == ThreadState.Running)
                ReadWriteThread.Abort();
            //Make sure that the thread is stop
        }

        /// <summary>
        /// Captures the current language, then switches to the locale number for the new index: 0
        /// passes 1033 and 13 passes 1042, while -1 and other values switch nothing. It then
        /// translates the main window's four texts and MainG's children from the captured language.
        /// </summary>
        private void Lan_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var LanguageNow = MainPage.Language.LanguageReturn();
            switch (Lan.SelectedIndex)
            {
                case 0:
                    MainPage.Language.LanguageSelect(1033, false);
                    break;
                case 1:
                    MainPage.Language.LanguageSelect(1049, false);
                    break;
                case 2:
                    MainPage.Language.LanguageSelect(1031, false);
                    break;
                case 3:
                    MainPage.Language.LanguageSelect(1036, false);
                    break;
                case 4:
                    MainPage.Language.LanguageSelect(3082, false);
                    break;
                case 5:
                    MainPage.Language.LanguageSelect(1029, false);
                    break;
                case 6:
                    MainPage.Language.LanguageSelect(1045, false);
                    break;
                case 7:
                    MainPage.Language.LanguageSelect(1054, false);
                    break;
                case 8:
                    MainPage.Language.LanguageSelect(1055, false);
                    break;
                case 9:
                    MainPage.Language.LanguageSelect(2070, false);
                    break;
                case 10:
                    MainPage.Language.LanguageSelect(1028, false);
                    break;
                case 11:
                    MainPage.Language.LanguageSelect(2052, false);
                    break;
                case 12:
                    MainPage.Language.LanguageSelect(1041, false);
                    break;
                case 13:
                    MainPage.Language.LanguageSelect(1042, false);
                    break;
            }

            MainWindow.OSD.Text = MainPage.Language.ReturnToolTipMultiLanEX(MainWindow.OSD.Text, LanguageNow);
            MainWindow.AppStart.Text = MainPage.Language.ReturnToolTipMultiLanEX(MainWindow.AppStart.Text, LanguageNow);
            MainWindow.Exit.Text = MainPage.Language.ReturnToolTipMultiLanEX(MainWindow.Exit.Text, LanguageNow);
            MainWindow.Web.Text = MainPage.Language.ReturnToolTipMultiLanEX(MainWindow.Web.Text, LanguageNow);

            MainPage.Language.SetTextEX(MainG.Children, LanguageNow);
        }

        /// <summary>
        /// Shared Checked handler of the profile-enable boxes. It sets the sender's character in
        /// ProfileOFF to "0", sends the byte to address 15 with 0xde, sends 0xc4 0 0, and reapplies
        /// the current profile's radio through switchProfile.
        /// </summary>
        private void Profile1BT_Checked(object sender, RoutedEventArgs e) //Get the profile status
        {
            Control Temp = (Control)sender;
            if (Temp.Name == "Profile1BT")
            {
                // Example: checking Profile4BT on "00011010" joins "0001", "0" and "010" into
                // "00010010", which is sent as 0x12.
                ProfileOFF = ProfileOFF.Substring(0, 7) + "0";
            }
            else if (Temp.Name == "Profile2BT")
            {
                ProfileOFF = ProfileOFF.Substring(0, 6) + "0" + ProfileOFF.Substring(7, 1);
            }
            else if (Temp.Name == "Profile3BT")
            {
                ProfileOFF = ProfileOFF.Substring(0, 5) + "0" + ProfileOFF.Substring(6, 2);
            }
            else if (Temp.Name == "Profile4BT")
            {
                ProfileOFF = ProfileOFF.Substring(0, 4) + "0" + ProfileOFF.Substring(5, 3);
            }
            else if (Temp.Name == "Profile5BT")
            {
                ProfileOFF = ProfileOFF.Substring(0, 3) + "0" + ProfileOFF.Substring(4, 4);
            }

            MainPage.Functions.SetFeature(
                new byte[] { 0, 0xde, 15, 0, Convert.ToByte(ProfileOFF, 2) },
                MainPage.Define.MouseDevice, 9);
            
            MainPage.Functions.SetFeature(new byte[] { 0, 196, 0,0 }, MainPage.Define.MouseDevice, 9);            

            switchProfile();

        }

        /// <summary>
        /// Shared Unchecked handler. When four profiles are already off, the box is checked again,
        /// so at least one profile stays enabled. Otherwise the character becomes "1", the byte is
        /// sent, and if the disabled profile is the shared current one, the first other enabled
        /// profile's radio is checked, which starts a switch through Profile1B_Checked.
        /// </summary>
        private void Profile1BT_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox Temp = (CheckBox)sender;

            // Counts the "1" characters among positions 3 to 7. Example: "00011110" has four, so
            // unchecking a fifth is refused. Checking the box again raises Checked, whose handler
            // sends the "0" once more.
            if (ProfileOFF.Substring(3, 5).Replace("0", "").Length > 3) { Temp.IsChecked = true; }
            else
            {
                if (Temp.Name == "Profile1BT")
                {
                    ProfileOFF = ProfileOFF.Substring(0, 7) + "1";
                }
                else if (Temp.Name == "Profile2BT")
                {
                    ProfileOFF = ProfileOFF.Substring(0, 6) + "1" + ProfileOFF.Substring(7, 1);
                }
                else if (Temp.Name == "Profile3BT")
                {
                    ProfileOFF = ProfileOFF.Substring(0, 5) + "1" + ProfileOFF.Substring(6, 2);
                }
                else if (Temp.Name == "Profile4BT")
                {
                    ProfileOFF = ProfileOFF.Substring(0, 4) + "1" + ProfileOFF.Substring(5, 3);
                }
                else if (Temp.Name == "Profile5BT")
                {
                    ProfileOFF = ProfileOFF.Substring(0, 3) + "1" + ProfileOFF.Substring(4, 4);
                }

                MainPage.Functions.SetFeature(
                    new byte[] { 0, 0xde, 15, 0, Convert.ToByte(ProfileOFF, 2) },
                    MainPage.Define.MouseDevice, 9);

                MainPage.Functions.SetFeature(new byte[] { 0, 196, 0, 0 }, MainPage.Define.MouseDevice, 9);

                // A branch matches only when the shared current profile's own box is unchecked. It
                // then checks the radio of the first enabled profile in order 1 to 5, skipping
                // itself.
                if (Profile1BT.IsChecked == false && MainPage.Define.NowProfile == 0)
                {
                    if (Profile2BT.IsChecked == true) { Profile2B.IsChecked = true; return; }
                    if (Profile3BT.IsChecked == true) { Profile3B.IsChecked = true; return; }
                    if (Profile4BT.IsChecked == true) { Profile4B.IsChecked = true; return; }
                    if (Profile5BT.IsChecked == true) { Profile5B.IsChecked = true; return; }
                }
                else if (Profile2BT.IsChecked == false && MainPage.Define.NowProfile == 1)
                {
                    if (Profile1BT.IsChecked == true) { Profile1B.IsChecked = true; return; }
                    if (Profile3BT.IsChecked == true) { Profile3B.IsChecked = true; return; }
                    if (Profile4BT.IsChecked == true) { Profile4B.IsChecked = true; return; }
                    if (Profile5BT.IsChecked == true) { Profile5B.IsChecked = true; return; }
                }
                else if (Profile3BT.IsChecked == false && MainPage.Define.NowProfile == 2)
                {
                    if (Profile1BT.IsChecked == true) { Profile1B.IsChecked = true; return; }
                    if (Profile2BT.IsChecked == true) { Profile2B.IsChecked = true; return; }
                    if (Profile4BT.IsChecked == true) { Profile4B.IsChecked = true; return; }
                    if (Profile5BT.IsChecked == true) { Profile5B.IsChecked = true; return; }
                }
                else if (Profile4BT.IsChecked == false && MainPage.Define.NowProfile == 3)
                {
                    if (Profile1BT.IsChecked == true) { Profile1B.IsChecked = true; return; }
                    if (Profile2BT.IsChecked == true) { Profile2B.IsChecked = true; return; }
                    if (Profile3BT.IsChecked == true) { Profile3B.IsChecked = true; return; }
                    if (Profile5BT.IsChecked == true) { Profile5B.IsChecked = true; return; }
                }
                else if (Profile5BT.IsChecked == false && MainPage.Define.NowProfile == 4)
                {
                    if (Profile1BT.IsChecked == true) { Profile1B.IsChecked = true; return; }
                    if (Profile2BT.IsChecked == true) { Profile2B.IsChecked = true; return; }
                    if (Profile3BT.IsChecked == true) { Profile3B.IsChecked = true; return; }
                    if (Profile4BT.IsChecked == true) { Profile4B.IsChecked = true; }
                }
            }
        }
    }
}
