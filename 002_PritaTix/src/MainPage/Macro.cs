using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace MainPage
{
    /// <summary>
    /// The steps of the macro being edited, the recording of keys as steps, and the key byte the
    /// mouse stores for a key. A key byte is the HID keyboard usage of Language.Bxx, except that
    /// the modifiers 0xE0 to 0xE7 (Language.BE0 to BE7) are stored as 0x70 to 0x77. That keeps
    /// bit 7 free, which in a macro step marks a release: L-Shift down is 0x71, up 0xF1.
    /// </summary>
    internal static class Macro
    {
        /// <summary>
        /// One macro step, all text as MacroPage shows it. No is the step number, Button the key
        /// name, Action Language.S75 (press) or Language.S76 (release), and Delay the wait after
        /// the step. No stays null when RecordMacro got nothing that can be a step.
        /// </summary>
        internal class Macrox
        {
            public string No { get; set; }
            public string Button { get; set; }
            public string Action { get; set; }
            public string Delay { get; set; }
        }

        #region Variables

        /// <summary>
        /// The steps of the macro open in MacroPage, which lists, edits and saves them.
        /// </summary>
        internal static List<Macrox> MacroList = new List<Macrox>();

        /// <summary>
        /// The number RecordMacro gives the next step.
        /// </summary>
        private static int NextNo = 1;
        /// <summary>
        /// Runs from StartRecord to StopRecord and restarts at every recorded step, so it holds
        /// the time since the step before.
        /// </summary>
        private static Stopwatch DelayWatch = new Stopwatch();
        /// <summary>
        /// Names of the keys that are down. Windows repeats the press of a held key, and only the
        /// first press is recorded.
        /// </summary>
        private static List<string> KeyDown = new List<string>();

        #endregion

        #region Function

        /// <summary>
        /// Every key, the modifiers first, so that 0x70 to 0x73 read as L-Ctrl to L-Win and not as
        /// F21 to F24 (Language.B70 to B73), which share those bytes.
        /// </summary>
        private static string[][] Keys()
        {
            return new string[][]
            {
                Language.BE0, Language.BE1, Language.BE2, Language.BE3, Language.BE4, Language.BE5, Language.BE6, Language.BE7,
                Language.B04, Language.B05, Language.B06, Language.B07, Language.B08, Language.B09, Language.B0A, Language.B0B,
                Language.B0C, Language.B0D, Language.B0E, Language.B0F, Language.B10, Language.B11, Language.B12, Language.B13,
                Language.B14, Language.B15, Language.B16, Language.B17, Language.B18, Language.B19, Language.B1A, Language.B1B,
                Language.B1C, Language.B1D, Language.B1E, Language.B1F, Language.B20, Language.B21, Language.B22, Language.B23,
                Language.B24, Language.B25, Language.B26, Language.B27, Language.B28, Language.B29, Language.B2A, Language.B2B,
                Language.B2C, Language.B2D, Language.B2E, Language.B2F, Language.B30, Language.B31, Language.B33, Language.B34,
                Language.B35, Language.B36, Language.B37, Language.B38, Language.B39, Language.B3A, Language.B3B, Language.B3C,
                Language.B3D, Language.B3E, Language.B3F, Language.B40, Language.B41, Language.B42, Language.B43, Language.B44,
                Language.B45, Language.B46, Language.B47, Language.B48, Language.B49, Language.B4A, Language.B4B, Language.B4C,
                Language.B4D, Language.B4E, Language.B4F, Language.B50, Language.B51, Language.B52, Language.B53, Language.B54,
                Language.B55, Language.B56, Language.B57, Language.B59, Language.B5A, Language.B5B, Language.B5C, Language.B5D,
                Language.B5E, Language.B5F, Language.B60, Language.B61, Language.B62, Language.B63, Language.B64, Language.B65,
                Language.B66, Language.B67, Language.B68, Language.B69, Language.B6A, Language.B6B, Language.B6C, Language.B6D,
                Language.B6E, Language.B6F, Language.B70, Language.B71, Language.B72, Language.B73
            };
        }

        /// <summary>
        /// The key byte of a key: its usage, with 0xE0 to 0xE7 moved to 0x70 to 0x77.
        /// </summary>
        private static int KeyCode(string[] Key)
        {
            int Code = Convert.ToInt32(Key[1], 16);
            return (0xE0 <= Code) ? Code - 0x70 : Code;
        }

        /// <summary>
        /// Returns { name, usage } of the key stored as Code, e.g. 0x06 → "C", 0x70 → "L-Ctrl". A
        /// byte that is no key gives two nulls.
        /// </summary>
        internal static string[] GetKeyData(int Code)
        {
            foreach (string[] Key in Keys())
            {
                if (KeyCode(Key) == Code)
                {
                    return Key;
                }
            }
            return new string[2];
        }

        /// <summary>
        /// The step byte of a key name: its key byte, plus 0x80 when Action is Language.S76. A
        /// name that is no key gives 0.
        /// </summary>
        internal static byte GetKeyScanCode(string Button, string Action)
        {
            foreach (string[] Key in Keys())
            {
                if (Key[0] == Button)
                {
                    return (byte)(KeyCode(Key) | (Action == Language.S76 ? 0x80 : 0));
                }
            }
            return 0;
        }

        /// <summary>
        /// Turns one four-byte step of a macro file back into a Macrox, the reverse of
        /// MacroPage.CalMacroLength. Type is always 0x01 and not used. The delay is DelayL +
        /// DelayH × 256 in units of Unit ms, e.g. 150, 0 with Unit 10 → "1500ms".
        /// </summary>
        internal static Macrox GetMacroxData(byte Code, byte Type, byte DelayL, byte DelayH, int No, int Unit)
        {
            Macrox Step = new Macrox();
            Step.No = No.ToString();
            Step.Button = GetKeyData(Code & 0x7F)[0];
            Step.Action = (0x80 == (Code & 0x80)) ? Language.S76 : Language.S75;
            Step.Delay = ((DelayL + DelayH * 256) * Unit) + "ms";
            return Step;
        }

        /// <summary>
        /// Forgets which keys are down, so the next press of any key is taken.
        /// </summary>
        internal static void initKeyDatax()
        {
            KeyDown.Clear();
        }

        /// <summary>
        /// Starts a recording whose first step gets number No. The first step's delay counts from
        /// here.
        /// </summary>
        internal static void StartRecord(int No)
        {
            NextNo = No;
            KeyDown.Clear();
            DelayWatch.Restart();
        }

        internal static void StopRecord()
        {
            DelayWatch.Stop();
        }

        /// <summary>
        /// Makes a new step from the raw input lParam points to: a key press or release, with the
        /// whole ms since the step before (or since StartRecord) as Delay. Mouse and HID input, a
        /// key with no name, and the repeated press of a held key give a Macrox whose No is null.
        /// </summary>
        internal static Macrox RecordMacro(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam)
        {
            Macrox Step = new Macrox();
            ArrayList[] Data = Functions.GetRawData(lParam);
            if (1 != Convert.ToInt32(Data[0][1]))
            {
                return Step;
            }
            int Flags = Convert.ToInt32(Data[1][1]);
            string[] Key = Functions.RetuenKeyboardHScanCode(Convert.ToInt32(Data[1][3]), Convert.ToInt32(Data[1][0]), Flags, Convert.ToInt32(Data[1][4]));
            if (Key[0] == null)
            {
                return Step;
            }
            // Bit 0 of the flags is RI_KEY_BREAK, set on a release.
            if (1 == (Flags & 1))
            {
                KeyDown.Remove(Key[0]);
                Step.Action = Language.S76;
            }
            else if (KeyDown.Contains(Key[0]))
            {
                return Step;
            }
            else
            {
                KeyDown.Add(Key[0]);
                Step.Action = Language.S75;
            }
            Step.Button = Key[0];
            Step.Delay = DelayWatch.ElapsedMilliseconds.ToString();
            if (DelayWatch.IsRunning)
            {
                DelayWatch.Restart();
            }
            Step.No = NextNo.ToString();
            NextNo++;
            return Step;
        }

        #endregion
    }
}
