/*
 * Reads macro names and stored button bindings from the mouse, turns bindings into display labels,
 * and keeps per-model settings in the current user's registry. Each device read sends a five-byte
 * feature report naming an address through SetFeature, then takes the answer from the following
 * GetFeature or L10MGetFeature, so each set must come before its get. Bytes read are cached in
 * EEPROM.EEPROMAddress.ProfileData, which later cached reads and LoadKey's macro case draw on. The
 * remaining helpers format a number as binary text or patch one bit of a byte.
 */
using System;
using System.Drawing.Imaging;
using System.Timers;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using System.IO.Compression;
using MainPage;

namespace MainPage
{
    partial class Functions
    {
        #region Private Members

        private static long DelayEnd = 0;
        private static Stopwatch WatchTime = new Stopwatch();
        private static byte[] Pstr = new byte[127];
        private static string ShowPStr = "";

        private static uint length = 127;
        #endregion

        #region Internal Members

        internal static int MDataADD = 2;
        internal static int SDataADD = 2;
        internal static int MWriteH = 4;
        internal static int MReadL = 2;
        internal static int MRWRD = 3;
        internal static int CreateCount = 0;
        internal static int MainVersion = 0;
        internal static int FlashLEDTIMES = 0;
        internal static int ProgressValue = 0;
        internal static int EvvezoUpdateStatus = 0;

        /// <summary>
        /// Both handles start as IntPtr.Zero, the no-handle value.
        /// </summary>
        internal static nint DLLHandle = IntPtr.Zero;
        internal static nint GetDLLProHandle = IntPtr.Zero;

