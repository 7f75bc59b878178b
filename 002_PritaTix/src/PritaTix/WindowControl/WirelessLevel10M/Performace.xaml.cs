/*
 * Edits a private copy of a device profile byte array in a dialog and sends the changed bytes to
 * MainPage.Define.MouseDevice as feature reports. The constructor copies the input into a working
 * array and a raw array, and initData decodes the working array into the stage tiles, sensitivity
 * sliders, text boxes, rate radio buttons and the lift-off, angle and ripple sliders. Control
 * handlers encode each change back into bits of the working array and enable Apply. Apply sends
 * bytes that differ from the raw array, OK sends bytes that differ from
 * EEPROM.EEPROMAddress.ProfileData and stores them there, and Cancel re-sends ProfileData values.
 * The windowisactive flag and Window.IsActive keep handlers from writing data while code, rather
 * than the user, sets control values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Xml.Serialization;

namespace PritaTix.WindowControl.WirelessLevel10M
{
    /// <summary>
    /// 請搭配XAML文件來追蹤此類別功能運作
    /// </summary>
    public partial class Performace : Window
    {
        /// <summary>
        /// Nine groups of five consecutive indices into the profile bytes, covering 19 to 63.
        /// LoadProfileData passes each group's five bytes to LoadKey in this order, with key index
        /// 0 for B1Byte up to 8 for B9Byte.
        /// </summary>
        private byte[] B1Byte = { 19, 20, 21, 22, 23 };
        private byte[] B2Byte = { 24, 25, 26, 27, 28 };
        private byte[] B3Byte = { 29, 30, 31, 32, 33 };
        private byte[] B4Byte = { 34, 35, 36, 37, 38 };
        private byte[] B5Byte = { 39, 40, 41, 42, 43 };
        private byte[] B6Byte = { 44, 45, 46, 47, 48 };
        private byte[] B7Byte = { 49, 50, 51, 52, 53 };
        private byte[] B8Byte = { 54, 55, 56, 57, 58 };
        private byte[] B9Byte = { 59, 60, 61, 62, 63 };
        /// <summary>
        /// Working copy that the controls edit. Byte 0 holds the angle value in its high hex digit
        /// and a one-hot rate code in its low nibble. Byte 1 holds the sensor switch in its top bit
        /// and the lift-off value in its low five bits. Byte 2 holds the stage count in bits 4 to 6
        /// and the current stage in its low two bits. Bytes 3 to 10 are Y/X pairs for stages 1 to
        /// 4, and the last byte is the ripple slider value.
        /// </summary>
        private byte[] BProfileData;
        /// <summary>
        /// Holds the bytes as they were last sent by Apply, or as received if Apply has not run
        /// yet. Apply compares the working copy with it to decide what to send, and Cancel compares
        /// against it as well.
        /// </summary>
        private byte[] BProfileRawData;
        /// <summary>
        /// Last mouse position relative to the window, written by Window_MouseMove and read by
        /// Window_MouseLeftButtonDown to decide whether a press may drag the window.
        /// </summary>
        private Point WindowMouseXY = new Point(0, 0);
        /// <summary>
        /// White brush passed with each background image when the Apply label's image is swapped on
        /// hover.
        /// </summary>
        private SolidColorBrush Color1 = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        /// <summary>
        /// Gate for the slider and text box handlers. Code clears it while it sets control values
        /// programmatically and sets it again before the last value is written, so only that final
        /// write reaches BProfileData.
        /// </summary>
        private bool windowisactive;
        /// <summary>
        /// Passes every child of the MainG root panel to MainPage.Functions.PathUIString. The
        /// constructor calls it after InitializeComponent, once those children exist.
        /// </summary>
        private void PathUIString()
        {
            MainPage.Functions.PathUIString(this.MainG.Children);
        }

        /// <summary>
        /// InitializeComponent has to come first, because initData writes to the controls it
        /// creates. Data is copied element by element in initData, so later edits never change the
        /// caller's array.
        /// </summary>
        public Performace(byte[] Data)
        {
            InitializeComponent();
            PathUIString();
            initData(Data);
        }

        /// <summary>
        /// Decodes byte 2 into the stage display. The low two bits choose which of D1 to D4 is
        /// raised to z-index 1. Bits 4 to 6 give the stage count, which picks the DLEVELS entry.
        /// For example, 0x32 is "00110010": "10" is 2, so D3 goes on top, and "011" is 3, so
        /// DLEVELS gets index 2.
        /// </summary>
        private void SwitchDPI()
        {
            #region DPI
            // Convert.ToString with base 2 drops leading zeros, so the loop pads to eight
            // characters. After padding, string index 0 is the top bit and index 7 is the bottom
            // bit. For example, 5 becomes "101" and then "00000101". The same padding is repeated
            // throughout the class.
            string strDPI = Convert.ToString(BProfileData[2], 2);
            if (strDPI.Length < 8)
            {
                while (strDPI.Length < 8)
                {
                    strDPI = "0" + strDPI;
                }
            }
            // The last two characters are the current stage, 0 to 3. Any other value cannot come
            // from two bits, so the default branch leaves the z-indexes alone.
            string strDPINow = strDPI.Substring(6, 2);
            switch (Convert.ToInt32(strDPINow, 2))
            {
                case 0:
                    Panel.SetZIndex(D1, 1);
                    Panel.SetZIndex(D2, 0);
                    Panel.SetZIndex(D3, 0);
                    Panel.SetZIndex(D4, 0);
                    break;
                case 1:
                    Panel.SetZIndex(D1, 0);
                    Panel.SetZIndex(D2, 1);
                    Panel.SetZIndex(D3, 0);
                    Panel.SetZIndex(D4, 0);
                    break;
                case 2:
                    Panel.SetZIndex(D1, 0);
                    Panel.SetZIndex(D2, 0);
                    Panel.SetZIndex(D3, 1);
                    Panel.SetZIndex(D4, 0);
                    break;
                case 3:
                    Panel.SetZIndex(D1, 0);
                    Panel.SetZIndex(D2, 0);
                    Panel.SetZIndex(D3, 0);
                    Panel.SetZIndex(D4, 1);
                    break;
                default:
                    break;
            }

            // Characters 1 to 3 are bits 6 down to 4. Stage counts 1 to 4 map to DLEVELS indexes 0
            // to 3, and counts 0, 5, 6 and 7 leave the current selection unchanged.
            string strPONumber = Convert.ToString(BProfileData[2], 2);
            if (strPONumber.Length < 8)
            {
                while (strPONumber.Length < 8)
                {
                    strPONumber = "0" + strPONumber;
                }
            }
            switch (Convert.ToInt32(strPONumber.Substring(1, 3), 2))
            {
                case 1:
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
            // Fills the per-stage text boxes and the slider for the current stage, using the
            // two-bit stage index decoded above.
            UpdateDPIUIValue(Convert.ToByte(strDPINow, 2));
            #endregion
        }

        /// <summary>
        /// Runs from the constructor and again from WndProc. Each run replaces both arrays with
        /// fresh copies of Data, so any edits not yet applied are dropped and the raw copy matches
        /// the new data again.
        /// </summary>
        private void initData(byte[] Data)
        {
            BProfileData = new byte[Data.Length];
            BProfileRawData = new byte[Data.Length];
            for (int i = 0; i < Data.Length; i++)
            {
                BProfileData[i] = Data[i];
                BProfileRawData[i] = Data[i];
            }
            #region Switch DPI
            // The stage section reads only byte 2 and the Y/X bytes 3 to 10, so running it before
            // the system bytes are decoded has no effect on them.
            SwitchDPI();
            #endregion
            #region System configure
            string strSConfigure;

            #region Sampling Rate
            // The low nibble of byte 0 is a one-hot rate code: 1 checks P1000, 2 checks P500, 4
            // checks P250 and 8 checks P125. For example, 0x31 gives "00110001", whose last four
            // characters "0001" check P1000. Any other nibble leaves the radio buttons as they
            // were.
            strSConfigure = Convert.ToString(BProfileData[0], 2);
            if (strSConfigure.Length < 8)
            {
                while (strSConfigure.Length < 8)
                {
                    strSConfigure = "0" + strSConfigure;
                }
            }
            switch (Convert.ToInt16(strSConfigure.Substring(4, 4), 2))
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
            #endregion
            #region Sensor ON/OFF
            // A value below 128 means the top bit of byte 1 is clear, which shows the sensor as
            // on. For example, 0x8A shows it as off.
            if (BProfileData[1] < 128)
            {
                SON.IsChecked = true;
                SOFF.IsChecked = false;
            }
            else
            {
                SON.IsChecked = false;
                SOFF.IsChecked = true;
            }
            #endregion
            #region Ripple Control
            try
            {
                // The ripple value is the last byte of the array, whatever the array's length. If
                // reading or assigning it throws, the slider falls back to 12.
                BSlider.Value = BProfileData[BProfileData.Length - 1];
            }
            catch (Exception)
            {
                BSlider.Value = 12;
            }
            #endregion
            #region Angle Snap
            // "X2" formats the byte as two hex digits, and the first digit becomes the angle
            // slider value. For example, 0x31 gives "31", so the slider gets 3.
            string strNumberHex = String.Format("{0:X2}", BProfileData[0]);
            try
            {
                ASlider.Value = Convert.ToInt16(strNumberHex.Substring(0, 1), 16);
            }
            catch (Exception)
            {
                ASlider.Value = 0;
            }
            #endregion
            #region LiftOFF
            strNumberHex = String.Format("{0:X2}", BProfileData[1]);
            // Formatting to hex and parsing back gives the same number as byte 1, which is then
            // written as a padded binary string like the others.
            strSConfigure = Convert.ToString(Convert.ToInt32(strNumberHex, 16), 2);
            if (strSConfigure.Length < 8)
            {
                while (strSConfigure.Length < 8)
                {
                    strSConfigure = "0" + strSConfigure;
                }
            }
            // The lift-off value is the low five bits, string characters 3 to 7. Values under 5
            // snap to the slider minimum. For example, 0x0A gives "00001010", so "01010" is 10 and
            // the slider gets 10.
            if (Convert.ToInt16(strSConfigure.Substring(3, 5), 2) < 5)
            {
                LiftOFFSlider.Value = LiftOFFSlider.Minimum;
            }
            else if (Convert.ToInt16(strSConfigure.Substring(3, 5), 2) > 31)
            {
                LiftOFFSlider.Value = LiftOFFSlider.Maximum;
            }
            else
            {
                LiftOFFSlider.Value = Convert.ToInt16(strSConfigure.Substring(3, 5), 2);
            }
            #endregion
            #endregion
        }
        /// <summary>
        /// Syncs the stage text boxes and sensitivity sliders with bytes 3 to 10. Parameter c, 0 to
        /// 3, names the current stage whose values go onto the sliders. Writes to the text boxes
        /// and to LinkB2 happen while windowisactive is false, so their handlers only change
        /// visibility. The flag is raised again just before the final slider value is set.
        /// </summary>
        private void UpdateDPIUIValue(int c)
        {
            System.Windows.Media.ImageBrush LinkB2IM = LinkB2.Background as System.Windows.Media.ImageBrush;
            string LinkPath2 = LinkB2IM.ImageSource.ToString();
            windowisactive = false;
            #region D1 UI-Value
            // When a stage's Y and X bytes are equal, the stage is shown as one linked value in
            // its XY box; otherwise separate X and Y boxes with their labels are shown. This rule
            // is the same for all four stages.
            if (BProfileData[3] == BProfileData[4])
            {
                this.T1X.Visibility = System.Windows.Visibility.Hidden;
                this.T1Y.Visibility = System.Windows.Visibility.Hidden;
                this.LT1X.Visibility = System.Windows.Visibility.Hidden;
                this.LT1Y.Visibility = System.Windows.Visibility.Hidden;

                this.T1X.IsEnabled = false;
                this.T1Y.IsEnabled = false;
                this.LT1X.IsEnabled = false;
                this.LT1Y.IsEnabled = false;

                this.T1XY.Visibility = System.Windows.Visibility.Visible;
                this.T1XY.IsEnabled = true;
            }
            else
            {
                this.T1X.Visibility = System.Windows.Visibility.Visible;
                this.T1Y.Visibility = System.Windows.Visibility.Visible;
                this.LT1X.Visibility = System.Windows.Visibility.Visible;
                this.LT1Y.Visibility = System.Windows.Visibility.Visible;

                this.T1X.IsEnabled = true;
                this.T1Y.IsEnabled = true;
                this.LT1X.IsEnabled = true;
                this.LT1Y.IsEnabled = true;

                this.T1XY.Visibility = System.Windows.Visibility.Hidden;
                this.T1XY.IsEnabled = false;
            }

            #endregion
            #region D2 UI-Value
            if (BProfileData[5] == BProfileData[6])
            {
                this.T2X.Visibility = System.Windows.Visibility.Hidden;
                this.T2Y.Visibility = System.Windows.Visibility.Hidden;
                this.LT2X.Visibility = System.Windows.Visibility.Hidden;
                this.LT2Y.Visibility = System.Windows.Visibility.Hidden;

                this.T2X.IsEnabled = false;
                this.T2Y.IsEnabled = false;
                this.LT2X.IsEnabled = false;
                this.LT2Y.IsEnabled = false;

                this.T2XY.Visibility = System.Windows.Visibility.Visible;
                this.T2XY.IsEnabled = true;
            }
            else
            {
                this.T2X.Visibility = System.Windows.Visibility.Visible;
                this.T2Y.Visibility = System.Windows.Visibility.Visible;
                this.LT2X.Visibility = System.Windows.Visibility.Visible;
                this.LT2Y.Visibility = System.Windows.Visibility.Visible;

                this.T2X.IsEnabled = true;
                this.T2Y.IsEnabled = true;
                this.LT2X.IsEnabled = true;
                this.LT2Y.IsEnabled = true;

                this.T2XY.Visibility = System.Windows.Visibility.Hidden;
                this.T2XY.IsEnabled = false;
            }
            #endregion
            #region D3 UI-Value
            if (BProfileData[7] == BProfileData[8])
            {
                this.T3X.Visibility = System.Windows.Visibility.Hidden;
                this.T3Y.Visibility = System.Windows.Visibility.Hidden;
                this.LT3X.Visibility = System.Windows.Visibility.Hidden;
                this.LT3Y.Visibility = System.Windows.Visibility.Hidden;

                this.T3X.IsEnabled = false;
                this.T3Y.IsEnabled = false;
                this.LT3X.IsEnabled = false;
                this.LT3Y.IsEnabled = false;

                this.T3XY.Visibility = System.Windows.Visibility.Visible;
                this.T3XY.IsEnabled = true;
            }
            else
            {
                this.T3X.Visibility = System.Windows.Visibility.Visible;
                this.T3Y.Visibility = System.Windows.Visibility.Visible;
                this.LT3X.Visibility = System.Windows.Visibility.Visible;
                this.LT3Y.Visibility = System.Windows.Visibility.Visible;

                this.T3X.IsEnabled = true;
                this.T3Y.IsEnabled = true;
                this.LT3X.IsEnabled = true;
                this.LT3Y.IsEnabled = true;

                this.T3XY.Visibility = System.Windows.Visibility.Hidden;
                this.T3XY.IsEnabled = false;
            }
            #endregion
            #region D4 UI-Value
            if (BProfileData[9] == BProfileData[10])
            {
                this.T4X.Visibility = System.Windows.Visibility.Hidden;
                this.T4Y.Visibility = System.Windows.Visibility.Hidden;
                this.LT4X.Visibility = System.Windows.Visibility.Hidden;
                this.LT4Y.Visibility = System.Windows.Visibility.Hidden;

                this.T4X.IsEnabled = false;
                this.T4Y.IsEnabled = false;
                this.LT4X.IsEnabled = false;
                this.LT4Y.IsEnabled = false;

                this.T4XY.Visibility = System.Windows.Visibility.Visible;
                this.T4XY.IsEnabled = true;
            }
            else
            {
                this.T4X.Visibility = System.Windows.Visibility.Visible;
                this.T4Y.Visibility = System.Windows.Visibility.Visible;
                this.LT4X.Visibility = System.Windows.Visibility.Visible;
                this.LT4Y.Visibility = System.Windows.Visibility.Visible;

                this.T4X.IsEnabled = true;
                this.T4Y.IsEnabled = true;
                this.LT4X.IsEnabled = true;
                this.LT4Y.IsEnabled = true;

                this.T4XY.Visibility = System.Windows.Visibility.Hidden;
                this.T4XY.IsEnabled = false;
            }
            #endregion
            #region Textbox
            // Boxes show the stored byte times 100. X comes from the even index and Y from the odd
            // index of each pair, and the XY box shows the X byte. For example, a byte of 16 reads
            // "1600".
            this.T1X.Text = ((BProfileData[4] * 100).ToString());
            this.T1Y.Text = ((BProfileData[3] * 100).ToString());
            this.T1XY.Text = ((BProfileData[4] * 100).ToString());

            this.T2X.Text = ((BProfileData[6] * 100).ToString());
            this.T2Y.Text = ((BProfileData[5] * 100).ToString());
            this.T2XY.Text = ((BProfileData[6] * 100).ToString());

            this.T3X.Text = ((BProfileData[8] * 100).ToString());
            this.T3Y.Text = ((BProfileData[7] * 100).ToString());
            this.T3XY.Text = ((BProfileData[8] * 100).ToString());

            this.T4X.Text = ((BProfileData[10] * 100).ToString());
            this.T4Y.Text = ((BProfileData[9] * 100).ToString());
            this.T4XY.Text = ((BProfileData[10] * 100).ToString());
            #endregion
            #region Manual CutSlider
            // Only the stage named by c is loaded onto the sliders. Setting LinkB2 to one state
            // and then the other forces the matching Checked or Unchecked handler to run, even
            // when the button already held the final state.
            switch (c)
            {
                case 0:
                    if (BProfileData[3] == BProfileData[4])
                    {
                        // Ending on false means LinkB2_Unchecked runs and shows the single linked
                        // slider. windowisactive is still false at that point, so that handler
                        // does not copy slider values.
                        LinkB2.IsChecked = true;
                        LinkB2.IsChecked = false;
                        // The flag is raised before the slider write, so SenSlider_ValueChanged
                        // stores the value into both bytes of the stage. If the slider already
                        // holds that value, no change event fires and the bytes are left as they
                        // are.
                        windowisactive = true;
                        this.SenSlider.Value = BProfileData[4];
                    }
                    else
                    {
                        SenSliderGrid.Visibility = Visibility.Visible;
                        SenSlider.Visibility = Visibility.Hidden;
                        XY.Visibility = Visibility.Hidden;
                        // Ending on true means LinkB2_Checked runs and shows the separate X and Y
                        // sliders. The two values are then loaded after the flag is raised.
                        LinkB2.IsChecked = false;
                        LinkB2.IsChecked = true;
                        windowisactive = true;
                        this.SenSliderX.Value = BProfileData[4];
                        this.SenSliderY.Value = BProfileData[3];
                    }
                    break;
                case 1:
                    if (BProfileData[5] == BProfileData[6])
                    {
                        LinkB2.IsChecked = true;
                        LinkB2.IsChecked = false;
                        windowisactive = true;
                        this.SenSlider.Value = BProfileData[6];
                    }
                    else
                    {
                        SenSliderGrid.Visibility = Visibility.Visible;
                        SenSlider.Visibility = Visibility.Hidden;
                        XY.Visibility = Visibility.Hidden;
                        LinkB2.IsChecked = false;
                        LinkB2.IsChecked = true;
                        windowisactive = true;
                        this.SenSliderX.Value = BProfileData[6];
                        this.SenSliderY.Value = BProfileData[5];
                    }
                    break;
                case 2:
                    if (BProfileData[7] == BProfileData[8])
                    {
                        LinkB2.IsChecked = true;
                        LinkB2.IsChecked = false;
                        windowisactive = true;
                        this.SenSlider.Value = BProfileData[8];
                    }
                    else
                    {
                        SenSliderGrid.Visibility = Visibility.Visible;
                        SenSlider.Visibility = Visibility.Hidden;
                        XY.Visibility = Visibility.Hidden;
                        LinkB2.IsChecked = false;
                        LinkB2.IsChecked = true;
                        windowisactive = true;
                        this.SenSliderX.Value = BProfileData[8];
                        this.SenSliderY.Value = BProfileData[7];
                    }
                    break;
                case 3:
                    if (BProfileData[9] == BProfileData[10])
                    {
                        LinkB2.IsChecked = true;
                        LinkB2.IsChecked = false;
                        windowisactive = true;
                        this.SenSlider.Value = BProfileData[9];
                    }
                    else
                    {
                        SenSliderGrid.Visibility = Visibility.Visible;
                        SenSlider.Visibility = Visibility.Hidden;
                        XY.Visibility = Visibility.Hidden;
                        LinkB2.IsChecked = false;
                        LinkB2.IsChecked = true;
                        windowisactive = true;
                        this.SenSliderX.Value = BProfileData[10];
                        this.SenSliderY.Value = BProfileData[9];
                    }
                    break;
            }
            #endregion
        }
        /// <summary>
        /// Fills EEPROM.EEPROMAddress.ProfileData for profile 0-4 from its cached copy, or else
        /// reads 128 bytes from the device one at a time. Each byte's address is i + 256 + 128 ×
        /// profile, sent low byte first: profile 2, byte 5 gives 517, sent as 0x05, 0x02. Each read
        /// is repeated until reply byte 1 is 0xB0 or three attempts are made. When the third
        /// reply is still not 0xB0, ProfileData is set to null and neither the keys nor the cache
        /// are filled.
        /// </summary>
        private void LoadProfileData(byte NowProfile)
        {
            // Profile 0 to 4 selects cache fields Profile1Data to Profile5Data. Any other value
            // skips loading but still runs the LoadKey calls on whatever ProfileData holds.
            switch (NowProfile)
            {
                case 0:
                    if (EEPROM.EEPROMAddress.Profile1Data != null)
                    {
                        // The cache is copied for the length of ProfileData, so the cache must be
                        // at least that long.
                        for (int i = 0; i < EEPROM.EEPROMAddress.ProfileData.Length; i++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile1Data[i];
                        }
                    }
                    else
                    {
                        byte[] ReadCmdData;
                        // ProfileDataTemp receives the same bytes as ProfileData during a device
                        // read, but it is not filled from the cache path.
                        for (int i = 0; i < 128; i++)
                        {
                            byte count = 0;
                            do
                            {
                                // The address is split into two bytes after the 223 command byte.
                                // For example, profile 4, byte 127 gives 127 + 256 + 512 = 895,
                                // which is sent as 127 and 3.
                                MainPage.Functions.SetFeature(new byte[] { 0x00, 223, (byte)(((i) + 256 + (128 * NowProfile)) % 256), (byte)(((i) + 256 + (128 * NowProfile)) / 256) }, MainPage.Define.MouseDevice, 9);
                                ReadCmdData = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                count = (byte)(count + 1);
                            } while (ReadCmdData[1] != 0xb0 && count != (byte)3);
                            // Once the retries are used up, the method returns before the LoadKey
                            // calls and before the cache is written.
                            if (ReadCmdData[1] != 0xb0)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null;
                                return;
                            }
                            // The value comes from position 5 of the reply, and the same byte also
                            // goes to ProfileDataTemp.
                            EEPROM.EEPROMAddress.ProfileData[i] = ReadCmdData[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i] = ReadCmdData[5];
                        }
                    }
                    break;
                // Cases 1 to 4 repeat case 0 and differ only in which cache field they check.
                case 1:
                    if (EEPROM.EEPROMAddress.Profile2Data != null)
                    {
                        for (int i = 0; i < EEPROM.EEPROMAddress.ProfileData.Length; i++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile2Data[i];
                        }
                    }
                    else
                    {
                        byte[] ReadCmdData;
                        for (int i = 0; i < 128; i++)
                        {
                            byte count = 0;
                            do
                            {
                                MainPage.Functions.SetFeature(new byte[] { 0x00, 223, (byte)(((i) + 256 + (128 * NowProfile)) % 256), (byte)(((i) + 256 + (128 * NowProfile)) / 256) }, MainPage.Define.MouseDevice, 9);
                                ReadCmdData = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                count = (byte)(count + 1);
                            } while (ReadCmdData[1] != 0xb0 && count != (byte)3);
                            if (ReadCmdData[1] != 0xb0)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null;
                                return;
                            }
                            EEPROM.EEPROMAddress.ProfileData[i] = ReadCmdData[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i] = ReadCmdData[5];
                        }
                    }
                    break;
                case 2:
                    if (EEPROM.EEPROMAddress.Profile3Data != null)
                    {
                        for (int i = 0; i < EEPROM.EEPROMAddress.ProfileData.Length; i++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile3Data[i];
                        }
                    }
                    else
                    {
                        byte[] ReadCmdData;
                        for (int i = 0; i < 128; i++)
                        {
                            byte count = 0;
                            do
                            {
                                MainPage.Functions.SetFeature(new byte[] { 0x00, 223, (byte)(((i) + 256 + (128 * NowProfile)) % 256), (byte)(((i) + 256 + (128 * NowProfile)) / 256) }, MainPage.Define.MouseDevice, 9);
                                ReadCmdData = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                count = (byte)(count + 1);
                            } while (ReadCmdData[1] != 0xb0 && count != (byte)3);
                            if (ReadCmdData[1] != 0xb0)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null;
                                return;
                            }
                            EEPROM.EEPROMAddress.ProfileData[i] = ReadCmdData[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i] = ReadCmdData[5];
                        }
                    }
                    break;
                case 3:
                    if (EEPROM.EEPROMAddress.Profile4Data != null)
                    {
                        for (int i = 0; i < EEPROM.EEPROMAddress.ProfileData.Length; i++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile4Data[i];
                        }
                    }
                    else
                    {
                        byte[] ReadCmdData;
                        for (int i = 0; i < 128; i++)
                        {
                            byte count = 0;
                            do
                            {
                                MainPage.Functions.SetFeature(new byte[] { 0x00, 223, (byte)(((i) + 256 + (128 * NowProfile)) % 256), (byte)(((i) + 256 + (128 * NowProfile)) / 256) }, MainPage.Define.MouseDevice, 9);
                                ReadCmdData = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                count = (byte)(count + 1);
                            } while (ReadCmdData[1] != 0xb0 && count != (byte)3);
                            if (ReadCmdData[1] != 0xb0)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null;
                                return;
                            }
                            EEPROM.EEPROMAddress.ProfileData[i] = ReadCmdData[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i] = ReadCmdData[5];
                        }
                    }
                    break;
                case 4:
                    if (EEPROM.EEPROMAddress.Profile5Data != null)
                    {
                        for (int i = 0; i < EEPROM.EEPROMAddress.ProfileData.Length; i++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[i] = EEPROM.EEPROMAddress.Profile5Data[i];
                        }
                    }
                    else
                    {
                        byte[] ReadCmdData;
                        for (int i = 0; i < 128; i++)
                        {
                            byte count = 0;
                            do
                            {
                                MainPage.Functions.SetFeature(new byte[] { 0x00, 223, (byte)(((i) + 256 + (128 * NowProfile)) % 256), (byte)(((i) + 256 + (128 * NowProfile)) / 256) }, MainPage.Define.MouseDevice, 9);
                                ReadCmdData = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                count = (byte)(count + 1);
                            } while (ReadCmdData[1] != 0xb0 && count != (byte)3);
                            if (ReadCmdData[1] != 0xb0)
                            {
                                EEPROM.EEPROMAddress.ProfileData = null;
                                return;
                            }
                            EEPROM.EEPROMAddress.ProfileData[i] = ReadCmdData[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[i] = ReadCmdData[5];
                        }
                    }
                    break;
            }
            // Each call passes the five profile bytes at one group's indices, the key index 0 to
            // 8, and the profile number. For example, key 0 uses bytes 19 to 23.
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B1Byte[0]], EEPROM.EEPROMAddress.ProfileData[B1Byte[1]], EEPROM.EEPROMAddress.ProfileData[B1Byte[2]], EEPROM.EEPROMAddress.ProfileData[B1Byte[3]], EEPROM.EEPROMAddress.ProfileData[B1Byte[4]], 0, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B2Byte[0]], EEPROM.EEPROMAddress.ProfileData[B2Byte[1]], EEPROM.EEPROMAddress.ProfileData[B2Byte[2]], EEPROM.EEPROMAddress.ProfileData[B2Byte[3]], EEPROM.EEPROMAddress.ProfileData[B2Byte[4]], 1, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B3Byte[0]], EEPROM.EEPROMAddress.ProfileData[B3Byte[1]], EEPROM.EEPROMAddress.ProfileData[B3Byte[2]], EEPROM.EEPROMAddress.ProfileData[B3Byte[3]], EEPROM.EEPROMAddress.ProfileData[B3Byte[4]], 2, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B4Byte[0]], EEPROM.EEPROMAddress.ProfileData[B4Byte[1]], EEPROM.EEPROMAddress.ProfileData[B4Byte[2]], EEPROM.EEPROMAddress.ProfileData[B4Byte[3]], EEPROM.EEPROMAddress.ProfileData[B4Byte[4]], 3, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B5Byte[0]], EEPROM.EEPROMAddress.ProfileData[B5Byte[1]], EEPROM.EEPROMAddress.ProfileData[B5Byte[2]], EEPROM.EEPROMAddress.ProfileData[B5Byte[3]], EEPROM.EEPROMAddress.ProfileData[B5Byte[4]], 4, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B6Byte[0]], EEPROM.EEPROMAddress.ProfileData[B6Byte[1]], EEPROM.EEPROMAddress.ProfileData[B6Byte[2]], EEPROM.EEPROMAddress.ProfileData[B6Byte[3]], EEPROM.EEPROMAddress.ProfileData[B6Byte[4]], 5, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B7Byte[0]], EEPROM.EEPROMAddress.ProfileData[B7Byte[1]], EEPROM.EEPROMAddress.ProfileData[B7Byte[2]], EEPROM.EEPROMAddress.ProfileData[B7Byte[3]], EEPROM.EEPROMAddress.ProfileData[B7Byte[4]], 6, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B8Byte[0]], EEPROM.EEPROMAddress.ProfileData[B8Byte[1]], EEPROM.EEPROMAddress.ProfileData[B8Byte[2]], EEPROM.EEPROMAddress.ProfileData[B8Byte[3]], EEPROM.EEPROMAddress.ProfileData[B8Byte[4]], 7, NowProfile);
            MainPage.Functions.LoadKey(EEPROM.EEPROMAddress.ProfileData[B9Byte[0]], EEPROM.EEPROMAddress.ProfileData[B9Byte[1]], EEPROM.EEPROMAddress.ProfileData[B9Byte[2]], EEPROM.EEPROMAddress.ProfileData[B9Byte[3]], EEPROM.EEPROMAddress.ProfileData[B9Byte[4]], 8, NowProfile);
            switch (NowProfile)
            {
                case 0:
                    // The cache is sized to ProfileData but only its first 128 bytes are filled. A
                    // later cache hit therefore copies zeros for any positions beyond 127.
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
            }
        }

        /// <summary>
        /// Acts only on message number 255 and two wParam values, each of which reloads all
        /// controls from EEPROM.EEPROMAddress.ProfileData through initData. It returns zero and
        /// leaves handled false, so the message continues to other hooks and the default handling.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (Msg == 255)
            {
                string LPARAM = String.Format("{0:X6}", lParam.ToInt32());
                switch (wParam.ToInt32())
                {
                    // (0xA2 << 8) | 0x03 is 0xA203. Only this value shows the wait cursor while
                    // the reload runs.
                    case ((0xA2 << 8) | 0x03):
                        this.Cursor = Cursors.Wait;
                        initData(EEPROM.EEPROMAddress.ProfileData);
                        this.Cursor = null;
                        break;
                    case ((0xA3 << 8) | 0x03):
                        initData(EEPROM.EEPROMAddress.ProfileData);
                        break;
                    default:
                        break;
                }
            }
            return IntPtr.Zero;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The window handle exists by the time Loaded fires, which is why the hook is added
            // here rather than in the constructor.
            HwndSource source = HwndSource.FromHwnd((new WindowInteropHelper(this)).Handle);
            source.AddHook(new HwndSourceHook(WndProc));
            windowisactive = true;
            // Loaded runs after the constructor's initData, so Apply starts disabled even if
            // control handlers fired during initData had enabled it.
            ApplyB.IsEnabled = false;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Only presses inside the top strip, x below 545 and y below 33 based on the last
                // MouseMove, start a window drag. DragMove throws InvalidOperationException when
                // the left button is no longer down, and that exception is swallowed here.
                if ((WindowMouseXY.X < 545) && WindowMouseXY.Y < 33)
                {
                    DragMove();
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // The position stored here is only as recent as the last MouseMove event over the
            // window.
            WindowMouseXY = Mouse.GetPosition(this);
        }

        private void ApplyB_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover swaps the Apply label's background between the ON and OFF key images. The
            // sender is cast to Label, so these handlers must be attached to Label elements.
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonON.png", UriKind.Absolute), this.Color1);
        }

        private void ApplyB_MouseLeave(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonOFF.png", UriKind.Absolute), this.Color1);
        }

        private void ApplyB_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled stops it from bubbling to ancestor elements.
            e.Handled = true;
        }

        private void CancelB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            MainPage.Define.CommandDelay = 50;
            // Every byte that Apply sent and that differs from ProfileData goes back.
            for (int i = 0; i < BProfileData.Length; i++)
            {
                if (BProfileRawData[i] != EEPROM.EEPROMAddress.ProfileData[i])
                {
                    MainPage.Functions.SetFeature(new byte[] { 0x00, 0xc4, 0x0f, 0x00, (byte)i, EEPROM.EEPROMAddress.ProfileData[i] }, MainPage.Define.MouseDevice, 9);
                }
            }
            // These two reports send the low hex digit of bytes 1 and 2 from ProfileData. For
            // example, 0x2A gives "2A", then "A", then 10.
            MainPage.Functions.SetFeature(new byte[] { 0x00, 0xc5, 0x00, 0x2e, Convert.ToByte(String.Format("{0:X2}", EEPROM.EEPROMAddress.ProfileData[1]).Substring(1, 1), 16) }, MainPage.Define.MouseDevice, 9);
            MainPage.Functions.SetFeature(new byte[] { 0x00, 0xc4, 0x0f, 0x01, Convert.ToByte(String.Format("{0:X2}", EEPROM.EEPROMAddress.ProfileData[2]).Substring(1, 1), 16) }, MainPage.Define.MouseDevice, 9);
            // Setting DialogResult closes the dialog and returns false to ShowDialog.
            DialogResult = false;
        }

        private void OKB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // OK compares against EEPROM.EEPROMAddress.ProfileData, not the raw array, so bytes
            // already sent by Apply are still committed to the shared data and sent again.
            MainPage.Define.CommandDelay = 75;
            for (int i = 0; i < BProfileData.Length; i++)
            {
                if (BProfileData[i] != EEPROM.EEPROMAddress.ProfileData[i])
                {
                    EEPROM.EEPROMAddress.ProfileData[i] = BProfileData[i];
                    // The cache array for MainPage.Define.NowProfile must be non-null here. A
                    // profile number outside 0 to 4 updates ProfileData but no cache.
                    switch (MainPage.Define.NowProfile)
                    {
                        case 0:
                            EEPROM.EEPROMAddress.Profile1Data[i] = BProfileData[i];
                            break;
                        case 1:
                            EEPROM.EEPROMAddress.Profile2Data[i] = BProfileData[i];
                            break;
                        case 2:
                            EEPROM.EEPROMAddress.Profile3Data[i] = BProfileData[i];
                            break;
                        case 3:
                            EEPROM.EEPROMAddress.Profile4Data[i] = BProfileData[i];
                            break;
                        case 4:
                            EEPROM.EEPROMAddress.Profile5Data[i] = BProfileData[i];
                            break;
                        default:
                            break;

                    }
                    // The byte index and the new value follow the fixed prefix 0x00, 0xC4, 0x0F,
                    // 0x00, one report per changed byte.
                    MainPage.Functions.SetFeature(new byte[] { 0x00, 0xc4, 0x0f, 0x00, (byte)i, BProfileData[i] }, MainPage.Define.MouseDevice, 9);
                }
            }
            // After the byte loop, two more reports always follow. One carries the low hex digit
            // of byte 1, and the other carries the current stage taken from the low two bits of
            // byte 2.
            MainPage.Functions.SetFeature(new byte[] { 0x00, 0xc5, 0x00, 0x2e, Convert.ToByte(String.Format("{0:X2}", BProfileData[1]).Substring(1, 1), 16) }, MainPage.Define.MouseDevice, 9);
            string strStage = Convert.ToString(BProfileData[2], 2);
            if (strStage.Length < 8)
            {
                while (strStage.Length < 8)
                {
                    strStage = "0" + strStage;
                }
            }
            // For example, 0x32 pads to "00110010", so "10" sends stage 2.
            MainPage.Functions.SetFeature(new byte[] { 0x00, 0xc4, 0x0f, 0x01, Convert.ToByte(strStage.Substring(6, 2), 2) }, MainPage.Define.MouseDevice, 9);
            MainPage.Define.CommandDelay = 25;
            // CommandDelay is set back to 25 before DialogResult closes the dialog.
            DialogResult = true;
        }

        private void ApplyB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Sends only the bytes that changed since the last Apply or since the data was loaded,
            // and then updates the raw copy. Repeated Apply clicks therefore send only new edits.
            MainPage.Define.CommandDelay = 75;
            for (int i = 0; i < BProfileData.Length; i++)
            {
                if (BProfileData[i] != BProfileRawData[i])
                {
                    // Keeping the raw copy current lets Cancel's comparison find every byte that
                    // has been sent since loading.
                    BProfileRawData[i] = BProfileData[i];
                    MainPage.Functions.SetFeature(new byte[] { 0x00, 0xc4, 0x0f, 0x00, (byte)i, BProfileData[i] }, MainPage.Define.MouseDevice, 9);
                }
            }
            MainPage.Functions.SetFeature(new byte[] { 0x00, 0xc5, 0x00, 0x2e, Convert.ToByte(String.Format("{0:X2}", BProfileData[1]).Substring(1, 1), 16) }, MainPage.Define.MouseDevice, 9);
            string strStage = Convert.ToString(BProfileData[2], 2);
            if (strStage.Length < 8)
            {
                while (strStage.Length < 8)
                {
                    strStage = "0" + strStage;
                }
            }
            // As in OK, the stage report carries the low two bits of byte 2.
            MainPage.Functions.SetFeature(new byte[] { 0x00, 0xc4, 0x0f, 0x01, Convert.ToByte(strStage.Substring(6, 2), 2) }, MainPage.Define.MouseDevice, 9);
            MainPage.Define.CommandDelay = 25;
            // Apply stays disabled until the next control change enables it.
            ApplyB.IsEnabled = false;
        }

        /// <summary>
        /// Rebuilds byte 2 from the chosen stage count. The high nibble becomes the count 1 to 4,
        /// string characters 4 and 5 are kept, and the stage bits are clamped so they never exceed
        /// count minus 1. Tiles beyond the count are hidden.
        /// </summary>
        private void DLEVELS_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string strhh, strll;
            #region CPI ChangeLevel
            strhh = Convert.ToString(BProfileData[2], 2);
            if (strhh.Length < 8)
            {
                while (strhh.Length < 8)
                {
                    strhh = "0" + strhh;
                }
            }
            // strll holds the current stage bits and is what gets passed to UpdateDPIUIValue at
            // the end.
            strll = strhh.Substring(6, 2);
            switch (DLEVELS.SelectedIndex)
            {
                case 0:
                    // A single stage always sets the current stage to 0.
                    strhh = "0001" + strhh.Substring(4, 2) + "00";
                    strll = "00";
                    Panel.SetZIndex(D1, 1);
                    Panel.SetZIndex(D2, 0);
                    Panel.SetZIndex(D3, 0);
                    Panel.SetZIndex(D4, 0);
                    BProfileData[2] = Convert.ToByte(strhh, 2);
                    D1.Visibility = Visibility.Visible;
                    D2.Visibility = Visibility.Hidden;
                    D3.Visibility = Visibility.Hidden;
                    D4.Visibility = Visibility.Hidden;
                    break;
                case 1:
                    // Example: 0x43 is "01000011", with 4 stages and current stage 3. Choosing
                    // index 1 clamps "11" down to "01", giving "00100001", which is 0x21, and D2
                    // goes on top.
                    if (Convert.ToInt32(strll, 2) > 1)
                    {
                        strhh = "0010" + strhh.Substring(4, 2) + "01";
                        strll = "01";
                        Panel.SetZIndex(D1, 0);
                        Panel.SetZIndex(D2, 1);
                        Panel.SetZIndex(D3, 0);
                        Panel.SetZIndex(D4, 0);
                    }
                    else
                    {
                        // A current stage already within the new count is kept, and the z-indexes
                        // stay as they are.
                        strhh = "0010" + strhh.Substring(4, 2) + strll;
                    }
                    BProfileData[2] = Convert.ToByte(strhh, 2);
                    D1.Visibility = Visibility.Visible;
                    D2.Visibility = Visibility.Visible;
                    D3.Visibility = Visibility.Hidden;
                    D4.Visibility = Visibility.Hidden;
                    break;
                case 2:
                    if (Convert.ToInt32(strll, 2) > 2)
                    {
                        strhh = "0011" + strhh.Substring(4, 2) + "10";
                        strll = "10";
                        Panel.SetZIndex(D1, 0);
                        Panel.SetZIndex(D2, 0);
                        Panel.SetZIndex(D3, 1);
                        Panel.SetZIndex(D4, 0);
                    }
                    else
                    {
                        strhh = "0011" + strhh.Substring(4, 2) + strll;
                    }
                    BProfileData[2] = Convert.ToByte(strhh, 2);
                    D1.Visibility = Visibility.Visible;
                    D2.Visibility = Visibility.Visible;
                    D3.Visibility = Visibility.Visible;
                    D4.Visibility = Visibility.Hidden;
                    break;
                case 3:
                    if (Convert.ToInt32(strll, 2) > 3)
                    {
                        strhh = "0100" + strhh.Substring(4, 2) + "11";
                        strll = "11";
                        Panel.SetZIndex(D1, 0);
                        Panel.SetZIndex(D2, 0);
                        Panel.SetZIndex(D3, 0);
                        Panel.SetZIndex(D4, 1);
                    }
                    else
                    {
                        strhh = "0100" + strhh.Substring(4, 2) + strll;
                    }
                    BProfileData[2] = Convert.ToByte(strhh, 2);
                    D1.Visibility = Visibility.Visible;
                    D2.Visibility = Visibility.Visible;
                    D3.Visibility = Visibility.Visible;
                    D4.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
            // Refreshes the text boxes and sliders for the stage that is current after clamping.
            UpdateDPIUIValue(Convert.ToByte(strll, 2));
            #endregion
            // Apply is enabled even when the selection change came from SwitchDPI during initData.
            ApplyB.IsEnabled = true;
        }

        /// <summary>
        /// Move DPI override
        /// </summary>
        private void D1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marks the press handled so it does not bubble to ancestor elements.
            e.Handled = true;
        }

        /// <summary>
        /// //Move DPI
        /// </summary>
        private void D1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Shared by the four stage tiles and called directly by the text box preview handlers.
            // The sender must be a Grid named D1 to D4, and any other name changes only the Apply
            // state. windowisactive is cleared first so the LinkB2 toggles below do not copy
            // slider values.
            windowisactive = false;
            System.Windows.Media.ImageBrush LinkB2IM = LinkB2.Background as System.Windows.Media.ImageBrush;
            string LinkPath2 = LinkB2IM.ImageSource.ToString();
            string strStageHex = String.Format("{0:X2}", BProfileData[2]);
            if (((Grid)sender).Name == "D1")
            {
                Panel.SetZIndex(D1, 1);
                Panel.SetZIndex(D2, 0);
                Panel.SetZIndex(D3, 0);
                Panel.SetZIndex(D4, 0);
                // The high hex digit of byte 2 is kept and the low digit becomes the stage index.
                // For example, 0x32 becomes 0x30 for D1 and 0x33 for D4.
                BProfileData[2] = Convert.ToByte(strStageHex.Substring(0, 1) + "0", 16);
                #region XY GUI TRUE FALSE

                // These toggles follow the same pattern as UpdateDPIUIValue: the stage's bytes
                // decide between the linked and separate sliders, and the value is loaded after
                // the flag is raised.
                if (BProfileData[3] == BProfileData[4])
                {
                    LinkB2.IsChecked = true;
                    LinkB2.IsChecked = false;
                    windowisactive = true;
                    this.SenSlider.Value = BProfileData[4];
                }
                else
                {
                    SenSliderGrid.Visibility = Visibility.Visible;
                    SenSlider.Visibility = Visibility.Hidden;
                    XY.Visibility = Visibility.Hidden;
                    LinkB2.IsChecked = false;
                    LinkB2.IsChecked = true;
                    windowisactive = true;
                    this.SenSliderX.Value = BProfileData[4];
                    this.SenSliderY.Value = BProfileData[3];
                }
                #endregion
            }
            else if (((Grid)sender).Name == "D2")
            {
                Panel.SetZIndex(D1, 0);
                Panel.SetZIndex(D2, 1);
                Panel.SetZIndex(D3, 0);
                Panel.SetZIndex(D4, 0);
                BProfileData[2] = Convert.ToByte(strStageHex.Substring(0, 1) + "1", 16);

                #region XY GUI TRUE FALSE
                if (BProfileData[5] == BProfileData[6])
                {
                    LinkB2.IsChecked = true;
                    LinkB2.IsChecked = false;
                    windowisactive = true;
                    this.SenSlider.Value = BProfileData[6];
                }
                else
                {
                    SenSliderGrid.Visibility = Visibility.Visible;
                    SenSlider.Visibility = Visibility.Hidden;
                    XY.Visibility = Visibility.Hidden;
                    LinkB2.IsChecked = false;
                    LinkB2.IsChecked = true;
                    windowisactive = true;
                    this.SenSliderX.Value = BProfileData[6];
                    this.SenSliderY.Value = BProfileData[5];
                }
                #endregion
            }
            else if (((Grid)sender).Name == "D3")
            {
                Panel.SetZIndex(D1, 0);
                Panel.SetZIndex(D2, 0);
                Panel.SetZIndex(D3, 1);
                Panel.SetZIndex(D4, 0);
                BProfileData[2] = Convert.ToByte(strStageHex.Substring(0, 1) + "2", 16);
                #region XY GUI TRUE FALSE
                if (BProfileData[7] == BProfileData[8])
                {
                    LinkB2.IsChecked = true;
                    LinkB2.IsChecked = false;
                    windowisactive = true;
                    this.SenSlider.Value = BProfileData[8];
                }
                else
                {
                    SenSliderGrid.Visibility = Visibility.Visible;
                    SenSlider.Visibility = Visibility.Hidden;
                    XY.Visibility = Visibility.Hidden;
                    LinkB2.IsChecked = false;
                    LinkB2.IsChecked = true;
                    windowisactive = true;
                    this.SenSliderX.Value = BProfileData[8];
                    this.SenSliderY.Value = BProfileData[7];
                }
                #endregion
            }
            else if (((Grid)sender).Name == "D4")
            {
                Panel.SetZIndex(D1, 0);
                Panel.SetZIndex(D2, 0);
                Panel.SetZIndex(D3, 0);
                Panel.SetZIndex(D4, 1);
                BProfileData[2] = Convert.ToByte(strStageHex.Substring(0, 1) + "3", 16);
                #region XY GUI TRUE FALSE
                if (BProfileData[10] == BProfileData[9])
                {
                    LinkB2.IsChecked = true;
                    LinkB2.IsChecked = false;
                    windowisactive = true;
                    this.SenSlider.Value = BProfileData[10];
                }
                else
                {
                    SenSliderGrid.Visibility = Visibility.Visible;
                    SenSlider.Visibility = Visibility.Hidden;
                    XY.Visibility = Visibility.Hidden;
                    LinkB2.IsChecked = false;
                    LinkB2.IsChecked = true;
                    windowisactive = true;
                    this.SenSliderX.Value = BProfileData[10];
                    this.SenSliderY.Value = BProfileData[9];
                }
                #endregion
            }
            // Clicking the tile that is already current still rewrites byte 2 and enables Apply.
            ApplyB.IsEnabled = true;
        }

        private void SenSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Shared by SenSliderX, SenSliderY and SenSlider, and chosen by the sender's Name. The
            // stage to write is the tile with z-index 1. Nothing is stored while windowisactive is
            // false.
            if (windowisactive)
            {
                // X, Y and XY are null until InitializeComponent creates them, and this handler
                // can fire before then. The rounding assignment that follows re-enters the handler
                // whenever it changes the value.
                if (this.X != null && this.Y != null && this.XY != null)
                {
                    ((Slider)sender).Value = Convert.ToInt32(((Slider)sender).Value);
                    if (((Slider)sender).Name == "SenSliderX")
                    {
                        // The value label moves 2 pixels per step. For example, a value of 16
                        // places X at left 11 + 15 × 2 = 41 and shows "1600".
                        X.Margin = new Thickness(11 + ((((Slider)sender).Value - 1) * (2)), 4, 0, 0);
                        X.Content = (((Slider)sender).Value * 100).ToString();
                        // X values go to the even byte of the current stage's pair: 4, 6, 8 or 10.
                        if (Panel.GetZIndex(D1) == 1)
                        {
                            // CPI X Data
                            T1X.Text = X.Content.ToString();
                            BProfileData[4] = (byte)(((Slider)sender).Value);
                        }
                        else if (Panel.GetZIndex(D2) == 1)
                        {
                            // CPI X Data
                            T2X.Text = X.Content.ToString();
                            BProfileData[6] = (byte)(((Slider)sender).Value);
                        }
                        else if (Panel.GetZIndex(D3) == 1)
                        {
                            // CPI X Data
                            T3X.Text = X.Content.ToString();
                            BProfileData[8] = (byte)(((Slider)sender).Value);
                        }
                        else if (Panel.GetZIndex(D4) == 1)
                        {
                            // CPI X Data
                            T4X.Text = X.Content.ToString();
                            BProfileData[10] = (byte)(((Slider)sender).Value);
                        }
                    }
                    else if (((Slider)sender).Name == "SenSliderY")
                    {
                        Y.Margin = new Thickness(11 + ((((Slider)sender).Value - 1) * (2)), 33, 0, 0);
                        Y.Content = (((Slider)sender).Value * 100).ToString();
                        // Y values go to the odd byte of the current stage's pair: 3, 5, 7 or 9.
                        if (Panel.GetZIndex(D1) == 1)
                        {
                            // CPI Y Data
                            T1Y.Text = Y.Content.ToString();
                            BProfileData[3] = (byte)(((Slider)sender).Value);
                        }
                        else if (Panel.GetZIndex(D2) == 1)
                        {
                            // CPI Y Data
                            T2Y.Text = Y.Content.ToString();
                            BProfileData[5] = (byte)(((Slider)sender).Value);
                        }
                        else if (Panel.GetZIndex(D3) == 1)
                        {
                            // CPI Y Data
                            T3Y.Text = Y.Content.ToString();
                            BProfileData[7] = (byte)(((Slider)sender).Value);
                        }
                        else if (Panel.GetZIndex(D4) == 1)
                        {
                            // CPI Y Data
                            T4Y.Text = Y.Content.ToString();
                            BProfileData[9] = (byte)(((Slider)sender).Value);
                        }
                    }
                    else if (((Slider)sender).Name == "SenSlider")
                    {
                        // The linked slider's label starts at 80 and moves 2 pixels per step.
                        XY.Margin = new Thickness(80 + ((((Slider)sender).Value - 1) * (2)), 214, 0, 0);
                        XY.Content = (((Slider)sender).Value * 100).ToString();
                        if (Panel.GetZIndex(D1) == 1)
                        {
                            // CPI XY Data
                            T1XY.Text = XY.Content.ToString();
                            // A linked value writes both bytes of the stage, which makes them
                            // equal. UpdateDPIUIValue uses that equality to show this stage as
                            // linked.
                            BProfileData[3] = (byte)(((Slider)sender).Value);
                            BProfileData[4] = (byte)(((Slider)sender).Value);
                        }
                        else if (Panel.GetZIndex(D2) == 1)
                        {
                            // CPI XY Data
                            T2XY.Text = XY.Content.ToString();
                            BProfileData[5] = (byte)(((Slider)sender).Value);
                            BProfileData[6] = (byte)(((Slider)sender).Value);
                        }
                        else if (Panel.GetZIndex(D3) == 1)
                        {
                            // CPI XY Data
                            T3XY.Text = XY.Content.ToString();
                            BProfileData[7] = (byte)(((Slider)sender).Value);
                            BProfileData[8] = (byte)(((Slider)sender).Value);
                        }
                        else if (Panel.GetZIndex(D4) == 1)
                        {
                            // CPI XY Data
                            T4XY.Text = XY.Content.ToString();
                            BProfileData[9] = (byte)(((Slider)sender).Value);
                            BProfileData[10] = (byte)(((Slider)sender).Value);
                        }
                    }
                }
                // Apply is enabled even when the labels were null and nothing was stored.
                ApplyB.IsEnabled = true;
            }
        }

        private void P125_Checked(object sender, RoutedEventArgs e)
        {
            // Shared by the four rate buttons and the two sensor buttons, and chosen by Name.
            // IsActive is false while the window is not yet shown, so the radio buttons initData
            // checks during construction do not rewrite bytes 0 and 1.
            if (IsActive)
            {
                string str = Convert.ToString(BProfileData[0], 2);
                if (str.Length < 8)
                {
                    while (str.Length < 8)
                    {
                        str = "0" + str;
                    }
                }
                if (((RadioButton)sender).Name == "P125")
                {
                    // The high nibble is kept and the low nibble gets the one-hot rate code read
                    // back by initData. For example, 0x31 with P125 becomes "00111000", which is
                    // 0x38.
                    BProfileData[0] = Convert.ToByte(str.Substring(0, 4) + "1000", 2);
                }
                else if (((RadioButton)sender).Name == "P250")
                {
                    BProfileData[0] = Convert.ToByte(str.Substring(0, 4) + "0100", 2);
                }
                else if (((RadioButton)sender).Name == "P500")
                {
                    BProfileData[0] = Convert.ToByte(str.Substring(0, 4) + "0010", 2);
                }
                else if (((RadioButton)sender).Name == "P1000")
                {
                    BProfileData[0] = Convert.ToByte(str.Substring(0, 4) + "0001", 2);
                }
                else if (((RadioButton)sender).Name == "SON")
                {
                    str = Convert.ToString(BProfileData[1], 2);
                    if (str.Length < 8)
                    {
                        while (str.Length < 8)
                        {
                            str = "0" + str;
                        }
                    }
                    // The concatenated pieces are characters 1 to 7, so only the top bit is
                    // cleared. For example, 0x8A becomes 0x0A.
                    BProfileData[1] = Convert.ToByte("0" + str.Substring(1, 3) + str.Substring(4, 4), 2);
                }
                else if (((RadioButton)sender).Name == "SOFF")
                {
                    // Turning the sensor off needs confirmation from the modal warning, which is
                    // owned by this window.
                    Warning.Warning warning = new Warning.Warning("Warning!", "Turning OFF the sensor will disable current mouse movement. Ensure you have another mouse before disabling.");
                    warning.Owner = this;
                    warning.ShowDialog();
                    if (warning.DialogResult == true)
                    {
                        str = Convert.ToString(BProfileData[1], 2);
                        if (str.Length < 8)
                        {
                            while (str.Length < 8)
                            {
                                str = "0" + str;
                            }
                        }
                        // Confirmation sets the top bit and keeps the other seven bits.
                        BProfileData[1] = Convert.ToByte("1" + str.Substring(1, 3) + str.Substring(4, 4), 2);
                    }
                    else
                    {
                        // When the warning is not confirmed, SON is checked again and the byte is
                        // left as it was.
                        SON.IsChecked = true;
                    }
                }
                ApplyB.IsEnabled = true;
            }
        }

        /// <summary>
        /// BProfileData is null during InitializeComponent, when this can already fire. Apply is
        /// enabled either way.
        /// </summary>
        private void LiftOFFSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (BProfileData != null)
            {
                string strLIF = Convert.ToString(BProfileData[1], 2);
                if (strLIF.Length < 8)
                {
                    while (strLIF.Length < 8)
                    {
                        strLIF = "0" + strLIF;
                    }
                }
                // Assigning the rounded value re-enters this handler whenever rounding changes the
                // value.
                LiftOFFSlider.Value = Convert.ToInt16(LiftOFFSlider.Value);
                // The first two characters of the old byte are kept, and the slider value plus 32
                // goes through Converttobinary and is appended. For example, slider 10 passes 42.
                BProfileData[1] = Convert.ToByte(strLIF.Substring(0, 2) + MainPage.Functions.Converttobinary((byte)(LiftOFFSlider.Value + 32)), 2);
            }
            ApplyB.IsEnabled = true;
        }

        private void T1X_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key other than the top-row and numeric-pad digits is marked handled.
            if (e.Key != Key.D0 && e.Key != Key.D1 && e.Key != Key.D2 && e.Key != Key.D3 && e.Key != Key.D4 && e.Key != Key.D5 && e.Key != Key.D6 && e.Key != Key.D7 && e.Key != Key.D8 && e.Key != Key.D9
                && e.Key != Key.NumPad0 && e.Key != Key.NumPad1 && e.Key != Key.NumPad2 && e.Key != Key.NumPad3 && e.Key != Key.NumPad4 && e.Key != Key.NumPad5 && e.Key != Key.NumPad6 && e.Key != Key.NumPad7 && e.Key != Key.NumPad8 && e.Key != Key.NumPad9)
            {
                e.Handled = true;
            }
        }

        private void T1X_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Shared by the X and Y boxes of every stage. Text is cut to five characters, values
            // over 16000 become "16000", and text that does not parse becomes "100". Each rewrite
            // re-enters this handler with the new text.
            if (((TextBox)sender).Text.Length > 5)
            {
                ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(5);
            }
            try
            {
                if (Convert.ToInt32(((TextBox)sender).Text) <= 16000)
                {
                }
                else
                {
                    ((TextBox)sender).Text = "16000";
                }
            }
            catch (SystemException)
            {
                ((TextBox)sender).Text = "100";
            }

            // The value is passed on only when windowisactive is set, so text that
            // UpdateDPIUIValue writes leaves the sliders alone.
            if (windowisactive)
            {
                // Any box whose Name contains "X" drives SenSliderX, and all others drive
                // SenSliderY. The slider then stores the value into the current stage chosen by
                // z-index.
                if (((TextBox)sender).Name.Contains("X"))
                {
                    #region X
                    try
                    {
                        // Integer division drops the last two digits. For example, "1650" moves
                        // the slider to 16.
                        SenSliderX.Value = Convert.ToInt32(((TextBox)sender).Text) / 100;
                    }
                    catch (SystemException)
                    {
                    }
                    #endregion
                }
                else
                {
                    #region Y
                    try
                    {
                        SenSliderY.Value = Convert.ToInt32(((TextBox)sender).Text) / 100;
                    }
                    catch (SystemException)
                    {
                    }
                    #endregion
                }
            }
            ((TextBox)sender).Select(((TextBox)sender).Text.Length, 0);
        }

        private void T1X_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking a box whose stage is not current first runs the tile handler with that
            // stage's Grid as sender, so edits land in that stage. Focus is then returned to the
            // box. The other three handlers do the same for D2 to D4.
            if (Panel.GetZIndex(D1) == 0)
            {
                D1_MouseLeftButtonUp(D1, e);
                ((Control)sender).Focus();
            }
        }

        private void T2X_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Panel.GetZIndex(D2) == 0)
            {
                D1_MouseLeftButtonUp(D2, e);
                ((Control)sender).Focus();
            }
        }

        private void T3X_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Panel.GetZIndex(D3) == 0)
            {
                D1_MouseLeftButtonUp(D3, e);
                ((Control)sender).Focus();
            }
        }

        private void T4X_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Panel.GetZIndex(D4) == 0)
            {
                D1_MouseLeftButtonUp(D4, e);
                ((Control)sender).Focus();
            }
        }

        /// <summary>
        /// Applies the same length, 16000 cap and "100" fallback as the separate boxes, but drives
        /// the linked slider.
        /// </summary>
        private void T1XY_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (((TextBox)sender).Text.Length > 5)
            {
                ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(5);
            }
            try
            {
                if (Convert.ToInt32(((TextBox)sender).Text) <= 16000)
                {
                }
                else
                {
                    ((TextBox)sender).Text = "16000";
                }
            }
            catch (SystemException)
            {
                ((TextBox)sender).Text = "100";
            }

            if (windowisactive)
            {
                try
                {
                    // For example, "3200" moves SenSlider to 32, which writes 32 to both bytes of
                    // the current stage.
                    SenSlider.Value = Convert.ToInt32(((TextBox)sender).Text) / 100;
                }
                catch (SystemException)
                {
                }
            }
            ((TextBox)sender).Select(((TextBox)sender).Text.Length, 0);
        }

        /// <summary>
        /// Shows the separate X and Y sliders and, for the current stage only, the X and Y boxes in
        /// place of the XY box.
        /// </summary>
        private void LinkB2_Checked(object sender, RoutedEventArgs e)
        {
            SenSliderGrid.Visibility = Visibility.Visible;
            SenSlider.Visibility = Visibility.Hidden;
            XY.Visibility = Visibility.Hidden;
            if (windowisactive)
            {
                // Only when windowisactive is set, both sliders start from the linked value. Their
                // change handlers then write that value into both bytes of the stage.
                SenSliderX.Value = SenSlider.Value;
                SenSliderY.Value = SenSlider.Value;
            }
            if (Panel.GetZIndex(D1) == 1)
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
            else if (Panel.GetZIndex(D2) == 1)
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
            else if (Panel.GetZIndex(D3) == 1)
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
            else if (Panel.GetZIndex(D4) == 1)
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
            ApplyB.IsEnabled = true;
        }

        /// <summary>
        /// Shows the linked slider and, for the current stage, the XY box.
        /// </summary>
        private void LinkB2_Unchecked(object sender, RoutedEventArgs e)
        {
            SenSliderGrid.Visibility = Visibility.Hidden;
            SenSlider.Visibility = Visibility.Visible;
            XY.Visibility = Visibility.Visible;
            if (windowisactive)
            {
                #region CutSliderValue
                // A SenSlider change event is needed so both bytes are written from the X value.
                // If SenSlider already equals X, assigning the same value raises no event, so the
                // branches below move the value one step away and back. For example, with
                // SenSlider 16, X 16 and Y 20, the slider steps to 17 and back to 16, and both
                // bytes become 16.
                if (SenSlider.Value != SenSliderX.Value)
                {
                    SenSlider.Value = SenSliderX.Value;
                }
                else if (SenSlider.Value == SenSlider.Minimum)
                {
                    // At the minimum the step goes up, because a step down would stay clamped and
                    // raise no change.
                    SenSlider.Value = SenSlider.Value + 1;
                    SenSlider.Value = SenSliderX.Value;
                }
                else if (SenSlider.Value == SenSlider.Maximum)
                {
                    // At the maximum the step goes down for the same reason.
                    SenSlider.Value = SenSlider.Value - 1;
                    SenSlider.Value = SenSliderX.Value;
                }
                else
                {
                    SenSlider.Value = SenSlider.Value + 1;
                    SenSlider.Value = SenSliderX.Value;
                }
                #endregion
            }

            if (Panel.GetZIndex(D1) == 1)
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
            else if (Panel.GetZIndex(D2) == 1)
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
            else if (Panel.GetZIndex(D3) == 1)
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
            else if (Panel.GetZIndex(D4) == 1)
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
            ApplyB.IsEnabled = true;
        }

        private void T1X_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }

        /// <summary>
        /// IsActive is false during construction, so the value initData sets is not written back.
        /// Assigning the rounded value re-enters this handler whenever rounding changes the value.
        /// </summary>
        private void ASlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (IsActive)
            {
                ASlider.Value = Math.Round(ASlider.Value, 0);
                string str = Convert.ToString(BProfileData[0], 2);
                if (str.Length < 8)
                {
                    while (str.Length < 8)
                    {
                        str = "0" + str;
                    }
                }
                // The slider value in binary becomes the high bits and the low nibble of byte 0 is
                // kept. For example, slider 3 with 0x31 gives "11" + "0001", which is 0x31.
                BProfileData[0] = Convert.ToByte(Convert.ToString((int)ASlider.Value, 2) + str.Substring(4, 4), 2);
                // Byte 1 also goes through SetbinaryBit, so each angle change updates two bytes.
                BProfileData[1] = MainPage.Functions.SetbinaryBit(BProfileData[1], 1, "1");
                ApplyB.IsEnabled = true;
            }
        }

        /// <summary>
        /// Opacity returns to 1 on activation, unless the first owned window exists and has no
        /// DialogResult yet. An exception while reading it also restores 1.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            if (this.OwnedWindows.Count > 0)
            {
                try
                {
                    if (this.OwnedWindows[0].DialogResult.HasValue == true)
                    {
                        this.Opacity = 1;
                    }
                }
                catch (Exception)
                {
                    this.Opacity = 1;
                }

            }
            else
            {
                this.Opacity = 1;
            }

        }

        /// <summary>
        /// Stores the rounded ripple value in the last byte of the array. This is skipped while the
        /// window is not active, so initData's assignment is not written back.
        /// </summary>
        private void BSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (IsActive)
            {
                BSlider.Value = Math.Round(BSlider.Value, 0);
                BProfileData[BProfileData.Length - 1] = (byte)BSlider.Value;
                ApplyB.IsEnabled = true;
            }
        }
    }
}
