/*
 * Edits the lighting of two zones, Wheel and Left, in a private copy of a profile byte array, and
 * sends every change to the mouse at once as a preview. For each zone one byte holds the speed in
 * its high hex digit and the mode in its low digit (0 off, 1 static, 2 pulse, 4 spectrum),
 * followed by three RGB bytes: byte 11 with 12..14 for Wheel, and byte 15 with 16..18 for Left.
 * The mode buttons, the hex and decimal text boxes, the hue slider and the colour square all write
 * into Data, and each edit sends bytes 11..18 through SetFeature. OK copies Data into
 * EEPROM.EEPROMAddress.ProfileData, Cancel resends the stored bytes, and a timer animates the
 * pulse and spectrum previews on the zone buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace PritaTix.WindowControl.WirelessLevel10M
{
    /// <summary>
    /// LightOption.xaml 的互動邏輯
    /// </summary>
    public partial class LightOption : Window
    {
        /// <summary>
        /// Last mouse position inside the window. Window_MouseMove updates it on every move, and
        /// the drag handler reads it to allow dragging only from the top strip.
        /// </summary>
        Point WindowMouseXY = new Point(0, 0);
        /// <summary>
        /// Data is the working copy that every control edits and that is sent to the device.
        /// RawData keeps the bytes as loaded, and after loading only WndProc's 0xA303 message
        /// changes it.
        /// </summary>
        byte[] Data, RawData;
        /// <summary>
        /// White brush passed as the colour argument to every LabelSet.BackGround call that takes
        /// one.
        /// </summary>
        SolidColorBrush Color1 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
        /// <summary>
        /// Offset added to every profile index. initData sets it to 0, so "11 + BaseAddress" means
        /// Data[11].
        /// </summary>
        int BaseAddress;
        /// <summary>
        /// Animation state for the timer. LEDCount ramps 0→62→0 and sets the brightness factor
        /// LEDCount / 62. LEDLoop (0..5) picks which colour channel the spectrum preview is moving.
        /// </summary>
        byte LEDCount, LEDLoop;
        const double timebase = 2.0;
        /// <summary>
        /// Hue square painted by slider_ValueChanged and read back pixel by pixel by the colorbg
        /// handlers. FindColorPoint recomputes the same formula instead of reading it.
        /// </summary>
        System.Drawing.Bitmap ColorBitmap1 = new System.Drawing.Bitmap(168, 168);
        /// <summary>
        /// 217 RGB triples, one per hue slider step, stored as R, G, B at n*3, n*3+1 and n*3+2.
        /// </summary>
        byte[] colorarray = new byte[217 * 3];
        /// <summary>
        /// Drives the preview animation. Window_Loaded starts it, Window_Closing stops it, and
        /// every tick resets its interval.
        /// </summary>
        DispatcherTimer ShowLEDMode = new DispatcherTimer();
        /// <summary>
        /// Direction of the LEDCount ramp. It flips when LEDCount reaches 62 and again when it
        /// reaches 0.
        /// </summary>
        bool LedRising = true;

        /// <summary>
        /// Frees the GDI bitmap handle that GetHbitmap returns in slider_ValueChanged. Without this
        /// call, every hue change would leave a handle allocated.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Builds the dialog from a profile array that it copies rather than keeps. The caller's
        /// bytes change only through ProfileData, on OK.
        /// </summary>
        public LightOption(byte[] Profile)
        {
            InitializeComponent();
            // The tick handler is attached here, but the timer starts only in Window_Loaded, so
            // the preview runs only once the window is loaded.
            ShowLEDMode.Tick += new EventHandler(ShowLEDMode_Tick);
            // colorarray must be filled before initData, because initData → initWheel →
            // FindColorPoint searches it, and setting slider.Value repaints from it. The loop
            // samples row 2 of colorbar at columns 0..216, so that image must be at least 217
            // pixels wide and 3 high.
            for (int i = 0; i < 217; i++)
            {
                colorarray[i * 3] = PritaTix.Properties.Resources.colorbar.GetPixel(i, 2).R;
                colorarray[i * 3 + 1] = PritaTix.Properties.Resources.colorbar.GetPixel(i, 2).G;
                colorarray[i * 3 + 2] = PritaTix.Properties.Resources.colorbar.GetPixel(i, 2).B;
            }
            // Passes MainG's children to the shared PathUIString helper before the profile values
            // are shown.
            PathUIString();
            initData(Profile);                
        }

        void PathUIString()
        {
            MainPage.Functions.PathUIString(MainG.Children);
        }

        /// <summary>
        /// Called on each timer step. It redraws both zones' previews from their mode digits, then
        /// advances the shared animation counters, so both zones pulse and cycle in step.
        /// </summary>
        void ShowLEDMode_Tick(object sender, EventArgs e)
        {
            // The interval is reread from SpeedSlider on every tick, so a speed change takes
            // effect on the next step. For example, slider 5 gives 50 ms per step, and one full
            // ramp up and down of 124 steps takes 6.2 s.
            ShowLEDMode.Interval = new TimeSpan(0, 0, 0, 0, (int)(SpeedSlider.Value * 10)); ;
            int mode;
            // Takes the low hex digit of the mode byte: 0x52 formats as "52", Substring(1,1) is
            // "2", so the mode is 2 (pulse). Modes other than 0, 1, 2 and 4 leave the previews as
            // they are.
            mode = Convert.ToInt32(string.Format("{0:X2}", Data[11 + BaseAddress]).Substring(1, 1), 16);
            switch (mode)
            {
                case 0x00:
                    Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    break;
                case 0x01:
                    Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]));
                    WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]));
                    break;
                case 0x02:
                    // Pulse scales the stored colour by LEDCount / 62, which never exceeds 1.0, so
                    // the cast stays within a byte. For example, at LEDCount 31 a stored 200
                    // becomes 100.
                    Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)(Data[12 + BaseAddress] * (LEDCount / 62.0)), (byte)(Data[13 + BaseAddress] * (LEDCount / 62.0)), (byte)(Data[14 + BaseAddress] * (LEDCount / 62.0))));
                    WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)(Data[12 + BaseAddress] * (LEDCount / 62.0)), (byte)(Data[13 + BaseAddress] * (LEDCount / 62.0)), (byte)(Data[14 + BaseAddress] * (LEDCount / 62.0))));
                    break;
                case 0x04:
                    // The six phases step round the hue circle by moving one channel at a time.
                    // Phase 0 raises blue over red (red→magenta), 1 lowers red (→blue), 2 raises
                    // green (→cyan), 3 lowers blue (→green), 4 raises red (→yellow), and 5 lowers
                    // green (back to red).
                    switch (LEDLoop)
                    {
                        case 0x00:
                            Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 0, (byte)(255 * (LEDCount / 62.0))));
                            WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 0, (byte)(255 * (LEDCount / 62.0))));
                            break;
                        case 0x01:
                            Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)(255 * (LEDCount / 62.0)), 0, 255));
                            WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)(255 * (LEDCount / 62.0)), 0, 255));
                            break;
                        case 0x02:
                            Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, (byte)(255 * (LEDCount / 62.0)), 255));
                            WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, (byte)(255 * (LEDCount / 62.0)), 255));
                            break;
                        case 0x03:
                            Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 255, (byte)(255 * (LEDCount / 62.0))));
                            WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 255, (byte)(255 * (LEDCount / 62.0))));
                            break;
                        case 0x04:
                            Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)(255 * (LEDCount / 62.0)), 255, 0));
                            WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)(255 * (LEDCount / 62.0)), 255, 0));
                            break;
                        case 0x05:
                            Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, (byte)(255 * (LEDCount / 62.0)), 0));
                            WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, (byte)(255 * (LEDCount / 62.0)), 0));
                            break;
                    }
                    break;
            }

            // Same decoding for the Left zone's byte 15. It drives Left and LeftB with the same
            // LEDCount and LEDLoop as the Wheel zone.
            mode = Convert.ToInt32(string.Format("{0:X2}", Data[15 + BaseAddress]).Substring(1, 1), 16);
            switch (mode)
            {
                case 0x00:
                    Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    break;
                case 0x01:
                    Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]));
                    LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]));
                    break;
                case 0x02:
                    Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)(Data[16 + BaseAddress] * (LEDCount / 62.0)), (byte)(Data[17 + BaseAddress] * (LEDCount / 62.0)), (byte)(Data[18 + BaseAddress] * (LEDCount / 62.0))));
                    LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)(Data[16 + BaseAddress] * (LEDCount / 62.0)), (byte)(Data[17 + BaseAddress] * (LEDCount / 62.0)), (byte)(Data[18 + BaseAddress] * (LEDCount / 62.0))));
                    break;
                case 0x04:
                    switch (LEDLoop)
                    {
                        case 0x00:
                            Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 0, (byte)(255 * (LEDCount / 62.0))));
                            LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 0, (byte)(255 * (LEDCount / 62.0))));
                            break;
                        case 0x01:
                            Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)(255 * (LEDCount / 62.0)), 0, 255));
                            LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)(255 * (LEDCount / 62.0)), 0, 255));
                            break;
                        case 0x02:
                            Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, (byte)(255 * (LEDCount / 62.0)), 255));
                            LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, (byte)(255 * (LEDCount / 62.0)), 255));
                            break;
                        case 0x03:
                            Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 255, (byte)(255 * (LEDCount / 62.0))));
                            LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 255, (byte)(255 * (LEDCount / 62.0))));
                            break;
                        case 0x04:
                            Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)(255 * (LEDCount / 62.0)), 255, 0));
                            LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)(255 * (LEDCount / 62.0)), 255, 0));
                            break;
                        case 0x05:
                            Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, (byte)(255 * (LEDCount / 62.0)), 0));
                            LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, (byte)(255 * (LEDCount / 62.0)), 0));
                            break;
                    }
                    break;
            }

            // Phases change at the turning points and are checked before LEDCount moves. Even
            // phases end when a rising ramp reaches 61, and odd phases end when a falling ramp
            // reaches 0, so even phases always run on rising brightness and odd ones on falling.
            // For example, phase 0 at 61 switches to 1, LEDCount becomes 62 and starts falling,
            // and phase 1 then runs from 62 down to 0.
            switch (LEDLoop)
            {
                case 0x00:
                case 0x02:
                case 0x04:
                    if (LEDCount == 61)
                        LEDLoop++;
                    break;
                case 0x01:
                case 0x03:
                    if (LEDCount == 0)
                        LEDLoop++;
                    break;
                // Phase 5 wraps to 0 instead of counting on, which keeps LEDLoop within 0..5 as
                // the inner switches expect.
                case 0x05:
                    if (LEDCount == 0)
                        LEDLoop = 0x00;
                    break;
            }

            // The end values are reached inside this step and drawn on the next tick. So both full
            // brightness (62, factor 1.0) and black (0) each appear for one step before the ramp
            // turns.
            if (LedRising)
            {
                LEDCount++;
                if (LEDCount > 61)
                {
                    LedRising = false;
                    return;
                }
            }
            else
            {
                LEDCount--;
                if (LEDCount == 0)
                {
                    LedRising = true;
                    return;
                }
            }
        }

        void initData(byte[] Profile)
        {
            // The array holds only the current profile's block at 0..127, so its lighting bytes
            // are at 11..18 whatever the profile number. Profile must hold at least 19 bytes.
            BaseAddress = 0;
            Data = new byte[Profile.Length];
            RawData = new byte[Profile.Length];
            // Copied element by element into fresh arrays, so later edits never reach Profile
            // itself.
            for (int i = 0; i < Data.Length; i++)
            {
                Data[i] = Profile[i];
                RawData[i] = Profile[i];
            }
            int mode1;
            // Paints both zone previews from their mode digits. Unlike the timer, pulse shows the
            // stored colour at full brightness here.
            mode1 = Convert.ToInt32(string.Format("{0:X2}", Data[11 + BaseAddress]).Substring(1, 1), 16);

            switch (mode1)
            {
                case 0x00:
                    Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    break;
                case 0x01:
                    Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]));
                    WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]));
                    break;
                case 0x02:
                    Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]));
                    WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]));
                    break;
                case 0x04:
                    // Spectrum paints the Wheel preview with the WheelSP image and leaves WheelB's
                    // background as it was.
                    MainPage.LabelSet.BackGround(Wheel, new Uri("pack://application:,,,/Resources/L10MAIR/WheelSP.png", UriKind.Absolute), Color1);
                    break;
            }

            mode1 = Convert.ToInt32(string.Format("{0:X2}", Data[15 + BaseAddress]).Substring(1, 1), 16);

            switch (mode1)
            {
                case 0x00:
                    Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    break;
                case 0x01:
                    Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]));
                    LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]));
                    break;
                case 0x02:
                    Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]));
                    LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]));
                    break;
                case 0x04:
                    MainPage.LabelSet.BackGround(Left, new Uri("pack://application:,,,/Resources/L10MAIR/LeftSP.png", UriKind.Absolute), Color1);
                    break;
            }
            //工作模式設定:Off, Static, Pulse, Spectrum
            switch (Convert.ToInt32(string.Format("{0:X2}", Data[11 + BaseAddress]).Substring(1, 1), 16))
            {
                // The mode buttons follow the Wheel zone only. A digit outside 0, 1, 2 and 4 (for
                // example 3) selects Static.
                case 0x00:
                    Off.IsChecked = true;
                    break;
                case 0x01:
                    StaticR.IsChecked = true;
                    break;
                case 0x02:
                    PulseR.IsChecked = true;
                    break;
                case 0x04:
                    SpectrumR.IsChecked = true;
                    break;
                default:
                    StaticR.IsChecked = true;
                    break;
            }
            // Loads the Wheel zone into the shared colour, speed and text controls, so the panel
            // opens on Wheel.
            initWheel();
        }

        /// <summary>
        /// Loads the Wheel zone into the shared editing controls. FindColorPoint first moves the
        /// hue slider and marker to the stored colour, then the mode digit decides which button,
        /// preview, speed and hex text are shown. Assigning RGBText.Text goes through
        /// RGBText_TextChanged and PathColor, which write the shown colour back and send bytes
        /// 11..18.
        /// </summary>
        void initWheel()
        {
            // Runs in every mode, Off and Spectrum included, so the hue slider always follows the
            // stored Wheel colour.
            FindColorPoint(Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]);
            switch (Convert.ToInt32(string.Format("{0:X2}", Data[11 + BaseAddress]).Substring(1, 1), 16))
            {
                case 0x00:
                    Off.IsChecked = true;
                    Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    // Off shows "000000" in the hex box. The stored RGB bytes in Data are not
                    // cleared here.
                    RGBText.Text = string.Format("{0:X2}", 0) + string.Format("{0:X2}", 0) + string.Format("{0:X2}", 0);
                    break;
                case 0x01:
                    StaticR.IsChecked = true;
                    Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]));
                    WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]));
                    RGBText.Text = string.Format("{0:X2}", Data[12 + BaseAddress]) + string.Format("{0:X2}", Data[13 + BaseAddress]) + string.Format("{0:X2}", Data[14 + BaseAddress]);
                    break;
                case 0x02:
                    // The speed is the high hex digit: 0x52 formats as "52", whose first character
                    // "5" gives slider 5.
                    SpeedSlider.Value = Convert.ToByte(string.Format("{0:X2}", Data[11 + BaseAddress + 0]).Substring(0, 1), 16);
                    Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]));
                    WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]));
                    // The Sec label is derived from the speed: above 8 adds 4, above 4 adds 3,
                    // above 1 adds 2, otherwise adds 1. So slider 9 shows 13, slider 5 shows 8 and
                    // slider 1 shows 2.
                    if (SpeedSlider.Value > 8) Sec.Content = SpeedSlider.Value + 4;
                    else if (SpeedSlider.Value > 4) Sec.Content = SpeedSlider.Value + 3;
                    else if (SpeedSlider.Value > 1) Sec.Content = SpeedSlider.Value + 2;
                    else Sec.Content = SpeedSlider.Value + 1;
                    RGBText.Text = string.Format("{0:X2}", Data[12 + BaseAddress]) + string.Format("{0:X2}", Data[13 + BaseAddress]) + string.Format("{0:X2}", Data[14 + BaseAddress]);
                    PulseR.IsChecked = true;
                    break;
                case 0x04:
                    MainPage.LabelSet.BackGround(Wheel, new Uri("pack://application:,,,/Resources/L10MAIR/WheelSP.png", UriKind.Absolute), Color1);
                    // Spectrum shows the image and the speed but leaves RGBText unchanged, since
                    // the spectrum preview ignores the stored colour.
                    SpeedSlider.Value = Convert.ToByte(string.Format("{0:X2}", Data[11 + BaseAddress + 0]).Substring(0, 1), 16);
                    SpectrumR.IsChecked = true;
                    break;
                default:
                    StaticR.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// Mirror of initWheel for the Left zone, using mode byte 15 and colour bytes 16..18. It
        /// runs when LeftB is selected or when a Left edit needs the panel reloaded.
        /// </summary>
        void initLeft()
        {
            FindColorPoint(Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]);
            switch (Convert.ToInt32(string.Format("{0:X2}", Data[15 + BaseAddress]).Substring(1, 1), 16))
            {
                case 0x00:
                    Off.IsChecked = true;
                    Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    RGBText.Text = string.Format("{0:X2}", 0) + string.Format("{0:X2}", 0) + string.Format("{0:X2}", 0);
                    break;
                case 0x01:
                    StaticR.IsChecked = true;
                    Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]));
                    LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]));
                    RGBText.Text = string.Format("{0:X2}", Data[16 + BaseAddress]) + string.Format("{0:X2}", Data[17 + BaseAddress]) + string.Format("{0:X2}", Data[18 + BaseAddress]);
                    break;
                case 0x02:
                    // Same high-digit speed decoding as for Wheel, read from byte 15.
                    SpeedSlider.Value = Convert.ToByte(string.Format("{0:X2}", Data[15 + BaseAddress + 0]).Substring(0, 1), 16);
                    Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]));
                    LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]));
                    if (SpeedSlider.Value > 8) Sec.Content = SpeedSlider.Value + 4;
                    else if (SpeedSlider.Value > 4) Sec.Content = SpeedSlider.Value + 3;
                    else if (SpeedSlider.Value > 1) Sec.Content = SpeedSlider.Value + 2;
                    else Sec.Content = SpeedSlider.Value + 1;
                    RGBText.Text = string.Format("{0:X2}", Data[16 + BaseAddress]) + string.Format("{0:X2}", Data[17 + BaseAddress]) + string.Format("{0:X2}", Data[18 + BaseAddress]);
                    PulseR.IsChecked = true;
                    break;
                case 0x04:
                    MainPage.LabelSet.BackGround(Left, new Uri("pack://application:,,,/Resources/L10MAIR/LeftSP.png", UriKind.Absolute), Color1);
                    SpeedSlider.Value = Convert.ToByte(string.Format("{0:X2}", Data[15 + BaseAddress + 0]).Substring(0, 1), 16);
                    SpectrumR.IsChecked = true;
                    break;
                default:
                    StaticR.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// On message 0x00ff with wParam 0xA203, the dialog reloads from
        /// EEPROM.EEPROMAddress.ProfileData, replacing any unsaved edits in Data. On 0xA303 it
        /// takes the new level, ProfileData[2], into Data and RawData. handled stays false, so
        /// the message is still passed on.
        /// </summary>
        IntPtr WndProc(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (Msg)
            {
                case 0x00ff:
                    // wParam carries the command code. Other messages and codes fall through to
                    // the zero return.
                    int i = (int)wParam;
                    if (i == 0xA203)
                    {
                        // The reload goes through initData, so the mode button is reselected and
                        // the Wheel zone is reloaded into the shared controls.
                        initData(EEPROM.EEPROMAddress.ProfileData);
                    }
                    else if (i == 0xA303) Data[2] = RawData[2] = EEPROM.EEPROMAddress.ProfileData[2];
                    break;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Marks the press as handled, which stops ordinary handlers further along the route from
        /// receiving it.
        /// </summary>
        private void OK_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// OK and CANCEL share the same ON hover image. A sender with any other name keeps its
        /// background.
        /// </summary>
        private void OK_MouseEnter(object sender, MouseEventArgs e)
        {
            Label TL = (Label)sender;
            if (TL.Name == "OK") MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonON.png", UriKind.Absolute), Color1);
            else if (TL.Name == "CANCEL") MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonON.png", UriKind.Absolute), Color1);
        }

        /// <summary>
        /// Restores the OFF image for the same two buttons.
        /// </summary>
        private void OK_MouseLeave(object sender, MouseEventArgs e)
        {
            Label TL = (Label)sender;
            if (TL.Name == "OK") MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonOFF.png", UriKind.Absolute), Color1);
            else if (TL.Name == "CANCEL") MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonOFF.png", UriKind.Absolute), Color1);
        }

        /// <summary>
        /// Acts on release, not on press. Both branches set DialogResult, which closes a window
        /// opened with ShowDialog and returns the choice to the caller.
        /// </summary>
        private void OK_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Label TL = (Label)sender;
            if (TL.Name == "OK")
            {
                // Copies the whole working array into the stored profile data. The mouse already
                // holds these values from the live updates.
                for (int i = 0; i < Data.Length; i++) EEPROM.EEPROMAddress.ProfileData[i] = Data[i];
                // Sends the mode and colour bytes again after the copy. ProfileData must be at
                // least as long as Data for the copy above to succeed.
                for (int j = 11; j < 18; j++)
                    MainPage.Functions.SetFeature(new byte[] { 0x00, 0xC4, 0x0F, 0x00, (byte)j, Data[j + BaseAddress] }, MainPage.Define.MouseDevice, 9);
                DialogResult = true;
} else if (TL.Name == "CANCEL")
{
    // Cancel resends bytes 11..18 from the stored profile, which undoes on the mouse the live
    // previews sent by the other handlers. The edits in Data are simply dropped.
    for (int i = 11; i < 19; i++)
    MainPage.Functions.SetFeature(new byte[] { 0x00, 0xC4, 0x0F, 0x00, (byte)i, EEPROM.EEPROMAddress.ProfileData[i + BaseAddress] }, MainPage.Define.MouseDevice, 9);
    DialogResult = false;
}
        }

        /// <summary>
        /// Drags the window only when the press is in the strip above y 33 and left of x 359, using
        /// the position last stored by Window_MouseMove. DragMove throws InvalidOperationException
        /// when the left button is no longer down, and that case is ignored.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (WindowMouseXY.X < 359)
                    if (WindowMouseXY.Y < 33) DragMove();
            }
            catch (InvalidOperationException) { }
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            WindowMouseXY = Mouse.GetPosition(this);
        }

        /// <summary>
        /// Ignored while the window is not active, so speed values set by initWheel and initLeft
        /// during construction change nothing.
        /// </summary>
        private void SpeedSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (IsActive)
            {
                // Assigning the rounded value raises ValueChanged again. The nested call sees a
                // whole number and repeats the same work with it.
                SpeedSlider.Value = Math.Round(SpeedSlider.Value, 0);
                if (SpectrumR.IsChecked == true)
                {
                    if (WheelB.IsChecked == true)
                    {
                        // Replaces the high digit and keeps the low one: slider 7 with Data[11]
                        // 0x32 gives "7" + "2" = 0x72. initWheel then refreshes Sec and the
                        // previews from the new byte.
                        Data[11 + BaseAddress] = Convert.ToByte(string.Format("{0:X1}", (int)(SpeedSlider.Value)) + string.Format("{0:X2}", Data[BaseAddress + 11]).Substring(1, 1), 16);
                        initWheel();
                    }
                    else if (LeftB.IsChecked == true)
                    {
                        Data[15 + BaseAddress] = Convert.ToByte(string.Format("{0:X1}", (int)(SpeedSlider.Value)) + string.Format("{0:X2}", Data[BaseAddress + 15]).Substring(1, 1), 16);
                        initLeft();
                    }
                }
                else if (PulseR.IsChecked == true)
                {
                    if (WheelB.IsChecked == true)
                    {
                        Data[11 + BaseAddress] = Convert.ToByte(string.Format("{0:X1}", (int)(SpeedSlider.Value)) + string.Format("{0:X2}", Data[BaseAddress + 11]).Substring(1, 1), 16);
                        initWheel();
                    }
                    else if (LeftB.IsChecked == true)
                    {
                        Data[15 + BaseAddress] = Convert.ToByte(string.Format("{0:X1}", (int)(SpeedSlider.Value)) + string.Format("{0:X2}", Data[BaseAddress + 15]).Substring(1, 1), 16);
                        initLeft();
                    }
                }
                // All eight bytes are sent even when only one changed, and also in Static or Off,
                // where this handler changes no byte.
                for (int j = 11; j < 19; j++)
                    MainPage.Functions.SetFeature(new byte[] { 0x00, 0xC4, 0x0F, 0x00, (byte)j, Data[j + BaseAddress] }, MainPage.Define.MouseDevice, 9);
                OK.IsEnabled = true;
            }
        }

        /// <summary>
        /// Sets up the pulse stop editor with a single stop, C1, centred at x 164, and hides and
        /// disables C2..C8. PulseBar is drawn as black → zone colour → black. With neither zone
        /// button checked, the bar keeps only its two black stops.
        /// </summary>
        void ShowCustomPulse(int Number)
        {
            GradientStopCollection Stops = new GradientStopCollection();
            C1.IsEnabled = true;
            C2.IsEnabled = false;
            C3.IsEnabled = false;
            C4.IsEnabled = false;
            C5.IsEnabled = false;
            C6.IsEnabled = false;
            C7.IsEnabled = false;
            C8.IsEnabled = false;
            C1.Visibility = System.Windows.Visibility.Visible;
            C2.Visibility = System.Windows.Visibility.Hidden;
            C3.Visibility = System.Windows.Visibility.Hidden;
            C4.Visibility = System.Windows.Visibility.Hidden;
            C5.Visibility = System.Windows.Visibility.Hidden;
            C6.Visibility = System.Windows.Visibility.Hidden;
            C7.Visibility = System.Windows.Visibility.Hidden;
            C8.Visibility = System.Windows.Visibility.Hidden;
            C1.Margin = new Thickness(164 - C1.Width / 2, 0, 0, 0);
            Stops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 0, 0, 0), 0D));
            if (WheelB.IsChecked == true)
                Stops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]), 0.5D));
            else if (LeftB.IsChecked == true)
                Stops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]), 0.5D));
            Stops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 0, 0, 0), 1D));
            PulseBar.GradientStops = Stops;
            OK.IsEnabled = true;
        }

        /// <summary>
        /// Handles the mode buttons and the C1 stop. For a mode, only the low digit of the selected
        /// zone's mode byte is rewritten and the speed digit is kept: 0x52 with Static becomes "5"
        /// + "1" = 0x51. The panel layout then changes per mode. Whatever was chosen, bytes 11..18
        /// are sent and OK is enabled. Any SystemException ends the handler silently, in which case
        /// nothing is sent.
        /// </summary>
        private void LinkB_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                RadioButton RB = (RadioButton)sender;
                if (RB.Name == "Off")
                {
                    if (WheelB.IsChecked == true)
                    {
                        // Off keeps the RGB bytes and only blanks the preview. The speed and
                        // colour panels are hidden.
                        Data[BaseAddress + 11] = Convert.ToByte(string.Format("{0:X2}", Data[BaseAddress + 11]).Substring(0, 1) + "0", 16);
                        Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    }
                    else if (LeftB.IsChecked == true)
                    {
                        Data[BaseAddress + 15] = Convert.ToByte(string.Format("{0:X2}", Data[BaseAddress + 15]).Substring(0, 1) + "0", 16);
                        Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    }
                    SpeedGrid.Visibility = Visibility.Hidden;
                    SleepMode.Margin = new Thickness(450, 125, 0, 0);
                    SpeedGrid.IsEnabled = false;
                    ColorControl.Visibility = Visibility.Hidden;
                }
                else if (RB.Name == "StaticR")
                {
                    if (WheelB.IsChecked == true)
                    {
                        Data[BaseAddress + 11] = Convert.ToByte(string.Format("{0:X2}", Data[BaseAddress + 11]).Substring(0, 1) + "1", 16);
                        Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]));
                        // initWheel reloads the shared controls from the rewritten byte. Its
                        // RGBText assignment passes through PathColor, which now sees Static and
                        // stores the colour.
                        initWheel();
                    }
                    else if (LeftB.IsChecked == true)
                    {
                        Data[BaseAddress + 15] = Convert.ToByte(string.Format("{0:X2}", Data[BaseAddress + 15]).Substring(0, 1) + "1", 16);
                        Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]));
                        initLeft();
                    }
                    PulseSelect.Visibility = Visibility.Hidden;
                    ColorSelect.Margin = new Thickness(19, 87, 54, 10);
                    // Static and Pulse place the colour panel 50 pixels apart (top 87 and 137).
                    // FindColorPoint and the colorbg handlers mirror this with marker tops of 255
                    // and 305.
                    SleepMode.Margin = new Thickness(390, 139, 0, 0);
                    SpeedGrid.Visibility = Visibility.Hidden;
                    MainPage.LabelSet.BackGround(ColorControl, new Uri("pack://application:,,,/Resources/L10MAIR/StaticBG.png", UriKind.Absolute));
                    ColorControl.Visibility = Visibility.Visible;
                }
                else if (RB.Name == "PulseR")
                {
                    if (WheelB.IsChecked == true)
                    {
                        Data[BaseAddress + 11] = Convert.ToByte(string.Format("{0:X2}", Data[BaseAddress + 11]).Substring(0, 1) + "2", 16);
                        // The pulse bar is drawn from the stored colour before initWheel loads the
                        // speed slider and hex text.
                        ShowCustomPulse(48);
                        initWheel();
                    }
                    else if (LeftB.IsChecked == true)
                    {
                        Data[BaseAddress + 15] = Convert.ToByte(string.Format("{0:X2}", Data[BaseAddress + 15]).Substring(0, 1) + "2", 16);
                        ShowCustomPulse(75);
                        initLeft();
                    }
                    PulseSelect.Visibility = Visibility.Visible;
                    SpeedGrid.Visibility = Visibility.Visible;
                    SpeedGrid.IsEnabled = true;
                    SleepMode.Margin = new Thickness(390, 139, 0, 0);
                    ColorSelect.Margin = new Thickness(19, 137, 54, 10);
                    MainPage.LabelSet.BackGround(ColorControl, new Uri("pack://application:,,,/Resources/L10MAIR/PulseBG.png", UriKind.Absolute));
                    ColorControl.Visibility = Visibility.Visible;
                }
                else if (RB.Name == "SpectrumR")
                {
                    if (WheelB.IsChecked == true)
                    {
                        // Spectrum changes only the mode digit. The colour panel is hidden because
                        // the spectrum preview does not use the stored colour.
                        Data[BaseAddress + 11] = Convert.ToByte(string.Format("{0:X2}", Data[BaseAddress + 11]).Substring(0, 1) + "4", 16);
                        initWheel();
                    }
                    else if (LeftB.IsChecked == true)
                    {
                        Data[BaseAddress + 15] = Convert.ToByte(string.Format("{0:X2}", Data[BaseAddress + 15]).Substring(0, 1) + "4", 16);
                        initLeft();
                    }
                    SpeedGrid.Visibility = Visibility.Visible;
                    SpeedGrid.IsEnabled = true;
                    SleepMode.Margin = new Thickness(390, 139, 0, 0);
                    ColorControl.Visibility = Visibility.Hidden;
                }
                else if (RB.Name == "C1")
                {
                    // C1 reloads the hex text, preview and picker position from the selected
                    // zone's stored colour, so the picker edits that stop.
                    if (WheelB.IsChecked == true)
                    {
                        RGBText.Text = string.Format("{0:X2}", Data[12 + BaseAddress]) + string.Format("{0:X2}", Data[13 + BaseAddress]) + string.Format("{0:X2}", Data[14 + BaseAddress]);
                        Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]));
                        FindColorPoint(Data[12 + BaseAddress], Data[13 + BaseAddress], Data[14 + BaseAddress]);
                    }
                    else if (LeftB.IsChecked == true)
                    {
                        RGBText.Text = string.Format("{0:X2}", Data[16 + BaseAddress]) + string.Format("{0:X2}", Data[17 + BaseAddress]) + string.Format("{0:X2}", Data[18 + BaseAddress]);
                        Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]));
                        FindColorPoint(Data[16 + BaseAddress], Data[17 + BaseAddress], Data[18 + BaseAddress]);
                    }
                }
                for (int j = 11; j < 19; j++)
                    MainPage.Functions.SetFeature(new byte[] { 0x00, 0xC4, 0x0F, 0x00, (byte)j, Data[j + BaseAddress] }, MainPage.Define.MouseDevice, 9);
                OK.IsEnabled = true;
            }
            catch (SystemException) { }
        }

        /// <summary>
        /// Finds where a colour sits in the hue square by recomputing every pixel with the formula
        /// slider_ValueChanged paints: 217 hues × 168 × 168, about 6.1 million evaluations, and
        /// only an exact integer match counts. NextColor stops the current hue after its first
        /// match, but the outer loop goes on, so the last hue with any match wins. White matches
        /// every hue at i=0, j=0, giving FindR 216, X 167 and Y 167. With no match at all, FindR, X
        /// and Y stay 0.
        /// </summary>
        void FindColorPoint(byte RR, byte RG, byte RB)
        {
            int FindR = 0, X = 0, Y = 0;
            for (int n = 0; n < 217; n++)
            {
                bool NextColor = false;
                double RR1 = colorarray[n * 3];
                double GG1 = colorarray[n * 3 + 1];
                double BB1 = colorarray[n * 3 + 2];
                double R, G, B;
                R = 255;
                G = 255;
                B = 255;
                for (int i = 0; i < 168; i++)
                {
                    if (!NextColor)
                    {
                        R = 255 * ((167 - i) / 167.0);
                        G = 255 * ((167 - i) / 167.0);
                        B = 255 * ((167 - i) / 167.0);
                        for (int j = 0; j < 168; j++)
                        {
                            // Blends the row's grey level R toward the hue scaled by (167 − i) /
                            // 167, by j / 167. At j=0 the result is the grey, and at j=167 it is
                            // the scaled hue. The (int) truncation matches slider_ValueChanged, so
                            // equal inputs give equal pixels.
                            int PixelR = (int)(R - (R - (RR1 * (167 - i)) / 167.0) / 167.0 * j);
                            int PixelG = (int)(G - (G - (GG1 * (167 - i)) / 167.0) / 167.0 * j);
                            int PixelB = (int)(B - (B - (BB1 * (167 - i)) / 167.0) / 167.0 * j);
                            if (PixelR == RR && PixelG == RG && PixelB == RB)
                            {
                                NextColor = true;
                                FindR = n;
                                // Converts the match to bitmap coordinates the same way SetPixel
                                // uses them: x = 167 − j and y = 167 − i.
                                X = 167 - j;
                                Y = 167 - i;
                                break;
                            }
                        }
                    }
                }
            }
            // Setting slider.Value repaints the square for that hue through slider_ValueChanged.
            // The check avoids a repaint when the hue is unchanged.
            if (slider.Value != FindR) slider.Value = FindR;
            // The marker's margin mirrors the coordinate around 181 and 255 in Static, or 305
            // otherwise. White in Static gives a margin of (14, 88).
            if ((bool)StaticR.IsChecked) Circle.Margin = new Thickness(181 - X, 255 - Y, 0, 0);
            else Circle.Margin = new Thickness(181 - X, 305 - Y, 0, 0);
        }

        /// <summary>
        /// Repaints the 168×168 square for the hue at the slider position; slider values 0..216
        /// index the 217 colorarray entries. The bottom row is at full brightness and the top row
        /// is black, with grey at the right edge and the hue at the left; colorbg shows the bitmap
        /// turned by 180°, where Circle's mirrored margins (181 − X) place it.
        /// </summary>
        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // slider.Value is truncated to pick the hue: 10.7 uses entry 10, at
            // colorarray[30..32].
            double RR = colorarray[(int)(slider.Value) * 3];
            double GG = colorarray[(int)(slider.Value) * 3 + 1];
            double BB = colorarray[(int)(slider.Value) * 3 + 2];
            double R = 255, G = 255, B = 255;
            for (int i = 0; i < 168; i++)
            {
                R = 255 * ((167 - i) / 167.0);
                G = 255 * ((167 - i) / 167.0);
                B = 255 * ((167 - i) / 167.0);
                for (int j = 0; j < 168; j++)
                {
                    // For example, i=0, j=0 writes (255,255,255) at (167,167), i=0, j=167 writes
                    // the hue itself at (0,167), and i=167 writes black across row 0.
                    ColorBitmap1.SetPixel(167 - j, 167 - i, System.Drawing.Color.FromArgb(255, (int)(R - (R - (RR * (167 - i)) / 167.0) / 167.0 * j), (int)(G - (G - (GG * (167 - i)) / 167.0) / 167.0 * j), (int)(B - (B - (BB * (167 - i)) / 167.0) / 167.0 * j)));
                }
            }
            ImageBrush IMB = new ImageBrush();
            // The handle is deleted right after the BitmapSource is built from it, so each repaint
            // releases its GDI handle.
            IntPtr hBitmap = ColorBitmap1.GetHbitmap();
            IMB.ImageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(hBitmap);
            colorbg.Background = IMB;
            IMB = null;
            // RGBText changes only while the pointer is over the slider, that is, while the user
            // drags it. Hue changes made by FindColorPoint leave the text alone. The assignment
            // passes through RGBText_TextChanged, so dragging applies the pure hue.
            if (slider.IsMouseOver)
            {
                RGBText.Text = string.Format("{0:X2}", (int)RR) + string.Format("{0:X2}", (int)GG) + string.Format("{0:X2}", (int)BB);
            }
        }

        /// <summary>
        /// While the left button is held, reads the colour under the pointer directly from
        /// ColorBitmap1 and moves the marker with it. The RGBText assignment applies the colour
        /// through RGBText_TextChanged and PathColor.
        /// </summary>
        private void colorbg_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point sp = Mouse.GetPosition(colorbg);
                // Negative positions become 0 and larger ones are capped at 217 before the pixel
                // lookup.
                if (sp.X < 0) sp.X = 0;
                if (sp.Y < 0) sp.Y = 0;
                if (sp.X >= 217) sp.X = 217;
                if (sp.Y >= 218) sp.Y = 217;
                RGBText.Text = string.Format("{0:X2}", ColorBitmap1.GetPixel((int)sp.X, (int)sp.Y).R) + string.Format("{0:X2}", ColorBitmap1.GetPixel((int)sp.X, (int)sp.Y).G) + string.Format("{0:X2}", ColorBitmap1.GetPixel((int)sp.X, (int)sp.Y).B);
                if ((bool)StaticR.IsChecked) Circle.Margin = new Thickness(181 - sp.X, 255 - sp.Y, 0, 0);
                else Circle.Margin = new Thickness(181 - sp.X, 305 - sp.Y, 0, 0);
            }
        }

        /// <summary>
        /// Hides the marker while pressing so it does not cover the picked spot. The release
        /// handler and MouseLeave show it again, and MouseLeave covers a release outside the
        /// square.
        /// </summary>
        private void colorbg_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Circle.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Applies the final pick on release with the same lookup and marker placement as
        /// colorbg_MouseMove, then shows the marker again.
        /// </summary>
        private void colorbg_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Point sp = Mouse.GetPosition(colorbg);
            if (sp.X < 0) sp.X = 0;
            if (sp.Y < 0) sp.Y = 0;
            if (sp.X >= 217) sp.X = 217;
            if (sp.Y >= 218) sp.Y = 217;
            RGBText.Text = string.Format("{0:X2}", ColorBitmap1.GetPixel((int)sp.X, (int)sp.Y).R) + string.Format("{0:X2}", ColorBitmap1.GetPixel((int)sp.X, (int)sp.Y).G) + string.Format("{0:X2}", ColorBitmap1.GetPixel((int)sp.X, (int)sp.Y).B);
            if ((bool)StaticR.IsChecked) Circle.Margin = new Thickness(181 - sp.X, 255 - sp.Y, 0, 0);
            else Circle.Margin = new Thickness(181 - sp.X, 305 - sp.Y, 0, 0);
            Circle.Visibility = Visibility.Visible;
        }

        private void colorbg_MouseLeave(object sender, MouseEventArgs e)
        {
            Circle.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Stores R, G and B in the selected zone's bytes, but only in Static, or in Pulse while
        /// stop C1 is checked. In Off or Spectrum Data keeps its colour, yet the preview still
        /// shows the new one. Then the zone and its button show the colour, the pulse bar is
        /// redrawn, the picker follows, bytes 11..18 are sent and OK is enabled.
        /// </summary>
        void PathColor(byte R, byte G, byte B)
        {
            if ((bool)StaticR.IsChecked)
            {
                if (WheelB.IsChecked == true)
                {
                    Data[BaseAddress + 12] = R;
                    Data[BaseAddress + 13] = G;
                    Data[BaseAddress + 14] = B;
                }
                else if (LeftB.IsChecked == true)
                {
                    Data[BaseAddress + 16] = R;
                    Data[BaseAddress + 17] = G;
                    Data[BaseAddress + 18] = B;
                }
            }
            else if ((bool)PulseR.IsChecked)
            {
                if (WheelB.IsChecked == true)
                {
                    if ((bool)C1.IsChecked)
                    {
                        Data[12 + BaseAddress] = R;
                        Data[13 + BaseAddress] = G;
                        Data[14 + BaseAddress] = B;
                    }
                }
                else if (LeftB.IsChecked == true)
                {
                    if ((bool)C1.IsChecked)
                    {
                        Data[16 + BaseAddress] = R;
                        Data[17 + BaseAddress] = G;
                        Data[18 + BaseAddress] = B;
                    }
                }
            }
            if (WheelB.IsChecked == true)
            {
                Wheel.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, R, G, B));
                WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, R, G, B));
                ShowCustomPulse(48);
            }
            else if (LeftB.IsChecked == true)
            {
                Left.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, R, G, B));
                LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, R, G, B));
                ShowCustomPulse(75);
            }
            // Skipped while the pointer is over the hue slider, because FindColorPoint sets
            // slider.Value and would fight the user's drag.
            if (!slider.IsMouseOver)
            {
                FindColorPoint(R, G, B);
            }
            for (int j = 11; j < 19; j++)
                MainPage.Functions.SetFeature(new byte[] { 0x00, 0xC4, 0x0F, 0x00, (byte)j, Data[j + BaseAddress] }, MainPage.Define.MouseDevice, 9);
            OK.IsEnabled = true;
        }

        /// <summary>
        /// Parses the hex box into the decimal boxes and applies the colour. Its own handler is
        /// removed while the box is filtered, so rewriting Text does not call it again.
        /// RText_TextChanged is removed from the three decimal boxes, so filling them does not
        /// write RGBText back.
        /// </summary>
        private void RGBText_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox myBox = (TextBox)sender;
            try
            {
                myBox.TextChanged -= new TextChangedEventHandler(RGBText_TextChanged);
                myBox.Text = new Regex("[^A-Fa-f0-9]").Replace(myBox.Text, "");
                myBox.TextChanged += new TextChangedEventHandler(RGBText_TextChanged);
                RText.TextChanged -= new TextChangedEventHandler(RText_TextChanged);
                GText.TextChanged -= new TextChangedEventHandler(RText_TextChanged);
                BText.TextChanged -= new TextChangedEventHandler(RText_TextChanged);
                // Partial input fills what it can. "FF8" sets R to 255 and G to 8 and leaves B as
                // before. An empty box zeroes all three. More than six digits changes none, and
                // PathColor then uses whatever the boxes hold.
                switch (myBox.Text.Length)
                {
                    case 0:
                        RText.Text = "0";
                        GText.Text = "0";
                        BText.Text = "0";
                        break;
                    case 1:
                        RText.Text = Convert.ToByte(myBox.Text.Substring(0, 1), 16).ToString();
                        break;
                    case 2:
                        RText.Text = Convert.ToByte(myBox.Text.Substring(0, 2), 16).ToString();
                        break;
                    case 3:
                        RText.Text = Convert.ToByte(myBox.Text.Substring(0, 2), 16).ToString();
                        GText.Text = Convert.ToByte(myBox.Text.Substring(2, 1), 16).ToString();
                        break;
                    case 4:
                        RText.Text = Convert.ToByte(myBox.Text.Substring(0, 2), 16).ToString();
                        GText.Text = Convert.ToByte(myBox.Text.Substring(2, 2), 16).ToString();
                        break;
                    case 5:
                        RText.Text = Convert.ToByte(myBox.Text.Substring(0, 2), 16).ToString();
                        GText.Text = Convert.ToByte(myBox.Text.Substring(2, 2), 16).ToString();
                        BText.Text = Convert.ToByte(myBox.Text.Substring(4, 1), 16).ToString();
                        break;
                    case 6:
                        RText.Text = Convert.ToByte(myBox.Text.Substring(0, 2), 16).ToString();
                        GText.Text = Convert.ToByte(myBox.Text.Substring(2, 2), 16).ToString();
                        BText.Text = Convert.ToByte(myBox.Text.Substring(4, 2), 16).ToString();
                        break;
                }
                RText.TextChanged += new TextChangedEventHandler(RText_TextChanged);
                GText.TextChanged += new TextChangedEventHandler(RText_TextChanged);
                BText.TextChanged += new TextChangedEventHandler(RText_TextChanged);
                // PathColor reads the decimal boxes, so a box holding a value above 255 throws
                // OverflowException. The catch then resets the hex box to "000000", which runs
                // this handler again with black.
                PathColor(Convert.ToByte(RText.Text), Convert.ToByte(GText.Text), Convert.ToByte(BText.Text));
            }
            catch (Exception) { myBox.Text = "000000"; }
        }

        /// <summary>
        /// Shared by RText, GText and BText, as RGBText_TextChanged's re-attachment shows, and
        /// ignored while the window is not active. It strips non-digits, applies the decimal triple
        /// with PathColor and rewrites RGBText in hex. A value above 255 throws in Convert.ToByte
        /// and resets the box that changed to "0", and the write after the catch rebuilds the hex
        /// from the corrected boxes.
        /// </summary>
        private void RText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (IsActive)
            {
                TextBox myBox = (TextBox)sender;
                try
                {
                    myBox.Text = new Regex("[^0-9]").Replace(myBox.Text, "");
                    PathColor(Convert.ToByte(RText.Text), Convert.ToByte(GText.Text), Convert.ToByte(BText.Text));
                    // Writing RGBText runs RGBText_TextChanged, which detaches this handler before
                    // it refills the decimal boxes, so the two handlers do not call each other in
                    // a loop.
                    RGBText.Text = string.Format("{0:X2}", Convert.ToByte(RText.Text)) + string.Format("{0:X2}", Convert.ToByte(GText.Text)) + string.Format("{0:X2}", Convert.ToByte(BText.Text));
                }
                catch (Exception) { myBox.Text = "0"; }
                RGBText.Text = string.Format("{0:X2}", Convert.ToByte(RText.Text)) + string.Format("{0:X2}", Convert.ToByte(GText.Text)) + string.Format("{0:X2}", Convert.ToByte(BText.Text));
            }
        }

        /// <summary>
        /// Shows the Wheel link line on hover only when Wheel is not the selected zone. A selected
        /// zone's line is set by LOGOB_Checked and left alone on MouseLeave.
        /// </summary>
        private void WheelB_MouseEnter(object sender, MouseEventArgs e)
        {
            if (WheelB.IsChecked != true)
            {
                MainPage.LabelSet.BackGround(LinkI, new Uri("pack://application:,,,/Resources/L10MAIR/LightWheelLine.png", UriKind.Absolute), Color1);
            }
        }

        private void WheelB_MouseLeave(object sender, MouseEventArgs e)
        {
            if (WheelB.IsChecked != true)
            {
                LinkI.Background = null;
            }
        }

        /// <summary>
        /// Selects which zone the shared controls edit. It is ignored while the window is not
        /// active, so checks made before that do nothing. The zone button shows ill.png in spectrum
        /// mode (low digit "4") and the stored colour otherwise, and then initWheel or initLeft
        /// loads that zone into the controls.
        /// </summary>
        private void LOGOB_Checked(object sender, RoutedEventArgs e)
        {
            if (IsActive)
            {
                string name = ((RadioButton)sender).Name;
                if (name == "WheelB")
                {
                    if (string.Format("{0:X2}", Data[BaseAddress + 11]).Substring(1, 1) == "4")
                        MainPage.LabelSet.BackGround(WheelB, new Uri("pack://application:,,,/Resources/WL10M/ill.png", UriKind.Absolute));
                    else
                        WheelB.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(Data[BaseAddress + 12], Data[BaseAddress + 13], Data[BaseAddress + 14]));
                    MainPage.LabelSet.BackGround(LinkI, new Uri("pack://application:,,,/Resources/L10MAIR/LightWheelLine.png", UriKind.Absolute), Color1);
                    initWheel();
                }
                else if (name == "LeftB")
                {
                    if (string.Format("{0:X2}", Data[BaseAddress + 15]).Substring(1, 1) == "4")
                        MainPage.LabelSet.BackGround(LeftB, new Uri("pack://application:,,,/Resources/WL10M/ill.png", UriKind.Absolute));
                    else
                        LeftB.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(Data[BaseAddress + 16], Data[BaseAddress + 17], Data[BaseAddress + 18]));
                    MainPage.LabelSet.BackGround(LinkIII, new Uri("pack://application:,,,/Resources/L10MAIR/LightLeftLine.png", UriKind.Absolute), Color1);
                    initLeft();
                }
            }
        }

        /// <summary>
        /// Clears the link line of the zone losing selection. Unlike LOGOB_Checked, it has no
        /// IsActive guard.
        /// </summary>
        private void LOGOB_Unchecked(object sender, RoutedEventArgs e)
        {
            string name = ((RadioButton)sender).Name;
            if (name == "WheelB")
            {
                LinkI.Background = null;
            }
            else if (name == "LeftB")
            {
                LinkIII.Background = null;
            }
        }

        /// <summary>
        /// Same hover behaviour as WheelB_MouseEnter, for the Left zone's line LinkIII.
        /// </summary>
        private void LeftB_MouseEnter(object sender, MouseEventArgs e)
        {
            if (LeftB.IsChecked != true)
            {
                MainPage.LabelSet.BackGround(LinkIII, new Uri("pack://application:,,,/Resources/L10MAIR/LightLeftLine.png", UriKind.Absolute), Color1);
            }
        }

        private void LeftB_MouseLeave(object sender, MouseEventArgs e)
        {
            if (LeftB.IsChecked != true)
            {
                LinkIII.Background = null;
            }
        }

        /// <summary>
        /// Stops the preview timer so it no longer ticks once the window closes.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ShowLEDMode.Stop();
        }

        /// <summary>
        /// AddHook needs the window handle, which exists once the window is loaded. Disabling OK
        /// here clears any enabling done by handlers while the profile was loaded, so OK starts
        /// disabled. The preview timer starts last.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            source.AddHook(WndProc);
            OK.IsEnabled = false;
            ShowLEDMode.Start();
        }
    }
}
