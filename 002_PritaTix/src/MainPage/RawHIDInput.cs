using System;
using System.Runtime.InteropServices;

namespace MainPage
{
    /// <summary>
    /// Raw input declarations (user32): the registration record and flags used by
    /// Functions.RegRawInput and its variants, and the calls that read WM_INPUT data.
    /// </summary>
    internal static class RawHIDInput
    {
        /// <summary>
        /// RAWINPUTDEVICE.dwFlags values.
        /// </summary>
        [Flags]
        internal enum RawInputDeviceFlags : uint
        {
            RIDEV_REMOVE = 0x00000001,
            RIDEV_INPUTSINK = 0x00000100,
        }

        /// <summary>
        /// RAWINPUTDEVICE: one top-level collection to register, by usage page and usage.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct RAWINPUTDEVICE
        {
            internal ushort usUsagePage;
            internal ushort usUsage;
            internal RawInputDeviceFlags dwFlags;
            internal IntPtr hwndTarget;
        }

        /// <summary>
        /// RAWINPUTHEADER: 16 bytes in a 32-bit process, 24 in a 64-bit one. The device data
        /// follows it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct RAWINPUTHEADER
        {
            internal uint dwType;
            internal uint dwSize;
            internal IntPtr hDevice;
            internal IntPtr wParam;
        }

        /// <summary>
        /// With uiCommand 0x20000007 (RIDI_DEVICENAME) it writes the device name as ANSI text, and
        /// pcbSize counts characters. A null pData only returns the size.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetRawInputDeviceInfoA")]
        internal static extern uint GetRawInputDeviceInfo(IntPtr hDevice, uint uiCommand, IntPtr pData, ref uint pcbSize);

        /// <summary>
        /// Returns the bytes copied, or uint.MaxValue on failure. A null pData only returns the
        /// size in pcbSize.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern uint GetRawInputData(IntPtr hRawInput, uint uiCommand, IntPtr pData, ref uint pcbSize, uint cbSizeHeader);
    }
}
