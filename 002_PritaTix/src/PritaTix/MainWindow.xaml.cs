/*
 * Runs as a tray-resident window that enumerates attached HID mice, names each one from its
 * version and product ID, and builds a notify-icon menu from which a per-model configuration
 * window or a firmware updater is opened. Enumeration runs on the StartListDevice timer, which is
 * restarted by Windows device-node change messages, and fills the static Device array of nine
 * parallel lists that every other method indexes by the same position. SelectDevice copies one
 * position into MainPage.Define, and ShowWindow and the updater windows read it from there. A
 * two-second timer starts a background thread that looks at the foreground process and switches
 * the linked mouse profile through feature reports and per-model registry values.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;
using Drawing = System.Drawing;
using Forms = System.Windows.Forms;

namespace PritaTix {
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Windows sends WM_DEVICECHANGE with wParam DBT_DEVNODES_CHANGED when a device node is
        /// added or removed; WndProc reacts to that pair by scheduling a new enumeration.
        /// </summary>
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVNODES_CHANGED = 0x0007;
        /// <summary>
        /// Text of the warning dialog that ShowWindow opens when it judges the firmware outdated;
        /// the update starts only if ShowPopWindow returns true.
        /// </summary>
        private const string OutdatedFirmwareMessage = "Your mouse firmware version is out of date. To update now, click''OK''.";

        /// <summary>
        /// Display names that ListDevice writes into Device[4] and that the menu shows; ShowWindow
        /// also compares MouseX.Text with L10MWiress to decide whether it may open a window.
        /// </summary>
        private const string L10MWiress = "PelbeRex Level 10 M Hybrid";
        private const string VOLOS = "PelbeRex VOLOS";
        private const string VENTUSX = "PelbeRex VENTUS X";
        private const string VENTUSXBoot = "PelbeRex VENTUS X";
        private const string VENTUSXPLUS = "PelbeRex VENTUS X PLUS";
        private const string VENTUSXPLUSBoot = "PelbeRex VENTUS X PLUS";
        private const string VENTUSXOP = "PelbeRex VENTUS X - Optical";
        private const string VENTUSXOPBoot = "PelbeRex VENTU X - Optical";
        private const string VENTUSR = "PelbeRex VENTUS R";
        private const string VENTUSRBoot = "PelbeRex VENTUS R";
        private const string VENTUSZ = "PelbeRex VENTUS Z";
        private const string VENTUSZBoot = "PelbeRex VENTUS Z";
        private const string L10MAIR = "PelbeRex Level 10 M Advanced";
        private const string L10MAIRBoot = "PelbeRex Level 10 M Advanced";
        private const string THERON = "PelbeRex THERON";
        private const string THERONInfrared = "PelbeRex THERON Infrared";
        private const string L10M = "PelbeRex Level 10 M";
        private const string BLACKV2 = "PelbeRex BLACK V2";
        private const string BLACKV2FP = "PelbeRex BLACK FP";
        private const string VENTUS = "PelbeRex VENTUS";
        private const string SONIXBoot = "Mouse Bootloader";

        /// <summary>
        /// Nine parallel lists filled by MainPage.HIDFunction.ListForHidDevice: 0 is the path used
        /// for feature reports, 1 the HID path, 2 and 3 report lengths, 4 the display name, 6 and 7
        /// VID and PID as hex strings, and 8 the version. Position i in every list describes the
        /// same device, so entries must be removed from all lists together.
        /// </summary>
        internal static ArrayList[] Device;

        /// <summary>
        /// Static tray objects shared by all handlers. ListDevice replaces MouseX with a new item
        /// when exactly one device is attached, so code must always go through the field rather
        /// than keep an old reference.
        /// </summary>
        internal static Forms.NotifyIcon notifyIcon = null;
        internal static Forms.ToolStripMenuItem Exit = new Forms.ToolStripMenuItem();
        internal static Forms.ToolStripMenuItem Web = new Forms.ToolStripMenuItem();
        internal static Forms.ToolStripMenuItem MouseX = new Forms.ToolStripMenuItem();
        internal static Forms.ToolStripMenuItem OSD = new Forms.ToolStripMenuItem();
        internal static Forms.ToolStripMenuItem AppStart = new Forms.ToolStripMenuItem();

        /// <summary>
        /// Before StartWindow_Loaded assigns it, the default identity matrix leaves M11 and M22 at
        /// 1, so sizes computed in the constructor are unscaled.
        /// </summary>
        private System.Windows.Media.Matrix dpiScale;
        private RegistryKey Regkey;
        /// <summary>
        /// Device count from the previous enumeration; ListDevice compares it with the new count to
        /// detect a plug or unplug.
        /// </summary>
        private int beforeCount;
        /// <summary>
        /// Path of the device whose LED is flashed while the pointer hovers over its menu entry.
        /// </summary>
        private string FDevice;
        private IntPtr targetHandle;
        private Window MWindow;
        private Window Update;
        private Thread Link;
        private Window PopWindow;
        /// <summary>
        /// Position in Device of the selected mouse, or -1 when none is selected.
        /// </summary>
        private int NowDevice = -1;
        /// <summary>
        /// CurrentApp is the foreground process a profile was last applied for, and NowApp is the
        /// process seen on the current pass; LinkFunction sends a profile only when they differ.
        /// </summary>
        private string CurrentApp = "";
        private string NowApp = "";
        /// <summary>
        /// StartListDevice performs one enumeration per start, FlashLED pulses the hovered device
        /// every 500 ms, and LinkToProgram runs the profile-link check every two seconds.
        /// </summary>
        private DispatcherTimer StartListDevice = new DispatcherTimer();
        private DispatcherTimer FlashLED = new DispatcherTimer();
        private DispatcherTimer LinkToProgram = new DispatcherTimer();
        private Forms.ContextMenuStrip SystemIcoMenu = new Forms.ContextMenuStrip();
        /// <summary>
        /// Reports tried in order by CheckISPPASSWord, each paired by position with a model name
        /// there.
        /// </summary>
        private byte[] V2ISPPASSWordByte = new byte[]{0, 2, 170, 85, 0, 32, 20, 4, 22};
        private byte[] VENTUSISPPASSWordByte = new byte[]{0, 2, 170, 85, 0, 32, 20, 1, 32};
        private byte[] THERONISPPASSWordByte = new byte[]{0, 2, 170, 85, 0, 32, 17, 9, 40};
        private byte[] L10MISPPASSWordByte = new byte[]{0, 2, 170, 85, 0, 32, 17, 16, 36};

        /// <summary>
        /// Exits at once if another process with the same name is already running; otherwise loads
        /// the language, builds the tray menu and starts the first enumeration.
        /// </summary>
        public MainWindow() {
            InitializeComponent();
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1) {
                Application.Current.Shutdown();
                return;
            }
            MainPage.Language.LoadLanguageFile();
            try {
                try {
                    // A missing or non-numeric App.Args[1] raises a SystemException and falls back
                    // to language 0; the outer catch also absorbs a failure of that fallback.
                    MainPage.Language.LanguageSelect(Convert.ToInt32(App.Args[1]), true);
                } catch (SystemException) {
                    MainPage.Language.LanguageSelect(0, true);
                }
            } catch (SystemException) {
            }
            // Must run before StartListDevice.Start, because it sets the timer interval and
            // attaches the Tick handler.
            SetWinFormControl();
            StartListDevice.Start();
        }

        /// <summary>
        /// Creates the PelbeRex\GAMING MOUSE key under HKCU when it is missing, so callers can
        /// write without checking first.
        /// </summary>
        private static RegistryKey OpenGamingMouseKey() {
            // Opens Software writable; CreateSubKey returns the existing subkey or creates it, so
            // repeated calls are harmless.
            RegistryKey software = Registry.CurrentUser.OpenSubKey("Software", true);
            return software.CreateSubKey("PelbeRex").CreateSubKey("GAMING MOUSE");
        }

        private static RegistryKey OpenRunKey() {
            return Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
        }

        /// <summary>
        /// Copies position index of every list the windows use into MainPage.Define; an index
        /// beyond the list count throws ArgumentOutOfRangeException.
        /// </summary>
        private static void SelectDevice(int index) {
            MainPage.Define.MouseDevice = Device[0][index].ToString();
            MainPage.Define.HIDDevice = Device[1][index].ToString();
            MainPage.Define.DeviceVID = Device[6][index].ToString();
            MainPage.Define.DevicePID = Device[7][index].ToString();
            MainPage.Define.MReportLength = Device[2][index].ToString();
            MainPage.Define.KReportLength = Device[3][index].ToString();
            MainPage.Define.DeviceVersion = Device[8][index].ToString();
        }

        /// <summary>
        /// Removes the same position from all nine lists so they stay aligned.
        /// </summary>
        private static void RemoveDeviceAt(int index) {
            for (int list = 0; list < 9; list++) {
                Device[list].RemoveAt(index);
            }
        }

        /// <summary>
        /// Sizes are divided by the DPI factor, so a horizontal scale of 1.25 turns the 10-point
        /// font into 8 and the 150-pixel width into 120.
        /// </summary>
        private void StyleMenuItem(Forms.ToolStripItem item, Forms.ToolStripItem fontSource) {
            item.Font = new Drawing.Font(fontSource.Name, (float)(10d / dpiScale.M11), fontSource.Font.Style, fontSource.Font.Unit);
            item.Size = new Drawing.Size((int)(150d / dpiScale.M11), (int)(22d / dpiScale.M22));
            item.TextAlign = Drawing.ContentAlignment.MiddleLeft;
            item.ForeColor = Drawing.Color.WhiteSmoke;
        }

        /// <summary>
        /// For each of the four models, sends two fixed reports and reads a 9-byte reply. If
        /// reply[6] is 3, it sends that model's report from the password arrays and reads again. It
        /// returns the first model whose reply has 250 in bytes 5 through 8, or an empty string
        /// when none does.
        /// </summary>
        private string CheckISPPASSWord() {
            byte[][] passwords = { V2ISPPASSWordByte, VENTUSISPPASSWordByte, THERONISPPASSWordByte, L10MISPPASSWordByte };
            string[] models = { BLACKV2, VENTUS, THERON, L10M };
            for (int model = 0; model < passwords.Length; model++) {
                MainPage.Functions.SetFeature(new byte[]{0, 170, 85, 165, 90, 255, 0, 51, 204}, MainPage.Define.MouseDevice, 9u);
                MainPage.Functions.SetFeature(new byte[]{0, 1, 170, 85, 0, 0, 0, 0, 0}, MainPage.Define.MouseDevice, 9u);
                byte[] reply = MainPage.Functions.GetFeature(0, MainPage.Define.MouseDevice, 9);
                if (reply[6] == 3) {
                    MainPage.Functions.SetFeature(passwords[model], MainPage.Define.MouseDevice, 9u);
                    reply = MainPage.Functions.GetFeature(0, MainPage.Define.MouseDevice, 9);
                }
                if (reply[5] == 250 && reply[6] == 250 && reply[7] == 250 && reply[8] == 250) {
                    return models[model];
                }
            }
            return "";
        }

        /// <summary>
        /// Closes any earlier dialog first so that only one stays open, then shows the warning
        /// modally and returns its DialogResult.
        /// </summary>
        private bool ShowPopWindow(string Title, string Message) {
            if (PopWindow != null) {
                try {
                    PopWindow.Close();
                    PopWindow = null;
                } catch (SystemException) {
                }
            }
            PopWindow = new Warning.Warning(Title, Message);
            PopWindow.ShowDialog();
            return PopWindow.DialogResult.Value;
        }

        /// <summary>
        /// While the modal updater is open, Update is non-null, so ShowWindow and ListDevice treat
        /// an update as in progress. MouseX is disabled and profile linking is stopped for that
        /// time, and Update is cleared when the dialog returns.
        /// </summary>
        private void RunFirmwareUpdate(Window updater) {
            Update = updater;
            Update.Owner = this;
            MouseX.Enabled = false;
            LinkToProgram.Stop();
            Update.ShowDialog();
            MouseX.Enabled = true;
            Update = null;
        }

        /// <summary>
        /// The link timer is stopped while the window is created and started again afterwards.
        /// </summary>
        private void OpenWirelessWindow() {
            Update = null;
            LinkToProgram.Stop();
            MouseX.Text = L10MWiress;
            MWindow = new WindowControl.WirelessLevel10M.WirelessLevel10M();
            MWindow.Owner = this;
            MWindow.Show();
            LinkToProgram.Start();
        }

        /// <summary>
        /// Acts as a toggle. It does nothing while an update runs and closes an open window.
        /// Otherwise it continues only for the wireless model, queries its firmware version and
        /// either offers an update or opens the configuration window.
        /// </summary>
        private void ShowWindow() {
            if (Update != null) {
                return;
            }
            if (MWindow != null) {
                MWindow.Close();
                MWindow = null;
                GC.Collect();
                return;
            }
            if (MouseX.Text != L10MWiress) {
                return;
            }
            byte[] version = null;
            // The request is repeated five times and only the last reply is kept in version.
            for (int attempt = 0; attempt < 5; attempt++) {
                MainPage.Functions.SetFeature(new byte[]{0, 196, 8, 0}, MainPage.Define.MouseDevice, 9u);
                version = MainPage.Functions.GetFeature(0, MainPage.Define.MouseDevice, 9);
            }
            // Versions 2600 and 2601 are checked by the PID in the HID path: pid_1002 needs
            // version[4] of at least 29 and pid_1008 at least 155, both with version[1] equal to
            // 176. For example, 150 with 176 on pid_1008 counts as outdated. Any other PID opens
            // nothing.
            if (MainPage.Define.DeviceVersion == "2600" || MainPage.Define.DeviceVersion == "2601") {
                if (MainPage.Define.HIDDevice.Contains("pid_1002")) {
                    bool outdated = version[4] < 29 || version[1] != 176;
                    if (outdated && ShowPopWindow("Warning!", OutdatedFirmwareMessage)) {
                        RunFirmwareUpdate(new WindowControl.FirmwareUpdate.L10M58Mouse(MainPage.Define.HIDDevice, MainPage.Define.MouseDevice, MainPage.Language.WL10MFW));
                    } else {
                        OpenWirelessWindow();
                    }
                } else if (MainPage.Define.HIDDevice.Contains("pid_1008")) {
                    bool outdated = version[4] < 155 || version[1] != 176;
                    if (outdated && ShowPopWindow("Warning!", OutdatedFirmwareMessage)) {
                        RunFirmwareUpdate(new WindowControl.FirmwareUpdate.L10MMouse(MainPage.Define.HIDDevice, MainPage.Define.MouseDevice, MainPage.Language.WL10MFW));
                    } else {
                        OpenWirelessWindow();
                    }
                }
            } else {
                // && binds tighter than ||, so this reads (128 <= v3 < 139) or v3 < 9 or v2 !=
                // 170. With v2 = 170, a v3 of 130 or 5 is outdated and a v3 of 100 is not.
                bool outdated = version[3] < 139 && version[3] >= 128 || version[3] < 9 || version[2] != 170;
                if (outdated) {
                    // The dongle type is recorded whether or not the user accepts the update. Byte
                    // 3 from 128 on (130, for example) writes "2.4", and below 128 (5) "5.8".
                    RegistryKey wireless = OpenGamingMouseKey().CreateSubKey("Level 10 M Wireless");
                    if (version[3] >= 128 && version[2] == 170) {
                        wireless.SetValue("WL10MDongleType", "2.4");
                    } else if (version[3] < 128 && version[2] == 170) {
                        wireless.SetValue("WL10MDongleType", "5.8");
                    }
                }
                if (outdated && ShowPopWindow("Warning!", OutdatedFirmwareMessage)) {
                    // VID and PID are parsed as hexadecimal, so "0219" becomes 537.
                    RunFirmwareUpdate(new WindowControl.FirmwareUpdate.L10MDongle(Convert.ToInt32(MainPage.Define.DeviceVID, 16), Convert.ToInt32(MainPage.Define.DevicePID, 16), MainPage.Language.WL10MFW));
                } else {
                    OpenWirelessWindow();
                }
            }
        }

        /// <summary>
        /// Returns zero without setting handled, so WPF still processes the message. Restarting the
        /// timer only when it is stopped merges a burst of change messages into one enumeration at
        /// the next tick.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam, ref bool handled) {
            if (Msg == WM_DEVICECHANGE) {
                int change = wParam.ToInt32();
                if (change == DBT_DEVNODES_CHANGED && !StartListDevice.IsEnabled) {
                    StartListDevice.Start();
                }
            }
            return IntPtr.Zero;
        }

        private void SetWinFormControl() {
            notifyIcon = new Forms.NotifyIcon();
            notifyIcon.BalloonTipText = MainPage.Language.BonusName;
            notifyIcon.Text = MainPage.Language.BonusName;
            notifyIcon.Icon = Properties.Resources.MS6;
            notifyIcon.ContextMenuStrip = SystemIcoMenu;
            notifyIcon.Visible = true;
            notifyIcon.MouseDoubleClick += notifyIcon_MouseDoubleClick;
            SystemIcoMenu.Size = new Drawing.Size((int)(150d / dpiScale.M11), (int)(22d / dpiScale.M22));
            // Until the first enumeration the menu has only OSD, Web and Exit; ListDevice later
            // rebuilds it with AppStart and the device item.
            SystemIcoMenu.Items.AddRange(new Forms.ToolStripItem[]{OSD, Web, Exit});
            SystemIcoMenu.BackColor = Drawing.Color.White;
            SystemIcoMenu.Renderer = new MainPage.GridStrip.GridStripRenderer();

            Exit.Text = MainPage.Language.ReturnToolTipMultiLan("Exit");
            // Exit styles itself and the other items copy its font settings; AppStart styles
            // itself.
            StyleMenuItem(Exit, Exit);
            Exit.Click += Exit_Click;

            Web.Text = MainPage.Language.ReturnToolTipMultiLan("Go to PelbeRex Website");
            StyleMenuItem(Web, Exit);
            Web.Click += Web_Click;

            // No handler is attached to MouseX here; ListDevice attaches MouseUp handlers once
            // devices are known.
            MouseX.Text = MainPage.Language.ReturnToolTipMultiLan("Load Configuration");
            StyleMenuItem(MouseX, Exit);

            OSD.Text = MainPage.Language.ReturnToolTipMultiLan("Disable OSD");
            StyleMenuItem(OSD, Exit);
            OSD.Click += OSD_Click;

            StyleMenuItem(AppStart, AppStart);
            AppStart.Click += AppStart_Click;

            // A 1 ms interval makes the first enumeration run almost immediately;
            // StartWindow_Loaded later changes it to five seconds.
            StartListDevice.Interval = new TimeSpan(0, 0, 0, 0, 1);
            StartListDevice.Tick += StartListDevice_Tick;
            FlashLED.Interval = new TimeSpan(0, 0, 0, 0, 500);
            FlashLED.Tick += FlashLED_Tick;
            LinkToProgram.Interval = new TimeSpan(0, 0, 0, 2, 0);
            LinkToProgram.Tick += LinkToProgram_Tick;
        }

        private void notifyIcon_MouseDoubleClick(object sender, Forms.MouseEventArgs e) {
            // Ignored unless it is a left double-click and at least one device is listed.
            if (e.Button != Forms.MouseButtons.Left || Device == null || Device[0] == null || Device[0].Count == 0) {
                return;
            }
            if (MWindow != null) {
                try {
                    // Showing a window that has already been closed throws
                    // InvalidOperationException, so the reference is dropped and ShowWindow builds
                    // a new one.
                    MWindow.Show();
                } catch (SystemException) {
                    MWindow = null;
                    ShowWindow();
                }
            } else {
                // With no window open, the first device is selected and its name is copied to
                // MouseX, which ShowWindow checks.
                SelectDevice(0);
                MouseX.Text = Device[4][0].ToString();
                ShowWindow();
            }
        }

        private void Exit_Click(object sender, EventArgs e) {
            Application.Current.Shutdown();
        }

        private void Web_Click(object sender, EventArgs e) {
            Process.Start("http://www.gaming-gear.example/");
        }

        /// <summary>
        /// Toggles the HKCU Run entry. An existing value is deleted; otherwise the quoted
        /// executable path followed by -s is written.
        /// </summary>
        private void AppStart_Click(object sender, EventArgs e) {
            Regkey = OpenRunKey();
            if (Regkey.GetValue(MainPage.Define.RegString) != null) {
                AppStart.Text = MainPage.Language.ReturnToolTipMultiLan("Enable load on startup");
                Regkey.DeleteValue(MainPage.Define.RegString);
                return;
            }
            AppStart.Text = MainPage.Language.ReturnToolTipMultiLan("Disable load on startup");
            Regkey.SetValue(MainPage.Define.RegString, "\"" + Process.GetCurrentProcess().MainModule.FileName + "\" -s");
        }

        /// <summary>
        /// A missing OSD value counts as TRUE, so the first click turns OSD off. Turning it on
        /// writes TRUE and then launches the OSD program. If that launch throws, the menu text
        /// stays unchanged while the registry already says TRUE.
        /// </summary>
        private void OSD_Click(object sender, EventArgs e) {
            Regkey = OpenGamingMouseKey();
            if (Regkey.GetValue("OSD") == null) {
                Regkey.SetValue("OSD", "TRUE");
            }
            if (Regkey.GetValue("OSD").ToString() == "TRUE") {
                Regkey.SetValue("OSD", "FALSE");
                OSD.Text = MainPage.Language.ReturnToolTipMultiLan("Enable OSD");
                return;
            }
            try {
                Regkey.SetValue("OSD", "TRUE");
                Process.Start(Forms.Application.StartupPath + "\\PelbeRex L10M Hybrid OSD.exe");
                OSD.Text = MainPage.Language.ReturnToolTipMultiLan("Disable OSD");
            } catch (SystemException) {
            }
        }

        /// <summary>
        /// Left-click on a drop-down entry stops the LED flash and closes a running updater.
        /// Drop-down items are added in Device order, so the item's position selects the matching
        /// device before the window is opened.
        /// </summary>
        private void Mouse_Click(object sender, Forms.MouseEventArgs e) {
            if (e.Button != Forms.MouseButtons.Left) {
                return;
            }
            FlashLED.Stop();
            Forms.ToolStripItem item = (Forms.ToolStripItem)sender;
            MouseX.Text = item.Text;
            if (Update != null) {
                try {
                    Update.Close();
                } catch (SystemException) {
                    Update = null;
                }
            }
            int index = MouseX.DropDownItems.IndexOf(item);
            if (index >= 0) {
                NowDevice = index;
                SelectDevice(index);
                ShowWindow();
            }
            // Covers the single-device menu, where MouseX has no drop-down entries.
            if (MouseX.DropDownItems.Count == 0 && Device[0].Count == 1) {
                SelectDevice(0);
                ShowWindow();
            }
        }

        /// <summary>
        /// Records the device under the pointer and starts flashing its LED.
        /// </summary>
        private void Mouse_Enter(object sender, EventArgs e) {
            Forms.ToolStripItem item = (Forms.ToolStripItem)sender;
            int index = MouseX.DropDownItems.IndexOf(item);
            if (index >= 0) {
                FDevice = Device[0][index].ToString();
            }
            if (MouseX.DropDownItems.Count == 0 && Device[0].Count == 1) {
                FDevice = Device[0][0].ToString();
            }
            FlashLED.Start();
        }

        private void Mouse_Leave(object sender, EventArgs e) {
            FlashLED.Stop();
            // Sent to the hovered device when the flash stops; it differs from the FlashLED_Tick
            // report only in its last byte.
            MainPage.Functions.SetFeature(new byte[]{0, 196, 3, 3, 3}, FDevice, 9u);
        }

        /// <summary>
        /// Handles clicks on the top-level MouseX item. It shows the existing window, or with a
        /// single device and no drop-down selects that device and opens its window.
        /// </summary>
        private void Mouse2_Click(object sender, Forms.MouseEventArgs e) {
            if (e.Button != Forms.MouseButtons.Left) {
                return;
            }
            if (Update != null) {
                try {
                    Update.Close();
                } catch (SystemException) {
                    Update = null;
                }
            }
            if (MWindow != null) {
                try {
                    MWindow.Show();
                } catch (SystemException) {
                    MWindow = null;
                    ShowWindow();
                }
            } else if (MouseX.DropDownItems.Count == 0 && Device[0].Count == 1) {
                SelectDevice(0);
                ShowWindow();
            }
        }

        /// <summary>
        /// Sends the flash report every 500 ms and stops the timer once SetFeature reports failure,
        /// for example after the device is unplugged.
        /// </summary>
        private void FlashLED_Tick(object sender, EventArgs e) {
            if (FDevice != "" && !MainPage.Functions.SetFeature(new byte[]{0, 196, 3, 3, 2}, FDevice, 9u)) {
                FlashLED.Stop();
            }
        }

        /// <summary>
        /// Runs once per StartListDevice tick. It re-enumerates, discards inconsistent results,
        /// names each device and then rebuilds the tray menu by device count: none, one, or
        /// several. Along the way it closes or reopens the configuration window as the selection
        /// changes.
        /// </summary>
        private void ListDevice() {
            Device = MainPage.HIDFunction.ListForHidDevice();
            if (Device[0] == null) {
                return;
            }
            bool countsDiffer = false;
            // Compares each adjacent pair of the nine lists. Any count mismatch drops the
            // enumeration, closes the window, resets the menu and schedules another attempt.
            for (int list = 1; list < 9; list++) {
                if (Device[list - 1].Count != Device[list].Count) {
                    countsDiffer = true;
                }
            }
            if (countsDiffer) {
                Device = null;
                NowDevice = -1;
                if (MWindow != null) {
                    MWindow.Close();
                    MWindow = null;
                }
                SystemIcoMenu.Items.Clear();
                SystemIcoMenu.Items.AddRange(new Forms.ToolStripItem[]{AppStart, OSD, Web, Exit});
                StartListDevice.Start();
                return;
            }

            bool hybridPresent = false;
            foreach (object deviceVersion in Device[8]) {
                if (deviceVersion.ToString() == "2600" || deviceVersion.ToString() == "2601") {
                    hybridPresent = true;
                }
            }
            // When a 2600 or 2601 device is present, D001 entries are removed. Decrementing index
            // rechecks the element that shifted into the freed slot, so [D001, D001, 2600] becomes
            // [2600].
            if (hybridPresent) {
                for (int index = 0; Device[0].Count > index; index++) {
                    if (Device[8][index].ToString() == "D001") {
                        RemoveDeviceAt(index);
                        index--;
                    }
                }
            }

            // Sets Device[4] from the version, plus PID 7300 with version 0001; unmatched versions
            // keep the name the enumeration supplied.
            for (int index = 0; Device[8].Count > index; index++) {
                string version = Convert.ToString(Device[8][index]);
                if (version == "2600" || version == "2601" || version == "D001" || Convert.ToString(Device[7][index]) == "7300" && version == "0001") {
                    Device[4][index] = L10MWiress;
                } else if (version == "2200" || version == "2201") {
                    Device[4][index] = VOLOS;
                } else if (version == "3002") {
                    // Version 3002 is resolved by querying the device: a non-zero reply byte 2
                    // gives BLACKV2, zero gives BLACKV2FP.
                    MainPage.Functions.SetFeature(new byte[]{0, 223, 237, 0, 0, 0}, Device[0][index].ToString(), 9u);
                    if (MainPage.Functions.GetFeature(0, Device[0][index].ToString(), 9)[2] != 0) {
                        Device[4][index] = BLACKV2;
                    } else {
                        Device[4][index] = BLACKV2FP;
                    }
                } else if (version == "4501") {
                    Device[4][index] = L10MAIRBoot;
                } else if (version == "4500") {
                    Device[4][index] = L10MAIR;
                } else if (version == "3900") {
                    Device[4][index] = VENTUSZ;
                } else if (version == "3200") {
                    Device[4][index] = VENTUSX;
                } else if (version == "4400") {
                    Device[4][index] = VENTUSR;
                } else if (version == "2002") {
                    Device[4][index] = L10M;
                } else if (version == "4700") {
                    Device[4][index] = VENTUSXOPBoot;
                }
            }

            int last = Device[0].Count - 1;
            if (last >= 0) {
                // When the last device is still the selected one and the count is unchanged,
                // nothing has changed and the open window is kept; any other case clears the
                // selection and closes it.
                if (MainPage.Define.MouseDevice == Device[0][last].ToString() && beforeCount == Device[0].Count) {
                    return;
                }
                NowDevice = -1;
                if (MWindow != null) {
                    MWindow.Close();
                    MWindow = null;
                }
            }
            // On a count change the new count is stored and the open tray menu is closed, so it is
            // not shown with stale entries.
            if (beforeCount != Device[0].Count) {
                NowDevice = -1;
                beforeCount = Device[0].Count;
                SystemIcoMenu.Close();
            }

            if (Device[0].Count == 0) {
                NowDevice = -1;
                if (MWindow != null) {
                    try {
                        MWindow.Close();
                    } catch (Exception) {
                    }
                    MWindow = null;
                }
                SystemIcoMenu.Items.Clear();
                SystemIcoMenu.Items.AddRange(new Forms.ToolStripItem[]{AppStart, OSD, Web, Exit});
                return;
            }

            // With one device, MouseX is rebuilt without a drop-down and clicks go to
            // Mouse2_Click. An updater already working on this same device is left alone; one for
            // another device is closed.
            if (Device[0].Count == 1) {
                try {
                    if (Update != null) {
                        if (MainPage.Define.MouseDevice == Device[0][0].ToString()) {
                            return;
                        }
                        Update.Close();
                        Update = null;
                    }
                    MouseX = new Forms.ToolStripMenuItem();
                    MouseX.Text = Device[4][0].ToString();
                    StyleMenuItem(MouseX, Exit);
                    MouseX.MouseUp += Mouse2_Click;
                    NowDevice = 0;
                    SelectDevice(0);
                    SystemIcoMenu.Items.Clear();
                    SystemIcoMenu.Items.AddRange(new Forms.ToolStripItem[]{MouseX, AppStart, OSD, Web, Exit});
                    // When App.Args[0] is "true", the flag is consumed and this pass does not open
                    // the window; later passes open it.
                    if (App.Args[0] == "true") {
                        App.Args[0] = "false";
                        return;
                    }
                    ShowWindow();
                } catch (SystemException) {
                }
                return;
            }

            // With several devices and no updater, the drop-down gets one entry per device in
            // index order, which is what makes item position equal Device position in Mouse_Click
            // and Mouse_Enter.
            if (Update == null) {
                MouseX.DropDownItems.Clear();
                if (MWindow == null) {
                    MouseX.Text = MainPage.Language.ReturnToolTipMultiLan("Load Configuration");
                }
                for (int index = 0; Device[0].Count > index; index++) {
                    Forms.ToolStripItem item = new Forms.ToolStripMenuItem();
                    StyleMenuItem(item, Exit);
                    item.Text = Device[4][index].ToString();
                    item.MouseUp += Mouse_Click;
                    item.MouseEnter += Mouse_Enter;
                    item.MouseLeave += Mouse_Leave;
                    MouseX.DropDownItems.Add(item);
                }
                SystemIcoMenu.Items.Clear();
                MouseX.MouseUp += Mouse2_Click;
                SystemIcoMenu.Items.AddRange(new Forms.ToolStripItem[]{MouseX, AppStart, OSD, Web, Exit});
                return;
            }
            // Once the updater is no longer active, it is released, the previously selected path
            // is searched for in the new list, and its window is reopened; if the path is not
            // found, nothing opens.
            if (!Update.IsActive) {
                Update = null;
                for (int index = 0; Device[0].Count > index; index++) {
                    if (Device[0][index].ToString() == MainPage.Define.MouseDevice) {
                        NowDevice = index;
                    }
                }
                if (NowDevice < 0) {
                    return;
                }
                MouseX.Text = Device[4][NowDevice].ToString();
                SelectDevice(NowDevice);
                if (App.Args[0] == "true") {
                    App.Args[0] = "false";
                    return;
                }
                ShowWindow();
            }
        }

        private void StartListDevice_Tick(object sender, EventArgs e) {
            // Stopping first makes each start produce exactly one enumeration; WndProc and
            // ListDevice's retry path start it again.
            StartListDevice.Stop();
            ListDevice();
        }

        private void DisableLoadOnStartup() {
            AppStart.Enabled = false;
            AppStart.Text = MainPage.Language.ReturnToolTipMultiLan("Enable load on startup");
        }

        /// <summary>
        /// The message hook is added here because the window handle exists by Loaded. Specific
        /// registry errors disable the startup menu item. A missing OSD value defaults to TRUE, the
        /// OSD program is launched, profile linking starts, and later enumerations wait five
        /// seconds.
        /// </summary>
        private void StartWindow_Loaded(object sender, RoutedEventArgs e) {
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
            dpiScale = MainPage.SclaeForm.Scale();
            try {
                Regkey = OpenRunKey();
                if (Regkey.GetValue(MainPage.Define.RegString) == null) {
                    AppStart.Text = MainPage.Language.ReturnToolTipMultiLan("Enable load on startup");
                } else {
                    AppStart.Text = MainPage.Language.ReturnToolTipMultiLan("Disable load on startup");
                }
            } catch (System.Security.SecurityException) {
                DisableLoadOnStartup();
            } catch (ArgumentNullException) {
                DisableLoadOnStartup();
            } catch (ObjectDisposedException) {
                DisableLoadOnStartup();
            } catch (System.IO.IOException) {
                DisableLoadOnStartup();
            }
            Regkey = OpenGamingMouseKey();
            if (Regkey.GetValue("OSD") == null) {
                Regkey.SetValue("OSD", "TRUE");
            }
            if (Regkey.GetValue("OSD").ToString() == "TRUE") {
                try {
                    OSD.Text = MainPage.Language.ReturnToolTipMultiLan("Disable OSD");
                } catch (SystemException) {
                }
            } else {
                OSD.Text = MainPage.Language.ReturnToolTipMultiLan("Enable OSD");
            }
            Process.Start(Forms.Application.StartupPath + "\\PelbeRex L10M Hybrid OSD.exe");
            LinkToProgram.Start();
            StartListDevice.Interval = new TimeSpan(0, 0, 0, 5, 0);
        }

        /// <summary>
        /// Stops profile linking, hides the tray icon and kills the first running OSD process
        /// found; errors while killing it are ignored.
        /// </summary>
        private void StartWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            LinkToProgram.Stop();
            if (notifyIcon != null) {
                notifyIcon.Visible = false;
                try {
                    Process[] osdProcesses = Process.GetProcessesByName("PelbeRex L10M Hybrid OSD");
                    if (osdProcesses.Length >= 1) {
                        osdProcesses[0].Kill();
                    }
                } catch (Exception) {
                }
            }
        }

        /// <summary>
        /// Writes one string under the model's subkey, creating the subkey if needed, and returns
        /// false instead of throwing on failure.
        /// </summary>
        private bool SetRegSetting(string Key, string Value, string Model) {
            try {
                OpenGamingMouseKey().CreateSubKey(Model).SetValue(Key, Value);
            } catch (SystemException) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Scans Profile0 to Profile9 and returns {name, on flag, slot} for the first name equal to
        /// AppName, for example {"game", "TRUE", "3"}. A slot with a missing value throws
        /// NullReferenceException and is reset to "" and "FALSE". With no match the result is three
        /// empty strings.
        /// </summary>
        private string[] GetLinkProfileData(string ModelName, string AppName) {
            RegistryKey modelKey = OpenGamingMouseKey().CreateSubKey(ModelName);
            for (int profile = 0; profile < 10; profile++) {
                string nameValue = "Profile" + profile + "LinkName";
                string onValue = "Profile" + profile + "LinkON";
                try {
                    string[] link = new string[]{
                        modelKey.GetValue(nameValue).ToString(),
                        modelKey.GetValue(onValue).ToString(),
                        profile.ToString()
                    };
                    if (link[0] == AppName) {
                        return link;
                    }
                } catch (SystemException) {
                    SetRegSetting(nameValue, "", ModelName);
                    SetRegSetting(onValue, "FALSE", ModelName);
                }
            }
            return new string[]{"", "", ""};
        }

        private void SendProfileToWindow(string handleValue, int Num) {
            Regkey = OpenGamingMouseKey();
            if (Regkey.GetValue(handleValue) != null) {
                // The handle is stored as a decimal integer and is sent message 65535 with the
                // profile number as wParam; nothing is sent when the value is absent.
                targetHandle = new IntPtr(Convert.ToInt32(Regkey.GetValue(handleValue)));
                MainPage.NativeMethods.SendMessage(targetHandle, 65535, new IntPtr(Num), IntPtr.Zero);
            }
        }

        private void SendProfileNumber(int Num) {
            SendProfileToWindow("OSDHandle", Num);
        }

        private void SendBLACKV2ProfileNumber(int Num) {
            SendProfileToWindow("BLACKV2Handle", Num);
        }

        private void SendVENTUSProfileNumber(int Num) {
            SendProfileToWindow("VENTUSHandle", Num);
        }

        private void SendTHERONProfileNumber(int Num) {
            SendProfileToWindow("THERONHandle", Num);
        }

        private void SendL10MProfileNumber(int Num) {
            SendProfileToWindow("L10MHandle", Num);
        }

        /// <summary>
        /// If the foreground app has an enabled link and differs from CurrentApp, the slot number
        /// is sent to the device as a byte. Otherwise CurrentApp takes the matched name, which is
        /// "" when no slot matched.
        /// </summary>
        private void LinkProfile(string modelName, string device) {
            string[] link = GetLinkProfileData(modelName, NowApp);
            if (link[1] == "TRUE") {
                if (CurrentApp != NowApp) {
                    MainPage.Functions.SetFeature(new byte[]{0, 196, 7, Convert.ToByte(link[2])}, device, 9u);
                }
            } else {
                CurrentApp = link[0];
            }
        }

        /// <summary>
        /// Runs on the thread started by LinkToProgram_Tick. It finds the foreground process and,
        /// for each device, looks up that process's link in the registry for the device's model,
        /// then applies it; all failures are swallowed.
        /// </summary>
        private void LinkFunction() {
            try {
                uint processId;
                MainPage.NativeMethods.GetWindowThreadProcessId(MainPage.NativeMethods.GetForegroundWindow(), out processId);
                Process foreground = Process.GetProcessById((int)processId);
                NowApp = foreground.ProcessName;
                if (foreground == null || Device[0].Count <= 0) {
                    return;
                }
                for (int index = 0; Device[0].Count > index; index++) {
                    string[] link;
                    // The PID string is parsed as hexadecimal, so "1007" becomes 0x1007.
                    switch (Convert.ToInt32(Device[7][index].ToString(), 16)) {
                    case 0x1007:
                        LinkProfile("VENTUSX", Device[0][index].ToString());
                        break;
                    case 0x1015:
                        LinkProfile("VENTUSXOP", Device[0][index].ToString());
                        break;
                    case 0x1002:
                    case 0x1008:
                        LinkProfile("Level 10 M Wireless", Device[0][index].ToString());
                        break;
                    case 0x1009:
                        LinkProfile("VENTUSZ", Device[0][index].ToString());
                        break;
                    case 0x1010:
                        LinkProfile("VENTUSR", Device[0][index].ToString());
                        break;
                    case 0x1014:
                        LinkProfile("Level 10 M ADVANCE", Device[0][index].ToString());
                        break;
                    case 0x1006:
                        link = GetLinkProfileData("BLACK V2", NowApp);
                        if (link[1] == "TRUE") {
                            if (CurrentApp != NowApp) {
                                SendProfileNumber(Convert.ToInt32(link[2]));
                                SendBLACKV2ProfileNumber(Convert.ToInt32(link[2]));
                                // The slot is parsed as hex, so slot 3 gives 3, and "5" + "3"
                                // gives 0x53, which is 83.
                                MainPage.Functions.SetFeature(new byte[]{0, 196, 7, Convert.ToByte(link[2], 16), 0, 0, 0, 0}, Device[0][index].ToString(), 9u);
                                MainPage.Functions.SetFeature(new byte[]{0, 222, 140, Convert.ToByte("5" + link[2], 16), 0}, Device[0][index].ToString(), 9u);
                            }
                        } else {
                            CurrentApp = link[0];
                        }
                        break;
                    case 0x1004:
                        link = GetLinkProfileData("VENTUS", NowApp);
                        if (link[1] == "TRUE") {
                            if (CurrentApp != NowApp) {
                                SendProfileNumber(Convert.ToInt32(link[2]));
                                SendVENTUSProfileNumber(Convert.ToInt32(link[2]));
                                MainPage.Functions.SetFeature(new byte[]{0, 196, 7, Convert.ToByte(link[2], 16), 0, 0, 0, 0}, Device[0][index].ToString(), 9u);
                                MainPage.Functions.SetFeature(new byte[]{0, 222, 140, Convert.ToByte("5" + link[2], 16), 0}, Device[0][index].ToString(), 9u);
                            }
                        } else {
                            CurrentApp = link[0];
                        }
                        break;
                    case 0x0200:
                        link = GetLinkProfileData("THERON", NowApp);
                        if (link[1] == "TRUE") {
                            if (CurrentApp != NowApp) {
                                SendProfileNumber(Convert.ToInt32(link[2]));
                                SendTHERONProfileNumber(Convert.ToInt32(link[2]));
                                MainPage.Functions.SetFeature(new byte[]{0, 222, 140, Convert.ToByte("5" + link[2], 16), 0}, Device[0][index].ToString(), 9u);
                                MainPage.Functions.SetFeature(new byte[]{0, 196, 0, 0, 0}, Device[0][index].ToString(), 9u);
                            }
                        } else {
                            CurrentApp = link[0];
                        }
                        break;
                    case 0x0219:
                        // A D001 version on this PID is the wireless model and uses its registry
                        // settings.
                        if (Convert.ToInt32(Device[8][index].ToString(), 16) == 0xD001) {
                            LinkProfile("Level 10 M Wireless", Device[0][index].ToString());
                        } else {
                            link = GetLinkProfileData("Level 10 M", NowApp);
                            if (link[1] == "TRUE") {
                                if (CurrentApp != NowApp) {
                                    SendProfileNumber(Convert.ToInt32(link[2]));
                                    SendL10MProfileNumber(Convert.ToInt32(link[2]));
                                    MainPage.Functions.SetFeature(new byte[]{0, 222, 140, Convert.ToByte("5" + link[2], 16), 0}, Device[0][index].ToString(), 9u);
                                    MainPage.Functions.SetFeature(new byte[]{0, 196, 0, 0, 0}, Device[0][index].ToString(), 9u);
                                }
                            } else {
                                CurrentApp = link[0];
                            }
                        }
                        break;
                    }
                    // After the last device, CurrentApp becomes NowApp, so later ticks with the
                    // same foreground app send nothing.
                    if (Device[0].Count - 1 == index) {
                        CurrentApp = NowApp;
                    }
                }
            } catch (SystemException) {
            }
        }

        private void LinkToProgram_Tick(object sender, EventArgs e) {
            // A still-running earlier check is aborted before a new thread is started, so at most
            // one LinkFunction thread runs from here at a time.
            if (Link != null && Link.ThreadState == System.Threading.ThreadState.Running) {
                Link.Abort();
                Link = null;
            }
            Link = new Thread(LinkFunction);
            Link.Start();
        }
    }
}
