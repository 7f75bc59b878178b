/*
 * Edits a working copy of a profile's bytes and sends changes to the device: the low nibble of
 * byte 0 picks one of the radio buttons P125 to P1000, the low hex digit of byte 1 drives the
 * lift-off slider, byte 2 packs a level count and the active level, and bytes 3 to 10 hold four
 * Y/X level pairs shown times 100. Handlers edit BProfileData, while BProfileRawData is the
 * baseline that Apply compares against. OK commits differences into
 * EEPROM.EEPROMAddress.ProfileData and the current profile's cache, and Cancel resends that
 * buffer. The panel among D1 to D4 with Z-index 1 marks the level that edits go to, and
 * windowisactive mutes handlers while code sets controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;

using MainPage;
using PritaTix;

namespace PritaTix.WindowControl.WirelessLevel10M
{
    public partial class LevelSetting : Window
    {
        #region 參數宣告

        /// <summary>
        /// Passes the children of the MainG grid to MainPage.Functions.PathUIString. It must run
        /// after InitializeComponent, because that call creates MainG, and the constructor keeps
        /// that order.
        /// </summary>
        private void PathUIString()
        {
            MainPage.Functions.PathUIString(MainG.Children);
        }

        /// <summary>
        /// Working copy of the profile bytes that every UI handler edits. initData allocates it
        /// with the input's length. OK and Cancel index these arrays from 0 to 127, so the input
        /// needs at least 128 bytes. It is null until initData runs, and handlers that fire during
        /// InitializeComponent have to allow for that.
        /// </summary>
        private byte[] BProfileData;
        /// <summary>
        /// Baseline for Apply. It starts as a copy of the input, and each byte that Apply sends is
        /// copied into it. Cancel compares it with the shared buffer to find the bytes that need
        /// resending.
        /// </summary>
        private byte[] BProfileRawData;
        /// <summary>
        /// Gate for the slider, text and link handlers: while it is false they leave the sliders
        /// and profile bytes alone. UpdateDPIUIValue and D1_MouseLeftButtonUp clear it before
        /// toggling LinkB2 and set it again just before assigning slider values. Window_Loaded sets
        /// it once the window is shown.
        /// </summary>
        private bool windowisactive;

        /// <summary>
        /// Each of these nine arrays lists five consecutive profile indexes, from 19 to 23 for the
        /// first up to 59 to 63 for the ninth. LoadProfileData reads the five bytes at these
        /// indexes and passes them to LoadKey with key numbers 0 to 8 in the same order.
        /// </summary>
        private byte[] B1Byte = new byte[5] { 19, 20, 21, 22, 23 };
        private byte[] B2Byte = new byte[5] { 24, 25, 26, 27, 28 };
        private byte[] B3Byte = new byte[5] { 29, 30, 31, 32, 33 };
        private byte[] B4Byte = new byte[5] { 34, 35, 36, 37, 38 };
        private byte[] B5Byte = new byte[5] { 39, 40, 41, 42, 43 };
        private byte[] B6Byte = new byte[5] { 44, 45, 46, 47, 48 };
        private byte[] B7Byte = new byte[5] { 49, 50, 51, 52, 53 };
        private byte[] B8Byte = new byte[5] { 54, 55, 56, 57, 58 };
        private byte[] B9Byte = new byte[5] { 59, 60, 61, 62, 63 };

        /// <summary>
        /// Last pointer position relative to the window, refreshed by Window_MouseMove.
        /// Window_MouseLeftButtonDown reads it to allow dragging only from the top strip.
        /// </summary>
        private System.Windows.Point WindowMouseXY = new Point(0, 0);

        /// <summary>
        /// Opaque white brush (255, 255, 255), passed to MainPage.LabelSet.BackGround with each
        /// swap of the Apply button's image.
        /// </summary>
        private System.Windows.Media.SolidColorBrush Color1 = new System.Windows.Media.SolidColorBrush(Color.FromRgb(255, 255, 255));
        #endregion

        /// <summary>
        /// Construction order matters. InitializeComponent creates the controls, and their
        /// value-changed handlers may fire while BProfileData is still null. Only after that does
        /// initData copy Data and push it into the controls. Handlers fired by initData can enable
        /// ApplyB, and Window_Loaded disables it again afterwards.
        /// </summary>
        public LevelSetting(byte[] Data)
        {
            InitializeComponent();
            PathUIString();
            initData(Data);
        }

        #region 函式
        /// <summary>
        /// Reads byte 2 into the level controls: bits 1..0 give the active level 0 to 3 and bring
        /// D1 to D4 to the front, and bits 6..4 give the level count. For example, 0x31 becomes
        /// "00110001"; the last two characters, "01", make D2 the front panel, and characters 1 to
        /// 3, "011", select combo index 2. Finally UpdateDPIUIValue fills the value boxes and
        /// sliders for the active level.
        /// </summary>
        private void SwitchDPI()
        {
            // Convert.ToString with base 2 drops leading zeros (5 gives "101"). The string is
            // padded to eight characters so that each character position maps to a fixed bit, with
            // character 0 being bit 7.
            string LevelBits = Convert.ToString(this.BProfileData[2], 2);
            if (LevelBits.Length < 8)
            {
                for (int i = 0; LevelBits.Length < 8; i++)
                {
                    LevelBits = "0" + LevelBits;
                }
            }
            // Characters 6 and 7 are bits 1..0. The Z-order must be set before UpdateDPIUIValue
            // runs, because the slider handler picks which byte pair to write from the panel that
            // has Z-index 1.
            string ActiveLevelBits = LevelBits.Substring(6, 2);
            switch (Convert.ToInt32(ActiveLevelBits, 2))
            {
                case 0:
                    Panel.SetZIndex(this.D1, 1);
                    Panel.SetZIndex(this.D2, 0);
                    Panel.SetZIndex(this.D3, 0);
                    Panel.SetZIndex(this.D4, 0);
                    break;
                case 1:
                    Panel.SetZIndex(this.D1, 0);
                    Panel.SetZIndex(this.D2, 1);
                    Panel.SetZIndex(this.D3, 0);
                    Panel.SetZIndex(this.D4, 0);
                    break;
                case 2:
                    Panel.SetZIndex(this.D1, 0);
                    Panel.SetZIndex(this.D2, 0);
                    Panel.SetZIndex(this.D3, 1);
                    Panel.SetZIndex(this.D4, 0);
                    break;
                case 3:
                    Panel.SetZIndex(this.D1, 0);
                    Panel.SetZIndex(this.D2, 0);
                    Panel.SetZIndex(this.D3, 0);
                    Panel.SetZIndex(this.D4, 1);
                    break;
                default:
                    break;
            }

            LevelBits = Convert.ToString(this.BProfileData[2], 2);
            if (LevelBits.Length < 8)
            {
                for (int i = 0; LevelBits.Length < 8; i++)
                {
                    LevelBits = "0" + LevelBits;
                }
            }

            // Characters 1 to 3 are bits 6..4, the number of levels. A count outside 1..4 leaves
            // the combo box as it is.
            string LevelCountBits = LevelBits.Substring(1, 3);
            switch (Convert.ToInt32(LevelCountBits, 2))
            {
                case 1:
                    // Changing SelectedIndex raises DLEVELS_SelectionChanged, which rewrites byte
                    // 2 from the count, sets the visibility of D1 to D4, enables ApplyB and calls
                    // UpdateDPIUIValue itself. If the index is already the same, no event fires
                    // and the panel visibility stays as it was.
                    DLEVELS.SelectedIndex = 0;
                    break;
                case 2:
                    DLEVELS.SelectedIndex = 1;
                    break;
                case 3:
                    DLEVELS.SelectedIndex = 2;
                    break;
                case 4:
                    DLEVELS.SelectedIndex = 3;
                    break;
                default:
                    break;
            }
            UpdateDPIUIValue(Convert.ToByte(ActiveLevelBits, 2));
        }

        /// <summary>
        /// Copies Data element by element into two fresh arrays, so edits never touch the caller's
        /// array, which is the shared buffer itself when WndProc reloads. Byte 2 is then applied
        /// through SwitchDPI, byte 0 goes to the radio buttons and byte 1 to the lift-off slider. A
        /// reload also resets the Apply baseline to the new copy.
        /// </summary>
        private void initData(byte[] Data)
        {
            this.BProfileData = new byte[Data.Length];
            this.BProfileRawData = new byte[Data.Length];

            for (int i = 0; i < Data.Length; i++)
            {
                this.BProfileData[i] = Data[i];
                this.BProfileRawData[i] = Data[i];
            }

            SwitchDPI();

            // Bits 3..0 (characters 4 to 7) hold one set bit per choice: 1 checks P1000, 2 checks
            // P500, 4 checks P250 and 8 checks P125. For example, 0x08 pads to "00001000" and
            // gives 8. Any other value, including 0 or several set bits, leaves all the radio
            // buttons as they were.
            string bPollingW = Convert.ToString(this.BProfileData[0], 2);
            if (bPollingW.Length < 8)
            {
                for (int i = 0; bPollingW.Length < 8; i++)
                {
                    bPollingW = "0" + bPollingW;
                }
            }
            switch (Convert.ToInt16(bPollingW.Substring(4, 4), 2))
            {
                case 1:
                    P1000.IsChecked = true;
                    break;
                case 2:
                    P500.IsChecked = true;
                    break;
                case 4:
                    P250.IsChecked = true;
                    break;
                case 8:
                    P125.IsChecked = true;
                    break;
                default:
                    break;
            }

            // "{0:X2}" gives two upper-case hex digits, and Substring(1, 1) keeps the low one, so
            // 0x3A gives "3A" and then "A", which is 10. Values 5 to 15 go straight to the slider;
            // lower ones go to its minimum.
            string LiftOffV = string.Format("{0:X2}", this.BProfileData[1]).Substring(1, 1);
            if (Convert.ToInt16(LiftOffV, 16) < 5)
            {
                // When Value changes, setting it raises LiftOFFSlider_ValueChanged, which writes
                // the slider value back as the low digit of byte 1. A stored digit below 5 can
                // therefore be replaced by the slider's minimum in the working copy.
                this.LiftOFFSlider.Value = LiftOFFSlider.Minimum;
            }
            else if (Convert.ToInt16(LiftOffV, 16) > 15)
            {
                this.LiftOFFSlider.Value = LiftOFFSlider.Maximum;
            }
            else
            {
                this.LiftOFFSlider.Value = Convert.ToInt16(LiftOffV, 16);
            }
        }

        /// <summary>
        /// Fills the level controls from bytes 3 to 10, then loads the sliders for level c (0 to
        /// 3); any other c leaves the sliders alone. For each level, equal Y and X bytes show only
        /// the combined box T1XY to T4XY, and different bytes show the separate X and Y boxes with
        /// their labels. The boxes show byte × 100, so 16 shows "1600". X comes from the even byte
        /// (4, 6, 8, 10) and Y from the odd byte just before it.
        /// </summary>
        private void UpdateDPIUIValue(int c)
        {
            // Cleared first so that the text assignments and LinkB2 toggles below don't run the
            // slider-sync code in the link and text handlers. That code would copy the previously
            // shown slider value into this level's bytes.
            this.windowisactive = false;
            string LinkB2ImageName = (this.LinkB2.Background as ImageBrush).ImageSource.ToString();
            if (this.BProfileData[3] == this.BProfileData[4])
            {
                this.T1X.Visibility = Visibility.Hidden;
                this.T1Y.Visibility = Visibility.Hidden;
                this.LT1X.Visibility = Visibility.Hidden;
                this.LT1Y.Visibility = Visibility.Hidden;
                this.T1X.IsEnabled = false;
                this.T1Y.IsEnabled = false;
                this.LT1X.IsEnabled = false;
                this.LT1Y.IsEnabled = false;
                this.T1XY.Visibility = Visibility.Visible;
                this.T1XY.IsEnabled = true;
            }
            else
            {
                this.T1X.Visibility = Visibility.Visible;
                this.T1Y.Visibility = Visibility.Visible;
                this.LT1X.Visibility = Visibility.Visible;
                this.LT1Y.Visibility = Visibility.Visible;
                this.T1X.IsEnabled = true;
                this.T1Y.IsEnabled = true;
                this.LT1X.IsEnabled = true;
                this.LT1Y.IsEnabled = true;
                this.T1XY.Visibility = Visibility.Hidden;
                this.T1XY.IsEnabled = false;
            }

            if (this.BProfileData[5] == this.BProfileData[6])
            {
                this.T2X.Visibility = Visibility.Hidden;
                this.T2Y.Visibility = Visibility.Hidden;
                this.LT2X.Visibility = Visibility.Hidden;
                this.LT2Y.Visibility = Visibility.Hidden;
                this.T2X.IsEnabled = false;
                this.T2Y.IsEnabled = false;
                this.LT2X.IsEnabled = false;
                this.LT2Y.IsEnabled = false;
                this.T2XY.Visibility = Visibility.Visible;
                this.T2XY.IsEnabled = true;
            }
            else
            {
                this.T2X.Visibility = Visibility.Visible;
                this.T2Y.Visibility = Visibility.Visible;
                this.LT2X.Visibility = Visibility.Visible;
                this.LT2Y.Visibility = Visibility.Visible;
                this.T2X.IsEnabled = true;
                this.T2Y.IsEnabled = true;
                this.LT2X.IsEnabled = true;
                this.LT2Y.IsEnabled = true;
                this.T2XY.Visibility = Visibility.Hidden;
                this.T2XY.IsEnabled = false;
            }

            if (this.BProfileData[7] == this.BProfileData[8])
            {
                this.T3X.Visibility = Visibility.Hidden;
                this.T3Y.Visibility = Visibility.Hidden;
                this.LT3X.Visibility = Visibility.Hidden;
                this.LT3Y.Visibility = Visibility.Hidden;
                this.T3X.IsEnabled = false;
                this.T3Y.IsEnabled = false;
                this.LT3X.IsEnabled = false;
                this.LT3Y.IsEnabled = false;
                this.T3XY.Visibility = Visibility.Visible;
                this.T3XY.IsEnabled = true;
            }
            else
            {
                this.T3X.Visibility = Visibility.Visible;
                this.T3Y.Visibility = Visibility.Visible;
                this.LT3X.Visibility = Visibility.Visible;
                this.LT3Y.Visibility = Visibility.Visible;
                this.T3X.IsEnabled = true;
                this.T3Y.IsEnabled = true;
                this.LT3X.IsEnabled = true;
                this.LT3Y.IsEnabled = true;
                this.T3XY.Visibility = Visibility.Hidden;
                this.T3XY.IsEnabled = false;
            }

            if (this.BProfileData[9] == this.BProfileData[10])
            {
                this.T4X.Visibility = Visibility.Hidden;
                this.T4Y.Visibility = Visibility.Hidden;
                this.LT4X.Visibility = Visibility.Hidden;
                this.LT4Y.Visibility = Visibility.Hidden;
                this.T4X.IsEnabled = false;
                this.T4Y.IsEnabled = false;
                this.LT4X.IsEnabled = false;
                this.LT4Y.IsEnabled = false;
                this.T4XY.Visibility = Visibility.Visible;
                this.T4XY.IsEnabled = true;
            }
            else
            {
                this.T4X.Visibility = Visibility.Visible;
                this.T4Y.Visibility = Visibility.Visible;
                this.LT4X.Visibility = Visibility.Visible;
                this.LT4Y.Visibility = Visibility.Visible;
                this.T4X.IsEnabled = true;
                this.T4Y.IsEnabled = true;
                this.LT4X.IsEnabled = true;
                this.LT4Y.IsEnabled = true;
                this.T4XY.Visibility = Visibility.Hidden;
                this.T4XY.IsEnabled = false;
            }

            // The text-changed handlers in this class move sliders only while windowisactive is
            // set, so these assignments only display values.
            this.T1X.Text = (this.BProfileData[4] * 100).ToString();
            this.T1Y.Text = (this.BProfileData[3] * 100).ToString();
            this.T1XY.Text = (this.BProfileData[4] * 100).ToString();

            this.T2X.Text = (this.BProfileData[6] * 100).ToString();
            this.T2Y.Text = (this.BProfileData[5] * 100).ToString();
            this.T2XY.Text = (this.BProfileData[6] * 100).ToString();

            this.T3X.Text = (this.BProfileData[8] * 100).ToString();
            this.T3Y.Text = (this.BProfileData[7] * 100).ToString();
            this.T3XY.Text = (this.BProfileData[8] * 100).ToString();

            this.T4X.Text = (this.BProfileData[10] * 100).ToString();
            this.T4Y.Text = (this.BProfileData[9] * 100).ToString();
            this.T4XY.Text = (this.BProfileData[10] * 100).ToString();

            // c must match the front panel the caller has set. The sliders are loaded from level
            // c's bytes, but SenSlider_ValueChanged stores the values into the front level's
            // bytes.
            switch (c)
            {
                case 0:
                    if (this.BProfileData[3] == this.BProfileData[4])
                    {
                        // Setting LinkB2 true then false (or false then true) makes the last
                        // handler to run always Unchecked (or Checked), even when the box already
                        // held the final state. That handler lays out the single or split sliders
                        // for the front panel. windowisactive is set only after that, so the
                        // slider assignments that follow go through SenSlider_ValueChanged into
                        // the front level's bytes.
                        this.LinkB2.IsChecked = true;
                        this.LinkB2.IsChecked = false;
                        this.windowisactive = true;
                        this.SenSlider.Value = this.BProfileData[4];
                    }
                    else
                    {
                        this.SenSliderGrid.Visibility = Visibility.Visible;
                        this.SenSlider.Visibility = Visibility.Hidden;
                        this.XY.Visibility = Visibility.Hidden;
                        this.LinkB2.IsChecked = false;
                        this.LinkB2.IsChecked = true;
                        this.windowisactive = true;
                        // Each assignment fires SenSlider_ValueChanged only if the value changes.
                        // When it does fire, the handler writes the same byte back and enables
                        // ApplyB; during construction Window_Loaded disables ApplyB again
                        // afterwards.
                        this.SenSliderX.Value = this.BProfileData[4];
                        this.SenSliderY.Value = this.BProfileData[3];
                    }
                    break;
                case 1:
                    if (this.BProfileData[5] == this.BProfileData[6])
                    {
                        this.LinkB2.IsChecked = true;
                        this.LinkB2.IsChecked = false;
                        this.windowisactive = true;
                        this.SenSlider.Value = this.BProfileData[6];
                    }
                    else
                    {
                        this.SenSliderGrid.Visibility = Visibility.Visible;
                        this.SenSlider.Visibility = Visibility.Hidden;
                        this.XY.Visibility = Visibility.Hidden;
                        this.LinkB2.IsChecked = false;
                        this.LinkB2.IsChecked = true;
                        this.windowisactive = true;
                        this.SenSliderX.Value = this.BProfileData[6];
                        this.SenSliderY.Value = this.BProfileData[5];
                    }
                    break;
                case 2:
                    if (this.BProfileData[7] == this.BProfileData[8])
                    {
                        this.LinkB2.IsChecked = true;
                        this.LinkB2.IsChecked = false;
                        this.windowisactive = true;
                        this.SenSlider.Value = this.BProfileData[8];
                    }
                    else
                    {
                        this.SenSliderGrid.Visibility = Visibility.Visible;
                        this.SenSlider.Visibility = Visibility.Hidden;
                        this.XY.Visibility = Visibility.Hidden;
                        this.LinkB2.IsChecked = false;
                        this.LinkB2.IsChecked = true;
                        this.windowisactive = true;
                        this.SenSliderX.Value = this.BProfileData[8];
                        this.SenSliderY.Value = this.BProfileData[7];
                    }
                    break;
                case 3:
                    if (this.BProfileData[9] == this.BProfileData[10])
                    {
                        this.LinkB2.IsChecked = true;
                        this.LinkB2.IsChecked = false;
                        this.windowisactive = true;
                        // In linked mode the two bytes are equal, so reading byte 9 here gives the
                        // same value as byte 10.
                        this.SenSlider.Value = this.BProfileData[9];
                    }
                    else
                    {
                        this.SenSliderGrid.Visibility = Visibility.Visible;
                        this.SenSlider.Visibility = Visibility.Hidden;
                        this.XY.Visibility = Visibility.Hidden;
                        this.LinkB2.IsChecked = false;
                        this.LinkB2.IsChecked = true;
                        this.windowisactive = true;
                        this.SenSliderX.Value = this.BProfileData[10];
                        this.SenSliderY.Value = this.BProfileData[9];
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills the shared EEPROM.EEPROMAddress.ProfileData buffer with the 128 bytes of profile
        /// NowProfile (0 to 4). It then passes nine five-byte groups to LoadKey and stores a copy
        /// in that profile's cache. When no cache exists yet, each byte is read from the device;
        /// otherwise the bytes are copied from the cache. ProfileData and ProfileDataTemp must
        /// already be allocated with at least 128 entries, since the device path writes into them
        /// by index. A NowProfile above 4 skips both switches but still runs the LoadKey calls on
        /// the buffer's current content.
        /// </summary>
        private void LoadProfileData(byte NowProfile)
        {
            switch (NowProfile)
            {
                case 0:
                    if (EEPROM.EEPROMAddress.Profile1Data == null)
                    {
                        #region Profile1 未修改
                        // The five cases differ only in which cache they test and fill; the device
                        // address below already folds in NowProfile.
                        for (int i = 0; i < 128; i++)
                        {
                            //取得Profile1數據
                            byte Retry1 = 0;
                            byte[] Data;
                            do
                            {
                                // Requests one byte. The address i + 256 + 128 × NowProfile is
                                // sent low byte first, then high byte. For profile 1 and i = 5
                                // that is 389, sent as 133 and 1. Profile 0 covers addresses 256
                                // to 383 and profile 4 covers 768 to 895.
                                MainPage.Functions.SetFeature(new byte[]{0x00,0xDF,
                                    (byte)((i + 256 + (128 * NowProfile)) % 256),
                                    (byte)((i + 256 + (128 * NowProfile)) / 256)}, MainPage.Define.MouseDevice, 9);
                                // L10MGetFeature reads the reply. A reply whose byte 1 is 0xB0
                                // counts as valid and carries the value in byte 5. The loop makes
                                // at most three attempts per address.
                                Data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                Retry1++;
                            } while (Data[1] != 0xB0 && Retry1 != 3);

                            // When the third reply is still not 0xB0, the load stops. The shared
                            // buffer is set to null and neither LoadKey nor the cache step runs,
                            // so callers must check ProfileData for null.
                            if (Data[1] != 0xB0)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null;
                                return;
                            }
                            else
                            {
                                EEPROM.EEPROMAddress.ProfileData[i] = Data[5];
                                EEPROM.EEPROMAddress.ProfileDataTemp[i] = Data[5];
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // The cache is copied over the buffer's full length, so it must be at
                        // least as long as ProfileData; the caches created below have exactly that
                        // length.
                        for (int i = 0; i < EEPROM.EEPROMAddress.ProfileData.Length; i++)
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile1Data[i];
                    }
                    break;
                case 1:
                    if (EEPROM.EEPROMAddress.Profile2Data == null)
                    {
                        #region Profile2 未修改
                        for (int i = 0; i < 128; i++)
                        {
                            //取得Profile2數據
                            byte Retry1 = 0;
                            byte[] Data;
                            do
                            {
                                MainPage.Functions.SetFeature(new byte[]{0x00,0xDF,
                                    (byte)((i + 256 + (128 * NowProfile)) % 256),
                                    (byte)((i + 256 + (128 * NowProfile)) / 256)}, MainPage.Define.MouseDevice, 9);
                                Data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                Retry1++;
                            } while (Data[1] != 0xB0 && Retry1 != 3);

                            if (Data[1] != 0xB0)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null;
                                return;
                            }
                            else
                            {
                                EEPROM.EEPROMAddress.ProfileData[i] = Data[5];
                                EEPROM.EEPROMAddress.ProfileDataTemp[i] = Data[5];
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        for (int i = 0; i < EEPROM.EEPROMAddress.ProfileData.Length; i++)
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile2Data[i];
                    }
                    break;
                case 2:
                    if (EEPROM.EEPROMAddress.Profile3Data == null)
                    {
                        #region Profile3 未修改
                        for (int i = 0; i < 128; i++)
                        {
                            //取得Profile3數據
                            byte Retry1 = 0;
                            byte[] Data;
                            do
                            {
                                MainPage.Functions.SetFeature(new byte[]{0x00,0xDF,
                                    (byte)((i + 256 + (128 * NowProfile)) % 256),
                                    (byte)((i + 256 + (128 * NowProfile)) / 256)}, MainPage.Define.MouseDevice, 9);
                                Data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                Retry1++;
                            } while (Data[1] != 0xB0 && Retry1 != 3);

                            if (Data[1] != 0xB0)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null;
                                return;
                            }
                            else
                            {
                                EEPROM.EEPROMAddress.ProfileData[i] = Data[5];
                                EEPROM.EEPROMAddress.ProfileDataTemp[i] = Data[5];
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        for (int i = 0; i < EEPROM.EEPROMAddress.ProfileData.Length; i++)
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile3Data[i];
                    }
                    break;
                case 3:
                    if (EEPROM.EEPROMAddress.Profile4Data == null)
                    {
                        #region Profile4 未修改
                        for (int i = 0; i < 128; i++)
                        {
                            //取得Profile4數據
                            byte Retry1 = 0;
                            byte[] Data;
                            do
                            {
                                MainPage.Functions.SetFeature(new byte[]{0x00,0xDF,
                                    (byte)((i + 256 + (128 * NowProfile)) % 256),
                                    (byte)((i + 256 + (128 * NowProfile)) / 256)}, MainPage.Define.MouseDevice, 9);
                                Data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                Retry1++;
                            } while (Data[1] != 0xB0 && Retry1 != 3);

                            if (Data[1] != 0xB0)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null;
                                return;
                            }
                            else
                            {
                                EEPROM.EEPROMAddress.ProfileData[i] = Data[5];
                                EEPROM.EEPROMAddress.ProfileDataTemp[i] = Data[5];
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        for (int i = 0; i < EEPROM.EEPROMAddress.ProfileData.Length; i++)
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile4Data[i];
                    }
                    break;
                case 4:
                    if (EEPROM.EEPROMAddress.Profile5Data == null)
                    {
                        #region Profile5 未修改
                        for (int i = 0; i < 128; i++)
                        {
                            //取得Profile5數據
                            byte Retry1 = 0;
                            byte[] Data;
                            do
                            {
                                MainPage.Functions.SetFeature(new byte[]{0x00,0xDF,
                                    (byte)((i + 256 + (128 * NowProfile)) % 256),
                                    (byte)((i + 256 + (128 * NowProfile)) / 256)}, MainPage.Define.MouseDevice, 9);
                                Data = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                Retry1++;
                            } while (Data[1] != 0xB0 && Retry1 != 3);

                            if (Data[1] != 0xB0)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null;
                                return;
                            }
                            else
                            {
                                EEPROM.EEPROMAddress.ProfileData[i] = Data[5];
                                EEPROM.EEPROMAddress.ProfileDataTemp[i] = Data[5];
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        for (int i = 0; i < EEPROM.EEPROMAddress.ProfileData.Length; i++)
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile5Data[i];
                    }
                    break;
                default:
                    break;
            }
            // Runs after both the device path and the cache path, and reads the groups from the
            // buffer that was just filled.
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B1Byte[0]],EEPROM.EEPROMAddress.ProfileData[B1Byte[1]],EEPROM.EEPROMAddress.ProfileData[B1Byte[2]],EEPROM.EEPROMAddress.ProfileData[B1Byte[3]],EEPROM.EEPROMAddress.ProfileData[B1Byte[4]],0,NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B2Byte[0]], EEPROM.EEPROMAddress.ProfileData[B2Byte[1]], EEPROM.EEPROMAddress.ProfileData[B2Byte[2]], EEPROM.EEPROMAddress.ProfileData[B2Byte[3]], EEPROM.EEPROMAddress.ProfileData[B2Byte[4]], 1, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B3Byte[0]], EEPROM.EEPROMAddress.ProfileData[B3Byte[1]], EEPROM.EEPROMAddress.ProfileData[B3Byte[2]], EEPROM.EEPROMAddress.ProfileData[B3Byte[3]], EEPROM.EEPROMAddress.ProfileData[B3Byte[4]], 2, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B4Byte[0]], EEPROM.EEPROMAddress.ProfileData[B4Byte[1]], EEPROM.EEPROMAddress.ProfileData[B4Byte[2]], EEPROM.EEPROMAddress.ProfileData[B4Byte[3]], EEPROM.EEPROMAddress.ProfileData[B4Byte[4]], 3, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B5Byte[0]], EEPROM.EEPROMAddress.ProfileData[B5Byte[1]], EEPROM.EEPROMAddress.ProfileData[B5Byte[2]], EEPROM.EEPROMAddress.ProfileData[B5Byte[3]], EEPROM.EEPROMAddress.ProfileData[B5Byte[4]], 4, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B6Byte[0]], EEPROM.EEPROMAddress.ProfileData[B6Byte[1]], EEPROM.EEPROMAddress.ProfileData[B6Byte[2]], EEPROM.EEPROMAddress.ProfileData[B6Byte[3]], EEPROM.EEPROMAddress.ProfileData[B6Byte[4]], 5, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B7Byte[0]], EEPROM.EEPROMAddress.ProfileData[B7Byte[1]], EEPROM.EEPROMAddress.ProfileData[B7Byte[2]], EEPROM.EEPROMAddress.ProfileData[B7Byte[3]], EEPROM.EEPROMAddress.ProfileData[B7Byte[4]], 6, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B8Byte[0]], EEPROM.EEPROMAddress.ProfileData[B8Byte[1]], EEPROM.EEPROMAddress.ProfileData[B8Byte[2]], EEPROM.EEPROMAddress.ProfileData[B8Byte[3]], EEPROM.EEPROMAddress.ProfileData[B8Byte[4]], 7, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B9Byte[0]], EEPROM.EEPROMAddress.ProfileData[B9Byte[1]], EEPROM.EEPROMAddress.ProfileData[B9Byte[2]], EEPROM.EEPROMAddress.ProfileData[B9Byte[3]], EEPROM.EEPROMAddress.ProfileData[B9Byte[4]], 8, NowProfile);

            // Each cache is replaced by a new array of the buffer's length, with the first 128
            // bytes copied in, even when that cache was the source. Later calls for the profile
            // then take the cache path and make no device reads, unless the cache is set back to
            // null.
            switch (NowProfile)
            {
                case 0:
                    EEPROM.EEPROMAddress.Profile1Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                    for (int i = 0; i < 128; i++)
                    {
                        EEPROM.EEPROMAddress.Profile1Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    }
                    break;
                case 1:
                    EEPROM.EEPROMAddress.Profile2Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                    for (int i = 0; i < 128; i++)
                    {
                        EEPROM.EEPROMAddress.Profile2Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    }
                    break;
                case 2:
                    EEPROM.EEPROMAddress.Profile3Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                    for (int i = 0; i < 128; i++)
                    {
                        EEPROM.EEPROMAddress.Profile3Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    }
                    break;
                case 3:
                    EEPROM.EEPROMAddress.Profile4Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                    for (int i = 0; i < 128; i++)
                    {
                        EEPROM.EEPROMAddress.Profile4Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    }
                    break;
                case 4:
                    EEPROM.EEPROMAddress.Profile5Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                    for (int i = 0; i < 128; i++)
                    {
                        EEPROM.EEPROMAddress.Profile5Data[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// Hooked in Window_Loaded. On message 0xFF, a wParam of 41475 or 41731 reloads the dialog
        /// from the shared buffer through initData; the first of the two shows a wait cursor
        /// meanwhile. Other wParam values and other messages are ignored. handled stays false, so
        /// every message still reaches the window's normal processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
        {
            switch (Msg)
            {
                case 0x000000FF://Custom_Windows_Message
                    string aa = string.Format("{0:X6}", (int)lParam);
                    switch ((int)wParam)
                    {
                        case 41475:
                            this.Cursor = Cursors.Wait;
                            // initData copies the shared buffer and replaces both the working copy
                            // and the Apply baseline. Edits not yet sent are dropped, and a later
                            // Cancel compares against the reloaded bytes.
                            initData(EEPROM.EEPROMAddress.ProfileData);
                            this.Cursor = null;
                            break;
                        case 41731:
                            initData(EEPROM.EEPROMAddress.ProfileData);
                            break;
                    }
                    break;
            }
            return IntPtr.Zero;
        }
        /// <summary>
        /// The native window handle exists only after the window is created, so the message hook is
        /// attached here rather than in the constructor. ApplyB is disabled last, because handlers
        /// that ran during initData in the constructor have already enabled it.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            IntPtr KeyKey = (new System.Windows.Interop.WindowInteropHelper(this)).Handle;
            HwndSource source = HwndSource.FromHwnd(KeyKey);
            source.AddHook(new HwndSourceHook(WndProc));

            this.windowisactive = true;
            this.ApplyB.IsEnabled = false;
        }

        /// <summary>
        /// Drags only when the last recorded pointer position lies in the top-left strip, below 545
        /// units across and 33 down. DragMove throws InvalidOperationException when the left button
        /// is no longer down, and that case is ignored.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
            try
            {
                if (this.WindowMouseXY.X < 545 && this.WindowMouseXY.Y < 33)
                {
                    DragMove();
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Records the pointer position on every move, because the button-down handler reads this
        /// field rather than the event's own position.
        /// </summary>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            this.WindowMouseXY = Mouse.GetPosition(this);
        }

        /// <summary>
        /// Swaps the Apply label's background to the ON image on hover; the leave handler below
        /// swaps it back to the OFF image. The sender must be a Label.
        /// </summary>
        private void ApplyB_MouseEnter(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonON.png"), Color1);
        }

        private void ApplyB_MouseLeave(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonOFF.png"), Color1);
        }

        /// <summary>
        /// Marks the press as handled, so window-level mouse-button handlers that skip handled
        /// events, such as the drag handler, don't act on it.
        /// </summary>
        private void ApplyB_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Sends back the shared buffer's value of every profile byte (0 to 127) where what Apply
        /// last sent differs from it, then the lift-off and level commands from the shared buffer,
        /// so live edits made by Apply are undone, and closes with DialogResult false. The shared
        /// buffer and the profile caches are left unchanged.
        /// </summary>
        private void CancelB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Sets the shared delay value to 50 before the sends below; nothing here restores it.
            MainPage.Define.CommandDelay = 50;

            // Each byte whose baseline differs from the shared buffer is resent with the buffer's
            // value. It uses the same 0xC4 0x0F 0x00 report as OK and Apply, carrying the byte
            // index and then the value.
            for (int i = 0; i < 128; i++)
            {
                if (this.BProfileRawData[i] != EEPROM.EEPROMAddress.ProfileData[i])
                {
                    MainPage.Functions.SetFeature(new byte[9]{
                        0x00,0xC4,0x0F,0x00,
                        (byte)i,
                        EEPROM.EEPROMAddress.ProfileData[i],0x00,0x00,0x00
                        }, MainPage.Define.MouseDevice, 9);
                }
            }

            // Only the low hex digit of byte 1 is sent, so 0x3A sends 10.
            string miscellaneous = string.Format("{0:X2}", EEPROM.EEPROMAddress.ProfileData[1]).Substring(1, 1);
            MainPage.Functions.SetFeature(new byte[9]{
                        0x00,0xC5,0x00,0x2E,
                        Convert.ToByte(miscellaneous,16),0x00,0x00,0x00,0x00
                        }, MainPage.Define.MouseDevice, 9);

            // For byte 2 this sends the whole low hex digit, bits 3..0: 0x31 sends 1 and 0x35
            // sends 5.
            miscellaneous = string.Format("{0:X2}", EEPROM.EEPROMAddress.ProfileData[2]).Substring(1, 1);
            MainPage.Functions.SetFeature(new byte[9]{
                        0x00,0xC4,0x0F,0x01,
                        Convert.ToByte(miscellaneous,16),0x00,0x00,0x00,0x00
                        }, MainPage.Define.MouseDevice, 9);

            // Setting DialogResult closes a window opened with ShowDialog and makes ShowDialog
            // return false.
            this.DialogResult = false;
        }

        /// <summary>
        /// Commits every profile byte (0 to 127) that differs from the shared buffer into that
        /// buffer and into the cache for MainPage.Define.NowProfile, and sends it. It then sends
        /// lift-off and the active level and closes with DialogResult true. The cache for the
        /// current profile must already exist, because it is indexed without a null check.
        /// </summary>
        private void OKB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The comparison is with the shared buffer, not the Apply baseline. Bytes that Apply
            // already sent are therefore committed and sent again here while the buffer still
            // holds the older value.
            for (int i = 0; i < 128; i++)
            {
                if (this.BProfileData[i] != EEPROM.EEPROMAddress.ProfileData[i])
                {
                    EEPROM.EEPROMAddress.ProfileData[i] = this.BProfileData[i];

                    // The cache is chosen by MainPage.Define.NowProfile, not by the profile the
                    // window was opened with. Values above 4 update only the shared buffer.
                    switch (MainPage.Define.NowProfile)
                    {
                        case 0:
                            EEPROM.EEPROMAddress.Profile1Data[i] = this.BProfileData[i];
                            break;
                        case 1:
                            EEPROM.EEPROMAddress.Profile2Data[i] = this.BProfileData[i];
                            break;
                        case 2:
                            EEPROM.EEPROMAddress.Profile3Data[i] = this.BProfileData[i];
                            break;
                        case 3:
                            EEPROM.EEPROMAddress.Profile4Data[i] = this.BProfileData[i];
                            break;
                        case 4:
                            EEPROM.EEPROMAddress.Profile5Data[i] = this.BProfileData[i];
                            break;
                        default:
                            break;
                    }

                    // Report layout: 0x00, 0xC4, 0x0F, 0x00, the byte index, the new value, then
                    // three zero bytes, nine bytes in all.
                    MainPage.Functions.SetFeature(new byte[9]{
                        0x00,0xC4,0x0F,0x00,
                        (byte)i,
                        this.BProfileData[i],0x00,0x00,0x00
                        }, MainPage.Define.MouseDevice, 9);
                }
            }

            // Lift-off is the low hex digit of byte 1, which is 5 to 15 after slider edits.
            string miscellaneous = string.Format("{0:X2}", this.BProfileData[1]).Substring(1, 1);
            MainPage.Functions.SetFeature(new byte[9]{
                        0x00,0xC5,0x00,0x2E,
                        Convert.ToByte(miscellaneous,16),0x00,0x00,0x00,0x00
                        }, MainPage.Define.MouseDevice, 9);

            // Only bits 1..0 of byte 2, the active level, go into the 0xC4 0x0F 0x01 report: 0x31
            // pads to "00110001" and "01" is sent as 1. The level count in bits 6..4 is sent only
            // as part of byte 2 in the loop above.
            string miscellaneous2 = Convert.ToString(this.BProfileData[2], 2);

            if (miscellaneous2.Length < 8)
            {
                for (int i = 0; miscellaneous2.Length < 8; i++)
                {
                    miscellaneous2 = "0" + miscellaneous2;
                }
            }
            miscellaneous = miscellaneous2.Substring(6, 2);
            MainPage.Functions.SetFeature(new byte[9]{
                        0x00,0xC4,0x0F,0x01,
                        Convert.ToByte(miscellaneous,2),0x00,0x00,0x00,0x00
                        }, MainPage.Define.MouseDevice, 9);

            // DialogResult true closes the dialog. The caller finds the committed values in the
            // shared buffer and in the cache.
            this.DialogResult = true;
        }

        /// <summary>
        /// Sends changes without closing. Each byte that differs from the baseline is sent and
        /// copied into the baseline, so a second Apply with no new edits sends no profile bytes,
        /// only the lift-off and active-level reports. Neither the shared buffer nor any cache
        /// changes, which is what lets Cancel later resend the buffer's values.
        /// </summary>
        private void ApplyB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Loops over the whole working copy, which can be longer than the 128 bytes that OK
            // and Cancel cover.
            for (int i = 0; i < BProfileData.Length; i++)
            {
                if (this.BProfileData[i] != BProfileRawData[i])
                {
                    BProfileRawData[i] = this.BProfileData[i];
                    MainPage.Functions.SetFeature(new byte[9]{
                        0x00,0xC4,0x0F,0x00,
                        (byte)i,
                        this.BProfileData[i],0x00,0x00,0x00
                        }, MainPage.Define.MouseDevice, 9);
                }
            }

            string miscellaneous = string.Format("{0:X2}", this.BProfileData[1]).Substring(1, 1);
            MainPage.Functions.SetFeature(new byte[9]{
                        0x00,0xC5,0x00,0x2E,
                        Convert.ToByte(miscellaneous,16),0x00,0x00,0x00,0x00
                        }, MainPage.Define.MouseDevice, 9);

            string miscellaneous2 = Convert.ToString(this.BProfileData[2], 2);
            if (miscellaneous2.Length < 8)
            {
                for (int i = 0; miscellaneous2.Length < 8; i++)
                {
                    miscellaneous2 = "0" + miscellaneous2;
                }
            }
            miscellaneous = miscellaneous2.Substring(6, 2);
            MainPage.Functions.SetFeature(new byte[9]{
                        0x00,0xC4,0x0F,0x01,
                        Convert.ToByte(miscellaneous,2),0x00,0x00,0x00,0x00
                        }, MainPage.Define.MouseDevice, 9);

            // Stays disabled until the next handler marks an edit.
            this.ApplyB.IsEnabled = false;
        }

        /// <summary>
        /// Rebuilds byte 2 for the chosen count (index + 1) as: "0", the count in three bits, bits
        /// 3..2 unchanged, then the active level. The active level is cut down to count − 1 when it
        /// would point past the last shown level. For example, 0x43 ("01000011", count 4, level 3)
        /// with index 1 gives "0010" + "00" + "01" = 0x21 and moves D2 to the front. For indexes 0
        /// to 3, bit 7 ends up cleared.
        /// </summary>
        private void DLEVELS_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string tempSetting = Convert.ToString(this.BProfileData[2], 2);
            if (tempSetting.Length < 8)
            {
                for (int i = 0; tempSetting.Length < 8; i++)
                {
                    tempSetting = "0" + tempSetting;
                }
            }
            string ActiveLevelBits = tempSetting.Substring(6, 2);
            switch (DLEVELS.SelectedIndex)
            {
                case 0:
                    // A single level forces the active level to 0 and brings D1 to the front.
                    tempSetting = "0001" + tempSetting.Substring(4, 2) + "00";
                    ActiveLevelBits = "00";
                    Panel.SetZIndex(this.D1, 1);
                    Panel.SetZIndex(this.D2, 0);
                    Panel.SetZIndex(this.D3, 0);
                    Panel.SetZIndex(this.D4, 0);
                    this.BProfileData[2] = Convert.ToByte(tempSetting, 2);
                    this.D1.Visibility = Visibility.Visible;
                    this.D2.Visibility = Visibility.Hidden;
                    this.D3.Visibility = Visibility.Hidden;
                    this.D4.Visibility = Visibility.Hidden;
                    break;
                case 1:
                    // Only levels 0 and 1 remain, so a stored level of 2 or 3 is replaced by 1,
                    // the highest one left.
                    if (Convert.ToInt32(ActiveLevelBits, 2) > 1)
                    {
                        tempSetting = "0010" + tempSetting.Substring(4, 2) + "01";
                        ActiveLevelBits = "01";
                        Panel.SetZIndex(this.D1, 0);
                        Panel.SetZIndex(this.D2, 1);
                        Panel.SetZIndex(this.D3, 0);
                        Panel.SetZIndex(this.D4, 0);
                    }
                    else
                    {
                        tempSetting = "0010" + tempSetting.Substring(4, 2) + ActiveLevelBits;
                    }
                    this.BProfileData[2] = Convert.ToByte(tempSetting, 2);
                    // Panels past the count are only hidden; their level bytes stay unchanged in
                    // the working copy.
                    this.D1.Visibility = Visibility.Visible;
                    this.D2.Visibility = Visibility.Visible;
                    this.D3.Visibility = Visibility.Hidden;
                    this.D4.Visibility = Visibility.Hidden;
                    break;
                case 2:
                    if (Convert.ToInt32(ActiveLevelBits, 2) > 2)
                    {
                        tempSetting = "0011" + tempSetting.Substring(4, 2) + "10";
                        ActiveLevelBits = "10";
                        Panel.SetZIndex(this.D1, 0);
                        Panel.SetZIndex(this.D2, 0);
                        Panel.SetZIndex(this.D3, 1);
                        Panel.SetZIndex(this.D4, 0);
                    }
                    else
                    {
                        tempSetting = "0011" + tempSetting.Substring(4, 2) + ActiveLevelBits;
                    }
                    this.BProfileData[2] = Convert.ToByte(tempSetting, 2);
                    this.D1.Visibility = Visibility.Visible;
                    this.D2.Visibility = Visibility.Visible;
                    this.D3.Visibility = Visibility.Visible;
                    this.D4.Visibility = Visibility.Hidden;
                    break;
                case 3:
                    if (Convert.ToInt32(ActiveLevelBits, 2) > 3)
                    {
                        tempSetting = "0100" + tempSetting.Substring(4, 2) + "11";
                        ActiveLevelBits = "11";
                        Panel.SetZIndex(this.D1, 0);
                        Panel.SetZIndex(this.D2, 0);
                        Panel.SetZIndex(this.D3, 0);
                        Panel.SetZIndex(this.D4, 1);
                    }
                    else
                    {
                        tempSetting = "0100" + tempSetting.Substring(4, 2) + ActiveLevelBits;
                    }
                    this.BProfileData[2] = Convert.ToByte(tempSetting, 2);
                    this.D1.Visibility = Visibility.Visible;
                    this.D2.Visibility = Visibility.Visible;
                    this.D3.Visibility = Visibility.Visible;
                    this.D4.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }

            // ActiveLevelBits holds the possibly clamped active level, so the sliders follow the
            // level that stays active.
            UpdateDPIUIValue(Convert.ToByte(ActiveLevelBits, 2));
            // Any selection change counts as an edit, including the one SwitchDPI causes while
            // loading.
            this.ApplyB.IsEnabled = true;
        }

        /// <summary>
        /// Marks the press on a level panel as handled so it doesn't reach the window's drag
        /// handler; the click acts on button release.
        /// </summary>
        private void D1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Shared release handler for panels D1 to D4, chosen by the sender's Name; the text boxes'
        /// preview handlers also call it with a panel as sender. It brings that panel to the front,
        /// writes the panel's number into the low hex digit of byte 2, and loads the level's bytes
        /// into the sliders as UpdateDPIUIValue does. Writing the whole low digit also clears bits
        /// 3..2, so 0x35 with D2 becomes 0x31.
        /// </summary>
        private void D1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Cleared so the LinkB2 toggles below don't copy the previous level's slider value
            // into the new level's bytes; it is set again before the slider assignments.
            this.windowisactive = false;
            string LinkB2ImageName = (this.LinkB2.Background as ImageBrush).ImageSource.ToString();

            // Two hex digits; the first is kept as the high digit of the new byte 2.
            string miscellaneous = string.Format("{0:X2}", this.BProfileData[2]);
            if (((Grid)sender).Name == "D1")
            {
                Panel.SetZIndex(this.D1, 1);
                Panel.SetZIndex(this.D2, 0);
                Panel.SetZIndex(this.D3, 0);
                Panel.SetZIndex(this.D4, 0);
                this.BProfileData[2] = Convert.ToByte(miscellaneous.Substring(0, 1) + "0", 16);

                // Same pattern as in UpdateDPIUIValue. The toggle order leaves LinkB2 unchecked
                // (single slider) for equal bytes and checked (split sliders) otherwise, and the
                // handler for the last toggle lays out the controls of the front panel set just
                // above.
                if (this.BProfileData[3] == this.BProfileData[4])
                {
                    this.LinkB2.IsChecked = true;
                    this.LinkB2.IsChecked = false;
                    this.windowisactive = true;
                    this.SenSlider.Value = this.BProfileData[4];
                }
                else
                {
                    this.SenSliderGrid.Visibility = Visibility.Visible;
                    this.SenSlider.Visibility = Visibility.Hidden;
                    this.XY.Visibility = Visibility.Hidden;
                    this.LinkB2.IsChecked = false;
                    this.LinkB2.IsChecked = true;
                    this.windowisactive = true;
                    this.SenSliderX.Value = this.BProfileData[4];
                    this.SenSliderY.Value = this.BProfileData[3];
                }
            }
            else if (((Grid)sender).Name == "D2")
            {
                Panel.SetZIndex(this.D1, 0);
                Panel.SetZIndex(this.D2, 1);
                Panel.SetZIndex(this.D3, 0);
                Panel.SetZIndex(this.D4, 0);
                this.BProfileData[2] = Convert.ToByte(miscellaneous.Substring(0, 1) + "1", 16);

                if (this.BProfileData[5] == this.BProfileData[6])
                {
                    this.LinkB2.IsChecked = true;
                    this.LinkB2.IsChecked = false;
                    this.windowisactive = true;
                    this.SenSlider.Value = this.BProfileData[6];
                }
                else
                {
                    this.SenSliderGrid.Visibility = Visibility.Visible;
                    this.SenSlider.Visibility = Visibility.Hidden;
                    this.XY.Visibility = Visibility.Hidden;
                    this.LinkB2.IsChecked = false;
                    this.LinkB2.IsChecked = true;
                    this.windowisactive = true;
                    this.SenSliderX.Value = this.BProfileData[6];
                    this.SenSliderY.Value = this.BProfileData[5];
                }
            }
            else if (((Grid)sender).Name == "D3")
            {
                Panel.SetZIndex(this.D1, 0);
                Panel.SetZIndex(this.D2, 0);
                Panel.SetZIndex(this.D3, 1);
                Panel.SetZIndex(this.D4, 0);
                this.BProfileData[2] = Convert.ToByte(miscellaneous.Substring(0, 1) + "2", 16);

                if (this.BProfileData[7] == this.BProfileData[8])
                {
                    this.LinkB2.IsChecked = true;
                    this.LinkB2.IsChecked = false;
                    this.windowisactive = true;
                    this.SenSlider.Value = this.BProfileData[8];
                }
                else
                {
                    this.SenSliderGrid.Visibility = Visibility.Visible;
                    this.SenSlider.Visibility = Visibility.Hidden;
                    this.XY.Visibility = Visibility.Hidden;
                    this.LinkB2.IsChecked = false;
                    this.LinkB2.IsChecked = true;
                    this.windowisactive = true;
                    this.SenSliderX.Value = this.BProfileData[8];
                    this.SenSliderY.Value = this.BProfileData[7];
                }
            }
            else if (((Grid)sender).Name == "D4")
            {
                Panel.SetZIndex(this.D1, 0);
                Panel.SetZIndex(this.D2, 0);
                Panel.SetZIndex(this.D3, 0);
                Panel.SetZIndex(this.D4, 1);
                this.BProfileData[2] = Convert.ToByte(miscellaneous.Substring(0, 1) + "3", 16);

                if (this.BProfileData[10] == this.BProfileData[9])
                {
                    this.LinkB2.IsChecked = true;
                    this.LinkB2.IsChecked = false;
                    this.windowisactive = true;
                    this.SenSlider.Value = this.BProfileData[10];
                }
                else
                {
                    this.SenSliderGrid.Visibility = Visibility.Visible;
                    this.SenSlider.Visibility = Visibility.Hidden;
                    this.XY.Visibility = Visibility.Hidden;
                    this.LinkB2.IsChecked = false;
                    this.LinkB2.IsChecked = true;
                    this.windowisactive = true;
                    this.SenSliderX.Value = this.BProfileData[10];
                    this.SenSliderY.Value = this.BProfileData[9];
                }
            }
            // Any panel click counts as an edit, including a click on the panel that is already in
            // front.
            this.ApplyB.IsEnabled = true;
        }

        /// <summary>
        /// Shared handler for SenSliderX, SenSliderY and SenSlider, told apart by Name. It rounds
        /// the value to a whole number, moves that slider's label along the track, and shows value
        /// × 100 in the label and in the front level's text box. It stores the value in the front
        /// level's bytes: X in the even byte, Y in the odd one, and the single slider in both. If
        /// no panel has Z-index 1, only the label changes.
        /// </summary>
        private void SenSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.windowisactive)
            {
                if (this.X != null && this.Y != null && this.XY != null)
                {
                    ((Slider)sender).Value = Convert.ToInt32(((Slider)sender).Value);

                    // Assigning the rounded Value raises this handler again when the value differs
                    // (15.6 becomes 16). The nested call finds a whole number and does the same
                    // work, so the writes below run twice with the same result.
                    if (((Slider)sender).Name == "SenSliderX")
                    {
                        // The label sits 11 + (value − 1) × 2 units from the left, so value 1 puts
                        // it at 11 and value 16 at 41.
                        this.X.Margin = new Thickness(11 + ((((Slider)sender).Value - 1) * 2), 4, 0, 0);
                        this.X.Content = (((Slider)sender).Value * 100).ToString();
                        // The front panel decides which X byte is written: byte 4 for D1, 6 for
                        // D2, 8 for D3 and 10 for D4.
                        if (Panel.GetZIndex(this.D1) == 1)
                        {
                            this.T1X.Text = X.Content.ToString();
                            this.BProfileData[4] = (byte)((Slider)sender).Value;
                        }
                        else if (Panel.GetZIndex(this.D2) == 1)
                        {
                            this.T2X.Text = X.Content.ToString();
                            this.BProfileData[6] = (byte)((Slider)sender).Value;
                        }
                        else if (Panel.GetZIndex(this.D3) == 1)
                        {
                            this.T3X.Text = X.Content.ToString();
                            this.BProfileData[8] = (byte)((Slider)sender).Value;
                        }
                        else if (Panel.GetZIndex(this.D4) == 1)
                        {
                            this.T4X.Text = X.Content.ToString();
                            this.BProfileData[10] = (byte)((Slider)sender).Value;
                        }
                    }
                    else if (((Slider)sender).Name == "SenSliderY")
                    {
                        this.Y.Margin = new Thickness(11 + ((((Slider)sender).Value - 1) * 2), 33, 0, 0);
                        this.Y.Content = (((Slider)sender).Value * 100).ToString();
                        // Y goes to the odd bytes: byte 3 for D1, 5 for D2, 7 for D3 and 9 for D4.
                        // Its label sits 33 units down.
                        if (Panel.GetZIndex(this.D1) == 1)
                        {
                            this.T1Y.Text = Y.Content.ToString();
                            this.BProfileData[3] = (byte)((Slider)sender).Value;
                        }
                        else if (Panel.GetZIndex(this.D2) == 1)
                        {
                            this.T2Y.Text = Y.Content.ToString();
                            this.BProfileData[5] = (byte)((Slider)sender).Value;
                        }
                        else if (Panel.GetZIndex(this.D3) == 1)
                        {
                            this.T3Y.Text = Y.Content.ToString();
                            this.BProfileData[7] = (byte)((Slider)sender).Value;
                        }
                        else if (Panel.GetZIndex(this.D4) == 1)
                        {
                            this.T4Y.Text = Y.Content.ToString();
                            this.BProfileData[9] = (byte)((Slider)sender).Value;
                        }
                    }
                    else if (((Slider)sender).Name == "SenSlider")
                    {
                        // The single slider's label starts at 80 units and sits 214 down. Its
                        // value is written to both bytes of the front level, which keeps them
                        // equal, so UpdateDPIUIValue shows this level as linked next time.
                        this.XY.Margin = new Thickness(80 + ((((Slider)sender).Value - 1) * 2), 214, 0, 0);
                        this.XY.Content = (((Slider)sender).Value * 100).ToString();
                        if (Panel.GetZIndex(this.D1) == 1)
                        {
                            this.T1XY.Text = XY.Content.ToString();
                            this.BProfileData[3] = (byte)((Slider)sender).Value;
                            this.BProfileData[4] = (byte)((Slider)sender).Value;
                        }
                        else if (Panel.GetZIndex(this.D2) == 1)
                        {
                            this.T2XY.Text = XY.Content.ToString();
                            this.BProfileData[5] = (byte)((Slider)sender).Value;
                            this.BProfileData[6] = (byte)((Slider)sender).Value;
                        }
                        else if (Panel.GetZIndex(this.D3) == 1)
                        {
                            this.T3XY.Text = XY.Content.ToString();
                            this.BProfileData[7] = (byte)((Slider)sender).Value;
                            this.BProfileData[8] = (byte)((Slider)sender).Value;
                        }
                        else if (Panel.GetZIndex(this.D4) == 1)
                        {
                            this.T4XY.Text = XY.Content.ToString();
                            this.BProfileData[9] = (byte)((Slider)sender).Value;
                            this.BProfileData[10] = (byte)((Slider)sender).Value;
                        }
                    }
                }
                // Any change while the gate is open counts as an edit, including changes caused by
                // the link handlers.
                this.ApplyB.IsEnabled = true;
            }
        }

        /// <summary>
        /// Shared Checked handler for P125, P250, P500 and P1000, told apart by Name. It keeps the
        /// high nibble of byte 0 and writes a one-hot low nibble of 8, 4, 2 or 1. For example, 0x31
        /// with P250 gives "0011" + "0100" = 0x34.
        /// </summary>
        private void P125_Checked(object sender, RoutedEventArgs e)
        {
            // Uses the window's IsActive rather than windowisactive. While the window is not yet
            // the active one, as when initData checks a radio button during construction, nothing
            // is written and ApplyB is left alone.
            if (this.IsActive)
            {
                string temp = Convert.ToString(this.BProfileData[0], 2);
                if (temp.Length < 8)
                {
                    for (int i = 0; temp.Length < 8; i++)
                    {
                        temp = "0" + temp;
                    }
                }

                if (((RadioButton)sender).Name == "P125")
                {
                    this.BProfileData[0] = Convert.ToByte(temp.Substring(0, 4) + "1000", 2);
                }
                else if (((RadioButton)sender).Name == "P250")
                {
                    this.BProfileData[0] = Convert.ToByte(temp.Substring(0, 4) + "0100", 2);
                }
                else if (((RadioButton)sender).Name == "P500")
                {
                    this.BProfileData[0] = Convert.ToByte(temp.Substring(0, 4) + "0010", 2);
                }
                else if (((RadioButton)sender).Name == "P1000")
                {
                    this.BProfileData[0] = Convert.ToByte(temp.Substring(0, 4) + "0001", 2);
                }
                this.ApplyB.IsEnabled = true;
            }
        }

        /// <summary>
        /// The inverse of initData's lift-off read: the slider value, 5 to 15, becomes the low hex
        /// digit of byte 1 and the high digit is kept, e.g. 0x3A with 12 gives 0x3C. OK and Apply
        /// send that digit in the 0xC5 report.
        /// </summary>
        private void LiftOFFSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider's minimum is applied during InitializeComponent, before initData creates
            // the array and before ApplyB exists.
            if (this.BProfileData != null)
            {
                // Rounds the slider to a whole number first. When that changes the value, the
                // reassignment raises this handler again, which repeats the same write.
                this.LiftOFFSlider.Value = Convert.ToInt16(this.LiftOFFSlider.Value);
                this.BProfileData[1] = Convert.ToByte(string.Format("{0:X2}", this.BProfileData[1]).Substring(0, 1) + string.Format("{0:X1}", (int)this.LiftOFFSlider.Value), 16);
                this.ApplyB.IsEnabled = true;
            }
        }

        /// <summary>
        /// Marks every key other than the ten top-row digits and the ten numeric-pad digits as
        /// handled. Text that arrives another way is checked in the text-changed handlers, which
        /// turn anything that does not parse into "100".
        /// </summary>
        private void T1X_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.D0 && e.Key != Key.D1 && e.Key != Key.D2 && e.Key != Key.D3 && e.Key != Key.D4 && e.Key != Key.D5 && e.Key != Key.D6 &&
                e.Key != Key.D7 && e.Key != Key.D8 && e.Key != Key.D9 &&
                e.Key != Key.NumPad0 && e.Key != Key.NumPad1 && e.Key != Key.NumPad2 && e.Key != Key.NumPad3 && e.Key != Key.NumPad4 && e.Key != Key.NumPad5 && e.Key != Key.NumPad6 &&
                e.Key != Key.NumPad7 && e.Key != Key.NumPad8 && e.Key != Key.NumPad9)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shared by the separate X and Y boxes. It cuts the text to five characters, caps numbers
        /// above 16000 at "16000", and replaces text that does not parse, including an empty box,
        /// with "100"; each replacement raises this handler again on the new text. With the gate
        /// open, the value divided by 100 (integer division, so "1650" gives 16) moves SenSliderX
        /// for names containing X and SenSliderY otherwise.
        /// </summary>
        private void T1X_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (((TextBox)sender).Text.Length > 5)
            {
                ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(5);
            }
            try
            {
                // Convert.ToInt32 throws FormatException for empty or non-numeric text; it derives
                // from SystemException and is caught below.
                if (Convert.ToInt32(((TextBox)sender).Text) > 16000)
                {
                    ((TextBox)sender).Text = "16000";
                }
            }
            catch (SystemException)
            {
                ((TextBox)sender).Text = "100";
            }
            // When the slider moves, SenSlider_ValueChanged writes value × 100 back into the front
            // level's box, so typed text snaps to a multiple of 100.
            if (this.windowisactive)
            {
                if (((TextBox)sender).Name.Contains("X"))
                {
                    try
                    {
                        this.SenSliderX.Value = Convert.ToInt32(((TextBox)sender).Text) / 100;
                    }
                    catch (SystemException)
                    {
                    }
                }
                else
                {
                    try
                    {
                        this.SenSliderY.Value = Convert.ToInt32(((TextBox)sender).Text) / 100;
                    }
                    catch (SystemException)
                    {
                    }
                }
            }
            ((TextBox)sender).Select(((TextBox)sender).Text.Length, 0);
        }
        /// <summary>
        /// Clicking a text box of a level that is not in front first selects that level by passing
        /// its panel as sender to the panels' release handler, then gives the box focus back. The
        /// matching handlers for levels 2 to 4 pass D2 to D4. Boxes of the front level are left
        /// alone.
        /// </summary>
        private void T1X_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Panel.GetZIndex(this.D1) == 0)
            {
                this.D1_MouseLeftButtonUp(D1, e);
                ((Control)sender).Focus();
            }
        }
        private void T2X_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Panel.GetZIndex(this.D2) == 0)
            {
                this.D1_MouseLeftButtonUp(D2, e);
                ((Control)sender).Focus();
            }
        }
        private void T3X_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Panel.GetZIndex(this.D3) == 0)
            {
                this.D1_MouseLeftButtonUp(D3, e);
                ((Control)sender).Focus();
            }
        }
        private void T4X_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Panel.GetZIndex(this.D4) == 0)
            {
                this.D1_MouseLeftButtonUp(D4, e);
                ((Control)sender).Focus();
            }
        }
        /// <summary>
        /// Same clamping as T1X_TextChanged, for the combined boxes. The value divided by 100 goes
        /// to the single SenSlider, whose handler writes it to both bytes of the front level.
        /// </summary>
        private void T1XY_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (((TextBox)sender).Text.Length > 5)
            {
                ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(5);
            }
            try
            {
                if (Convert.ToInt32(((TextBox)sender).Text) > 16000)
                {
                    ((TextBox)sender).Text = "16000";
                }
            }
            catch (SystemException)
            {
                ((TextBox)sender).Text = "100";
            }
            if (this.windowisactive)
            {
                try
                {
                    this.SenSlider.Value = Convert.ToInt32(((TextBox)sender).Text) / 100;
                }
                catch (SystemException)
                {
                }
            }

            ((TextBox)sender).Select(((TextBox)sender).Text.Length, 0);
        }

        /// <summary>
        /// Split mode: shows the X and Y sliders and, for the front level, the separate boxes and
        /// labels instead of the combined box.
        /// </summary>
        private void LinkB2_Checked(object sender, RoutedEventArgs e)
        {
            this.SenSliderGrid.Visibility = Visibility.Visible;
            this.SenSlider.Visibility = Visibility.Hidden;
            this.XY.Visibility = Visibility.Hidden;

            // Both sliders start from the single slider's value, so splitting keeps the level's X
            // and Y equal until one is moved. Each assignment runs SenSlider_ValueChanged when the
            // value changes, writing the front level's X or Y byte.
            if (this.windowisactive)
            {
                this.SenSliderX.Value = this.SenSlider.Value;
                this.SenSliderY.Value = this.SenSlider.Value;
            }

            if (Panel.GetZIndex(this.D1) == 1)
            {
                this.T1X.Visibility = Visibility.Visible;
                this.T1Y.Visibility = Visibility.Visible;
                this.LT1X.Visibility = Visibility.Visible;
                this.LT1Y.Visibility = Visibility.Visible;
                this.T1X.IsEnabled = true;
                this.T1Y.IsEnabled = true;
                this.LT1X.IsEnabled = true;
                this.LT1Y.IsEnabled = true;
                this.T1XY.Visibility = Visibility.Hidden;
                this.T1XY.IsEnabled = false;
            }
            else if (Panel.GetZIndex(this.D2) == 1)
            {
                this.T2X.Visibility = Visibility.Visible;
                this.T2Y.Visibility = Visibility.Visible;
                this.LT2X.Visibility = Visibility.Visible;
                this.LT2Y.Visibility = Visibility.Visible;
                this.T2X.IsEnabled = true;
                this.T2Y.IsEnabled = true;
                this.LT2X.IsEnabled = true;
                this.LT2Y.IsEnabled = true;
                this.T2XY.Visibility = Visibility.Hidden;
                this.T2XY.IsEnabled = false;
            }
            else if (Panel.GetZIndex(this.D3) == 1)
            {
                this.T3X.Visibility = Visibility.Visible;
                this.T3Y.Visibility = Visibility.Visible;
                this.LT3X.Visibility = Visibility.Visible;
                this.LT3Y.Visibility = Visibility.Visible;
                this.T3X.IsEnabled = true;
                this.T3Y.IsEnabled = true;
                this.LT3X.IsEnabled = true;
                this.LT3Y.IsEnabled = true;
                this.T3XY.Visibility = Visibility.Hidden;
                this.T3XY.IsEnabled = false;
            }
            else if (Panel.GetZIndex(this.D4) == 1)
            {
                this.T4X.Visibility = Visibility.Visible;
                this.T4Y.Visibility = Visibility.Visible;
                this.LT4X.Visibility = Visibility.Visible;
                this.LT4Y.Visibility = Visibility.Visible;
                this.T4X.IsEnabled = true;
                this.T4Y.IsEnabled = true;
                this.LT4X.IsEnabled = true;
                this.LT4Y.IsEnabled = true;
                this.T4XY.Visibility = Visibility.Hidden;
                this.T4XY.IsEnabled = false;
            }

            // Also enabled when a load toggles LinkB2; during construction Window_Loaded disables
            // it again.
            this.ApplyB.IsEnabled = true;
        }

        /// <summary>
        /// Linked mode: shows the single slider and the front level's combined box. With the gate
        /// open, the single slider takes SenSliderX's value, and its handler writes that value to
        /// both bytes, so the level's Y is overwritten by X: X 16 and Y 8 become 16 and 16.
        /// </summary>
        private void LinkB2_Unchecked(object sender, RoutedEventArgs e)
        {
            this.SenSliderGrid.Visibility = Visibility.Hidden;
            this.SenSlider.Visibility = Visibility.Visible;
            this.XY.Visibility = Visibility.Visible;


            if (this.windowisactive)
            {
                // When the single slider already holds SenSliderX's value, assigning it again
                // raises no ValueChanged, and the bytes would keep different X and Y values. So
                // the slider is first moved one step (down when at its maximum, up otherwise) and
                // then back. This makes the handler write both bytes twice and end on X.
                if (this.SenSlider.Value != this.SenSliderX.Value)
                {
                    this.SenSlider.Value = this.SenSliderX.Value;
                }
                else if (this.SenSlider.Value == this.SenSlider.Minimum)
                {
                    this.SenSlider.Value = this.SenSlider.Value + 1;
                    this.SenSlider.Value = this.SenSliderX.Value;
                }
                else if (this.SenSlider.Value == this.SenSlider.Maximum)
                {
                    this.SenSlider.Value = this.SenSlider.Value - 1;
                    this.SenSlider.Value = this.SenSliderX.Value;
                }
                else
                {
                    this.SenSlider.Value = this.SenSlider.Value + 1;
                    this.SenSlider.Value = this.SenSliderX.Value;
                }
            }

            if (Panel.GetZIndex(this.D1) == 1)
            {
                this.T1X.Visibility = Visibility.Hidden;
                this.T1Y.Visibility = Visibility.Hidden;
                this.LT1X.Visibility = Visibility.Hidden;
                this.LT1Y.Visibility = Visibility.Hidden;
                this.T1X.IsEnabled = false;
                this.T1Y.IsEnabled = false;
                this.LT1X.IsEnabled = false;
                this.LT1Y.IsEnabled = false;
                this.T1XY.Visibility = Visibility.Visible;
                this.T1XY.IsEnabled = true;
            }
            else if (Panel.GetZIndex(this.D2) == 1)
            {
                this.T2X.Visibility = Visibility.Hidden;
                this.T2Y.Visibility = Visibility.Hidden;
                this.LT2X.Visibility = Visibility.Hidden;
                this.LT2Y.Visibility = Visibility.Hidden;
                this.T2X.IsEnabled = false;
                this.T2Y.IsEnabled = false;
                this.LT2X.IsEnabled = false;
                this.LT2Y.IsEnabled = false;
                this.T2XY.Visibility = Visibility.Visible;
                this.T2XY.IsEnabled = true;
            }
            else if (Panel.GetZIndex(this.D3) == 1)
            {
                this.T3X.Visibility = Visibility.Hidden;
                this.T3Y.Visibility = Visibility.Hidden;
                this.LT3X.Visibility = Visibility.Hidden;
                this.LT3Y.Visibility = Visibility.Hidden;
                this.T3X.IsEnabled = false;
                this.T3Y.IsEnabled = false;
                this.LT3X.IsEnabled = false;
                this.LT3Y.IsEnabled = false;
                this.T3XY.Visibility = Visibility.Visible;
                this.T3XY.IsEnabled = true;
            }
            else if (Panel.GetZIndex(this.D4) == 1)
            {
                this.T4X.Visibility = Visibility.Hidden;
                this.T4Y.Visibility = Visibility.Hidden;
                this.LT4X.Visibility = Visibility.Hidden;
                this.LT4Y.Visibility = Visibility.Hidden;
                this.T4X.IsEnabled = false;
                this.T4Y.IsEnabled = false;
                this.LT4X.IsEnabled = false;
                this.LT4Y.IsEnabled = false;
                this.T4XY.Visibility = Visibility.Visible;
                this.T4XY.IsEnabled = true;
            }


            this.ApplyB.IsEnabled = true;
        }

        /// <summary>
        /// Sets Handled to false, which lets the press keep routing to the text box.
        /// </summary>
        private void T1X_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }
        #endregion
    }
}
