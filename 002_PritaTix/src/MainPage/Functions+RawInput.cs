using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace MainPage
{
    internal partial class Functions
    {
        #region Raw Input

        /// <summary>
        /// Reads the WM_INPUT (0xFF) message whose lParam is given and returns four lists, none of
        /// them null. A message that carries no raw input (for example a command posted under
        /// 0xFF) gives type -1, device IntPtr.Zero and empty lists 1 to 3; it never throws.
        /// <para>[0] header: [0][0] dwSize (int), [0][1] dwType (int: 0 mouse, 1 keyboard, 2 HID,
        /// -1 none), [0][2] hDevice (a boxed IntPtr), [0][3] wParam (int: 0 foreground, 1 sink).</para>
        /// <para>[1] keyboard, filled only for type 1, all int: [1][0] MakeCode, [1][1] Flags
        /// (bit 0 break/release, bit 1 E0, bit 2 E1), [1][2] Reserved, [1][3] VKey, [1][4] Message
        /// (256 WM_KEYDOWN, 257 WM_KEYUP, 260/261 WM_SYSKEYDOWN/UP), [1][5] ExtraInformation. These
        /// are RetuenKeyboardHScanCode(VKey, MakeCode, Flags, Message).</para>
        /// <para>[2] mouse, filled only for type 0, all int: [2][0] usFlags, [2][1] lLastX,
        /// [2][2] lLastY, [2][3] ulRawButtons, [2][4] usButtonFlags (RI_MOUSE_*: 0x01/0x02 left
        /// down/up, 0x04/0x08 right, 0x10/0x20 middle, 0x40/0x80 button 4, 0x100/0x200 button 5,
        /// 0x400 wheel), [2][5] usButtonData (signed wheel delta), [2][6] ulExtraInformation.</para>
        /// <para>[3] HID, filled only for type 2: [3][0] the first report's first 8 bytes (fewer
        /// if shorter) as a ulong, little-endian, so byte 0 (the report ID) is the lowest byte
        /// and "{0:X10}" ends in byte 1 then byte 0; [3][1] report byte 2 (int, 0 if the report
        /// is shorter).</para>
        /// </summary>
        /// <param name="lParam">The HRAWINPUT of the WM_INPUT message</param>
        /// <returns>The four lists above</returns>
        internal static ArrayList[] GetRawData(IntPtr lParam)
        {
            ArrayList[] Data = new ArrayList[] { new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList() };
            RawHIDInput.RAWINPUTHEADER Header = new RawHIDInput.RAWINPUTHEADER();
            int Type = -1;
            uint HeaderSize = (uint)Marshal.SizeOf(typeof(RawHIDInput.RAWINPUTHEADER));
            uint Size = 0;

            // 0x10000003 is RID_INPUT. The first call only asks for the size; for an lParam that
            // is no raw input handle it fails and Size stays 0.
            RawHIDInput.GetRawInputData(lParam, 0x10000003, IntPtr.Zero, ref Size, HeaderSize);
            if (Size >= HeaderSize)
            {
                IntPtr Buffer = Marshal.AllocHGlobal((int)Size);
                if (RawHIDInput.GetRawInputData(lParam, 0x10000003, Buffer, ref Size, HeaderSize) == Size)
                {
                    Header = (RawHIDInput.RAWINPUTHEADER)Marshal.PtrToStructure(Buffer, typeof(RawHIDInput.RAWINPUTHEADER));
                    Type = (int)Header.dwType;
                    // RAWMOUSE, RAWKEYBOARD and RAWHID follow the header and have the same
                    // layout in 32-bit and 64-bit processes.
                    IntPtr Body = IntPtr.Add(Buffer, (int)HeaderSize);
                    switch (Type)
                    {
                        case 0:
                            Data[2].Add((int)(ushort)Marshal.ReadInt16(Body, 0));
                            Data[2].Add(Marshal.ReadInt32(Body, 12));
                            Data[2].Add(Marshal.ReadInt32(Body, 16));
                            Data[2].Add(Marshal.ReadInt32(Body, 8));
                            Data[2].Add((int)(ushort)Marshal.ReadInt16(Body, 4));
                            Data[2].Add((int)Marshal.ReadInt16(Body, 6));
                            Data[2].Add(Marshal.ReadInt32(Body, 20));
                            break;
                        case 1:
                            for (int Offset = 0; Offset < 8; Offset += 2)
                            {
                                Data[1].Add((int)(ushort)Marshal.ReadInt16(Body, Offset));
                            }

                            Data[1].Add(Marshal.ReadInt32(Body, 8));
                            Data[1].Add(Marshal.ReadInt32(Body, 12));
                            break;
                        case 2:
                            // dwSizeHid, then dwCount, then the reports from offset 8.
                            int SizeHid = Marshal.ReadInt32(Body, 0);
                            ulong Report = 0;
                            for (int Index = 0; Index < SizeHid && Index < 8; Index++)
                            {
                                Report |= (ulong)Marshal.ReadByte(Body, 8 + Index) << (8 * Index);
                            }

                            Data[3].Add(Report);
                            Data[3].Add(SizeHid > 2 ? (int)Marshal.ReadByte(Body, 10) : 0);
                            break;
                    }
                }

                Marshal.FreeHGlobal(Buffer);
            }

            Data[0].Add((int)Header.dwSize);
            Data[0].Add(Type);
            Data[0].Add(Header.hDevice);
            Data[0].Add((int)Header.wParam);
            return Data;
        }

        #endregion
    }
}
