/*
 * Runs a mouse firmware update from a WPF dialog. A button click sends a series of feature reports
 * to the mouse device, loads a 32768-byte image from resources and starts UpdateFirmwareTimer.
 * Each tick of that timer sends one 2048-byte block over the HID path and hands off to
 * GetCommandStatus, which reads a reply and either accepts the block or steps FwUpdateStatus back
 * so the same block is sent again. The two timers take turns through CheckCMDOK, and
 * FwUpdateStatus serves as both block index and stage. After the last block a final report goes
 * out, a few more ticks pass, and the dialog closes with true.
 */
namespace PritaTix.WindowControl.FirmwareUpdate {
    using MainPage;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Threading;
    using PritaTix.Properties;

    public partial class L10MMouse : System.Windows.Window, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Last cursor position relative to the window, written by Window_MouseMove and read by
        /// Window_MouseLeftButtonDown to limit dragging to the top strip.
        /// </summary>
        private Point WindowMouseXY = new Point(0, 0);
        private SolidColorBrush Color1 = new SolidColorBrush(Color.FromRgb(255, 255, 255));

        /// <summary>
        /// Fires every 500 ms until the first block is sent, then every 1 ms; the interval is never
        /// set back.
        /// </summary>
        private DispatcherTimer UpdateFirmwareTimer = new DispatcherTimer();
        private DispatcherTimer GetCommandStatus = new DispatcherTimer();
        private string HIDDevice = "";
        private string MouseDevice = "";
        private byte[] databuffer = new byte[6];
        private byte[] FWFILE = new byte[32768];
        
        private byte[] FWVersion;
        /// <summary>
        /// Stage counter: 0..15 is the next block to send, 16 means all blocks were accepted, and
        /// 17..24 are wind-down ticks before the dialog closes.
        /// </summary>
        private byte FwUpdateStatus;
        /// <summary>
        /// True while UpdateFirmwareTimer may act; false from a block send until GetCommandStatus
        /// has read a reply.
        /// </summary>
        private bool CheckCMDOK = true;

        private bool updateSuccess = false;
        /// <summary>
        /// Counts qualifying device-change messages in WndProc; only the second one closes the
        /// dialog.
        /// </summary>
        private byte DeviceChangeCount = 0;

        /// <summary>
        /// HIDPath receives the firmware blocks; MousePath receives the status polls and the final
        /// report.
        /// </summary>
        public L10MMouse(string HIDPath, string MousePath, string Message) {
            this.InitializeComponent();
            Define.ModelName = "Level 10 M Wireless";
            MessageT.Text = "NOTE:\n" + "◎ Please connect the PelbeRex Level 10 M Hybrid to the PC via the USB cable.";
            this.HIDDevice = HIDPath;
            this.MouseDevice = MousePath;
            this.PathUIString();
            this.UpdateFirmwareTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            this.UpdateFirmwareTimer.Tick += new System.EventHandler(this.UpdateFirmwareTimer_Tick);
            this.GetCommandStatus.Interval = new TimeSpan(0, 0, 0, 1, 500);
            this.GetCommandStatus.Tick += new System.EventHandler(this.GetCommandStatus_Tick);
        }

