/*
 * Runs a dialog that shows a wireless mouse's battery level and edits profile bytes 79 and 80
 * through two sliders. The constructor copies the given profile into a working copy and a
 * last-applied copy. Slider moves change only the working copy. Apply sends the changed bytes to
 * the device and updates the last-applied copy. OK also stores them into the shared
 * EEPROM.EEPROMAddress arrays, and Cancel resends the stored values for bytes the device was
 * given. On load the window hooks its message loop, asks the device for a level and a flag, and
 * picks one of five battery images; while the flag is 1 and the level is low, a 400 ms timer
 * cycles those images and rechecks the level each cycle.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System;
using System.Windows.Interop;

namespace PritaTix.WindowControl.WirelessLevel10M
{
    /// <summary>
    /// Battery.xaml 的互動邏輯
    /// </summary>
    public partial class Battery : Window
    {

        /// <summary>
        /// BProfileData is the working copy the sliders edit. BProfileRawData holds what was last
        /// sent to the device, so Apply sends only the bytes where the two differ. initData fills
        /// both with the same length as the data passed in.
        /// </summary>
        private byte[]  BProfileData, BProfileRawData;
        /// <summary>
        /// Last pointer position inside the window, kept current by Window_MouseMove and read by
        /// the drag handler.
        /// </summary>
        private Point WindowMouseXY = new Point(0, 0);
        /// <summary>
        /// White brush passed along with every background image set in this window.
        /// </summary>
        private SolidColorBrush Color1 = new SolidColorBrush(Color.FromRgb(0xFF, 0xFF, 0xFF));
        private bool windowisactive;
        /// <summary>
        /// Drives the battery image animation; Window_Loaded sets its interval and Tick handler,
        /// and it runs only once started there.
        /// </summary>
        private DispatcherTimer BatteryT = new DispatcherTimer();
        /// <summary>
        /// Which of the five images the next tick shows, from 0 to 4. The tick at 4 sets it to -1,
        /// so the increment after the switch brings it back to 0.
        /// </summary>
        private int BatConuter;

        private void PathUIString()
        {
            MainPage.Functions.PathUIString(MainG.Children);
        }

        public Battery(byte[] Data)
        {
            this.InitializeComponent();
            // Runs after InitializeComponent because it walks MainG's children, which exist only
            // once the XAML is loaded.
            PathUIString();
            // The sliders are set here while the window is not yet active, so their ValueChanged
            // handlers do not write back into the data.
            initData(Data);
        }

        private void initData(byte[] Data)
        {


            // Both copies start equal, so Apply has nothing to send until a slider changes a byte.
            // Data must hold at least 81 bytes, because indexes 79 and 80 are read below.
            BProfileData = new Byte[Data.Length];
            BProfileRawData = new Byte[Data.Length];

            for (int I1 = 0; Data.Length > I1; ++I1)
            {
                BProfileData[I1] = Data[I1];
                BProfileRawData[I1] = Data[I1];
            }

            string B1 = Convert.ToString(BProfileData[0], 2);

            if (B1.Length < 8)
            {
                int I1 = 0;

                while (B1.Length < 8)
                {
                    B1 = "0" + B1;
                    I1++;
                }
            }







            // The sliders are stored scaled: byte 79 holds twice slider1, and byte 80 holds
            // slider2 plus 50, the inverse of the ValueChanged handlers. For example, bytes 100
            // and 60 give slider values 50 and 10. An odd byte 79 such as 101 also gives 50,
            // because the division is on integers.
            slider1.Value = BProfileData[79] / 2;
            slider2.Value = BProfileData[80] - 50;
        }

        /// <summary>
        /// Fills EEPROM.EEPROMAddress.ProfileData for profile NowProfile (0 to 4), reading from the
        /// device the first time and from that profile's cache after that. Each byte I1 is
        /// requested at address I1 + 256 + 128 * NowProfile, sent low byte then high byte; profile
        /// 2, byte 5 gives 517, sent as 5 and 2. A reply counts only when its byte 1 is 0xB0, the
        /// value is in byte 5, and each byte is tried at most 3 times.
        /// </summary>
        private void LoadProfileData(byte NowProfile)
        {
            switch (NowProfile)
            {
                case 0:
                    if (EEPROM.EEPROMAddress.Profile1Data == null)
                    {
                        // The cache is sized like ProfileData, but only its first 128 bytes are
                        // read from the device here.
                        EEPROM.EEPROMAddress.Profile1Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                        for (int I1 = 0; 128 > I1; I1++)
                        {
                            byte BTry = 0;
                            byte[] B1;

                            do
                            {
                                MainPage.Functions.SetFeature(new byte[] { 0, 0xDF, (byte)((I1 + 256 + 128 * NowProfile) % 256), (byte)((I1 + 256 + 128 * NowProfile) / 256) }, MainPage.Define.MouseDevice, 9);
                                B1 = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                BTry++;
                            } while (B1[1] != 0xB0 && BTry != 3);

                            if (B1[1] != 0xB0)
                            {
                                // A byte that still fails clears ProfileData and this profile's
                                // cache, so a later load reads the device again, and ends the
                                // load. No later bytes are read.
                                EEPROM.EEPROMAddress.ProfileData = EEPROM.EEPROMAddress.Profile1Data = null;
                                return;
                            }
                            // Each byte read goes to ProfileData, ProfileDataTemp and the cache,
                            // so ProfileDataTemp must already be allocated with at least 128
                            // bytes.
                            EEPROM.EEPROMAddress.ProfileData[I1] = B1[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[I1] = B1[5];
                            EEPROM.EEPROMAddress.Profile1Data[I1] = B1[5];
                        }


                    }
                    else
                    {
                        // With the cache present, no device read happens; its bytes are copied
                        // over ProfileData, whose length it shares.
                        for (int I1 = 0; EEPROM.EEPROMAddress.ProfileData.Length > I1; I1++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[I1] = EEPROM.EEPROMAddress.Profile1Data[I1];
                        }
                    }
                    break;
                case 1:
                    // Profiles 2 to 5 follow the same steps as profile 1, each with its own cache
                    // array and its own address block of 128.
                    if (EEPROM.EEPROMAddress.Profile2Data == null)
                    {
                        EEPROM.EEPROMAddress.Profile2Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                        for (int I1 = 0; 128 > I1; I1++)
                        {
                            byte BTry = 0;
                            byte[] B1;

                            do
                            {
                                MainPage.Functions.SetFeature(new byte[] { 0, 0xDF, (byte)((I1 + 256 + 128 * NowProfile) % 256), (byte)((I1 + 256 + 128 * NowProfile) / 256) }, MainPage.Define.MouseDevice, 9);
                                B1 = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                BTry++;
                            } while (B1[1] != 0xB0 && BTry != 3);

                            if (B1[1] != 0xB0)
                            {
                                // As for the first profile, a byte that still fails clears
                                // ProfileData and this cache and ends the load.
                                EEPROM.EEPROMAddress.ProfileData = EEPROM.EEPROMAddress.Profile2Data = null;
                                return;
                            }
                            EEPROM.EEPROMAddress.ProfileData[I1] = B1[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[I1] = B1[5];
                            EEPROM.EEPROMAddress.Profile2Data[I1] = B1[5];
                        }


                    }
                    else
                    {
                        for (int I1 = 0; EEPROM.EEPROMAddress.ProfileData.Length > I1; I1++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[I1] = EEPROM.EEPROMAddress.Profile2Data[I1];
                        }
                    }
                    break;
                case 2:
                    if (EEPROM.EEPROMAddress.Profile3Data == null)
                    {
                        EEPROM.EEPROMAddress.Profile3Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                        for (int I1 = 0; 128 > I1; I1++)
                        {
                            byte BTry = 0;
                            byte[] B1;

                            do
                            {
                                MainPage.Functions.SetFeature(new byte[] { 0, 0xDF, (byte)((I1 + 256 + 128 * NowProfile) % 256), (byte)((I1 + 256 + 128 * NowProfile) / 256) }, MainPage.Define.MouseDevice, 9);
                                B1 = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                BTry++;
                            } while (B1[1] != 0xB0 && BTry != 3);

                            if (B1[1] != 0xB0)
                            {
                                EEPROM.EEPROMAddress.ProfileData = EEPROM.EEPROMAddress.Profile3Data = null;
                                return;
                            }
                            EEPROM.EEPROMAddress.ProfileData[I1] = B1[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[I1] = B1[5];
                            EEPROM.EEPROMAddress.Profile3Data[I1] = B1[5];
                        }


                    }
                    else
                    {
                        for (int I1 = 0; EEPROM.EEPROMAddress.ProfileData.Length > I1; I1++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[I1] = EEPROM.EEPROMAddress.Profile3Data[I1];
                        }
                    }
                    break;
                case 3:
                    if (EEPROM.EEPROMAddress.Profile4Data == null)
                    {
                        EEPROM.EEPROMAddress.Profile4Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                        for (int I1 = 0; 128 > I1; I1++)
                        {
                            byte BTry = 0;
                            byte[] B1;

                            do
                            {
                                MainPage.Functions.SetFeature(new byte[] { 0, 0xDF, (byte)((I1 + 256 + 128 * NowProfile) % 256), (byte)((I1 + 256 + 128 * NowProfile) / 256) }, MainPage.Define.MouseDevice, 9);
                                B1 = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                BTry++;
                            } while (B1[1] != 0xB0 && BTry != 3);

                            if (B1[1] != 0xB0)
                            {
                                EEPROM.EEPROMAddress.ProfileData = EEPROM.EEPROMAddress.Profile4Data = null;
                                return;
                            }
                            EEPROM.EEPROMAddress.ProfileData[I1] = B1[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[I1] = B1[5];
                            EEPROM.EEPROMAddress.Profile4Data[I1] = B1[5];
                        }


                    }
                    else
                    {
                        for (int I1 = 0; EEPROM.EEPROMAddress.ProfileData.Length > I1; I1++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[I1] = EEPROM.EEPROMAddress.Profile4Data[I1];
                        }
                    }
                    break;
                case 4:
                    if (EEPROM.EEPROMAddress.Profile5Data == null)
                    {
                        EEPROM.EEPROMAddress.Profile5Data = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
                        for (int I1 = 0; 128 > I1; I1++)
                        {
                            byte BTry = 0;
                            byte[] B1;

                            do
                            {
                                MainPage.Functions.SetFeature(new byte[] { 0, 0xDF, (byte)((I1 + 256 + 128 * NowProfile) % 256), (byte)((I1 + 256 + 128 * NowProfile) / 256) }, MainPage.Define.MouseDevice, 9);
                                B1 = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                                BTry++;
                            } while (B1[1] != 0xB0 && BTry != 3);

                            if (B1[1] != 0xB0)
                            {
                                EEPROM.EEPROMAddress.ProfileData = EEPROM.EEPROMAddress.Profile5Data = null;
                                return;
                            }
                            EEPROM.EEPROMAddress.ProfileData[I1] = B1[5];
                            EEPROM.EEPROMAddress.ProfileDataTemp[I1] = B1[5];
                            EEPROM.EEPROMAddress.Profile5Data[I1] = B1[5];
                        }


                    }
                    else
                    {
                        for (int I1 = 0; EEPROM.EEPROMAddress.ProfileData.Length > I1; I1++)
                        {
                            EEPROM.EEPROMAddress.ProfileData[I1] = EEPROM.EEPROMAddress.Profile5Data[I1];
                        }
                    }
                    break;
            }
            // Sent after either path, and also for a profile number outside 0 to 4. It is not sent
            // when a read fails, because those paths return early.
            MainPage.Functions.SetFeature(new Byte[] { 0x00, 0xC4, 0x00, 0x00 }, MainPage.Define.MouseDevice, 9);
        }

        /// <summary>
        /// Hooked into this window's message loop in Window_Loaded. Only message 0xFF is acted on,
        /// chosen by wParam; other values fall through unchanged.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // 0xA203 reloads the sliders from ProfileData and passes the message on to the first
            // owned window. 0xA303 takes the new level, ProfileData[2], into both copies and is
            // passed on. handled is never set, so normal processing still goes on.
            if (Msg == 0xFF)
            {
                switch((int)wParam)
                {
                    case 0xA203:
                        // The wait cursor covers the reload. initData resets both copies from
                        // ProfileData, so any change not yet applied is dropped.
                        Cursor = Cursors.Wait;
                        initData(EEPROM.EEPROMAddress.ProfileData);
                        if (OwnedWindows.Count > 0)
                        {
                            // PostMessage queues the same message for the owned window without
                            // waiting, so that window handles it on its own turn.
                            MainPage.NativeMethods.PostMessage( new WindowInteropHelper(OwnedWindows[0]).Handle, 0xFF, wParam, lParam);
                        }
                        Cursor = null;
                        return IntPtr.Zero;
                    case 0xA303:
                        // Writing both copies keeps index 2 out of the differences Apply looks
                        // for, and because ProfileData already holds it, OK skips it too.
                        BProfileData[2] = BProfileRawData[2] = EEPROM.EEPROMAddress.ProfileData[2];
                        if (OwnedWindows.Count > 0)
                        {
                            MainPage.NativeMethods.PostMessage(new WindowInteropHelper(OwnedWindows[0]).Handle, 0xFF,  wParam, lParam);
                        }
                        return IntPtr.Zero;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Each tick shows the next of the five images, so one full cycle takes five ticks, or 2
        /// seconds at 400 ms. On the fifth image it also asks the device for the level again.
        /// </summary>
        private void BatteryT_Tick(object sender, EventArgs e)
        {
            switch (BatConuter)
            {
                case 0:
                    MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b1.png", UriKind.Absolute), Color1);
                    break;
                case 1:
                    MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b2.png", UriKind.Absolute), Color1);
                    break;
                case 2:
                    MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b3.png", UriKind.Absolute), Color1);
                    break;
                case 3:
                    MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b4.png", UriKind.Absolute), Color1);
                    break;
                case 4:
                    MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b5.png", UriKind.Absolute), Color1);
                    BatConuter = -1;
                    byte[] B1;
                    int BTry = 0;

                    do
                    {
                        BTry++;
                        // This is the same level request as at load, but it is retried up to 200
                        // times instead of 2 while the reply's byte 1 is not 0xB0. The retries run
                        // inside the timer tick on the UI thread.
                        MainPage.Functions.SetFeature(new byte[] { 0, 0xC4, 0x11, 0x00, 0x00 }, MainPage.Define.MouseDevice, 9);
                        B1 = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                    } while (B1[1] != 0xB0 && BTry != 200);

                    // Above 64, the top of the b4 range used at load, the full image stays and the
                    // timer stops. Otherwise the cycle restarts at b1 on the next tick.
                    if (B1[5] > 64)
                    {
                        MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b5.png", UriKind.Absolute), Color1);
                        BatteryT.Stop();
                    }



                    break;
            }
            BatConuter++;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            BatteryT.Interval = new TimeSpan(0,0,0,0,400);
            BatteryT.Tick += BatteryT_Tick;
            // The hook needs the window handle, which exists by the time Loaded is raised.
            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            source.AddHook(new HwndSourceHook(WndProc));


            byte[] B1;
            byte BTry = 0;
            do
            {
                // A reply is accepted when byte 1 is 0xB0; byte 5 holds the level and byte 6 a
                // flag. The request is tried at most twice.
                MainPage.Functions.SetFeature(new byte[] { 0, 0xC4, 0x11, 0x00, 0x00 }, MainPage.Define.MouseDevice, 9);
                B1 = MainPage.Functions.L10MGetFeature(0, MainPage.Define.MouseDevice, 9);
                BTry++;
            } while (B1[1] != 0xB0 && BTry != 2);

            // With no valid reply the window warns and closes, leaving the timer unstarted.
            if(B1[1] != 0xB0)
            {
                MainPage.Functions.ShowPopOneWindow("Warning!", "Mouse unlink to receiver!", this);
                Close();
                return;
            }

            // Levels map to images in steps of three: up to 55 is b1, 56–58 is b2, 59–61 is b3,
            // 62–64 is b4 and 65–67 is b5. A level of 60 shows b3. Above 67, no image is set here.
            if(B1[5] <= 55)
            {
                MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b1.png", UriKind.Absolute), Color1);
            }
            else if (B1[5] <= 58)
            {
                MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b2.png", UriKind.Absolute), Color1);
            }
            else if (B1[5] <= 61)
            {
                MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b3.png", UriKind.Absolute), Color1);
            }
            else if (B1[5] <= 64)
            {
                MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b4.png", UriKind.Absolute), Color1);
            }
            else if (B1[5] <= 67)
            {
                MainPage.LabelSet.BackGround(battery, new Uri("pack://application:,,,/Resources/WL10M/b5.png", UriKind.Absolute), Color1);
            }

            // The animation runs only when the level is at most 64 and the byte 6 flag is 1,
            // matching the above-64 stop test in the tick.
            if(B1[5] <= 64 && B1[6] == 1)
            {
                BatteryT.Start();
            }

            // The same flag decides whether the plug image is shown or the label's background is
            // cleared.
            if(B1[6] == 1)
            {
                MainPage.LabelSet.BackGround(batteryplug, new Uri("pack://application:,,,/Resources/WL10M/bplug.png", UriKind.Absolute), Color1);
            }
            else
            {
                batteryplug.Background = Brushes.Transparent;
            }
            windowisactive = true;
            // Nothing has changed yet, so Apply starts disabled until a slider moves.
            ApplyB.IsEnabled = false;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Dragging starts only in the strip across the top, left of x 545 and above y 33,
                // using the position last stored by Window_MouseMove.
                if (WindowMouseXY.X < 545 && WindowMouseXY.Y < 33)
                {
                    // DragMove throws InvalidOperationException when the left button is no longer
                    // down; the empty catch ignores that case.
                    this.DragMove();
                }
            }
            catch (InvalidOperationException) { }
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            WindowMouseXY = Mouse.GetPosition(this);
        }

        private void ApplyB_MouseEnter(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonON.png", UriKind.Absolute), Color1);
        }

        private void ApplyB_MouseLeave(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonOFF.png", UriKind.Absolute), Color1);
        }

        private void ApplyB_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled keeps it from routing up to the window's own mouse-down
            // handling.
            e.Handled = true;
        }

        private void CancelB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Restores every byte from index 4 on where what was last applied differs from
            // ProfileData, sent with its own index as OK and Apply send it.
            for (int I1 = 4; BProfileData.Length > I1; ++I1)
            {
                // The test uses BProfileRawData, so only bytes the device was actually given are
                // undone. Bytes 0 to 3 are never resent, and ProfileData itself is left as it was.
                if (BProfileRawData[I1] != EEPROM.EEPROMAddress.ProfileData[I1])
                {
                    BProfileData[I1] = EEPROM.EEPROMAddress.ProfileData[I1];
                    MainPage.Functions.SetFeature(new byte[] { 0, 0xC4, 0x0F, 0x00, (byte)I1, BProfileData[I1] }, MainPage.Define.MouseDevice, 9);
                }
            }
            // The timer is stopped before DialogResult closes the window, which ends the animation
            // ticks and their device requests.
            BatteryT.Stop();
            DialogResult = false;
        }

        /// <summary>
        /// Compares the working copy with ProfileData rather than with the last-applied copy, so a
        /// byte already sent by Apply is still stored and sent again. Each differing byte is
        /// written into ProfileData and into the cache for MainPage.Define.NowProfile. That cache
        /// must already be allocated when the profile is 0 to 4.
        /// </summary>
        private void OKB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            for (int i = 0; BProfileData.Length > i; ++i)
            {
                if (BProfileData[i] != EEPROM.EEPROMAddress.ProfileData[i])
                {
                    EEPROM.EEPROMAddress.ProfileData[i] = BProfileData[i];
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
                    }
                    // The device message is 0, 0xC4, 0x0F, 0x00, then the index and the value,
                    // with the index sent as a single byte.
                    MainPage.Functions.SetFeature(new byte[] { 0, 0xC4, 0x0F, 0x00, (byte)(i), BProfileData[i] }, MainPage.Define.MouseDevice, 9);
                }
            }
            BatteryT.Stop();
            DialogResult = true;
        }

        private void slider2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Acts only while the window is active, so values set by initData during construction
            // do not count as changes.
            if(IsActive)
            {
                // Casting to byte drops the fraction. Setting Value raises this handler once more
                // with the whole number, which then leaves it unchanged.
                slider2.Value = (byte)slider2.Value;

                // Stores slider2 plus 50 (0x32), so a slider value of 12 becomes byte 62; initData
                // subtracts the 50 again.
                BProfileData[80] = (byte)(0x32 + slider2.Value);
                ApplyB.IsEnabled = true;
            }           
        }

        private void slider1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (IsActive)
            {
                slider1.Value = (byte)slider1.Value;

                // Stores twice the slider value, so 37 becomes 74; initData halves it again.
                BProfileData[79] = (byte)(2* slider1.Value);
                ApplyB.IsEnabled = true;
            }
        }

        /// <summary>
        /// Sends each byte that differs from the last-applied copy and records it there.
        /// ProfileData is left untouched, so Cancel can restore from it.
        /// </summary>
        private void ApplyB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            for (int i = 0; BProfileData.Length > i; ++i)
            {
                if(BProfileData[i] != BProfileRawData[i])
                {
                    BProfileRawData[i] = BProfileData[i];
                    MainPage.Functions.SetFeature(new byte[] { 0, 0xC4, 0x0F, 0x00, (byte)(i), BProfileData[i] }, MainPage.Define.MouseDevice, 9);
                }
            }
            ApplyB.IsEnabled = false;
        }
    }
}
