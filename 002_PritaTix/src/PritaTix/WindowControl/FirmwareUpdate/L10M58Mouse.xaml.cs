/*
 * Writes the first 0x8000 bytes of an embedded firmware image to a mouse as sixteen 2048-byte
 * feature reports. Two DispatcherTimers pace the work and share the FwUpdateStatus counter and the
 * CheckCMDOK gate. UpdateFirmwareTimer sends one block, advances the counter and closes the gate.
 * GetCommandStatus then reads a reply, reopens the gate and, on a bad reply, steps the counter
 * back so the block is sent again. After the last block a final report is sent, and a short
 * countdown closes the dialog with true.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using MainPage;
using Microsoft.Win32.SafeHandles;

namespace PritaTix.WindowControl.FirmwareUpdate
{
    /// <summary>
    /// L10M58Mouse.xaml 的互動邏輯
    /// </summary>
    public partial class L10M58Mouse : Window
    {
        private void PathUIString()
        {
            MainPage.Functions.PathUIString(this.MainG.Children);
        }

        /// <summary>
        /// Cursor position relative to the window, refreshed on each mouse move and tested by the
        /// drag handler.
        /// </summary>
        private Point WindowMouseXY = new Point(0, 0);

        private readonly SolidColorBrush Color1 = new SolidColorBrush(Color.FromRgb(255, 255, 255));

        /// <summary>
        /// Starts at 500 ms, but the block branch drops it to 1 ms for the rest of the update,
        /// including the countdown.
        /// </summary>
        private readonly DispatcherTimer UpdateFirmwareTimer = new DispatcherTimer();
        /// <summary>
        /// Started after each block send and stopped at step 16; every 1.5 s it reads the reply to
        /// the block just sent.
        /// </summary>
        private readonly DispatcherTimer GetCommandStatus = new DispatcherTimer();

        private string HIDDevice = "";
        private string MouseDevice = "";
        private byte[] FWVersion;
        /// <summary>
        /// Step counter: 0 to 15 is the next block to send, 16 means every block is sent, and 17 to
        /// 24 is the countdown, ending at 24.
        /// </summary>
        private byte FwUpdateStatus;
        private byte DeviceChangeCount;
        private byte[] databuffer = new byte[6];
        private bool updateSuccess;
        /// <summary>
        /// True lets UpdateFirmwareTimer act; false means a block is waiting for GetCommandStatus
        /// to read its reply.
        /// </summary>
        private bool CheckCMDOK = true;
        byte[] FWFILE = new byte[0X8000];

        public L10M58Mouse(string HIDPath, string MousePath, string Message)
        {
            this.InitializeComponent();
            Define.ModelName = "Level 10 M Wireless";
            this.MessageT.Text = "NOTE:\n◎ Please connect the PelbeRex Level 10 M Hybrid to the PC via the USB cable.";

            // Firmware blocks go to HIDPath, while status reads and the final report go to
            // MousePath.
            this.HIDDevice = HIDPath;
            this.MouseDevice = MousePath;

            this.PathUIString();

            this.UpdateFirmwareTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            this.UpdateFirmwareTimer.Tick += this.UpdateFirmwareTimer_Tick;

            this.GetCommandStatus.Interval = new TimeSpan(0, 0, 0, 1, 500);
            this.GetCommandStatus.Tick += GetCommandStatus_Tick;
        }

        /// <summary>
        /// Acts only on DBT_DEVNODES_CHANGED while FwUpdateStatus is 14, and the second such event
        /// closes the dialog with true. It returns zero and never sets handled, so messages still
        /// get default processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int Msg,
                               IntPtr wParam, IntPtr lParam,
                               ref bool handled)
        {
            // Determine the message that was passed to us.
            switch (Msg)
            {
                case 0x0219: // WM_DEVICECHANGE
                    int DeviceEvent = wParam.ToInt32();
                    if (DeviceEvent == 0x0007) // DBT_DEVNODES_CHANGED
                    {
                        if (this.FwUpdateStatus == 14)
                        {
                            this.DeviceChangeCount++;
                            if (this.DeviceChangeCount == 2)
                            {
                                this.DialogResult = true;
                            }
                        }
                    }
                    break;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Marking the event handled stops it from bubbling further up the element tree.
        /// </summary>
        private void MouseDownHandle(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void MButtonEnter(object sender, MouseEventArgs e)
        {
            LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/MButtonON.png", UriKind.Absolute), this.Color1);
        }

        private void MButtonLeave(object sender, MouseEventArgs e)
        {
            LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/MButtonOFF.png", UriKind.Absolute), this.Color1);
        }


        /// <summary>
        /// Sends ten six-byte reports that differ only in bytes 2 and 3, then a five-byte one, all
        /// to the shared Define.MouseDevice path. It then resets the counter and bar, starts the
        /// block timer and disables the button so a second click cannot restart the sequence.
        /// </summary>
        private void Start_Update_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Functions.SetFeature(new byte[] { 0, 0XDE, 0XA1, 0, 12, 0 }, Define.MouseDevice, 9);
            Functions.SetFeature(new byte[] { 0, 0XDE, 0XA2, 0, 12, 0 }, Define.MouseDevice, 9);
            Functions.SetFeature(new byte[] { 0, 0XDE, 0XA3, 0, 12, 0 }, Define.MouseDevice, 9);
            Functions.SetFeature(new byte[] { 0, 0XDE, 0XA4, 0, 12, 0 }, Define.MouseDevice, 9);
            Functions.SetFeature(new byte[] { 0, 0XDE, 0XA5, 0, 12, 0 }, Define.MouseDevice, 9);
            Functions.SetFeature(new byte[] { 0, 0XDE, 0X01, 0X01, 107, 0 }, Define.MouseDevice, 9);
            Functions.SetFeature(new byte[] { 0, 0XDE, 0X01, 0X02, 107, 0 }, Define.MouseDevice, 9);
            Functions.SetFeature(new byte[] { 0, 0XDE, 0X01, 0X03, 107, 0 }, Define.MouseDevice, 9);
            Functions.SetFeature(new byte[] { 0, 0XDE, 0X01, 0X04, 107, 0 }, Define.MouseDevice, 9);
            Functions.SetFeature(new byte[] { 0, 0XDE, 0X01, 0X05, 107, 0 }, Define.MouseDevice, 9);
            Functions.SetFeature(new byte[] { 0, 0XC4, 0X05, 0, 0 }, Define.MouseDevice, 9);

            this.FWFILE = PritaTix.Properties.Resources.GM26V1_20170331_R158;
            FwUpdateStatus = 0;
            this.Progress.Value = 0;
            this.UpdateFirmwareTimer.Start();
            this.Start_Update.IsEnabled = false;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            this.WindowMouseXY = Mouse.GetPosition(this);
            Define.Top = this.Top;
            Define.Left = this.Left;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Only a press inside the top 426 by 45 pixel strip drags the window. DragMove
                // throws InvalidOperationException once the left button is up, and the empty catch
                // ignores it.
                if (this.WindowMouseXY.X < 426 & this.WindowMouseXY.Y < 45)
                {
                    this.DragMove();
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void CloseB_MouseEnter(object sender, MouseEventArgs e)
        {
            if (((Label)sender).Name == "CloseB")
            {
                LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/CloseON.png", UriKind.Absolute), this.Color1);
            }
        }

        private void CloseB_MouseLeave(object sender, MouseEventArgs e)
        {
            if (((Label)sender).Name == "CloseB")
            {
                LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/CloseOFF.png", UriKind.Absolute), this.Color1);
            }
        }

        private void CloseB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.updateSuccess)
            {
                this.DialogResult = true;
            }
            else
            {
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// Nothing happens while a block awaits its reply. Example: after block 15 the counter is
        /// 16, so the next open tick sends the final report and sets 17, and seven more ticks reach
        /// 24.
        /// </summary>
        private void UpdateFirmwareTimer_Tick(object sender, EventArgs e)
        {
            if (this.CheckCMDOK)
            {
                if (this.FwUpdateStatus == 16)
                {
                    this.GetCommandStatus.Stop();
                    this.FwUpdateStatus++;
                    Functions.SetFeature(new byte[] { 0, 0XC4, 0X01 }, this.MouseDevice, 9);
                }
                else if (this.FwUpdateStatus >= 17)
                {
                    this.FwUpdateStatus++;
                    if (this.FwUpdateStatus == 24)
                    {
                        this.UpdateFirmwareTimer.Stop();
                        this.updateSuccess = true;
                        this.DialogResult = true;
                    }
                }
                else
                {
                    // Counts the block about to be sent as done: block 0 shows 6.25 and block 15
                    // shows 100.
                    this.Progress.Value = (this.FwUpdateStatus + 1) / 16.0 * 100;

                    // Holds four header bytes, 2048 data bytes and a trailing byte that stays
                    // zero.
                    byte[] DataBytes = new byte[2048 + 5];
                    byte Check_Sum = 0;

                    this.UpdateFirmwareTimer.Interval = new TimeSpan(0, 0, 0, 0, 1);

                    // Block n copies FWFILE[0x800*n] through FWFILE[0x800*n+0x7FF] into
                    // DataBytes[4..2051]; block 1, for example, takes bytes 0x800 to 0xFFF.
                    for (int i = 0X800 * this.FwUpdateStatus; i < 0X800 * (this.FwUpdateStatus + 1); i++)
                    {
                        DataBytes[i - 0X800 * this.FwUpdateStatus + 4] = this.FWFILE[i];
                    }

                    DataBytes[0] = 0X0A;
                    DataBytes[1] = 0X10;

                    DataBytes[2] = this.FwUpdateStatus;
                    DataBytes[3] = 0X00;

                    // Sums every byte after the header, including the zero tail; byte arithmetic
                    // wraps modulo 256.
                    for (int i = 4; i < 2048 + 5; i++)
                    {
                        Check_Sum += DataBytes[i];
                    }
                    // The checksum is the two's complement of the sum, so sum plus checksum is 0
                    // modulo 256: a sum of 0x30 gives 0x100 - 0x30 = 0xD0. A zero sum stays 0,
                    // which also keeps 256 away from Convert.ToByte.
                    if (Convert.ToInt16(Check_Sum) != 0x0000)
                    {
                        Check_Sum = Convert.ToByte(0XFF - Check_Sum + 1);
                    }
                    DataBytes[3] = Check_Sum;
                    Functions.SetFeature(DataBytes, this.HIDDevice, (uint)DataBytes.Length);
                    this.GetCommandStatus.Start();
                    // The counter moves on before the reply is known, so a bad reply must step it
                    // back. Closing the gate holds further sends until a reply is read.
                    this.FwUpdateStatus++;
                    this.CheckCMDOK = false;
                }

            }
        }

        /// <summary>
        /// Every reply reopens the gate, and a second byte other than 0xB0 steps the counter back.
        /// Example: block 3 is sent and the counter becomes 4; a bad reply sets it to 3, and the
        /// next open tick resends block 3.
        /// </summary>
        private void GetCommandStatus_Tick(object sender, EventArgs e)
        {
            if (!this.CheckCMDOK)
            {
                byte[] DataBytes = Functions.GetFeature(0, this.MouseDevice, 9);

                if (Convert.ToInt16(DataBytes[1]) != 0XB0)
                {
                    // The step back happens only below 15, that is for blocks 0 to 13. After block
                    // 14 or 15 the sequence moves on whatever the reply.
                    if (this.FwUpdateStatus < 0X0F)
                    {
                        this.FwUpdateStatus--;
                        this.CheckCMDOK = true;
                    }
                    else
                    {
                        this.CheckCMDOK = true;
                    }
                }
                else if (Convert.ToInt16(DataBytes[1]) == 0XB0)
                {
                    this.CheckCMDOK = true;
                }
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stops both timers so no tick sends or reads once the window has closed.
            if (this.UpdateFirmwareTimer.IsEnabled || this.GetCommandStatus.IsEnabled)
            {
                UpdateFirmwareTimer.Stop();
                GetCommandStatus.Stop();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The window handle exists by now, so WM_DEVICECHANGE can be routed to WndProc.
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(this.WndProc);
        }
    }
}