        /// <summary>
        /// Full path of Update.DLL in the folder the application started from, computed once when
        /// the class is first initialised.
        /// </summary>
        internal static string ISPDLL = string.Concat(System.Windows.Forms.Application.StartupPath, "\\Update.DLL");
        internal static bool PlugDevice = false;


        
        /// <summary>
        /// Reads 35 bytes of a button's macro block, one byte per set/get round trip, and caches
        /// each byte in ProfileData. It decodes bytes 1 to 34 as up to 17 UTF-16 characters. Only
        /// the name is filled in; Macro[1] stays empty.
        /// </summary>
        internal static string[] L10MGetMacro(int NowProfile, int ButtonNum)
        {
            byte[] MacroName = new byte[34];
            string[] Macro = new string[2] { "", "" };
            for (int i = 0; i < 35; i++)
            {
                // The address is 0x400 + 0x100 * (ButtonNum + profile * 11) + 0xD0 + i, sent as
                // the low byte in position 2 and the high byte in position 4. For ButtonNum 2 in
                // profile 0 with i 0 this is 0x6D0, sent as 0xD0 and 0x06.
                SetFeature(new byte[5] { 0, 0xDF, (byte)((0x400 + 0x100 * (ButtonNum + (Define.NowProfile * 11)) + i + 0xD0) % 0x100), 0, (byte)((0x400 + 0x100 * (ButtonNum + (Define.NowProfile * 11)) + i + 0xD0) / 0x100) }, Define.MouseDevice, 9);
                // Byte 2 of the reply carries the value read.
                byte[] Readdata = GetFeature(0, Define.MouseDevice, 9);
                EEPROM.EEPROMAddress.ProfileData[720 + (byte)(0x100 * (ButtonNum + (Define.NowProfile * 11))) + 0xD0 + i] = Readdata[2];
                // Byte 0 of the block is the name length in bytes and is kept out of MacroName;
                // bytes 1 to 34 fill it.
                if (i > 0)
                    MacroName[i - 1] = Readdata[2];
            }
            // The length byte is halved into characters kept, so a length of 10 keeps 5. A length
            // whose half exceeds the 17 decoded characters makes Remove throw, and the name stays
            // empty.
            try
            { Macro[0] = System.Text.Encoding.Unicode.GetString(MacroName).Remove(EEPROM.EEPROMAddress.ProfileData[720 + (byte)(0x100 * (ButtonNum + (Define.NowProfile * 11))) + 0xD0] / 2); } // Trim End
            catch (System.SystemException) { }
            return Macro;
        }
        /// <summary>
        /// Reads a button's 41-byte macro block: a length byte plus 40 name bytes, up to 20 UTF-16
        /// characters. It reads from the device only while that profile's data is still null, and
        /// otherwise from the cached ProfileData. The name goes to [0], and the repeat mode, byte 0
        /// of the block five bytes before the length, to [1] as a number. A device read that gets
        /// no reply in 300 tries returns an empty name.
        /// </summary>
        internal static string[] WL10MGetMacro(int NowProfile, int ButtonNum) // Get Macro Name.
        {
            byte[] MacroName = new byte[0x28];
            string[] Macro = new string[2] { "", "" };

            byte[] ReadData = new byte[41];
            // ReadStatus becomes 2 once one address has failed 300 times. Tries counts failures
            // for the current address and is reset after each success.
            byte ReadStatus = 0;
            int Tries = 0;
            // A NowProfile outside 0 to 4 matches none of these tests, so it takes the cached
            // branch.
            if((NowProfile == 0 && EEPROM.EEPROMAddress.Profile1Data == null) ||
                (NowProfile == 1 && EEPROM.EEPROMAddress.Profile2Data == null) ||
                (NowProfile == 2 && EEPROM.EEPROMAddress.Profile3Data == null) ||
                (NowProfile == 3 && EEPROM.EEPROMAddress.Profile4Data == null) ||
                (NowProfile == 4 && EEPROM.EEPROMAddress.Profile5Data == null))
            {
                int ReadOffset = 0;
                while (ReadOffset <= 40)
                {
                    // Address 1029 + (NowProfile * 12 + ButtonNum) * 0x100 + ReadOffset goes as
                    // the low byte in position 2 and the high byte in position 3. Profile 1,
                    // button 3, offset 0 gives 1029 + 15 * 256 = 4869 = 0x1305, sent as 0x05 and
                    // 0x13.
                    SetFeature(new byte[5] { 0, 0xDF, (byte)((1029 + (((NowProfile * 12) + ButtonNum) * 0x100) + ReadOffset) % 0x100), (byte)((1029 + (((NowProfile * 12) + ButtonNum) * 0x100) + ReadOffset) / 0x100), 0 }, Define.MouseDevice, 9);// 1029
                    byte[] TempReadData = L10MGetFeature(0, Define.MouseDevice, 9);
                    // Only replies tagged 0xB0 in byte 1 hold data; any other reply is requested
                    // again, up to 300 tries for one address as in the other reads.
                    if (TempReadData[1] != 0xb0 && ++Tries == 300) ReadStatus = 2;
                    if (TempReadData[1] != 0xb0 && ReadStatus != 2) continue;
                    // A failure abandons the whole read and returns both strings empty, before
                    // anything is written to ProfileData.
                    if (ReadStatus == 2) return Macro;
                    // Reply byte 5 carries the data byte.
                    ReadData[ReadOffset] = TempReadData[5];
                    ReadOffset++;
                    // Resetting here gives each address its own 300 tries.
                    Tries = 0;
                }
                // The repeat mode and count, bytes 0 and 1 of the block at 1024 + (NowProfile * 12
                // + ButtonNum) * 0x100, are kept at 0x80 and 0x81 + ButtonNum * 0x100, where
                // WriteMacro mirrors them.
                for (int i = 0; i < 2; i++)
                {
                    byte[] TempReadData;
                    do
                    {
                        // Position 2 is the low byte i and position 3 the block's high byte. The
                        // low byte of 1024 + n * 0x100 is always 0, so i alone selects block
                        // offset 0 or 1.
                        SetFeature(new byte[5] { 0, 0xDF, (byte)i, (byte)((1024 + (((NowProfile * 12) + ButtonNum) * 0x100)) / 0x100), 0 }, Define.MouseDevice, 9);
                        TempReadData = L10MGetFeature(0, Define.MouseDevice, 9);
                    } while (TempReadData[1] != 0xb0 && ++Tries != 300);
                    // On failure the name bytes already in ReadData are never cached; if only the
                    // count read fails, the mode byte from the first pass is already stored.
                    if (TempReadData[1] != 0xb0) return Macro;
                    EEPROM.EEPROMAddress.ProfileData[0x80 + i + (ButtonNum * 0x100)] = TempReadData[5];
                    EEPROM.EEPROMAddress.ProfileDataTemp[0x80 + i + (ButtonNum * 0x100)] = TempReadData[5];
                    Tries = 0;
                }
                // Every case stores ReadData at 0x85 + ButtonNum * 0x100 in both ProfileData and
                // ProfileDataTemp, at the same offsets whatever the profile. 0x85 is offset 5 of
                // the 0x80 slot, matching the 1029 = 1024 + 5 base of the device read.
                switch (NowProfile)
                {
                    case 0:
                        {
                            for (int i = 0; i < ReadData.Length; i++)
                            {
                                EEPROM.EEPROMAddress.ProfileData[0x85 + i + (ButtonNum * 0x100)] = ReadData[i];
                                EEPROM.EEPROMAddress.ProfileDataTemp[0x85 + i + (ButtonNum * 0x100)] = ReadData[i];
                            }
                        } break;
                    case 1:
                        {
                            for (int i = 0; i < ReadData.Length; i++)
                            {
                                EEPROM.EEPROMAddress.ProfileData[0x85 + i + (ButtonNum * 0x100)] = ReadData[i];
                                EEPROM.EEPROMAddress.ProfileDataTemp[0x85 + i + (ButtonNum * 0x100)] = ReadData[i];
                            }
                        } break;
                    case 2:
                        {
                            for (int i = 0; i < ReadData.Length; i++)
                            {
                                EEPROM.EEPROMAddress.ProfileData[0x85 + i + (ButtonNum * 0x100)] = ReadData[i];
                                EEPROM.EEPROMAddress.ProfileDataTemp[0x85 + i + (ButtonNum * 0x100)] = ReadData[i];
                            }
                        } break;
                    case 3:
                        {
                            for (int i = 0; i < ReadData.Length; i++)
                            {
                                EEPROM.EEPROMAddress.ProfileData[0x85 + i + (ButtonNum * 0x100)] = ReadData[i];
                                EEPROM.EEPROMAddress.ProfileDataTemp[0x85 + i + (ButtonNum * 0x100)] = ReadData[i];
                            }
                        } break;
                    case 4:
                        {
                            for (int i = 0; i < ReadData.Length; i++)
                            {
                                EEPROM.EEPROMAddress.ProfileData[0x85 + i + (ButtonNum * 0x100)] = ReadData[i];
                                EEPROM.EEPROMAddress.ProfileDataTemp[0x85 + i + (ButtonNum * 0x100)] = ReadData[i];
                            }
                        } break;
                }
            } else
            {
                // The cached path rebuilds ReadData from the same ProfileData range that the
                // device path fills.
                for (int i = 0; i < ReadData.Length; i++)
                    ReadData[i] = EEPROM.EEPROMAddress.ProfileData[0x85 + i + (ButtonNum * 0x100)];
            }


            for (int i = 0; i < MacroName.Length; i++) // Macro Name
                MacroName[i] = ReadData[1 + i];
            // ReadData[0] counts bytes, so it is halved into characters, and 12 keeps 6. A count
            // whose half exceeds the 40 decoded characters makes Remove throw, and the name
            // becomes empty.
            try
            {
                Macro[0] = System.Text.Encoding.Unicode.GetString(MacroName).Remove(ReadData[0] / 2); // Trim End
            }
            catch (System.Exception)
            {
                Macro[0] = "";
            }
            // Read from ProfileData on both paths, so on the cached path this is whatever was
            // stored there earlier.
            Macro[1] = EEPROM.EEPROMAddress.ProfileData[0x80 + (ButtonNum * 0x100)].ToString();
            return Macro;
        }
        /// <summary>
        /// Turns a button's stored binding into a display label. Data1 picks the kind of function,
        /// and Data2 and Data3 pick the key, button or media code within it. Most labels pass
        /// through Language.ReturnToolTipMultiLan, and key names come from Macro.GetKeyData.
        /// Unlisted combinations and Data1 values 5, 7, 8 and 17 to 20 give an empty string, while
        /// any Data1 above 21 gives the translated "Disable".
        /// </summary>
        internal static string LoadKey(byte Data1, byte Data2, byte Data3, byte Data4, byte Data5, int ButtonNum, byte NowProfile)
        {
            string Function = "";
            switch (Data1)
            {
                case 0:// Scroll Function.
                    {
                        switch (Data2)
                        {
                            case 0: Function = Language.ReturnToolTipMultiLan("Scroll Up"); break;
                            case 1: Function = Language.ReturnToolTipMultiLan("Scroll Down"); break;
                        }
                    } break;

                // Data2 is matched as a single button bit, so a value with two bits set gives an
                // empty label.
                case 1: // Mouse Function.
                    {
                        switch (Data2)
                        {
                            case 1: Function = Language.ReturnToolTipMultiLan("Click"); break;
                            case 2: Function = Language.ReturnToolTipMultiLan("Right Button"); break;
                            case 4: Function = Language.ReturnToolTipMultiLan("Scroll Button"); break;
                            case 8: Function = Language.ReturnToolTipMultiLan("Backward"); break;
                            case 16: Function = Language.ReturnToolTipMultiLan("Forward"); break;
                        }
                    }break;

                // Data2 holds modifier bits and Data3 a key code. With no modifier the key's own
                // name is shown. With one modifier, a few Data3 values get a named shortcut, and
                // the rest show the name GetKeyData gives for that modifier, codes 0x70 to 0x77.
                case 2: // Normal Single Key Function.
                    {
                        switch (Data2)
                        {
                            case 0: // Data3
                                {
                                    if (Data3 == 0x3E)
                                        Function = Language.ReturnToolTipMultiLan("Web Browser refresh");
                                    else
                                        Function = Language.ReturnToolTipMultiLan(Macro.GetKeyData(Data3)[0]);
                                } break;
                            case 1: 
                                {
                                    if (Data3 == 0x06)
                                        Function = Language.ReturnToolTipMultiLan("Copy");
                                    else if (Data3 == 0x19)
                                        Function = Language.ReturnToolTipMultiLan("Paste");
                                    else
                                        Function = Macro.GetKeyData(0x70)[0];
                                } break;
                            case 2: Function = Macro.GetKeyData(0x71)[0]; break; // Shift
                            case 4:
                                {
                                    if (Data3 == 0x4A)
                                        Function = Language.ReturnToolTipMultiLan("Web Browser Home");
                                    else if (Data3 == 0x2B)
                                        Function = Language.ReturnToolTipMultiLan("Alt-Tab");
                                    else
                                        Function = Macro.GetKeyData(0x72)[0]; // Alt
                                } break;
                            case 8:
                                {
                                    if (Data3 == 0x07)
                                        Function = Language.ReturnToolTipMultiLan("Show Desktop");
                                    else
                                        Function = Macro.GetKeyData(0x73)[0]; // GUI
                                } break;
                            case 16: Function = Macro.GetKeyData(0x74)[0]; break; // Right CTRL
                            case 32: Function = Macro.GetKeyData(0x75)[0]; break; // Right Shift
                            case 64: Function = Macro.GetKeyData(0x76)[0]; break; // Right Alt
                            case 128: Function = Macro.GetKeyData(0x77)[0]; break; // Right GUI
                        }
                    } break;

                // Data3 selects a group here and Data2 the code within it.
                case 3: // Media Key Function.
                    {
                        switch (Data3)
                        {
                            case 0:
                                {
                                    switch (Data2)
                                    {
                                        case 234: Function = Language.ReturnToolTipMultiLan("Volume Down"); break;
                                        case 233: Function = Language.ReturnToolTipMultiLan("Volume Up"); break;
                                        case 181: Function = Language.ReturnToolTipMultiLan("Next Track"); break;
                                        case 182: Function = Language.ReturnToolTipMultiLan("Prev Track"); break;
                                        case 205: Function = Language.ReturnToolTipMultiLan("Play/ Pause"); break;
                                    }
                                } break;
                            case 1:
                                {
                                    if (Data2 == 0x83)
                                        Function = Language.ReturnToolTipMultiLan("Media Player");
                                } break;
                            case 2:
                                {
                                    if (Data2 == 0x23)
                                        Function = Language.ReturnToolTipMultiLan("Web Browser");
                                } break;
                        }
                    } break;

                case 4: Function = Language.ReturnToolTipMultiLan("Double Click"); break;
                case 5: break;
                case 6:
                    {
                        // This can trigger device reads through WL10MGetMacro when the profile
                        // data is still null. An empty name, including one from a failed read,
                        // shows Language.Text129.
                        string[] MacroInfo = Functions.WL10MGetMacro(NowProfile, ButtonNum);
                        if (MacroInfo[0] == "")
                            Function = Language.Text129;
                        else
                            Function = MacroInfo[0];
                    } break;
                case 7: break;
                case 8: break;
                case 9: Function = Language.ReturnToolTipMultiLan("Sensitivity-Up"); break;
                case 10: Function = Language.ReturnToolTipMultiLan("Sensitivity-Down"); break;
                case 11: Function = Language.ReturnToolTipMultiLan("Rotate [+]"); break;
                case 12: Function = Language.ReturnToolTipMultiLan("Rotate [-]"); break;
                case 13: Function = Language.ReturnToolTipMultiLan("Profile Switch [+]"); break;
                case 14: Function = Language.ReturnToolTipMultiLan("Profile Switch [-]"); break;
                // Element 1 of the RunApp result is the label shown.
                case 15: Function = RunApp(NowProfile, ButtonNum, false, Define.ModelName)[1]; break;
                case 16: Function = Language.ReturnToolTipMultiLan("Temporary"); break;
                case 17: break;
                case 18: break;
                case 19: break;
                case 20: break;
                case 21: Function = Language.ReturnToolTipMultiLan("On The Fly"); break;
                default: Function = Language.ReturnToolTipMultiLan("Disable"); break;
            }
            return Function;
        }
        #endregion

