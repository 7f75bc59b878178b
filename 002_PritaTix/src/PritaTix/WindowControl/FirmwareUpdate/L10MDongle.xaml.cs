/*
 * Programs a dongle through a native in-system-programming library. The start handler binds the
 * library's exports to the UpdateFirmware delegates, loads a firmware file chosen by a registry
 * value, and starts programming. A one-second timer then polls progress. The library handle is
 * shared through Functions.DLLHandle, which the constructor clears so that this window's first
 * click binds the exports and sets its own vendor and product IDs. When the bar reaches 100,
 * CloseAP closes the dialog with true a second later. An unexpected status closes it with false.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using MainPage;

namespace PritaTix.WindowControl.FirmwareUpdate
{
    /// <summary>
    /// L10MDongle.xaml 的互動邏輯
    /// </summary>
    public partial class L10MDongle : Window
    {
        private void PathUIString()
        {
            MainPage.Functions.PathUIString(this.MainG.Children);
        }

        private Point WindowMouseXY = new Point(0, 0);

        private readonly SolidColorBrush Color1 = new SolidColorBrush(Color.FromRgb(255, 255, 255));

        private readonly DispatcherTimer UpdateFirmwareTimer = new DispatcherTimer();
        /// <summary>
        /// Fires once, a second after the bar reaches 100, to close the dialog with true.
        /// </summary>
        private readonly DispatcherTimer CloseAP = new DispatcherTimer();

        /// <summary>
        /// Replaced on every poll: element 0 is the status code compared with 0 and 24, and element
        /// 1 is the percentage shown on the bar.
        /// </summary>
        private int[] FwUpdateStatus = new int[2];
        private bool updateSuccess;

        /// <summary>
        /// These are handed to the library on the first click. The vendor ID also decides whether
        /// the mouse gets a report before polling starts.
        /// </summary>
        private int VID;
        private int PID;

        private byte DeviceChangeCount;

        public L10MDongle(int PVID, int PPID, string Message)
        {
            this.InitializeComponent();

            Define.ModelName = "Level 10 M Wireless";
            this.MessageT.Text = "NOTE:\n◎ Please connect the PelbeRex Level 10 M Hybrid to the PC via the USB cable.";

            this.VID = PVID;
            this.PID = PPID;

            this.PathUIString();

            // Clearing the shared handle makes Start_Update load the library and rebind every
            // delegate, even if another window bound them earlier.
            Functions.DLLHandle = IntPtr.Zero;

            this.UpdateFirmwareTimer.Interval = new TimeSpan(0, 0, 0, 1, 0);
            this.UpdateFirmwareTimer.Tick += this.UpdateFirmwareTimer_Tick;

            this.CloseAP.Interval= new TimeSpan(0, 0, 0, 1, 0);
            this.CloseAP.Tick += CloseAP_Tick;
        }

        /// <summary>
        /// A device-node change bumps DeviceChangeCount only after the bar has reached 100.
        /// Returning zero without setting handled leaves the message to default processing.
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
                        // Progress.Value is only ever set to whole percentages, so this exact
                        // comparison matches once the bar is full.
                        if (this.Progress.Value == 100)
                        {
                            this.DeviceChangeCount++;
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
        /// Steps run in order: bind the exports once, set the chip, make sure the registry key
        /// exists, and load the file that key selects. Programming starts only when the library
        /// reports a non-zero checksum. Otherwise the handler returns early with the buttons still
        /// enabled and no timer running, so the user can click again.
        /// </summary>
        private void Start_Update_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Functions.DLLHandle == IntPtr.Zero)
            {
                // Each export is looked up by name and wrapped in a delegate of the matching
                // UpdateFirmware type. The delegates are static, so later calls reuse them until
                // the handle is cleared.
                Functions.DLLHandle = NativeMethods.LoadLibrary(Functions.ISPDLL);

                Functions.GetDLLProHandle = NativeMethods.GetProcAddress(Functions.DLLHandle, "SnxISP_SetXtalEnable");
                UpdateFirmware.SetXtalEnable = (UpdateFirmware.SnxISP_SetXtalEnable)Marshal.GetDelegateForFunctionPointer(Functions.GetDLLProHandle, typeof(UpdateFirmware.SnxISP_SetXtalEnable));

                Functions.GetDLLProHandle = NativeMethods.GetProcAddress(Functions.DLLHandle, "SnxISP_SetVendorID");
                UpdateFirmware.SetVendorID = (UpdateFirmware.SnxISP_SetVendorID)Marshal.GetDelegateForFunctionPointer(Functions.GetDLLProHandle, typeof(UpdateFirmware.SnxISP_SetVendorID));

                Functions.GetDLLProHandle = NativeMethods.GetProcAddress(Functions.DLLHandle, "SnxISP_SetProductID");
                UpdateFirmware.SetProductID = (UpdateFirmware.SnxISP_SetProductID)Marshal.GetDelegateForFunctionPointer(Functions.GetDLLProHandle, typeof(UpdateFirmware.SnxISP_SetProductID));

                Functions.GetDLLProHandle = NativeMethods.GetProcAddress(Functions.DLLHandle, "SnxISP_GetLastErrorCode");
                UpdateFirmware.GetLastErrorCode = (UpdateFirmware.SnxISP_GetLastErrorCode)Marshal.GetDelegateForFunctionPointer(Functions.GetDLLProHandle, typeof(UpdateFirmware.SnxISP_GetLastErrorCode));

                Functions.GetDLLProHandle = NativeMethods.GetProcAddress(Functions.DLLHandle, "SnxISP_GetISPProcessPos");
                UpdateFirmware.GetISPProcessPos = (UpdateFirmware.SnxISP_GetISPProcessPos)Marshal.GetDelegateForFunctionPointer(Functions.GetDLLProHandle, typeof(UpdateFirmware.SnxISP_GetISPProcessPos));

                Functions.GetDLLProHandle = NativeMethods.GetProcAddress(Functions.DLLHandle, "SnxISP_SetChipName");
                UpdateFirmware.SetChipName = (UpdateFirmware.SnxISP_SetChipName)Marshal.GetDelegateForFunctionPointer(Functions.GetDLLProHandle, typeof(UpdateFirmware.SnxISP_SetChipName));

                Functions.GetDLLProHandle = NativeMethods.GetProcAddress(Functions.DLLHandle, "SnxISP_LoadSN8FileData");
                UpdateFirmware.LoadSN8FileData = (UpdateFirmware.SnxISP_LoadSN8FileData)Marshal.GetDelegateForFunctionPointer(Functions.GetDLLProHandle, typeof(UpdateFirmware.SnxISP_LoadSN8FileData));

                Functions.GetDLLProHandle = NativeMethods.GetProcAddress(Functions.DLLHandle, "SnxISP_GetSN8CheckSum");
                UpdateFirmware.GetSN8CheckSum = (UpdateFirmware.SnxISP_GetSN8CheckSum)Marshal.GetDelegateForFunctionPointer(Functions.GetDLLProHandle, typeof(UpdateFirmware.SnxISP_GetSN8CheckSum));

                Functions.GetDLLProHandle = NativeMethods.GetProcAddress(Functions.DLLHandle, "SnxISP_SetPassword");
                UpdateFirmware.SetPassword = (UpdateFirmware.SnxISP_SetPassword)Marshal.GetDelegateForFunctionPointer(Functions.GetDLLProHandle, typeof(UpdateFirmware.SnxISP_SetPassword));

                Functions.GetDLLProHandle = NativeMethods.GetProcAddress(Functions.DLLHandle, "SnxISP_LoadBuffer");
                UpdateFirmware.LoadBuffer = (UpdateFirmware.SnxISP_LoadBuffer)Marshal.GetDelegateForFunctionPointer(Functions.GetDLLProHandle, typeof(UpdateFirmware.SnxISP_LoadBuffer));

                Functions.GetDLLProHandle = NativeMethods.GetProcAddress(Functions.DLLHandle, "SnxISP_StartISP");
                UpdateFirmware.StartISP = (UpdateFirmware.SnxISP_StartISP)Marshal.GetDelegateForFunctionPointer(Functions.GetDLLProHandle, typeof(UpdateFirmware.SnxISP_StartISP));

                // The crystal setting and the IDs are applied only in this first-bind branch.
                // Later clicks in the same window keep the values set here.
                UpdateFirmware.SetXtalEnable(false);
                UpdateFirmware.SetVendorID(this.VID);
                UpdateFirmware.SetProductID(this.PID);
            }

            // Set on every click, unlike the settings inside the first-bind branch.
            UpdateFirmware.SetChipName("SN8F2251B");

            // Each level is created in turn so the OpenSubKey chain below finds every key.
            // OpenSubKey returns null for a missing key, and reading a value through null would
            // throw. CreateSubKey on an existing key just opens it.
            Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("PelbeRex");
            Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("PelbeRex", true).CreateSubKey("GAMING MOUSE");
            Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("PelbeRex", true).OpenSubKey("GAMING MOUSE", true).CreateSubKey(MainPage.Define.ModelName);

            byte[] FileData;
            // A stored type of exactly "2.4" selects WL10MD24, and any other value, or none, selects
            // WL10MD58. The chosen file is both read into FileData and loaded by path.
            if (Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("PelbeRex", true).OpenSubKey("GAMING MOUSE", true).OpenSubKey(MainPage.Define.ModelName, true).GetValue("WL10MDongleType")?.ToString() == "2.4")
            {
                FileData = File.ReadAllBytes(System.Windows.Forms.Application.StartupPath + "\\Files\\WL10MD24");
                UpdateFirmware.LoadSN8FileData(System.Windows.Forms.Application.StartupPath + "\\Files\\WL10MD24");
            }
            else
            {
                FileData = File.ReadAllBytes(System.Windows.Forms.Application.StartupPath + "\\Files\\WL10MD58");
                UpdateFirmware.LoadSN8FileData(System.Windows.Forms.Application.StartupPath + "\\Files\\WL10MD58");
            }


            // The password, the file bytes as a buffer and the start call are all issued only
            // after the path load gives a non-zero checksum.
            if (Convert.ToInt32(UpdateFirmware.GetSN8CheckSum()) != 0)
            {
                UpdateFirmware.SetPassword("20130716");
                UpdateFirmware.LoadBuffer(FileData, FileData.Length);
                UpdateFirmware.StartISP();
            }
            else
            {
                return;
            }

            // For any vendor ID other than 0x0C45, the mouse first gets the same five-byte report
            // that L10M58Mouse sends at the end of its start sequence. Polling begins 300 ms
            // later.
            if (this.VID != 0x0C45)
            {
                Functions.SetFeature(new byte[] { 0, 0XC4, 0X05, 0, 0 }, MainPage.Define.MouseDevice, 9);
                Functions.DelayTime(300);
            }

            this.Progress.Value = 0;
            this.UpdateFirmwareTimer.Start();
            // The close button stays disabled while programming runs, so the dialog cannot be
            // dismissed through it mid-update.
            this.CloseB.IsEnabled = false;
            this.Start_Update.IsEnabled = false;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            this.WindowMouseXY = Mouse.GetPosition(this);
            MainPage.Define.Top = this.Top;
            MainPage.Define.Left = this.Left;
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

        /// <summary>
        /// Closes with true only after a completed update, otherwise false.
        /// </summary>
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
        /// Polls the library's status each second. A status of 0 or 24 copies the percentage to the
        /// bar, and at exactly 100 polling stops and CloseAP takes over. Any other status stops
        /// polling, asks the user to replug the device, and closes with false.
        /// </summary>
        private void UpdateFirmwareTimer_Tick(object sender, EventArgs e)
        {
            this.FwUpdateStatus = Functions.SONIXISP();

            if (this.FwUpdateStatus[0] == 0 || this.FwUpdateStatus[0] == 24)
            {
                this.Progress.Value = this.FwUpdateStatus[1];
                // A SystemException while checking the bar counts as completion: the bar is set to
                // 100 and the dialog closes with true at once, without the one-second delay.
                try
                {
                    if (this.Progress.Value == 100)
                    {
                        this.UpdateFirmwareTimer.Stop();
                        // The bar stays at 100 for one more second, then CloseAP closes with true.
                        this.CloseAP.Start();
                    }
                }
                catch (SystemException)
                {
                    this.Progress.Value = 100;
                    this.UpdateFirmwareTimer.Stop();
                    this.DialogResult = true;
                }
            }
            else
            {
                this.UpdateFirmwareTimer.Stop();
                System.Windows.MessageBox.Show("Please unplug and Plug your device!\nor remove other PelbeRex Mouse", "Error");
                this.DialogResult = false;
            }
        }

        private void CloseAP_Tick(object sender, EventArgs e)
        {
            // Stopping first means the close is attempted only once.
            this.CloseAP.Stop();
            this.DialogResult = true;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stops progress polling so no tick runs against the closed window.
            if (UpdateFirmwareTimer.IsEnabled)
            {
                UpdateFirmwareTimer.Stop();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Hooks WndProc once the window handle exists, so device-node changes can be counted
            // after the bar reaches 100.
            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);

            source.AddHook(this.WndProc);
        }
    }
}
