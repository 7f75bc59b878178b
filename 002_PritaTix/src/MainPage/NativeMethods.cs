using System;
using System.Runtime.InteropServices;

namespace MainPage
{
    /// <summary>
    /// The Win32, HID and firmware-update DLL functions that both programs call.
    /// </summary>
    internal static class NativeMethods
    {
        #region user32

        [DllImport("user32.dll")]
        internal static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        internal static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("user32.dll")]
        internal static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// cbSize is the size of one RAWINPUTDEVICE. On failure the callers read the error with
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool RegisterRawInputDevices(RawHIDInput.RAWINPUTDEVICE[] pRawInputDevices, uint uiNumDevices, uint cbSize);

        #endregion

        #region kernel32

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// Export names are ANSI only, so procName must not be passed as UTF-16.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        #endregion

        #region hid.dll

        // These return a one-byte BOOLEAN. The length may exceed the array; the device then reads
        // past its end.
        [DllImport("hid.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool HidD_SetFeature(IntPtr HidDeviceObject, byte[] ReportBuffer, uint ReportBufferLength);

        [DllImport("hid.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool HidD_GetFeature(IntPtr HidDeviceObject, [In, Out] byte[] ReportBuffer, uint ReportBufferLength);

        [DllImport("hid.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool HidD_GetManufacturerString(IntPtr HidDeviceObject, [In, Out] byte[] Buffer, uint BufferLength);

        [DllImport("hid.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool HidD_GetProductString(IntPtr HidDeviceObject, [In, Out] byte[] Buffer, uint BufferLength);

        #endregion

        #region Update.DLL

        // The same exports that L10MDongle binds from Functions.ISPDLL. The bare name resolves to
        // the module already loaded under that name, so these read the running update's state.
        [DllImport("Update.DLL")]
        internal static extern int SnxISP_GetISPProcessPos();

        [DllImport("Update.DLL")]
        internal static extern int SnxISP_GetLastErrorCode();

        #endregion
    }
}