        /// <summary>
        /// Hooked in Window_Loaded. Counts messages with wParam 7 that arrive while FwUpdateStatus
        /// is exactly 14, and closes with true on the second. It returns zero and leaves handled
        /// false, so the window still processes every message.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam, ref bool handled) {
            if (Msg == 537) {
                int DbtV = wParam.ToInt32();
                if (DbtV == 7 &&FwUpdateStatus == 14) {
                    DeviceChangeCount = (byte)(DeviceChangeCount + 1);
                    if (DeviceChangeCount == 2) {
                        this.DialogResult = true;
                    }
                }
            }
            return IntPtr.Zero;
        }

        private void MouseDownHandle(object sender, MouseButtonEventArgs e) {
            e.Handled = true;
        }
        private void MButtonEnter(object sender, MouseEventArgs e) {
            LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/MButtonON.png", UriKind.Absolute), Color1);
        }
        private void MButtonLeave(object sender, MouseEventArgs e) {
            LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/MButtonOFF.png", UriKind.Absolute), Color1);
        }

        private void PathUIString() {
            Functions.PathUIString(MainG.Children);
        }

        private void Start_Update_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {

			Functions.SetFeature(new byte[] {
				0x00,
				0xDE,
				0xA1,
				0x00,
				0x0C,
				0x00
			}, Define.MouseDevice, 9);
			Functions.SetFeature(new byte[] {
				0x00,
				0xDE,
				0xA2,
				0x00,
				0x0C,
				0x00
			}, Define.MouseDevice, 9);
			Functions.SetFeature(new byte[] {
				0x00,
				0xDE,
				0xA3,
				0x00,
				0x0C,
				0x00
			}, Define.MouseDevice, 9);
			Functions.SetFeature(new byte[] {
				0x00,
				0xDE,
				0xA4,
				0x00,
				0x0C,
				0x00
			}, Define.MouseDevice, 9);
			Functions.SetFeature(new byte[] {
				0x00,
				0xDE,
				0xA5,
				0x00,
				0x0C,
				0x00
			}, Define.MouseDevice, 9);
			Functions.SetFeature(new byte[] {
				0x00,
				0xDE,
				0x01,
				0x01,
				0x6B,
				0x00
			}, Define.MouseDevice, 9);
			Functions.SetFeature(new byte[] {
				0x00,
				0xDE,
				0x01,
				0x02,
				0x6B,
				0x00
			}, Define.MouseDevice, 9);
			Functions.SetFeature(new byte[] {
				0x00,
				0xDE,
				0x01,
				0x03,
				0x6B,
				0x00
			}, Define.MouseDevice, 9);
			Functions.SetFeature(new byte[] {
				0x00,
				0xDE,
				0x01,
				0x04,
				0x6B,
				0x00
            }, Define.MouseDevice, 9);
            Functions.SetFeature(new byte[] {
				0x00,
				0xDE,
				0x01,
				0x05,
				0x6B,
				0x00
            }, Define.MouseDevice, 9);
            Functions.SetFeature(new byte[] {
                0x00,
                0xC4,
                0x05,
                0x00,
                0x00
            }, Define.MouseDevice, 9);

			// The block loop reads indices up to 32767, so this image must be at least 32768
			// bytes: 16 blocks of 2048.
			this.FWFILE = PritaTix.Properties.Resources.GM26V1R2_20170331_R124;
			this.FwUpdateStatus = 0;
            this.Progress.Value = 0;

            // The first tick comes 500 ms later. Disabling the button keeps a second click from
            // restarting the sequence mid-way.
            this.UpdateFirmwareTimer.Start();
            this.Start_Update.IsEnabled = false;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e) {
            this.WindowMouseXY = Mouse.GetPosition(this);
            Define.Top = base.Top;
            Define.Left = base.Left;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            try {
                // Dragging works only from a 426 by 45 strip at the top-left of the window.
                if (this.WindowMouseXY.X < 426 && this.WindowMouseXY.Y < 45) {
                    base.DragMove();
                }
            } catch (InvalidOperationException) {

            }
        }

        private void CloseB_MouseEnter(object sender, MouseEventArgs e) {
            if ((sender as Label).Name == "CloseB")
                LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/CloseON.png", UriKind.Absolute), Color1);
        }
        private void CloseB_MouseLeave(object sender, MouseEventArgs e) {
            if ((sender as Label).Name == "CloseB")
                LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/CloseOFF.png", UriKind.Absolute), Color1);
        }
        private void CloseB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            // The close button reports true only after the wind-down in UpdateFirmwareTimer_Tick
            // has set updateSuccess.
            if (updateSuccess) {
                this.DialogResult = true;
                return;
            }
            this.DialogResult = false;
        }

        private void UpdateFirmwareTimer_Tick(object sender, EventArgs e) {
            if (this.CheckCMDOK) {
                // All 16 blocks have been accepted, so status polling stops and one last report
                // goes to the mouse device.
                if (this.FwUpdateStatus == 16) {
                    this.GetCommandStatus.Stop();
                    this.FwUpdateStatus = (byte)(FwUpdateStatus + 1);
                    Functions.SetFeature(new byte[] {
						0x00,
						0xC4,
						0x01
					}, this.MouseDevice, 9);
                } else {
                    // Stages 17 to 23 only count up. At the 1 ms interval, stage 24 and the
                    // successful close follow about seven ticks later.
                    if (this.FwUpdateStatus >= 17) {
                        this.FwUpdateStatus = (byte)(FwUpdateStatus + 1);
                        if (this.FwUpdateStatus == 24) {
                            this.UpdateFirmwareTimer.Stop();

                            
                            updateSuccess = true;
                            this.DialogResult = true;
                        }
                    } else {
                        // Progress counts the block being sent, for example status 0 gives
                        // (0+1)/16*100 = 6.25 and status 15 gives 100.
                        this.Progress.Value = (((double)this.FwUpdateStatus + 1) / 16 * 100);
                        byte[] packet = new byte[2053];
                        byte checksum = 0;
                        // From here the 1.5 s poll in GetCommandStatus sets the pace, because this
                        // timer waits on CheckCMDOK between blocks.
                        this.UpdateFirmwareTimer.Interval = new TimeSpan(0, 0, 0, 0, 1);
                        // Block n is FWFILE[2048n .. 2048n+2047], copied to packet[4..2051]. The
                        // 32768-byte image is 16 blocks, numbered 0..15.
                        for (int i = 2048 * this.FwUpdateStatus; i < 2048 * (this.FwUpdateStatus + 1); i++) {
                            packet[i - 2048 * this.FwUpdateStatus + 4] = this.FWFILE[i];
                        }
                        // Header: two fixed bytes, the block index in byte 2, and byte 3 cleared
                        // so the sum below covers only the payload.
                        packet[0] = 10;
                        packet[1] = 16;
                        packet[2] = this.FwUpdateStatus;
                        packet[3] = 0;
                        // Sums bytes 4..2052 mod 256 (packet[2052] stays 0), so that payload plus
                        // packet[3] totals 0. Example: sum 0x37 gives checksum 0xC9, and 0x37 +
                        // 0xC9 = 0x100.
                        for (int j = 4; j < 2053; j++) {
                            checksum = (byte)(checksum + packet[j]);
                        }
                        // A zero sum is kept as zero, since 255 - 0 + 1 = 256 does not fit in a
                        // byte and Convert.ToByte would throw.
                        if (Convert.ToInt16(checksum) != 0) {
                            checksum = Convert.ToByte(255 - checksum + 1);
                        }
                        packet[3] = checksum;
                        // The order matters: the poll starts, the index moves on, and CheckCMDOK
                        // goes false so no further block is sent until a reply is read.
                        Functions.SetFeature(packet, this.HIDDevice, 2053u);
                        this.GetCommandStatus.Start();
                        this.FwUpdateStatus = (byte)(FwUpdateStatus + 1);
                        this.CheckCMDOK = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only while a sent block is waiting for a reply; each branch sets CheckCMDOK back to
        /// true so the block timer resumes.
        /// </summary>
        private void GetCommandStatus_Tick(object sender, EventArgs e) {
            if (!this.CheckCMDOK) {
                byte[] reply = Functions.GetFeature(0, this.MouseDevice, 9);
                if (Convert.ToInt16(reply[1]) != 176) {
                    // Status 15 or more means block 14 or 15 was just sent, and any reply is
                    // accepted without a resend.
                    if (this.FwUpdateStatus >= 15) {
                        this.CheckCMDOK = true;
                    } else {
                        // Example: after block 5 is sent, status is 6. A reply other than 176 sets
                        // it back to 5, so the next tick builds and sends block 5 again.
                        this.FwUpdateStatus = (byte)(FwUpdateStatus - 1);
                        this.CheckCMDOK = true;
                    }
                } else {
                    if (Convert.ToInt16(reply[1]) == 176) {
                        this.CheckCMDOK = true;
                    }
                }
            }
        }

        /// <summary>
        /// Stopping both timers keeps ticks from sending or polling after the window has closed.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e) {
            if (this.UpdateFirmwareTimer.IsEnabled || this.GetCommandStatus.IsEnabled) {
                this.UpdateFirmwareTimer.Stop();
                this.GetCommandStatus.Stop();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // The window handle exists by now, so WM_DEVICECHANGE can be routed to WndProc.
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(this.WndProc);
        }

    }
}