        /// <summary>
        /// Reads a string value under HKCU\Software\PelbeRex\GAMING MOUSE\&lt;Model&gt;; when Model
        /// is empty, the GAMING MOUSE level is skipped. Keys are opened writable and created along
        /// the way, so even a read leaves them in place.
        /// </summary>
        internal static string GetRegSetting(string Key, string Model)
        {
            string Value = "";
            try
            {
                if (Model != "")
                {
                    Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("PelbeRex");
                    Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("PelbeRex", true).CreateSubKey("GAMING MOUSE");
                    // A missing value makes GetValue return null, and ToString then throws
                    // NullReferenceException, which the catch turns into an empty result.
                    Value = Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("PelbeRex", true).OpenSubKey("GAMING MOUSE", true).CreateSubKey(Model).GetValue(Key).ToString();
                }
                else
                {
                    Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("PelbeRex");
                    Value = Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("PelbeRex", true).CreateSubKey(Model).GetValue(Key).ToString();
                }
            }
            catch (System.SystemException) { return ""; }
            return Value;
        }
        /// <summary>
        /// Writes Value as a string value at the same key path GetRegSetting reads, creating keys
        /// as needed. It returns false if any SystemException occurs, such as denied access, and
        /// true otherwise.
        /// </summary>
        internal static bool SetRegSetting(string Key, string Value, string Model)
        {

            try
            { 
                if (Model != "")
                {
                    Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("PelbeRex");
                    Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("PelbeRex", true).CreateSubKey("GAMING MOUSE");
                    Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("PelbeRex", true).OpenSubKey("GAMING MOUSE", true).CreateSubKey(Model).SetValue(Key, Value);
                }
                else
                { 
                    Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("PelbeRex");
                    Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("PelbeRex", true).CreateSubKey(Model).SetValue(Key, Value);
                }
            }
            catch (System.SystemException) { return false; }
            return true;
        }

        /// <summary>
        /// Gives base-2 text with no leading zeros: 5 gives "101". A negative number gives its
        /// 32-bit two's complement, so -1 gives 32 ones.
        /// </summary>
        internal static string Converttobinary(int Dec)
        {
            return Convert.ToString(Dec, 2);
        }
        /// <summary>
        /// Replaces one bit of Data through its 8-character binary text. Location counts from the
        /// left, so 0 is the most significant bit and 7 the least. Data 5 pads to 00000101, and
        /// Location 0 with "1" gives 10000101, which is 133. Value must be "0" or "1" for
        /// Convert.ToByte to parse the result in base 2.
        /// </summary>
        internal static byte SetbinaryBit(byte Data, int Location, string Value)
        {
            string Binary = Convert.ToString(Data, 2);
            // Padding to eight digits makes Location name the same bit position for every Data
            // value.
            if (Binary.Length < 8)
            {
                while (Binary.Length < 8)
                {
                    Binary = "0" + Binary;
                }
            }

            Binary = Binary.Remove(Location, 1).Insert(Location, Value);
            return Convert.ToByte(Binary, 2);
        }
    }
}
