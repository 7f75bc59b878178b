/*
 * Edits what one button of the device does in the current profile and sends the result as feature
 * reports through Functions.SetFeature. The constructor copies the caller's profile bytes into a
 * working array and a baseline, and switchProfile maps this button's five-byte block onto the
 * combo boxes, radio buttons and sliders. The selection, slider and link handlers then rewrite the
 * block, and WndProc captures a keyboard key through raw input and reacts to reload and level
 * messages. Apply sends the bytes that differ from the baseline, OK writes the differences into
 * the shared EEPROM.EEPROMAddress.ProfileData before closing, and Cancel resends the shared values
 * and restores the registry launch entries. A macro assignment loads a .mac file, and WriteMacro
 * runs before Apply and OK send anything, writing it to the device and into the shared and
 * per-profile copies; Window_Loaded must run before any raw input or WndProc message can be
 * handled, since it installs the hook.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using MainPage;

namespace PritaTix.WindowControl.WirelessLevel10M
{
    public partial class ButtonAssBackGround : Window
    {
        /// <summary>
        /// Working copy of the profile block that every handler edits. The five bytes for this
        /// button sit at B1Byte[k] + 5 × ButtonNum, k from 0 to 4, with byte 0 holding the
        /// assignment type and bytes 1–4 its parameters. OK compares it with the shared ProfileData
        /// and Apply with BProfileRawData, and each sends only the bytes that differ.
        /// </summary>
        private byte[] BProfileData;
        /// <summary>
        /// Baseline holding the bytes last sent by Apply or loaded by initData. Apply diffs the
        /// working copy against it and then updates it. Cancel resends every byte where it differs
        /// from the shared ProfileData, so it has to track what the device was last sent from this
        /// window.
        /// </summary>
        private byte[] BProfileRawData;
        /// <summary>
        /// Zero-based button index passed by the caller. It shifts every block offset by 5 per
        /// button, picks the macro slot in WriteMacro and the device macro lookup, and forms the
        /// registry value names for the launch path.
        /// </summary>
        private int ButtonNum;
        /// <summary>
        /// Child windows kept in fields so Window_Activated can bring them forward and
        /// Window_Closing can close them along with this window; both stay null until first opened.
        /// </summary>
        private Window LevelSet;
        private Window MacroWindow;
        /// <summary>
        /// Offsets of the five bytes for the first button, 19–23. Each following array moves on by
        /// five, so button n starts at 19 + 5n, e.g. button 8 at 59, as B9Byte shows.
        /// LoadProfileData reads all nine arrays; everywhere else only B1Byte is used, shifted by 5
        /// × ButtonNum, which gives the same offsets.
        /// </summary>
        private byte[] B1Byte = new byte[] { 19, 20, 21, 22, 23 };
        private byte[] B2Byte = new byte[] { 24, 25, 26, 27, 28 };
        private byte[] B3Byte = new byte[] { 29, 30, 31, 32, 33 };
        private byte[] B4Byte = new byte[] { 34, 35, 36, 37, 38 };
        private byte[] B5Byte = new byte[] { 39, 40, 41, 42, 43 };
        private byte[] B6Byte = new byte[] { 44, 45, 46, 47, 48 };
        private byte[] B7Byte = new byte[] { 49, 50, 51, 52, 53 };
        private byte[] B8Byte = new byte[] { 54, 55, 56, 57, 58 };
        private byte[] B9Byte = new byte[] { 59, 60, 61, 62, 63 };
        /// <summary>
        /// Last pointer position relative to the window, refreshed by Window_MouseMove;
        /// Window_MouseLeftButtonDown reads it to allow dragging only from the top strip.
        /// </summary>
        private Point WindowMouseXY = new Point(0, 0);
        /// <summary>
        /// White brush handed to every LabelSet.BackGround call along with the image to show.
        /// </summary>
        private SolidColorBrush Color1 = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        /// <summary>
        /// Holds the result of the latest MainPage.Macro.RecordMacro call in WndProc; its Action
        /// and Button decide whether a key is written into the block and which one.
        /// </summary>
        private MainPage.Macro.Macrox KeyData = new MainPage.Macro.Macrox();
        /// <summary>
        /// Launch path and name for this button as returned by Functions.RunApp in switchProfile;
        /// Cancel writes element 0 to the registry value ending in App and element 1 to the one
        /// ending in AppName.
        /// </summary>
        private string[] LaunchApp = new string[] { "", "" };
        /// <summary>
        /// Macro bytes sent by WriteMacro. Byte 0 holds the repeat mode and byte 1 the count as
        /// MRepeat_SelectionChanged sets them, and byte 3 fixes how many bytes are sent.
        /// MAssign_SelectionChanged replaces the whole array with the chosen file, so its length
        /// then equals the file size rather than 256.
        /// </summary>
        private byte[] MacroData = new byte[256];

        /// <summary>
        /// Data must reach at least offset 23 + 5 × Num, because switchProfile reads this button's
        /// five bytes from it; e.g. Num 8 needs 64 bytes. A macro assignment also reads the shared
        /// ProfileData at 0x81 + 0x100 × Num, so that array has to be loaded and long enough as
        /// well.
        /// </summary>
        public ButtonAssBackGround(byte[] Data, int Num)
        {
            // Named controls exist only after InitializeComponent, so it must come before
            // PathUIString and initData, which both touch them.
            InitializeComponent();
            this.PathUIString();
            // ButtonNum has to be set before initData, because switchProfile indexes the block
            // with it; left at its default of 0 the first button's assignment would be shown.
            this.ButtonNum = Num;
            this.initData(Data);
        }

        /// <summary>
        /// Hands the direct children of MainG to Functions.PathUIString; the constructor calls it
        /// once, right after the tree is built.
        /// </summary>
        private void PathUIString()
        {
            Functions.PathUIString(this.MainG.Children);
        }
        /// <summary>
        /// Fills the shared ProfileData for profile NowProfile, 0–4, from that profile's cache when
        /// present and otherwise from the device, then calls Functions.LoadKey for each of the nine
        /// buttons and caches the result. A device read asks for one byte per request: the report
        /// {0, 223, low, high} names address i + 256 + 128 × NowProfile, and the reply's byte 5 is
        /// taken once its byte 1 equals 176. E.g. profile 2, i 5: 5 + 256 + 256 = 517 → low 5, high
        /// 2. Values above 4 skip both switches, so LoadKey runs on whatever ProfileData already
        /// holds.
        /// </summary>
        private void LoadProfileData(byte NowProfile)
        {
            switch (NowProfile)
            {
                // Profile 0 reads device addresses 256–383; each further profile starts 128
                // higher.
                case 0:
                    {
                        if (EEPROM.EEPROMAddress.Profile1Data == null)
                        {
                            byte[] report;
                            // Only the first 128 bytes are read from the device; bytes from 128 on
                            // keep whatever ProfileData held before.
                            for (int i = 0; 128 > i; i++)
                            {
                                // Retry counter: each address is requested again until byte 1 of
                                // the reply is 176 or three attempts are used, whichever comes
                                // first.
                                byte j = 0;
                                do
                                {
                                    Functions.SetFeature(new byte[]
                                    {
                                        0,
                                        223,
                                        (byte)((i + 256 + 128 * NowProfile) %256),
                                        (byte)((i + 256 + 128 * NowProfile) /256),
                                    }, Define.MouseDevice, 9u);
                                    report = Functions.L10MGetFeature(0, Define.MouseDevice, 9);
                                    j += 1;
                                }
                                while (report[1] != 176 && j != 3);
                                // When the third reply is still not 176 the load stops:
                                // ProfileData is set to null and the method returns before LoadKey
                                // and caching. Callers must expect a null ProfileData afterwards.
                                if (report[1] != 176)
                                {
                                    EEPROM.EEPROMAddress.ProfileData = null;
                                    return;
                                }
                                // Byte 5 of the accepted reply is the stored value; it goes into
                                // both ProfileData and ProfileDataTemp so the two start out equal.
                                EEPROM.EEPROMAddress.ProfileData[i] = report[5];
                                EEPROM.EEPROMAddress.ProfileDataTemp[i] = report[5];
                            }
                            // A completed device read breaks here, skipping the cache copy below
                            // and going straight to the LoadKey calls.
                            break;
                        }
                        // With a cache present the device is not read at all: all
                        // ProfileData.Length bytes are copied from it, so the cache must be at
                        // least that long, which the caching switch at the end ensures by sizing
                        // it to ProfileData.Length.
                        for (int k = 0; EEPROM.EEPROMAddress.ProfileData.Length > k; k++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[k] = EEPROM.EEPROMAddress.Profile1Data[k];
                        }
                        break;
                    }
                // Profile 1 follows the same steps with addresses 384–511 and the Profile2Data
                // cache.
                case 1:
                    {
                        if (EEPROM.EEPROMAddress.Profile2Data == null)
                        {
                            byte[] report;
                            for (int l = 0; 128 > l; l++)
                            {
                                byte j = 0;
                                do
                                {
                                    Functions.SetFeature(new byte[]
                                    {
                                        0,
                                        223,
                                        (byte)((l + 256 + 128 * NowProfile) %256),
                                        (byte)((l + 256 + 128 * NowProfile) /256),
                                    }, Define.MouseDevice, 9u);
                                    report = Functions.L10MGetFeature(0, Define.MouseDevice, 9);
                                    j += 1;
                                }
                                while (report[1] != 176 && j != 3);
                                if (report[1] != 176)
                                {
                                    EEPROM.EEPROMAddress.ProfileData = null;
                                    return;
                                }
                                EEPROM.EEPROMAddress.ProfileData[l] = report[5];
                                EEPROM.EEPROMAddress.ProfileDataTemp[l] = report[5];
                            }
                            break;
                        }
                        for (int k = 0; EEPROM.EEPROMAddress.ProfileData.Length > k; k++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[k] = EEPROM.EEPROMAddress.Profile2Data[k];
                        }
                        break;
                    }
                // Profile 2 follows the same steps with addresses 512–639 and the Profile3Data
                // cache.
                case 2:
                    {
                        if (EEPROM.EEPROMAddress.Profile3Data == null)
                        {
                            byte[] report;
                            for (int m = 0; 128 > m; m++)
                            {
                                byte j = 0;
                                do
                                {
                                    Functions.SetFeature(new byte[]
                                    {
                                        0,
                                        223,
                                        (byte)((m + 256 + 128 * NowProfile) %256),
                                        (byte)((m + 256 + 128 * NowProfile) /256),
                                    }, Define.MouseDevice, 9u);
                                    report = Functions.L10MGetFeature(0, Define.MouseDevice, 9);
                                    j += 1;
                                }
                                while (report[1] != 176 && j != 3);
                                if (report[1] != 176)
                                {
                                    EEPROM.EEPROMAddress.ProfileData = null;
                                    return;
                                }
                                EEPROM.EEPROMAddress.ProfileData[m] = report[5];
                                EEPROM.EEPROMAddress.ProfileDataTemp[m] = report[5];
                            }
                            break;
                        }
                        for (int k = 0; EEPROM.EEPROMAddress.ProfileData.Length > k; k++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[k] = EEPROM.EEPROMAddress.Profile3Data[k];
                        }
                        break;
                    }
                // Profile 3 follows the same steps with addresses 640–767 and the Profile4Data
                // cache.
                case 3:
                    {
                        if (EEPROM.EEPROMAddress.Profile4Data == null)
                        {
                            byte[] report;
                            for (int n = 0; 128 > n; n++)
                            {
                                byte j = 0;
                                do
                                {
                                    Functions.SetFeature(new byte[]
                                    {
                                        0,
                                        223,
                                        (byte)((n + 256 + 128 * NowProfile) %256),
                                        (byte)((n + 256 + 128 * NowProfile) /256),
                                    }, Define.MouseDevice, 9u);
                                    report = Functions.L10MGetFeature(0, Define.MouseDevice, 9);
                                    j += 1;
                                }
                                while (report[1] != 176 && j != 3);
                                if (report[1] != 176)
                                {
                                    EEPROM.EEPROMAddress.ProfileData = null;
                                    return;
                                }
                                EEPROM.EEPROMAddress.ProfileData[n] = report[5];
                                EEPROM.EEPROMAddress.ProfileDataTemp[n] = report[5];
                            }
                            break;
                        }
                        for (int k = 0; EEPROM.EEPROMAddress.ProfileData.Length > k; k++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[k] = EEPROM.EEPROMAddress.Profile4Data[k];
                        }
                        break;
                    }
                // Profile 4 follows the same steps with addresses 768–895 and the Profile5Data
                // cache.
                case 4:
                    {
                        if (EEPROM.EEPROMAddress.Profile5Data == null)
                        {
                            byte[] report;
                            for (int i1 = 0; 128 > i1; i1++)
                            {
                                byte j = 0;
                                do
                                {
                                    Functions.SetFeature(new byte[]
                                    {
                                        0,
                                        223,
                                        (byte)((i1 + 256 + 128 * NowProfile) %256),
                                        (byte)((i1 + 256 + 128 * NowProfile) /256),
                                    }, Define.MouseDevice, 9u);
                                    report = Functions.L10MGetFeature(0, Define.MouseDevice, 9);
                                    j += 1;
                                }
                                while (report[1] != 176 && j != 3);
                                if (report[1] != 176)
                                {
                                    EEPROM.EEPROMAddress.ProfileData = null;
                                    return;
                                }
                                EEPROM.EEPROMAddress.ProfileData[i1] = report[5];
                                EEPROM.EEPROMAddress.ProfileDataTemp[i1] = report[5];
                            }
                            break;
                        }
                        for (int k = 0; EEPROM.EEPROMAddress.ProfileData.Length > k; k++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[k] = EEPROM.EEPROMAddress.Profile5Data[k];
                        }
                        break;
                    }
            }
            // Each LoadKey call gets one button's five bytes, its zero-based index and the
            // profile; button 0 reads offsets 19–23 and button 8 offsets 59–63. These calls run
            // after both the cached and the device path, but not after a failed read, which has
            // already returned.
            Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B1Byte[0]], EEPROM.EEPROMAddress.ProfileData[B1Byte[1]], EEPROM.EEPROMAddress.ProfileData[B1Byte[2]], EEPROM.EEPROMAddress.ProfileData[B1Byte[3]], EEPROM.EEPROMAddress.ProfileData[B1Byte[4]], 0, NowProfile);
            Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B2Byte[0]], EEPROM.EEPROMAddress.ProfileData[B2Byte[1]], EEPROM.EEPROMAddress.ProfileData[B2Byte[2]], EEPROM.EEPROMAddress.ProfileData[B2Byte[3]], EEPROM.EEPROMAddress.ProfileData[B2Byte[4]], 1, NowProfile);
            Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B3Byte[0]], EEPROM.EEPROMAddress.ProfileData[B3Byte[1]], EEPROM.EEPROMAddress.ProfileData[B3Byte[2]], EEPROM.EEPROMAddress.ProfileData[B3Byte[3]], EEPROM.EEPROMAddress.ProfileData[B3Byte[4]], 2, NowProfile);
            Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B4Byte[0]], EEPROM.EEPROMAddress.ProfileData[B4Byte[1]], EEPROM.EEPROMAddress.ProfileData[B4Byte[2]], EEPROM.EEPROMAddress.ProfileData[B4Byte[3]], EEPROM.EEPROMAddress.ProfileData[B4Byte[4]], 3, NowProfile);
            Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B5Byte[0]], EEPROM.EEPROMAddress.ProfileData[B5Byte[1]], EEPROM.EEPROMAddress.ProfileData[B5Byte[2]], EEPROM.EEPROMAddress.ProfileData[B5Byte[3]], EEPROM.EEPROMAddress.ProfileData[B5Byte[4]], 4, NowProfile);
            Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B6Byte[0]], EEPROM.EEPROMAddress.ProfileData[B6Byte[1]], EEPROM.EEPROMAddress.ProfileData[B6Byte[2]], EEPROM.EEPROMAddress.ProfileData[B6Byte[3]], EEPROM.EEPROMAddress.ProfileData[B6Byte[4]], 5, NowProfile);
            Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B7Byte[0]], EEPROM.EEPROMAddress.ProfileData[B7Byte[1]], EEPROM.EEPROMAddress.ProfileData[B7Byte[2]], EEPROM.EEPROMAddress.ProfileData[B7Byte[3]], EEPROM.EEPROMAddress.ProfileData[B7Byte[4]], 6, NowProfile);
            Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B8Byte[0]], EEPROM.EEPROMAddress.ProfileData[B8Byte[1]], EEPROM.EEPROMAddress.ProfileData[B8Byte[2]], EEPROM.EEPROMAddress.ProfileData[B8Byte[3]], EEPROM.EEPROMAddress.ProfileData[B8Byte[4]], 7, NowProfile);
            Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B9Byte[0]], EEPROM.EEPROMAddress.ProfileData[B9Byte[1]], EEPROM.EEPROMAddress.ProfileData[B9Byte[2]], EEPROM.EEPROMAddress.ProfileData[B9Byte[3]], EEPROM.EEPROMAddress.ProfileData[B9Byte[4]], 8, NowProfile);
            // Caches the loaded bytes under the profile so the next call takes the copy path
            // instead of 128 device round trips. The new array is sized to ProfileData.Length, and
            // the loop copies its first 128 bytes.
            switch (NowProfile)
            {
                case 0:
                    {
                        EEPROM.EEPROMAddress.Profile1Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                        for (int j = 0; 128 > j; j++)
                        {
                            EEPROM.EEPROMAddress.Profile1Data[j] = EEPROM.EEPROMAddress.ProfileData[j];
                        }
                        return;
                    }
                case 1:
                    {
                        EEPROM.EEPROMAddress.Profile2Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                        for (int j = 0; 128 > j; j++)
                        {
                            EEPROM.EEPROMAddress.Profile2Data[j] = EEPROM.EEPROMAddress.ProfileData[j];
                        }
                        return;
                    }
                case 2:
                    {
                        EEPROM.EEPROMAddress.Profile3Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                        for (int j = 0; 128 > j; j++)
                        {
                            EEPROM.EEPROMAddress.Profile3Data[j] = EEPROM.EEPROMAddress.ProfileData[j];
                        }
                        return;
                    }
                case 3:
                    {
                        EEPROM.EEPROMAddress.Profile4Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                        for (int j = 0; 128 > j; j++)
                        {
                            EEPROM.EEPROMAddress.Profile4Data[j] = EEPROM.EEPROMAddress.ProfileData[j];
                        }
                        return;
                    }
                case 4:
                    {
                        EEPROM.EEPROMAddress.Profile5Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                        for (int j = 0; 128 > j; j++)
                        {
                            EEPROM.EEPROMAddress.Profile5Data[j] = EEPROM.EEPROMAddress.ProfileData[j];
                        }
                        return;
                    }
                // Profiles outside 0–4 build no cache.
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Rebuilds MAssign from every .mac file under Define.MacroFolder, subfolders included, so
        /// a file in a subfolder keeps that subfolder in its relative name. Items are cleared
        /// first, so calling it again leaves no duplicates, and an empty folder leaves MAssign
        /// empty. ComboBox_SelectionChanged calls it each time the macro function is picked, so
        /// files added meanwhile show up.
        /// </summary>
        private void ListMacro()
        {
            this.MAssign.Items.Clear();
            string[] files = Directory.GetFiles(Define.MacroFolder, "*.mac", SearchOption.AllDirectories);
            for (int i = 0; files.Length > i; i++)
            {
                ComboBoxItem t = new ComboBoxItem();
                // Every item gets the same fixed size and the TtComboBoxItemII style;
                // TryFindResource returns null when the key is not found, which leaves the default
                // item look.
                t.VerticalAlignment = VerticalAlignment.Stretch;
                t.HorizontalAlignment = HorizontalAlignment.Stretch;
                t.Width = 210;
                t.Height = 25;
                t.MaxWidth = 210;
                t.MinHeight = 25;
                t.MaxWidth = 210;
                t.MinHeight = 25;
                t.Style = (Style)TryFindResource("TtComboBoxItemII");
                t.FontSize = 14;
                // Content is the path relative to MacroFolder without ".mac", shortened to 28
                // characters for display, while ToolTip keeps the full form. switchProfile
                // compares Content with the stored macro name, and MAssign_SelectionChanged
                // rebuilds the file path from ToolTip.
                t.Content = Functions.SmallerString(files[i].Replace("\\\\", "\\").Replace(Define.MacroFolder, "").Replace(".mac", ""), 28);
                t.ToolTip = files[i].Replace("\\\\", "\\").Replace(Define.MacroFolder, "").Replace(".mac", "");
                this.MAssign.Items.Add(t);
                t = null;
            }
        }
        /// <summary>
        /// Maps this button's stored block in BProfileData onto the controls: byte 0, the type,
        /// picks the Function entry and panel, and bytes 1 and 2 pick the entry inside that panel.
        /// The values match what SingleKeyFunction_SelectionChanged, ComboBox_SelectionChanged and
        /// WndProc write, so a block written by them reads back to the same choice. Setting
        /// SelectedIndex can raise the controls' selection handlers, which may rewrite the block
        /// and enable Apply and OK; Window_Loaded disables both again after the constructor has
        /// run.
        /// </summary>
        private void switchProfile()
        {
            // All selections and key labels are cleared first, so nothing from a previous load
            // survives when the new block has no matching entry.
            this.Function.SelectedIndex = -1;
            this.SenFunction.SelectedIndex = -1;
            this.SingleKeyFunction.SelectedIndex = -1;
            this.CL1.Content = "";
            this.AL1.Text = "";
            // Type byte of this button, e.g. ButtonNum 3 → offset 19 + 15 = 34.
            byte temp = this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum];
            switch (temp)
            {
                // Type 0: byte 1 of 0 or 1 is what Scroll Up and Scroll Down write in
                // SingleKeyFunction_SelectionChanged, shown here as entries 6 and 7; any other
                // value leaves the list unselected.
                case 0:
                    {
                        temp = this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum];
                        switch (temp)
                        {
                            case 0:
                                {
                                    this.SingleKeyFunction.SelectedIndex = 6;
                                    break;
                                }
                            case 1:
                                {
                                    this.SingleKeyFunction.SelectedIndex = 7;
                                    break;
                                }
                        }
                        this.MRB.IsChecked = new bool?(true);
                        this.Function.SelectedIndex = 2;
                        this.SingleKey.Visibility = Visibility.Visible;
                        this.SenGrid.Visibility = Visibility.Hidden;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        break;
                    }
                // Type 1: byte 1 is a single button bit, 1, 2, 4, 8 or 16, matching the blocks
                // Click, Right Button, Scroll Button, Backward and Forward write. Entry 3 belongs
                // to type 4, the block Double Click writes, so the numbering jumps from 2 to 4.
                // Any other value leaves SingleKeyFunction unselected.
                case 1:
                    {
                        temp = this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum];
                        switch (temp)
                        {
                            case 1:
                                {
                                    this.SingleKeyFunction.SelectedIndex = 0;
                                    break;
                                }
                            case 2:
                                {
                                    this.SingleKeyFunction.SelectedIndex = 1;
                                    break;
                                }
                            case 4:
                                {
                                    this.SingleKeyFunction.SelectedIndex = 2;
                                    break;
                                }
                            case 8:
                                {
                                    this.SingleKeyFunction.SelectedIndex = 4;
                                    break;
                                }
                            case 16:
                                {
                                    this.SingleKeyFunction.SelectedIndex = 5;
                                    break;
                                }
                        }
                        this.MRB.IsChecked = new bool?(true);
                        this.Function.SelectedIndex = 2;
                        this.SingleKey.Visibility = Visibility.Visible;
                        this.SenGrid.Visibility = Visibility.Hidden;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        break;
                    }
                // Type 2, a keyboard key: byte 1 holds modifier bits and byte 2 the key code.
                // Known codes are tested first and select SingleKeyFunction2 entries with the same
                // values SingleKeyFunction_SelectionChanged writes, e.g. 79 for Right Arrow; the
                // four arrow codes and code 62 match whatever the modifier byte holds.
                case 2:
                    {
                        this.KRB.IsChecked = new bool?(true);
                        this.Function.SelectedIndex = 2;
                        this.SingleKey.Visibility = Visibility.Visible;
                        this.SenGrid.Visibility = Visibility.Hidden;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        if (this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] == 79)
                        {
                            this.KRB.IsChecked = new bool?(true);
                            this.SingleKeyFunction2.SelectedIndex = 0;
                        }
                        else if (this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] == 80)
                        {
                            this.KRB.IsChecked = new bool?(true);
                            this.SingleKeyFunction2.SelectedIndex = 1;
                        }
                        else if (this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] == 81)
                        {
                            this.KRB.IsChecked = new bool?(true);
                            this.SingleKeyFunction2.SelectedIndex = 2;
                        }
                        else if (this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] == 82)
                        {
                            this.KRB.IsChecked = new bool?(true);
                            this.SingleKeyFunction2.SelectedIndex = 3;
                        }
                        else if (this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] == 62)
                        {
                            this.KRB.IsChecked = new bool?(true);
                            this.SingleKeyFunction2.SelectedIndex = 5;
                        }
                        else if (this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] == 74 & this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] == 4)
                        {
                            this.KRB.IsChecked = new bool?(true);
                            this.SingleKeyFunction2.SelectedIndex = 4;
                        }
                        else if (this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] == 6 & this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] == 1)
                        {
                            this.KRB.IsChecked = new bool?(true);
                            this.SingleKeyFunction2.SelectedIndex = 6;
                        }
                        else if (this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] == 25 & this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] == 1)
                        {
                            this.KRB.IsChecked = new bool?(true);
                            this.SingleKeyFunction2.SelectedIndex = 7;
                        }
                        else if (this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] == 43 & this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] == 4)
                        {
                            this.KRB.IsChecked = new bool?(true);
                            this.SingleKeyFunction2.SelectedIndex = 8;
                        }
                        else if (this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] == 7 & this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] == 8)
                        {
                            this.KRB.IsChecked = new bool?(true);
                            this.SingleKeyFunction2.SelectedIndex = 9;
                        }
                        else
                        {
                            // No known combination, so CL1 shows a key name. With no modifier the
                            // key code itself is looked up; with one modifier bit the name comes
                            // from codes 112–119, one per bit from 1 to 128, matching the
                            // modifier-only blocks WndProc writes, e.g. L-Shift stored as 2, 2, 0
                            // shows GetKeyData(113). A modifier plus a key shows only the
                            // modifier, and several bits at once match no case and leave CL1
                            // empty.
                            temp = this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum];
                            switch (temp)
                            {
                                case 0:
                                    {
                                        this.CL1.Content = MainPage.Macro.GetKeyData(this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum])[0];
                                        break;
                                    }
                                case 1:
                                    {
                                        this.CL1.Content = MainPage.Macro.GetKeyData(112)[0];
                                        break;
                                    }
                                case 2:
                                    {
                                        this.CL1.Content = MainPage.Macro.GetKeyData(113)[0];
                                        break;
                                    }
                                case 4:
                                    {
                                        this.CL1.Content = MainPage.Macro.GetKeyData(114)[0];
                                        break;
                                    }
                                case 8:
                                    {
                                        this.CL1.Content = MainPage.Macro.GetKeyData(115)[0];
                                        break;
                                    }
                                case 16:
                                    {
                                        this.CL1.Content = MainPage.Macro.GetKeyData(116)[0];
                                        break;
                                    }
                                case 32:
                                    {
                                        this.CL1.Content = MainPage.Macro.GetKeyData(117)[0];
                                        break;
                                    }
                                case 64:
                                    {
                                        this.CL1.Content = MainPage.Macro.GetKeyData(118)[0];
                                        break;
                                    }
                                case 128:
                                    {
                                        this.CL1.Content = MainPage.Macro.GetKeyData(119)[0];
                                        break;
                                    }
                            }
                        }
                        break;
                    }
                // Type 3: byte 2 selects a group and byte 1 the code inside it, the pairs written
                // by the Volume, track, Play/ Pause, Media Player and Web Browser branches of
                // SingleKeyFunction_SelectionChanged; e.g. 3, 35, 2 selects entry 10. Unknown
                // pairs leave SingleKeyFunction unselected.
                case 3:
                    {
                        temp = this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum];
                        switch (temp)
                        {
                            case 0:
                                {
                                    temp = this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum];
                                    switch (temp)
                                    {
                                        case 234:
                                            {
                                                this.SingleKeyFunction.SelectedIndex = 9;
                                                break;
                                            }
                                        case 233:
                                            {
                                                this.SingleKeyFunction.SelectedIndex = 8;
                                                break;
                                            }
                                        case 181:
                                            {
                                                this.SingleKeyFunction.SelectedIndex = 13;
                                                break;
                                            }
                                        case 182:
                                            {
                                                this.SingleKeyFunction.SelectedIndex = 14;
                                                break;
                                            }
                                        case 205:
                                            {
                                                this.SingleKeyFunction.SelectedIndex = 12;
                                                break;
                                            }
                                    }
                                    break;
                                }
                            case 1:
                                {
                                    temp = this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum];
                                    if (temp == 131)
                                    {
                                        this.SingleKeyFunction.SelectedIndex = 11;
                                    }
                                    break;
                                }
                            case 2:
                                {
                                    temp = this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum];
                                    if (temp == 35)
                                    {
                                        this.SingleKeyFunction.SelectedIndex = 10;
                                    }
                                    break;
                                }
                        }
                        this.MRB.IsChecked = new bool?(true);
                        this.Function.SelectedIndex = 2;
                        this.SingleKey.Visibility = Visibility.Visible;
                        this.SenGrid.Visibility = Visibility.Hidden;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        break;
                    }
                // Type 4 is the block Double Click writes, 4, 1, 2, 16, 16; only the type byte is
                // checked here.
                case 4:
                    {
                        this.MRB.IsChecked = new bool?(true);
                        this.Function.SelectedIndex = 2;
                        this.SingleKeyFunction.SelectedIndex = 3;
                        this.SingleKey.Visibility = Visibility.Visible;
                        this.SenGrid.Visibility = Visibility.Hidden;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        break;
                    }
                // Type 6, macro: the macro name and repeat mode come from Functions.WL10MGetMacro
                // for the current profile and this button, under a wait cursor. The name is
                // matched against each MAssign item's Content, so MAssign must already hold the
                // list; with no match its selection stays as it was.
                case 6:
                    {
                        this.Function.SelectedIndex = 1;
                        this.Cursor = Cursors.Wait;
                        string[] MacroInfo = Functions.WL10MGetMacro(Define.NowProfile, this.ButtonNum);
                        // MAssign is set before MRepeat because MAssign_SelectionChanged reloads
                        // MacroData from the file and resets MRepeat to -1; the repeat switch
                        // below then applies the stored mode on top of the freshly loaded bytes.
                        for (int j = 0; this.MAssign.Items.Count > j; j++)
                        {
                            if (((ComboBoxItem)this.MAssign.Items[j]).Content.ToString() == MacroInfo[0])
                            {
                                this.MAssign.SelectedIndex = j;
                                break;
                            }
                        }
                        try
                        {
                            // Stored repeat mode mapped to the MRepeat index: 5 → 0, 12 → 1, 7 →
                            // 2, 4 → 3 with count 255 and 1 with any other count, anything else →
                            // 0. A non-numeric or missing [1] throws, the catch swallows it, and
                            // MRepeat stays at -1.
                            switch (Convert.ToInt32(MacroInfo[1]))
                            {
                                case 4:
                                    {
                                        // The count is byte 1 of the block, kept after the mode.
                                        // MRepeat_SelectionChanged would show the MacroCount
                                        // dialog for index 1 while the window is active, so it is
                                        // detached, and the mode and count read are kept in
                                        // MacroData as index 1 writes them.
                                        byte Count = EEPROM.EEPROMAddress.ProfileData[0x81 + 0x100 * this.ButtonNum];
                                        // Count 255 is what MRepeat entry 3 stores together with
                                        // mode 4, so it reads back as that entry; setting entry 3
                                        // runs MRepeat_SelectionChanged, which writes 4 and 255
                                        // into MacroData itself.
                                        if (Count == 255)
                                        {
                                            this.MRepeat.SelectedIndex = 3;
                                            break;
                                        }
                                        this.MRepeat.SelectionChanged -= this.MRepeat_SelectionChanged;
                                        this.MRepeat.SelectedIndex = 1;
                                        this.MRepeat.SelectionChanged += this.MRepeat_SelectionChanged;
                                        this.MacroData[0] = 4;
                                        this.MacroData[1] = Count;
                                        break;
                                    }
                                case 5:
                                    {
                                        this.MRepeat.SelectedIndex = 0;
                                        break;
                                    }
                                case 7:
                                    {
                                        this.MRepeat.SelectedIndex = 2;
                                        break;
                                    }
                                case 12:
                                    {
                                        this.MRepeat.SelectedIndex = 1;
                                        break;
                                    }
                                default:
                                    {
                                        this.MRepeat.SelectedIndex = 0;
                                        break;
                                    }
                            }
                        }
                        catch (SystemException)
                        {
                        }
                        // Resetting Cursor to null, not Arrow, returns the window to its default
                        // cursor.
                        this.Cursor = null;
                        break;
                    }
                case 9:
                    {
                        // Sensitivity types and their SenFunction index: 9 → 1 (Level up), 10 → 2,
                        // 11 → 4, 12 → 5 (Rotate [-]), 16 → 0 (Temporary), 21 → 3 (On The Fly).
                        // ComboBox_SelectionChanged case 3 uses the same table but has no 12, so
                        // for 12 it first picks Temporary, which the index set below replaces.
                        this.Function.SelectedIndex = 3;
                        this.SenFunction.SelectedIndex = 1;
                        this.SingleKey.Visibility = Visibility.Hidden;
                        this.SenGrid.Visibility = Visibility.Visible;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        break;
                    }
                case 10:
                    {
                        this.Function.SelectedIndex = 3;
                        this.SenFunction.SelectedIndex = 2;
                        this.SingleKey.Visibility = Visibility.Hidden;
                        this.SenGrid.Visibility = Visibility.Visible;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        break;
                    }
                case 11:
                    {
                        this.Function.SelectedIndex = 3;
                        this.SenFunction.SelectedIndex = 4;
                        this.SingleKey.Visibility = Visibility.Hidden;
                        this.SenGrid.Visibility = Visibility.Visible;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        break;
                    }
                case 12:
                    {
                        this.Function.SelectedIndex = 3;
                        this.SenFunction.SelectedIndex = 5;
                        this.SingleKey.Visibility = Visibility.Hidden;
                        this.SenGrid.Visibility = Visibility.Visible;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        break;
                    }
                // Type 16 is also what the Temporary branch of SingleKeyFunction_SelectionChanged
                // writes, with bytes 1 and 2 carrying the slider values.
                case 16:
                    {
                        this.Function.SelectedIndex = 3;
                        this.SenFunction.SelectedIndex = 0;
                        this.SenGrid.Visibility = Visibility.Visible;
                        this.SingleKey.Visibility = Visibility.Hidden;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        break;
                    }
                case 21:
                    {
                        this.Function.SelectedIndex = 3;
                        this.SenFunction.SelectedIndex = 3;
                        this.SingleKey.Visibility = Visibility.Hidden;
                        this.SenGrid.Visibility = Visibility.Visible;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        break;
                    }
                // Types 13 and 15 select Function entries 5 and 4, the entries for which
                // ComboBox_SelectionChanged writes those same types.
                case 13:
                    {
                        this.Function.SelectedIndex = 5;
                        break;
                    }
                case 15:
                    {
                        this.Function.SelectedIndex = 4;
                        break;
                    }
                // Type 255 selects entry 7. ComboBox_SelectionChanged writes 255 for entry 7 and
                // also as the default of buttons 7 and 8 under entry 0, so such a default reads
                // back as entry 7 rather than 0.
                case 255:
                    {
                        this.Function.SelectedIndex = 7;
                        break;
                    }
                // Every other type, 14 included, lands here, so entry 6 is shown both for the 14
                // that entry 6 writes and for any unlisted value such as 5 or 7.
                default:
                    {
                        this.Function.SelectedIndex = 6;
                        break;
                    }
            }
            // The launch path and name are re-read on every load, so Cancel can put back the
            // registry values in force before Level_Copy_MouseLeftButtonUp changed them.
            this.LaunchApp = Functions.RunApp(Define.NowProfile, this.ButtonNum, false, Define.ModelName);
        }
        /// <summary>
        /// Copies Data into fresh working and baseline arrays of the same length, so later edits
        /// never touch the caller's array, which may be the shared ProfileData itself, and then
        /// rebuilds the controls. Afterwards both arrays are equal, so Apply sends nothing until
        /// something changes. A null Data throws at Data.Length.
        /// </summary>
        private void initData(byte[] Data)
        {
            this.BProfileData = new byte[Data.Length];
            this.BProfileRawData = new byte[Data.Length];
            for (int i = 0; this.BProfileData.Length > i; i++)
            {
                this.BProfileData[i] = Data[i];
                this.BProfileRawData[i] = Data[i];
            }
            this.switchProfile();
        }

        /// <summary>
        /// Installed as a hook in Window_Loaded, it sees every message for this window but acts
        /// only on Msg 255, and it never sets handled, so every message also reaches default
        /// processing. wParam 41475 reloads the controls from the shared ProfileData, 41731 changes
        /// its level bits, and any other wParam is decoded as raw input from which a key can be
        /// captured.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (Msg == 255)
            {
                // Zero-padded to six hex digits, e.g. lParam 0x200 → "000200"; only the 41731
                // branch reads it.
                string lParamHex = string.Format("{0:X6}", (int)lParam);
                switch (((int)wParam))
                {
                    case 41475:
                        {
                            // Both arrays are replaced by the shared ProfileData, discarding
                            // unapplied edits, and the same message is forwarded to the first
                            // owned window, such as LevelSet, so it refreshes too. PostMessage
                            // queues the message and returns without waiting for it.
                            this.Cursor = Cursors.Wait;
                            this.initData(EEPROM.EEPROMAddress.ProfileData);
                            if (this.OwnedWindows.Count > 0)
                            {
                                NativeMethods.PostMessage(new WindowInteropHelper(this.OwnedWindows[0]).Handle, 255, wParam, lParam);
                            }
                            this.Cursor = null;
                            return IntPtr.Zero;
                        }
                    case 41731:
                        {
                            string LevelBits = Convert.ToString((int)EEPROM.EEPROMAddress.ProfileData[2], 2);
                            // Convert.ToString with base 2 drops leading zeros, e.g. 5 → "101";
                            // padding to eight digits makes Substring(0, 6) below always keep the
                            // top six bits.
                            if (LevelBits.Length < 8)
                            {
                                while (LevelBits.Length < 8)
                                {
                                    LevelBits = "0" + LevelBits;
                                }
                            }
                            // lParam is formatted as six hex digits, and digits 2–3, the middle
                            // byte, pick the new low two bits of ProfileData[2]. E.g. lParam
                            // 0x000200 → "02" → "10", and 0xB5 (10110101) becomes 0xB6 (10110110).
                            // Values above 3 leave the byte unchanged.
                            switch (Convert.ToInt16(lParamHex.Substring(2, 2), 16))
                            {
                                case 0:
                                    {
                                        EEPROM.EEPROMAddress.ProfileData[2] = Convert.ToByte(LevelBits.Substring(0, 6) + "00", 2);
                                        break;
                                    }
                                case 1:
                                    {
                                        EEPROM.EEPROMAddress.ProfileData[2] = Convert.ToByte(LevelBits.Substring(0, 6) + "01", 2);
                                        break;
                                    }
                                case 2:
                                    {
                                        EEPROM.EEPROMAddress.ProfileData[2] = Convert.ToByte(LevelBits.Substring(0, 6) + "10", 2);
                                        break;
                                    }
                                case 3:
                                    {
                                        EEPROM.EEPROMAddress.ProfileData[2] = Convert.ToByte(LevelBits.Substring(0, 6) + "11", 2);
                                        break;
                                    }
                            }
                            // Both copies take the new level, so OK and Apply do not send the old
                            // one back.
                            this.BProfileData[2] = this.BProfileRawData[2] = EEPROM.EEPROMAddress.ProfileData[2];
                            // Forwarded so an open owned window, such as LevelSet, picks up the
                            // same level change.
                            if (this.OwnedWindows.Count > 0)
                            {
                                NativeMethods.PostMessage(new WindowInteropHelper(this.OwnedWindows[0]).Handle, 255, wParam, lParam);
                            }
                            return IntPtr.Zero;
                        }
                }
                // Remaining Msg 255 messages are decoded by Functions.GetRawData; entry [0][2] is
                // passed on as the device handle and entry [0][1] decides below whether a key is
                // captured.
                ArrayList[] data = Functions.GetRawData(lParam);
                uint iLen = 0u;
                // GetRawInputDeviceInfo is called twice: first with a null buffer so it reports
                // the needed size in iLen, then with a buffer of that size, which is freed as soon
                // as its text has been copied into a managed string.
                RawHIDInput.GetRawInputDeviceInfo((IntPtr)data[0][2], 536870919u, IntPtr.Zero, ref iLen);
                IntPtr NameBuffer = Marshal.AllocHGlobal((int)iLen);
                RawHIDInput.GetRawInputDeviceInfo((IntPtr)data[0][2], 536870919u, NameBuffer, ref iLen);
                string DevInformation = Marshal.PtrToStringAnsi(NameBuffer);
                Marshal.FreeHGlobal(NameBuffer);
                // Key capture happens only when data[0][1] is 1 and the KRB radio button is
                // checked under the single-key function (index 2). In every other state raw input
                // is ignored.
                if (Convert.ToInt32(data[0][1]) == 1)
                {
                    if (this.KRB.IsChecked.Value && this.Function.SelectedIndex == 2)
                    {
                        // The key recorder is reset before each capture, and the block is written
                        // only when the recorded Action equals MainPage.Language.S75; any other
                        // result leaves the block and AL1 unchanged.
                        MainPage.Macro.initKeyDatax();
                        this.KeyData = MainPage.Macro.RecordMacro(hwnd, Msg, wParam, lParam);
                        if (this.KeyData.Action == MainPage.Language.S75)
                        {
                            this.AL1.Text = this.KeyData.Button;
                            // Each modifier key is stored alone as type 2 with one bit in byte 1,
                            // L-Ctrl 1, L-Shift 2, L-Alt 4, L-Win 8, R-Ctrl 16, R-Shift 32, R-Alt
                            // 64, R-Win 128, and key code 0; switchProfile turns these back into
                            // names through GetKeyData(112) to GetKeyData(119).
                            if (this.KeyData.Button == "L-Ctrl")
                            {
                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 1;
                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                            }
                            else if (this.KeyData.Button == "L-Shift")
                            {
                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 2;
                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                            }
                            else if (this.KeyData.Button == "L-Alt")
                            {
                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 4;
                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                            }
                            else if (this.KeyData.Button == "L-Win")
                            {
                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 8;
                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                            }
                            else if (this.KeyData.Button == "R-Ctrl")
                            {
                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 16;
                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                            }
                            else if (this.KeyData.Button == "R-Shift")
                            {
                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 32;
                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                            }
                            else if (this.KeyData.Button == "R-Alt")
                            {
                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 64;
                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                            }
                            else if (this.KeyData.Button == "R-Win")
                            {
                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 128;
                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                            }
                            else
                            {
                                // Any other key is stored with no modifier and the code from
                                // GetKeyScanCode in byte 2. Every capture overwrites all five
                                // bytes, so only the last key counts: pressing L-Ctrl and then C
                                // leaves 2, 0 and the code of C, not a combination.
                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = MainPage.Macro.GetKeyScanCode(this.KeyData.Button, this.KeyData.Action);
                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                            }
                            // A captured key enables Apply and OK, whatever state MRB_Checked left
                            // them in.
                            this.ApplyB.IsEnabled = true;
                            this.OKB.IsEnabled = true;
                        }
                    }
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Closes any child window still referenced; a failure on one is swallowed so the other is
        /// still tried and this window finishes closing.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (this.LevelSet != null)
                {
                    this.LevelSet.Close();
                }
            }
            catch (SystemException)
            {
            }
            try
            {
                if (this.MacroWindow != null)
                {
                    this.MacroWindow.Close();
                }
            }
            catch (SystemException)
            {
            }
        }

        /// <summary>
        /// Whenever this window is activated, any child it opened is activated in turn, so a child
        /// left open stays in front of its owner; exceptions are swallowed so activation always
        /// completes.
        /// </summary>
        private void Window_Activated(object sender, System.EventArgs e)
        {
            try
            {
                if (this.LevelSet != null)
                {
                    this.LevelSet.Activate();
                }
            }
            catch (SystemException)
            {
            }
            try
            {
                if (this.MacroWindow != null)
                {
                    this.MacroWindow.Activate();
                }
            }
            catch (SystemException)
            {
            }
        }

        /// <summary>
        /// Runs after the constructor, so disabling Apply and OK here undoes the enabling done by
        /// handlers that switchProfile triggered; they come back on the first real change. The
        /// message hook and Functions.RegRawInput2 both need the window handle, which exists only
        /// once the window has loaded.
        /// </summary>
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ApplyB.IsEnabled = false;
            this.OKB.IsEnabled = false;
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(new HwndSourceHook(this.WndProc));
            Functions.RegRawInput2(new WindowInteropHelper(this).Handle);
        }

        /// <summary>
        /// Dragging starts only inside the top strip, x below 545 and y below 33, judged from the
        /// position Window_MouseMove recorded last. DragMove throws InvalidOperationException when
        /// the left button is no longer down, and the catch ignores it.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (this.WindowMouseXY.X < 545 && this.WindowMouseXY.Y < 33)
                {
                    this.DragMove();
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Records the pointer position on every move, because the drag test reads this field
        /// rather than the position in its own event.
        /// </summary>
        private void Window_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.WindowMouseXY = Mouse.GetPosition(this);
        }

        /// <summary>
        /// Hover image for Apply; the white brush is passed with each image swap.
        /// </summary>
        private void ApplyB_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonON.png", UriKind.Absolute), this.Color1);
        }

        /// <summary>
        /// Restores Apply's normal image when the pointer leaves.
        /// </summary>
        private void ApplyB_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonOFF.png", UriKind.Absolute), this.Color1);
        }

        /// <summary>
        /// Marks the press handled, so handlers further up the route that skip handled events do
        /// not act on it; the Apply action itself runs on button-up.
        /// </summary>
        private void ApplyB_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Cancel returns the mouse to the shared ProfileData. Every byte of the 128-byte block
        /// where what Apply last sent differs is copied back and resent with the same 196/15/0
        /// report OK uses, e.g. byte 29 → {0,196,15,0,29,value}. The macro copies from 128 on,
        /// which WriteMacro updates in ProfileData only, are not live bytes and are left out, as in
        /// OK.
        /// </summary>
        private void CancelB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            for (int i = 0; 128 > i; i++)
            {
                if (this.BProfileRawData[i] != EEPROM.EEPROMAddress.ProfileData[i])
                {
                    // The working copy takes the shared value before it is resent, so both agree
                    // afterwards.
                    this.BProfileData[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    Functions.SetFeature(new byte[]
                    {
                        0,
                        196,
                        15,
                        0,
                        (byte)i,
                        this.BProfileData[i]
                    }, Define.MouseDevice, 9u);
                }
            }
            // CreateSubKey opens a key or creates it if missing, so each level is ensured before
            // the next OpenSubKey, which would otherwise return null. The final key is
            // Software\PelbeRex\GAMING MOUSE\<ModelName> under the current user.
            RegistryKey RK = Registry.CurrentUser;
            RK = RK.OpenSubKey("Software", true);
            RK = RK.CreateSubKey("PelbeRex");
            RK = Registry.CurrentUser;
            RK = RK.OpenSubKey("Software", true);
            RK = RK.OpenSubKey("PelbeRex", true);
            RK = RK.CreateSubKey("GAMING MOUSE");
            RK = Registry.CurrentUser;
            RK = RK.OpenSubKey("Software", true);
            RK = RK.OpenSubKey("PelbeRex", true);
            RK = RK.OpenSubKey("GAMING MOUSE", true);
            RK = RK.CreateSubKey(Define.ModelName);
            RK = Registry.CurrentUser; RK = RK.OpenSubKey("Software", true);
            RK = RK.OpenSubKey("PelbeRex", true);
            RK = RK.OpenSubKey("GAMING MOUSE", true);
            RK = RK.OpenSubKey(Define.ModelName, true);
            // Writes back the launch path and name read in switchProfile, undoing any choice
            // Level_Copy_MouseLeftButtonUp stored in the registry while this dialog was open.
            RK.SetValue("Profile" + Define.NowProfile + "Button" + this.ButtonNum + "App", this.LaunchApp[0]);
            RK.SetValue("Profile" + Define.NowProfile + "Button" + this.ButtonNum + "AppName", this.LaunchApp[1]);
            // Setting DialogResult closes the dialog and makes ShowDialog return false to the
            // caller.
            this.DialogResult = new bool?(false);
        }

        /// <summary>
        /// Runs before OK and Apply send the block. With the macro function, Function entry 1, it
        /// needs both a file and a repeat choice or it returns false, and the caller stops without
        /// sending anything; otherwise it writes the macro to the device and copies MacroData into
        /// the shared ProfileData, the current profile's cache and ProfileDataTemp at 128 + 256 ×
        /// ButtonNum. For every other function it only sends the final {0, 196, 2, 0, 0} report and
        /// returns true.
        /// </summary>
        private bool WriteMacro()
        {
            if (this.Function.SelectedIndex == 1)
            {
                // Both checks leave before any report is sent, so OK and Apply keep the window
                // open and the device untouched.
                if (this.MAssign.SelectedIndex == -1)
                {
                    return false;
                }
                if (this.MRepeat.SelectedIndex == -1)
                {
                    return false;
                }

                int b;
                // Sends 46 + MacroData[3] bytes, one per report, so the loaded file must hold at
                // least that many bytes. Each device address is 1024 + (NowProfile × 12 +
                // ButtonNum) × 256 + b, the block WL10MGetMacro reads, sent low byte then high.
                // E.g. ButtonNum 2, profile 1, b 5: 1024 + 14 × 256 + 5 = 4613 → 5, 18.
                for (b = 0; 46 + this.MacroData[3] > b; b++)
                {
                    // Each report is {0, 222, address low, address high, value, 0}, carrying one
                    // macro byte.
                    Functions.SetFeature(new Byte[]
                    {
                            0,
                            222,
                            (byte)((1024 + (Define.NowProfile * 12 + this.ButtonNum) *256 + b) %256),
                            (byte)((1024 + (Define.NowProfile * 12 + this.ButtonNum) *256 + b) /256),
                            this.MacroData[b],
                            0
                    },Define.MouseDevice,9u);
                    // A reply is read after every write, so the writes proceed one request and one
                    // reply at a time.
                    ulong index = Functions.L10MGetFeature(0, Define.MouseDevice, 9)[1];
                }

                // The cached array for the current profile must exist and be long enough: with
                // ButtonNum 8 and a 256-byte MacroData the last index is 128 + 2048 + 255 = 2431.
                // Profiles outside 0–4 update no copy at all.
                switch (Define.NowProfile)
                {
                    case 0:
                        {
                            // Every byte of MacroData is copied, not just the 46 + MacroData[3]
                            // sent, so the local copies hold the whole buffer or file.
                            for (int j = 0; this.MacroData.Length > j; j++)
                            {
                                EEPROM.EEPROMAddress.ProfileData[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                                EEPROM.EEPROMAddress.Profile1Data[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                                EEPROM.EEPROMAddress.ProfileDataTemp[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                            }
                            break;
                        }
                    case 1:
                        {
                            for (int j = 0; this.MacroData.Length > j; j++)
                            {
                                EEPROM.EEPROMAddress.ProfileData[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                                EEPROM.EEPROMAddress.Profile2Data[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                                EEPROM.EEPROMAddress.ProfileDataTemp[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                            }
                            break;
                        }
                    case 2:
                        {
                            for (int j = 0; this.MacroData.Length > j; j++)
                            {
                                EEPROM.EEPROMAddress.ProfileData[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                                EEPROM.EEPROMAddress.Profile3Data[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                                EEPROM.EEPROMAddress.ProfileDataTemp[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                            }
                            break;
                        }
                    case 3:
                        {
                            for (int j = 0; this.MacroData.Length > j; j++)
                            {
                                EEPROM.EEPROMAddress.ProfileData[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                                EEPROM.EEPROMAddress.Profile4Data[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                                EEPROM.EEPROMAddress.ProfileDataTemp[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                            }
                            break;
                        }
                    case 4:
                        {
                            for (int j = 0; this.MacroData.Length > j; j++)
                            {
                                EEPROM.EEPROMAddress.ProfileData[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                                EEPROM.EEPROMAddress.Profile5Data[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                                EEPROM.EEPROMAddress.ProfileDataTemp[128 +256 * this.ButtonNum + j] = this.MacroData[j];
                            }
                            break;
                        }
                }
            }
            // Sent once per successful call, after the macro branch, whether or not a macro was
            // written.
            Functions.SetFeature(new Byte[]
            {
                    0,
                    196,
                    2,
                    0,
                    0
            },Define.MouseDevice, 9u);
            return true;
        }

        /// <summary>
        /// Sends the block and closes with a true result. Only the first 128 bytes are compared,
        /// against the shared ProfileData, and each difference is written there and sent as {0,
        /// 196, 15, 0, index, value}; e.g. byte 34 changed to 2 sends {0, 196, 15, 0, 34, 2}. If
        /// WriteMacro returns false the window stays open with nothing sent.
        /// </summary>
        private void OKB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Mouse.OverrideCursor applies to the whole application, so each branch resets it to
            // Arrow before leaving.
            Mouse.OverrideCursor = Cursors.Wait;
            if (this.WriteMacro())
            {
                for (int j = 0; 128 > j; j++)
                {
                    if (this.BProfileData[j] != EEPROM.EEPROMAddress.ProfileData[j])
                    {
                        // The shared ProfileData takes each sent value, so later Cancel diffs and
                        // other windows start from it.
                        EEPROM.EEPROMAddress.ProfileData[j] = this.BProfileData[j];
                        Functions.SetFeature(new Byte[]
                        {
                                0,
                                196,
                                15,
                                0,
                                (byte) j,
                                this.BProfileData[j]
                        },Define.MouseDevice, 9u);
                    }
                }

                Mouse.OverrideCursor = Cursors.Arrow;
                // A true DialogResult closes the window and makes ShowDialog return true to the
                // caller.
                this.DialogResult = new bool?(true);
            }
            else
            {
                Mouse.OverrideCursor = Cursors.Arrow;
                return;
            }
        }

        /// <summary>
        /// Sends the changes made since the last Apply without closing. The diff runs against
        /// BProfileRawData, which is then updated, while the shared ProfileData is left alone, so
        /// Cancel can still find and undo what Apply sent. Apply is disabled afterwards until the
        /// next change; OK stays enabled.
        /// </summary>
        private void ApplyB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            if (this.WriteMacro())
            {
                // Here the whole working array is compared, not only the first 128 bytes as in OK
                // and Cancel.
                for (int j = 0; this.BProfileData.Length > j; j++)
                {
                    if (this.BProfileData[j] != this.BProfileRawData[j])
                    {
                        this.BProfileRawData[j] = this.BProfileData[j];
                        Functions.SetFeature(new Byte[]
                        {
                                0,
                                196,
                                15,
                                0,
                                (byte) j,
                                this.BProfileData[j]
                        },Define.MouseDevice, 9u);
                    }
                }

                // An extra report carries the low hex digit of byte 2: the byte is formatted as
                // two hex digits and the second is parsed back, e.g. 0xB6 → "B6" → 6, so the value
                // sent is byte 2 modulo 16.
                Functions.SetFeature(new Byte[]
                {
                        0,
                        196,
                        15,
                        1,
                        Convert.ToByte(string.Format("{0:X2}", (int)this.BProfileData[2]).Substring(1, 1), 16)
                },Define.MouseDevice, 9u);
                Mouse.OverrideCursor = Cursors.Arrow;
                // Apply stays off until a handler enables it again; OK is not disabled here.
                this.ApplyB.IsEnabled = false;
            }
            else
            {
                Mouse.OverrideCursor = Cursors.Arrow;
                return;
            }
        }

        /// <summary>
        /// Toggles between one shared sensitivity slider and the separate SenSliderX and
        /// SenSliderY; the current state is read from the clicked label's image name, LinkON
        /// meaning separate. Only LinkB2 changes the panels, any other label only swaps its image.
        /// Moving values between the sliders can raise SenSlider_ValueChanged, which stores them
        /// into bytes 1 and 2 of the block.
        /// </summary>
        private void LinkB_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The image URI string is the only record of the link state, so the test goes by file
            // name.
            string ST = (((Label)sender).Background as ImageBrush).ImageSource.ToString();
            if (ST.Contains("LinkOFF.png"))
            {
                // Splitting starts SenSliderX and SenSliderY at the shared value, so bytes 1 and 2
                // stay equal until one of them is moved.
                if (((Label)sender).Name == "LinkB2")
                {
                    this.SenSliderGrid.Visibility = Visibility.Visible;
                    this.SenSlider.Visibility = Visibility.Hidden;
                    this.XY.Visibility = Visibility.Hidden;
                    this.SenSliderX.Value = this.SenSlider.Value;
                    this.SenSliderY.Value = this.SenSlider.Value;
                    this.X.Content = this.SenSlider.Value * 100;
                    this.Y.Content = this.SenSlider.Value * 100;
                }
                LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/LinkON.png", UriKind.Absolute), this.Color1);
            }
            else
            {
                if (ST.Contains("LinkON.png"))
                {
                    // Linking takes SenSliderX's value for the shared slider, so a separate
                    // SenSliderY value is given up.
                    if (((Label)sender).Name == "LinkB2")
                    {
                        this.SenSliderGrid.Visibility = Visibility.Hidden;
                        this.SenSlider.Visibility = Visibility.Visible;
                        this.XY.Visibility = Visibility.Visible;
                        this.SenSlider.Value = this.SenSliderX.Value;
                        this.XY.Content = this.SenSlider.Value * 100;
                    }
                    LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/LinkOFF.png", UriKind.Absolute), this.Color1);
                }
            }
            // Both toggles enable Apply and OK, even when only the image changed.
            this.ApplyB.IsEnabled = true;
            this.OKB.IsEnabled = true;
        }

        /// <summary>
        /// Shared by SenSlider, SenSliderX and SenSliderY, told apart by Name. The value is rounded
        /// to a whole number, displayed times 100 and stored as a byte: SenSliderX writes byte 1,
        /// SenSliderY byte 2 and SenSlider both; e.g. 16 is shown as 1600 and stored as 16. The
        /// margin of X grows 2 pixels per step, e.g. value 16 gives 11 + 15 × 2 = 41.
        /// </summary>
        private void SenSlider_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            // ValueChanged can fire while InitializeComponent is still building the tree, before
            // these named elements exist; the null test skips the update in that case.
            if (this.X != null && this.Y != null && this.XY != null)
            {
                ((Slider)sender).Value = (double)Convert.ToInt32(((Slider)sender).Value);
                if (((Slider)sender).Name == "SenSliderX")
                {
                    this.X.Margin = new Thickness(11 + (((Slider)sender).Value - 1) * 2, 4, 0, 0);
                    this.X.Content = (((Slider)sender).Value * 100).ToString();
                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = (byte)((Slider)sender).Value;
                }
                else
                {
                    if (((Slider)sender).Name == "SenSliderY")
                    {
                        this.Y.Margin = new Thickness(11 + (((Slider)sender).Value - 1) * 2, 33, 0, 0);
                        this.Y.Content = (((Slider)sender).Value * 100).ToString();
                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = (byte)((Slider)sender).Value;
                    }
                    else
                    {
                        if (((Slider)sender).Name == "SenSlider")
                        {
                            this.XY.Margin = new Thickness(109 + (((Slider)sender).Value - 1) * 2, 178, 0, 0);
                            this.XY.Content = (((Slider)sender).Value * 100).ToString();
                            this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = (byte)((Slider)sender).Value;
                            this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = (byte)((Slider)sender).Value;
                        }
                    }
                }
            }
            this.ApplyB.IsEnabled = true;
            this.OKB.IsEnabled = true;
        }

        /// <summary>
        /// Reacts to a Function choice by rewriting the button's type byte, clearing its parameters
        /// and showing the matching panel. Entries 2 and 3 only switch panels; their bytes are
        /// written later by SingleKeyFunction_SelectionChanged, WndProc or the sliders. Index -1
        /// matches no case, so clearing the selection changes nothing.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            switch (((ComboBox)sender).SelectedIndex)
            {
                case 0:
                    {
                        // Entry 0 restores this button's own default: buttons 0–4 get type 1 with
                        // bit 1, 2, 4, 8 or 16, the same blocks as Click through Forward, button 5
                        // gets type 9, button 6 type 10, and buttons 7 and 8 type 255. Any other
                        // ButtonNum leaves the block unchanged.
                        switch (this.ButtonNum)
                        {
                            case 0:
                                {
                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 1;
                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 1;
                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                    break;
                                }
                            case 1:
                                {
                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 1;
                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 2;
                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                    break;
                                }
                            case 2:
                                {
                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 1;
                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 4;
                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                    break;
                                }
                            case 3:
                                {
                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 1;
                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 8;
                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                    break;
                                }
                            case 4:
                                {
                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 1;
                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 16;
                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                    break;
                                }
                            case 5:
                                {
                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 9;
                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                    break;
                                }
                            case 6:
                                {
                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 10;
                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                    break;
                                }
                            case 7:
                                {
                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 255;
                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                    break;
                                }
                            case 8:
                                {
                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 255;
                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                    break;
                                }
                        }
                        // A default needs no further choice, so every panel is hidden and Apply
                        // and OK are enabled at once.
                        this.SingleKey.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.SenGrid.Visibility = Visibility.Hidden;
                        this.ApplyB.IsEnabled = true;
                        this.OKB.IsEnabled = true;
                        break;
                    }
                case 1:
                    {
                        // Type 6 is written at once, before any file is picked; WriteMacro refuses
                        // OK and Apply until both a file and a repeat mode are chosen.
                        this.ListMacro();
                        this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 6;
                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                        this.SingleKey.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Visible;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.SenGrid.Visibility = Visibility.Hidden;
                        this.ApplyB.IsEnabled = true;
                        this.OKB.IsEnabled = true;
                        break;
                    }
                case 2:
                    {
                        // Entry 2 writes no bytes: if neither radio button is checked, MRB is
                        // checked, and its Checked handler then decides which controls and buttons
                        // are enabled.
                        if (this.MRB.IsChecked.Value == false)
                        {
                            if (this.KRB.IsChecked.Value == false)
                            {
                                this.MRB.IsChecked = new bool?(true);
                            }
                        }
                        this.SingleKey.Visibility = Visibility.Visible;
                        this.Macro.Visibility = Visibility.Hidden;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.SenGrid.Visibility = Visibility.Hidden;
                        break;
                    }
                case 3:
                    {
                        this.SingleKey.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        this.Launch.Visibility = Visibility.Hidden;
                        // Choosing this entry writes no bytes; the stored type only decides which
                        // SenFunction entry is shown, with any type lacking a sensitivity entry
                        // falling to entry 0.
                        switch (this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum])
                        {
                            case 9:
                                {
                                    this.SenFunction.SelectedIndex = 1;
                                    break;
                                }
                            case 10:
                                {
                                    this.SenFunction.SelectedIndex = 2;
                                    break;
                                }
                            case 11:
                                {
                                    this.SenFunction.SelectedIndex = 4;
                                    break;
                                }
                            case 16:
                                {
                                    this.SenFunction.SelectedIndex = 0;
                                    break;
                                }
                            case 21:
                                {
                                    this.SenFunction.SelectedIndex = 3;
                                    break;
                                }
                            default:
                                {
                                    this.SenFunction.SelectedIndex = 0;
                                    break;
                                }
                        }
                        this.SenGrid.Visibility = Visibility.Visible;
                        this.ApplyB.IsEnabled = true;
                        this.OKB.IsEnabled = true;
                        break;
                    }
                // Entry 4 writes type 15 and shows the Launch panel; the program path itself lives
                // in the registry, written by Level_Copy_MouseLeftButtonUp, not in the block.
                case 4:
                    {
                        this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 15;
                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                        this.SingleKey.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        this.Launch.Visibility = Visibility.Visible;
                        this.SenGrid.Visibility = Visibility.Hidden;
                        this.ApplyB.IsEnabled = true;
                        this.OKB.IsEnabled = true;
                        break;
                    }
                // Entries 5, 6 and 7 write types 13, 14 and 255 with no parameters; switchProfile
                // reads 13 and 255 back directly and 14 through its default case.
                case 5:
                    {
                        this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 13;
                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                        this.SingleKey.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.SenGrid.Visibility = Visibility.Hidden;
                        this.ApplyB.IsEnabled = true;
                        this.OKB.IsEnabled = true;
                        break;
                    }
                case 6:
                    {
                        this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 14;
                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                        this.SingleKey.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.SenGrid.Visibility = Visibility.Hidden;
                        this.ApplyB.IsEnabled = true;
                        this.OKB.IsEnabled = true;
                        break;
                    }
                case 7:
                    {
                        this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 255;
                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                        this.SingleKey.Visibility = Visibility.Hidden;
                        this.Macro.Visibility = Visibility.Hidden;
                        this.Launch.Visibility = Visibility.Hidden;
                        this.SenGrid.Visibility = Visibility.Hidden;
                        this.ApplyB.IsEnabled = true;
                        this.OKB.IsEnabled = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// Sets which single-key controls are usable after a radio change. With MRB the
        /// mouse-function list is enabled and the key controls disabled, and Apply and OK follow
        /// whether a SingleKeyFunction entry is selected. With KRB the key controls are enabled,
        /// and the AL1 test runs last, so the buttons end up enabled exactly when AL1 is empty,
        /// whatever SingleKeyFunction2 holds. With neither checked nothing changes.
        /// </summary>
        private void MRB_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.MRB.IsChecked.Value)
            {
                this.SingleKeyFunction.IsEnabled = true;
                this.SingleKeyFunction2.IsEnabled = false;
                this.CL1.IsEnabled = false;
                this.AL1.IsEnabled = false;
                if (this.SingleKeyFunction.SelectedIndex == -1)
                {
                    this.ApplyB.IsEnabled = false;
                    this.OKB.IsEnabled = false;
                    return;
                }
                this.ApplyB.IsEnabled = true;
                this.OKB.IsEnabled = true;
                return;
            }
            if (this.KRB.IsChecked.Value)
            {
                this.SingleKeyFunction2.IsEnabled = true;
                this.SingleKeyFunction.IsEnabled = false;
                this.CL1.IsEnabled = true;
                this.AL1.IsEnabled = true;
                if (this.SingleKeyFunction2.SelectedIndex == -1)
                {
                    this.ApplyB.IsEnabled = false;
                    this.OKB.IsEnabled = false;
                }
                else
                {
                    this.ApplyB.IsEnabled = true;
                    this.OKB.IsEnabled = true;
                }
                if (this.AL1.Text.ToString() != "")
                {
                    this.ApplyB.IsEnabled = false;
                    this.OKB.IsEnabled = false;
                    return;
                }
                this.ApplyB.IsEnabled = true;
                this.OKB.IsEnabled = true;
            }
        }

        /// <summary>
        /// Writes the five-byte block for the chosen entry. The item text is turned back into
        /// English by Language.ReturnEnglish, so the comparisons below work whatever language the
        /// list shows. Text that matches no branch, or an index of -1, leaves the block unchanged
        /// but still enables Apply and OK at the end. The values mirror switchProfile's decoding:
        /// type 1 mouse buttons, 0 scrolling, 3 media pairs, 2 keys with modifier bits, 4 Double
        /// Click, and 9–12, 16 and 21 sensitivity modes.
        /// </summary>
        private void SingleKeyFunction_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (((System.Windows.Controls.ComboBox)sender).SelectedIndex > -1)
            {
                string st = MainPage.Language.ReturnEnglish(((ComboBoxItem)((System.Windows.Controls.ComboBox)sender).Items[((System.Windows.Controls.ComboBox)sender).SelectedIndex]).Content.ToString());
                if (st == "Click")
                {
                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 1;
                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 1;
                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                }
                else
                {
                    if (st == "Right Button")
                    {
                        this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 1;
                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 2;
                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                        this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                    }
                    else
                    {
                        if (st == "Scroll Button")
                        {
                            this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 1;
                            this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 4;
                            this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                            this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                            this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                        }
                        else
                        {
                            // Double Click is the only entry that fills all four parameter bytes,
                            // 4, 1, 2, 16, 16; switchProfile checks only its type byte.
                            if (st == "Double Click")
                            {
                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 4;
                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 1;
                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 2;
                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 16;
                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 16;
                            }
                            else
                            {
                                if (st == "Backward")
                                {
                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 1;
                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 8;
                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                }
                                else
                                {
                                    if (st == "Forward")
                                    {
                                        this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 1;
                                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 16;
                                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                        this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                        this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                    }
                                    else
                                    {
                                        // Scroll Up and Scroll Down are type 0 with byte 1 of 0 or
                                        // 1, so Scroll Up is the all-zero block.
                                        if (st == "Scroll Up")
                                        {
                                            this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 0;
                                            this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                            this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                            this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                            this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                        }
                                        else
                                        {
                                            if (st == "Scroll Down")
                                            {
                                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 0;
                                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 1;
                                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                            }
                                            else
                                            {
                                                if (st == "Volume Down")
                                                {
                                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 3;
                                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 234;
                                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                }
                                                else
                                                {
                                                    if (st == "Volume Up")
                                                    {
                                                        this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 3;
                                                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 233;
                                                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                                        this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                        this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                    }
                                                    else
                                                    {
                                                        // Temporary stores type 16 with bytes 1 and 2 as the
                                                        // two slider values. Equal bytes show the single
                                                        // linked slider and unequal ones the separate
                                                        // sliders, but stored values are loaded only when
                                                        // the block already was type 16. The type byte is
                                                        // written last, after the branch, so the test on it
                                                        // still sees the old type.
                                                        if (st == "Temporary")
                                                        {
                                                            if (this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] == this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum])
                                                            {
                                                                // Equal values show the single slider, loaded from
                                                                // byte 1, with the LinkOFF image that
                                                                // LinkB_MouseLeftButtonUp later reads as the linked
                                                                // state. If the assignment throws, both bytes fall
                                                                // back to 1.
                                                                this.Level.Visibility = Visibility.Hidden;
                                                                this.SenSlider.Visibility = Visibility.Visible;
                                                                this.ENXY.Visibility = Visibility.Visible;
                                                                this.LinkB2.Visibility = Visibility.Visible;
                                                                this.SenSliderGrid.Visibility = Visibility.Visible;
                                                                this.XY.Visibility = Visibility.Visible;
                                                                try
                                                                {
                                                                    this.SenSlider.Value = (double)this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum];
                                                                }
                                                                catch (SystemException)
                                                                {
                                                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 1;
                                                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 1;
                                                                }
                                                                this.XY.Content = this.SenSlider.Value * 100;
                                                                LabelSet.BackGround(this.LinkB2, new Uri("pack://application:,,,/Resources/VENTUSX/LinkOFF.png", UriKind.Absolute), this.Color1);
                                                            }
                                                            else
                                                            {
                                                                // Different values show the separate sliders; when
                                                                // the type was already 16 they load bytes 1 and 2
                                                                // and get the LinkON image.
                                                                this.Level.Visibility = Visibility.Hidden;
                                                                this.SenSlider.Visibility = Visibility.Hidden;
                                                                this.ENXY.Visibility = Visibility.Visible;
                                                                this.LinkB2.Visibility = Visibility.Visible;
                                                                this.SenSliderGrid.Visibility = Visibility.Visible;
                                                                this.XY.Visibility = Visibility.Hidden;
                                                                if (this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] == 16)
                                                                {
                                                                    try
                                                                    {
                                                                        this.SenSliderX.Value = (double)this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum];
                                                                        this.SenSliderY.Value = (double)this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum];
                                                                    }
                                                                    catch (SystemException)
                                                                    {
                                                                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 1;
                                                                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 1;
                                                                    }
                                                                    this.X.Content = this.SenSliderX.Value * 100;
                                                                    this.Y.Content = this.SenSliderY.Value * 100;
                                                                    LabelSet.BackGround(this.LinkB2, new Uri("pack://application:,,,/Resources/VENTUSX/LinkON.png", UriKind.Absolute), this.Color1);
                                                                }
                                                                else
                                                                {
                                                                    // Coming from another type, bytes 1 and 2 hold no
                                                                    // slider values, so both restart at 1 and the linked
                                                                    // view is shown; the slider assignments may also
                                                                    // write 1 through SenSlider_ValueChanged.
                                                                    this.SenSlider.Value = 1;
                                                                    this.SenSliderX.Value = 1;
                                                                    this.SenSliderY.Value = 1;
                                                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 1;
                                                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 1;
                                                                    this.SenSliderGrid.Visibility = Visibility.Hidden;
                                                                    this.SenSlider.Visibility = Visibility.Visible;
                                                                    this.XY.Visibility = Visibility.Visible;
                                                                    this.XY.Content = this.SenSlider.Value * 100;
                                                                    LabelSet.BackGround(this.LinkB2, new Uri("pack://application:,,,/Resources/VENTUSX/LinkOFF.png", UriKind.Absolute), this.Color1);
                                                                }
                                                            }
                                                            this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 16;
                                                        }
                                                        else
                                                        {
                                                            // Level up, Level down and the two Rotate entries
                                                            // store types 9, 10, 11 and 12 with no parameters
                                                            // and show the Level control instead of the sliders.
                                                            if (st == "Level up")
                                                            {
                                                                this.Level.Visibility = Visibility.Visible;
                                                                this.SenSlider.Visibility = Visibility.Hidden;
                                                                this.ENXY.Visibility = Visibility.Hidden;
                                                                this.LinkB2.Visibility = Visibility.Hidden;
                                                                this.SenSliderGrid.Visibility = Visibility.Hidden;
                                                                this.XY.Visibility = Visibility.Hidden;
                                                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 9;
                                                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                            }
                                                            else
                                                            {
                                                                if (st == "Level down")
                                                                {
                                                                    this.Level.Visibility = Visibility.Visible;
                                                                    this.SenSlider.Visibility = Visibility.Hidden;
                                                                    this.ENXY.Visibility = Visibility.Hidden;
                                                                    this.LinkB2.Visibility = Visibility.Hidden;
                                                                    this.SenSliderGrid.Visibility = Visibility.Hidden;
                                                                    this.XY.Visibility = Visibility.Hidden;
                                                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 10;
                                                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                }
                                                                else
                                                                {
                                                                    // On The Fly shows neither the Level control nor the
                                                                    // sliders and is the only sensitivity mode here that
                                                                    // stores a parameter, byte 1 = 1.
                                                                    if (st == "On The Fly")
                                                                    {
                                                                        this.Level.Visibility = Visibility.Hidden;
                                                                        this.SenSlider.Visibility = Visibility.Hidden;
                                                                        this.ENXY.Visibility = Visibility.Hidden;
                                                                        this.LinkB2.Visibility = Visibility.Hidden;
                                                                        this.SenSliderGrid.Visibility = Visibility.Hidden;
                                                                        this.XY.Visibility = Visibility.Hidden;
                                                                        this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 21;
                                                                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 1;
                                                                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                                                        this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                        this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (st == "Rotate [+]")
                                                                        {
                                                                            this.Level.Visibility = Visibility.Visible;
                                                                            this.SenSlider.Visibility = Visibility.Hidden;
                                                                            this.ENXY.Visibility = Visibility.Hidden;
                                                                            this.LinkB2.Visibility = Visibility.Hidden;
                                                                            this.SenSliderGrid.Visibility = Visibility.Hidden;
                                                                            this.XY.Visibility = Visibility.Hidden;
                                                                            this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 11;
                                                                            this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                                                            this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                                                            this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                            this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (st == "Rotate [-]")
                                                                            {
                                                                                this.Level.Visibility = Visibility.Visible;
                                                                                this.SenSlider.Visibility = Visibility.Hidden;
                                                                                this.ENXY.Visibility = Visibility.Hidden;
                                                                                this.LinkB2.Visibility = Visibility.Hidden;
                                                                                this.SenSliderGrid.Visibility = Visibility.Hidden;
                                                                                this.XY.Visibility = Visibility.Hidden;
                                                                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 12;
                                                                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                                                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                                                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                            }
                                                                            else
                                                                            {
                                                                                // Media entries use type 3 with byte 2 as a group
                                                                                // and byte 1 as a code, the pairs switchProfile
                                                                                // matches: Web Browser is 35 in group 2, Media
                                                                                // Player 131 in group 1, and Play/ Pause 205, Next
                                                                                // Track 181 and Prev Track 182 in group 0.
                                                                                if (st == "Web Browser")
                                                                                {
                                                                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 3;
                                                                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 35;
                                                                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 2;
                                                                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (st == "Media Player")
                                                                                    {
                                                                                        this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 3;
                                                                                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 131;
                                                                                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 1;
                                                                                        this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                        this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (st == "Play/ Pause")
                                                                                        {
                                                                                            this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 3;
                                                                                            this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 205;
                                                                                            this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                                                                            this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                            this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (st == "Next Track")
                                                                                            {
                                                                                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 3;
                                                                                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 181;
                                                                                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                                                                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (st == "Prev Track")
                                                                                                {
                                                                                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 3;
                                                                                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 182;
                                                                                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 0;
                                                                                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    // The arrow keys and Web Browser refresh store type
                                                                                                    // 2 with no modifier; Web Browser Home adds modifier
                                                                                                    // 4.
                                                                                                    if (st == "Right Arrow")
                                                                                                    {
                                                                                                        this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                                                                                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                                                                                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 79;
                                                                                                        this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                                        this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (st == "Left Arrow")
                                                                                                        {
                                                                                                            this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                                                                                            this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                                                                                            this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 80;
                                                                                                            this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                                            this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if (st == "Down Arrow")
                                                                                                            {
                                                                                                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                                                                                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                                                                                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 81;
                                                                                                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                if (st == "Up Arrow")
                                                                                                                {
                                                                                                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                                                                                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                                                                                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 82;
                                                                                                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    if (st == "Web Browser Home")
                                                                                                                    {
                                                                                                                        this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                                                                                                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 4;
                                                                                                                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 74;
                                                                                                                        this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                                                        this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        if (st == "Web Browser refresh")
                                                                                                                        {
                                                                                                                            this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                                                                                                            this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 0;
                                                                                                                            this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 62;
                                                                                                                            this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                                                            this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            // The key-combination entries also clear AL1, the
                                                                                                                            // text of a captured key, since the block no longer
                                                                                                                            // holds that key.
                                                                                                                            if (st == "Copy")
                                                                                                                            {
                                                                                                                                this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                                                                                                                this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 1;
                                                                                                                                this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 6;
                                                                                                                                this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                                                                this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                                                                this.AL1.Text = "";
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                if (st == "Paste")
                                                                                                                                {
                                                                                                                                    this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                                                                                                                    this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 1;
                                                                                                                                    this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 25;
                                                                                                                                    this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                                                                    this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                                                                    this.AL1.Text = "";
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    if (st == "Alt-Tab")
                                                                                                                                    {
                                                                                                                                        this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                                                                                                                        this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 4;
                                                                                                                                        this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 43;
                                                                                                                                        this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                                                                        this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                                                                        this.AL1.Text = "";
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        if (st == "Show Desktop")
                                                                                                                                        {
                                                                                                                                            this.BProfileData[this.B1Byte[0] + 5 * this.ButtonNum] = 2;
                                                                                                                                            this.BProfileData[this.B1Byte[1] + 5 * this.ButtonNum] = 8;
                                                                                                                                            this.BProfileData[this.B1Byte[2] + 5 * this.ButtonNum] = 7;
                                                                                                                                            this.BProfileData[this.B1Byte[3] + 5 * this.ButtonNum] = 0;
                                                                                                                                            this.BProfileData[this.B1Byte[4] + 5 * this.ButtonNum] = 0;
                                                                                                                                            this.AL1.Text = "";
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Apply and OK are enabled even when no branch matched.
            this.ApplyB.IsEnabled = true;
            this.OKB.IsEnabled = true;
        }

        /// <summary>
        /// Marks the press handled, as ApplyB_MouseDown does; the action runs on button-up.
        /// </summary>
        private void Level_Copy_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Hover images for the launch-file button.
        /// </summary>
        private void Level_Copy_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyAssLaunchON.png", UriKind.Absolute), this.Color1);
        }

        private void Level_Copy_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyAssLaunchOFF.png", UriKind.Absolute), this.Color1);
        }

        /// <summary>
        /// Lets the user pick a file through WinFormControls.SelectLinkFile and stores element 0 as
        /// the App value and element 1 as the AppName value for the current profile and button,
        /// e.g. Profile1Button2App for profile 1 and button 2. The registry is written at once,
        /// before OK or Apply, which is why Cancel writes back the LaunchApp pair read in
        /// switchProfile.
        /// </summary>
        private void Level_Copy_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            string[] LinkFile = WinFormControls.SelectLinkFile(false);
            // The key chain is ensured level by level the same way as in CancelB_MouseLeftButtonUp
            // before the values are set on the innermost key.
            RegistryKey RK = Registry.CurrentUser;
            RK = RK.OpenSubKey("Software", true);
            RK = RK.CreateSubKey("PelbeRex");
            RK = Registry.CurrentUser;
            RK = RK.OpenSubKey("Software", true);
            RK = RK.OpenSubKey("PelbeRex", true);
            RK = RK.CreateSubKey("GAMING MOUSE");
            RK = Registry.CurrentUser;
            RK = RK.OpenSubKey("Software", true);
            RK = RK.OpenSubKey("PelbeRex", true);
            RK = RK.OpenSubKey("GAMING MOUSE", true);
            RK = RK.CreateSubKey(Define.ModelName);
            RK = Registry.CurrentUser;
            RK = RK.OpenSubKey("Software", true);
            RK = RK.OpenSubKey("PelbeRex", true);
            RK = RK.OpenSubKey("GAMING MOUSE", true);
            RK = RK.OpenSubKey(Define.ModelName, true);
            RK.SetValue("Profile" + Define.NowProfile + "Button" + this.ButtonNum + "App", LinkFile[0]);
            RK.SetValue("Profile" + Define.NowProfile + "Button" + this.ButtonNum + "AppName", LinkFile[1]);
            this.ApplyB.IsEnabled = true;
            this.OKB.IsEnabled = true;
        }

        /// <summary>
        /// The LevelSetting dialog gets the working copy. On a true result both arrays are reloaded
        /// from the shared ProfileData, discarding unapplied edits here. initData runs in either
        /// case and rebuilds the UI. LevelSet stays in a field so Window_Activated and
        /// Window_Closing can reach it; owned by this window, it also gets the profile and level
        /// messages WndProc passes to the first owned window.
        /// </summary>
        private void Level_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.LevelSet = new LevelSetting(this.BProfileData) { Owner = this };
            this.LevelSet.ShowDialog();
            if (this.LevelSet.DialogResult.Value)
            {
                for (int j = 0; this.BProfileData.Length > j; j++)
                {
                    this.BProfileRawData[j] = EEPROM.EEPROMAddress.ProfileData[j];
                    this.BProfileData[j] = EEPROM.EEPROMAddress.ProfileData[j];
                }
            }
            // initData copies BProfileData into new arrays, so afterwards the baseline equals the
            // working copy whichever result the dialog returned.
            this.initData(this.BProfileData);
            this.ApplyB.IsEnabled = true;
            this.OKB.IsEnabled = true;
        }

        /// <summary>
        /// Stores the repeat choice in MacroData bytes 0 and 1, which WriteMacro sends with the
        /// rest of the macro: entry 0 → 5, 0; entry 2 → 7, 0; entry 3 → 4, 255; entry 1 → 4 and a
        /// count from the MacroCount dialog. Apply and OK are enabled first and turned off again
        /// only for -1, the state MAssign_SelectionChanged leaves after loading a file.
        /// </summary>
        private void MRepeat_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.ApplyB.IsEnabled = true;
            this.OKB.IsEnabled = true;
            switch (this.MRepeat.SelectedIndex)
            {
                case 0:
                    {
                        this.MacroData[0] = 5;
                        this.MacroData[1] = 0;
                        return;
                    }
                case 1:
                    {
                        // The count dialog opens only while this window is active; otherwise
                        // MacroData is left as it was.
                        if (this.IsActive)
                        {
                            this.MacroWindow = new MacroCount();
                            this.MacroWindow.ShowDialog();
                            if (this.MacroWindow.DialogResult.Value)
                            {
                                // Define.RepeatCount N is stored as N − 1, e.g. 3 → 2. Cancelling
                                // the dialog falls back to entry 0, which re-enters this handler
                                // and stores 5, 0.
                                this.MacroData[1] = (byte)(Define.RepeatCount - 1);
                                this.MacroData[0] = 4;
                                return;
                            }
                            this.MRepeat.SelectedIndex = 0;
                            return;
                        }
                        break;
                    }
                case 2:
                    {
                        this.MacroData[1] = 0;
                        this.MacroData[0] = 7;
                        return;
                    }
                case 3:
                    {
                        this.MacroData[0] = 4;
                        this.MacroData[1] = 255;
                        return;
                    }
                // Withdraws the enabling done at the top, so a macro cannot be sent without a
                // repeat choice.
                case -1:
                    {
                        this.ApplyB.IsEnabled = false;
                        this.OKB.IsEnabled = false;
                        return;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Loading a file replaces MacroData entirely, bytes 0 and 1 included, so the repeat choice
        /// is cleared to -1 and must be made again, which also disables Apply and OK through
        /// MRepeat_SelectionChanged. ReadAllBytes throws if the file was removed after ListMacro
        /// ran.
        /// </summary>
        private void MAssign_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.MAssign.SelectedIndex > -1)
            {
                // The file path is rebuilt from ToolTip, the relative, extension-less full name
                // set in ListMacro.
                this.MacroData = File.ReadAllBytes(Define.MacroFolder + ((ComboBoxItem)this.MAssign.Items[this.MAssign.SelectedIndex]).ToolTip + ".mac");
                this.MRepeat.IsEnabled = true;
                this.MRepeat.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Marks every key press on AL1 handled; its text is set from keys captured in WndProc and
        /// cleared by the combination entries.
        /// </summary>
        private void AL1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            e.Handled = true;
        }
    }
}
