namespace MainPage
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Controls;

    using Microsoft.Win32;

    /// <summary>
    /// The language in force, the texts of the windows and the names of the keyboard keys. Texts
    /// are keyed by their English text; a text with no entry for the language in force stays
    /// English. Only English ships with the program.
    /// </summary>
    internal static class Language
    {
        #region Language in force
        /// <summary>
        /// The locale IDs of the Lan list in WirelessLevel10M.xaml and of the list of the Language
        /// window, in their order.
        /// </summary>
        internal static readonly int[] Lcids = { 1033, 1049, 1031, 1036, 3082, 1029, 1045, 1054, 1055, 2070, 1028, 2052, 1041, 1042 };

        /// <summary>
        /// The language number LanguageReturn gives for each entry of Lcids: the code that
        /// Functions.LanNumberReturn turns into that entry's index (7 gives 2, Deutsch).
        /// </summary>
        private static readonly int[] Codes = { 0, 1, 7, 6, 8, 5, 11, 16, 15, 12, 3, 4, 9, 10 };

        /// <summary>
        /// Translations loaded by LoadLanguageFile: locale ID, then English text to translated text.
        /// </summary>
        private static readonly Dictionary<int, Dictionary<string, string>> Texts = new Dictionary<int, Dictionary<string, string>>();

        /// <summary>
        /// The index in Lcids of the language whose texts are shown.
        /// </summary>
        private static int Now;

        /// <summary>
        /// The locale ID in force as it was selected, so a German locale such as 2055 still swaps Y
        /// and Z in Functions.RetuenKeyboardHScanCode.
        /// </summary>
        internal static int Lan { get; private set; } = 1033;

        /// <summary>
        /// Reads the translations from Language.txt beside the program, if there is one. Each line
        /// is a locale ID, the English text and its translation, separated by tabs; \n stands for a
        /// line break. Without the file, or for lines that do not fit, the texts stay English.
        /// </summary>
        internal static void LoadLanguageFile()
        {
            try
            {
                foreach (string Line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.txt")))
                {
                    string[] Part = Line.Replace("\\n", "\n").Split('\t');
                    if (Part.Length == 3 && int.TryParse(Part[0], out int Lcid))
                    {
                        if (!Texts.ContainsKey(Lcid))
                        {
                            Texts[Lcid] = new Dictionary<string, string>();
                        }

                        Texts[Lcid][Part[1]] = Part[2];
                    }
                }
            }
            catch (SystemException)
            {
            }
        }

        /// <summary>
        /// Selects the language whose texts are shown.
        /// </summary>
        /// <param name="Value">Windows locale ID; 0 means none chosen, which is English</param>
        /// <param name="Start">true for the language given at start-up, where 0 takes the stored
        /// language. Other calls store Value under HKCU\Software\PelbeRex\Command Center, where
        /// Functions.PathUIString reads it.</param>
        internal static void LanguageSelect(int Value, bool Start)
        {
            if (Start && Value == 0)
            {
                RegistryKey R = Registry.CurrentUser.OpenSubKey(@"Software\PelbeRex\Command Center");
                int.TryParse(Convert.ToString(R?.GetValue("Language")), out Value);
            }
            else if (!Start)
            {
                Registry.CurrentUser.CreateSubKey(@"Software\PelbeRex\Command Center").SetValue("Language", Value.ToString());
            }

            Lan = Value == 0 ? 1033 : Value;
            // A locale outside the list shows the texts of its language in the list (2055 those
            // of 1031), and English when there is none.
            Now = Array.IndexOf(Lcids, Lan);
            if (Now < 0)
            {
                Now = Math.Max(0, Array.FindIndex(Lcids, Lcid => (Lcid & 0x3FF) == (Lan & 0x3FF)));
            }
        }

        /// <summary>
        /// The language number of the language in force, for Functions.LanNumberReturn and the EX
        /// methods.
        /// </summary>
        internal static int LanguageReturn()
        {
            return Codes[Now];
        }
        #endregion

        #region Texts
        /// <summary>
        /// Returns the text of English in the language in force. Null and texts without an entry
        /// come back unchanged.
        /// </summary>
        internal static string ReturnToolTipMultiLan(string English)
        {
            return Translate(English, Lcids[Now]);
        }

        /// <summary>
        /// Returns Text, written in the language numbered From (a LanguageReturn value), in the
        /// language in force.
        /// </summary>
        internal static string ReturnToolTipMultiLanEX(string Text, int From)
        {
            int Index = Array.IndexOf(Codes, From);
            return ReturnToolTipMultiLan(Index < 0 ? Text : ToEnglish(Text, Lcids[Index]));
        }

        /// <summary>
        /// Returns the English text of Text, written in the language in force.
        /// </summary>
        internal static string ReturnEnglish(string Text)
        {
            return ToEnglish(Text, Lcids[Now]);
        }

        /// <summary>
        /// Writes the texts of the controls in the language in force, then sets their font through
        /// Functions.SetControl. The controls hold English, as in the XAML.
        /// </summary>
        internal static void SetText(UIElementCollection Control)
        {
            SetText(Control, ReturnToolTipMultiLan);
            Functions.SetControl(Control);
        }

        /// <summary>
        /// As SetText, for controls whose texts are in the language numbered From.
        /// </summary>
        internal static void SetTextEX(UIElementCollection Control, int From)
        {
            SetText(Control, Text => ReturnToolTipMultiLanEX(Text, From));
            Functions.SetControl(Control);
        }

        /// <summary>
        /// Walks the controls the way Functions.SetControl does: Grids are entered, the string
        /// Content of Labels, RadioButtons and the items of ComboBoxes and ListBoxes and the Text of
        /// TextBlocks are passed through Change. TextBoxes hold what the user typed and are left.
        /// </summary>
        private static void SetText(UIElementCollection Control, Func<string, string> Change)
        {
            foreach (object Item in Control)
            {
                if (Item is Grid aGrid)
                {
                    SetText(aGrid.Children, Change);
                }
                else if (Item is TextBlock aTextBlock)
                {
                    aTextBlock.Text = Change(aTextBlock.Text);
                }
                else if (Item is ComboBox || Item is ListBox)
                {
                    foreach (object Entry in ((ItemsControl)Item).Items)
                    {
                        if (Entry is ContentControl aEntry && aEntry.Content is string Content)
                        {
                            aEntry.Content = Change(Content);
                        }
                    }
                }
                else if ((Item is Label || Item is RadioButton) && ((ContentControl)Item).Content is string Content)
                {
                    ((ContentControl)Item).Content = Change(Content);
                }
            }
        }

        private static string Translate(string English, int Lcid)
        {
            if (English != null && Texts.TryGetValue(Lcid, out Dictionary<string, string> Table) && Table.TryGetValue(English, out string Text))
            {
                return Text;
            }

            return English;
        }

        private static string ToEnglish(string Text, int Lcid)
        {
            if (Texts.TryGetValue(Lcid, out Dictionary<string, string> Table))
            {
                foreach (KeyValuePair<string, string> Pair in Table)
                {
                    if (Pair.Value == Text)
                    {
                        return Pair.Key;
                    }
                }
            }

            return Text;
        }

        /// <summary>
        /// The font of the texts, set by Functions.SetControl.
        /// </summary>
        internal const string FontName = "Segoe UI";

        /// <summary>
        /// The tooltip and balloon text of the tray icon.
        /// </summary>
        internal static string BonusName => ReturnToolTipMultiLan("PelbeRex Command Center");

        /// <summary>
        /// The note of the firmware update windows.
        /// </summary>
        internal static string WL10MFW => ReturnToolTipMultiLan("NOTE:\n◎ Please connect the PelbeRex Level 10 M Hybrid to the PC via the USB cable.");

        /// <summary>
        /// Macro.Macrox.Action of a key press and of a key release. They are stored with recorded
        /// steps, so they are the same in every language.
        /// </summary>
        internal const string S75 = "Key Down";
        internal const string S76 = "Key Up";

        /// <summary>
        /// The label of a button assigned Click (Functions.LoadKey).
        /// </summary>
        internal static string Text001 => ReturnToolTipMultiLan("Click");

        /// <summary>
        /// The tooltips of Profile1B to Profile5B.
        /// </summary>
        internal static string Text042 => ReturnToolTipMultiLan("Profile 1");
        internal static string Text043 => ReturnToolTipMultiLan("Profile 2");
        internal static string Text044 => ReturnToolTipMultiLan("Profile 3");
        internal static string Text045 => ReturnToolTipMultiLan("Profile 4");
        internal static string Text046 => ReturnToolTipMultiLan("Profile 5");

        /// <summary>
        /// The tooltips of OKB, ApplyB and CancelB.
        /// </summary>
        internal static string Text067 => ReturnToolTipMultiLan("OK");
        internal static string Text068 => ReturnToolTipMultiLan("Apply");
        internal static string Text161 => ReturnToolTipMultiLan("Cancel");

        /// <summary>
        /// Asked before battle mode is sent to the mouse.
        /// </summary>
        internal static string Text098 => ReturnToolTipMultiLan("Switch the mouse to battle mode? The change is sent to the mouse at once.");

        /// <summary>
        /// Shown when the only button assigned Click is clicked.
        /// </summary>
        internal static string Text101 => ReturnToolTipMultiLan("At least one button must stay assigned to Click.");

        /// <summary>
        /// Shown when a recorded step no longer fits in the macro.
        /// </summary>
        internal static string Text102 => ReturnToolTipMultiLan("The macro has reached its maximum length. Recording has stopped.");

        /// <summary>
        /// The label of a button assigned a macro that has no name.
        /// </summary>
        internal static string Text129 => ReturnToolTipMultiLan("Macro");
        #endregion

        #region Keys
        // Each key is { name, USB HID keyboard usage in hex }, named after that usage. The names
        // are the same in every language: ButtonAssBackGround compares the modifier names, and
        // Macro turns a name back into its usage. A name ending in 1 is the release of the key
        // before it and has the same pair.
        internal static readonly string[] B04 = { "A", "04" };
        internal static readonly string[] B05 = { "B", "05" };
        internal static readonly string[] B06 = { "C", "06" };
        internal static readonly string[] B07 = { "D", "07" };
        internal static readonly string[] B08 = { "E", "08" };
        internal static readonly string[] B09 = { "F", "09" };
        internal static readonly string[] B0A = { "G", "0A" };
        internal static readonly string[] B0B = { "H", "0B" };
        internal static readonly string[] B0C = { "I", "0C" };
        internal static readonly string[] B0D = { "J", "0D" };
        internal static readonly string[] B0E = { "K", "0E" };
        internal static readonly string[] B0F = { "L", "0F" };
        internal static readonly string[] B10 = { "M", "10" };
        internal static readonly string[] B11 = { "N", "11" };
        internal static readonly string[] B12 = { "O", "12" };
        internal static readonly string[] B13 = { "P", "13" };
        internal static readonly string[] B14 = { "Q", "14" };
        internal static readonly string[] B15 = { "R", "15" };
        internal static readonly string[] B16 = { "S", "16" };
        internal static readonly string[] B17 = { "T", "17" };
        internal static readonly string[] B18 = { "U", "18" };
        internal static readonly string[] B19 = { "V", "19" };
        internal static readonly string[] B1A = { "W", "1A" };
        internal static readonly string[] B1B = { "X", "1B" };
        internal static readonly string[] B1C = { "Y", "1C" };
        internal static readonly string[] B1D = { "Z", "1D" };
        internal static readonly string[] B1E = { "1", "1E" };
        internal static readonly string[] B1F = { "2", "1F" };
        internal static readonly string[] B20 = { "3", "20" };
        internal static readonly string[] B21 = { "4", "21" };
        internal static readonly string[] B22 = { "5", "22" };
        internal static readonly string[] B23 = { "6", "23" };
        internal static readonly string[] B24 = { "7", "24" };
        internal static readonly string[] B25 = { "8", "25" };
        internal static readonly string[] B26 = { "9", "26" };
        internal static readonly string[] B27 = { "0", "27" };
        internal static readonly string[] B28 = { "Enter", "28" };
        internal static readonly string[] B29 = { "Esc", "29" };
        internal static readonly string[] B2A = { "Backspace", "2A" };
        internal static readonly string[] B2B = { "Tab", "2B" };
        internal static readonly string[] B2C = { "Space", "2C" };
        internal static readonly string[] B2D = { "-", "2D" };
        internal static readonly string[] B2E = { "=", "2E" };
        internal static readonly string[] B2F = { "[", "2F" };
        internal static readonly string[] B30 = { "]", "30" };
        internal static readonly string[] B31 = { "\\", "31" };
        internal static readonly string[] B33 = { ";", "33" };
        internal static readonly string[] B34 = { "'", "34" };
        internal static readonly string[] B35 = { "`", "35" };
        internal static readonly string[] B36 = { ",", "36" };
        internal static readonly string[] B37 = { ".", "37" };
        internal static readonly string[] B38 = { "/", "38" };
        internal static readonly string[] B39 = { "Caps Lock", "39" };
        internal static readonly string[] B3A = { "F1", "3A" };
        internal static readonly string[] B3B = { "F2", "3B" };
        internal static readonly string[] B3C = { "F3", "3C" };
        internal static readonly string[] B3D = { "F4", "3D" };
        internal static readonly string[] B3E = { "F5", "3E" };
        internal static readonly string[] B3F = { "F6", "3F" };
        internal static readonly string[] B40 = { "F7", "40" };
        internal static readonly string[] B41 = { "F8", "41" };
        internal static readonly string[] B42 = { "F9", "42" };
        internal static readonly string[] B43 = { "F10", "43" };
        internal static readonly string[] B44 = { "F11", "44" };
        internal static readonly string[] B45 = { "F12", "45" };
        internal static readonly string[] B46 = { "Print Screen", "46" };
        internal static readonly string[] B461 = { "Print Screen", "46" };
        internal static readonly string[] B47 = { "Scroll Lock", "47" };
        internal static readonly string[] B48 = { "Pause", "48" };
        internal static readonly string[] B49 = { "Insert", "49" };
        internal static readonly string[] B4A = { "Home", "4A" };
        internal static readonly string[] B4B = { "Page Up", "4B" };
        internal static readonly string[] B4C = { "Delete", "4C" };
        internal static readonly string[] B4D = { "End", "4D" };
        internal static readonly string[] B4E = { "Page Down", "4E" };
        internal static readonly string[] B4F = { "Right Arrow", "4F" };
        internal static readonly string[] B50 = { "Left Arrow", "50" };
        internal static readonly string[] B51 = { "Down Arrow", "51" };
        internal static readonly string[] B52 = { "Up Arrow", "52" };
        internal static readonly string[] B53 = { "Num Lock", "53" };
        internal static readonly string[] B54 = { "Num /", "54" };
        internal static readonly string[] B55 = { "Num *", "55" };
        internal static readonly string[] B56 = { "Num -", "56" };
        internal static readonly string[] B57 = { "Num +", "57" };
        internal static readonly string[] B59 = { "Num 1", "59" };
        internal static readonly string[] B5A = { "Num 2", "5A" };
        internal static readonly string[] B5B = { "Num 3", "5B" };
        internal static readonly string[] B5C = { "Num 4", "5C" };
        internal static readonly string[] B5D = { "Num 5", "5D" };
        internal static readonly string[] B5E = { "Num 6", "5E" };
        internal static readonly string[] B5F = { "Num 7", "5F" };
        internal static readonly string[] B60 = { "Num 8", "60" };
        internal static readonly string[] B61 = { "Num 9", "61" };
        internal static readonly string[] B62 = { "Num 0", "62" };
        internal static readonly string[] B63 = { "Num .", "63" };
        internal static readonly string[] B64 = { "\\ (102)", "64" };
        internal static readonly string[] B65 = { "Menu", "65" };
        internal static readonly string[] B66 = { "Power", "66" };
        internal static readonly string[] B67 = { "Clear", "67" };
        internal static readonly string[] B68 = { "F13", "68" };
        internal static readonly string[] B69 = { "F14", "69" };
        internal static readonly string[] B6A = { "F15", "6A" };
        internal static readonly string[] B6B = { "F16", "6B" };
        internal static readonly string[] B6C = { "F17", "6C" };
        internal static readonly string[] B6D = { "F18", "6D" };
        internal static readonly string[] B6E = { "F19", "6E" };
        internal static readonly string[] B6F = { "F20", "6F" };
        internal static readonly string[] B70 = { "F21", "70" };
        internal static readonly string[] B71 = { "F22", "71" };
        internal static readonly string[] B72 = { "F23", "72" };
        internal static readonly string[] B73 = { "F24", "73" };
        internal static readonly string[] BE0 = { "L-Ctrl", "E0" };
        internal static readonly string[] BE01 = { "L-Ctrl", "E0" };
        internal static readonly string[] BE1 = { "L-Shift", "E1" };
        internal static readonly string[] BE11 = { "L-Shift", "E1" };
        internal static readonly string[] BE2 = { "L-Alt", "E2" };
        internal static readonly string[] BE21 = { "L-Alt", "E2" };
        internal static readonly string[] BE3 = { "L-Win", "E3" };
        internal static readonly string[] BE31 = { "L-Win", "E3" };
        internal static readonly string[] BE4 = { "R-Ctrl", "E4" };
        internal static readonly string[] BE41 = { "R-Ctrl", "E4" };
        internal static readonly string[] BE5 = { "R-Shift", "E5" };
        internal static readonly string[] BE51 = { "R-Shift", "E5" };
        internal static readonly string[] BE6 = { "R-Alt", "E6" };
        internal static readonly string[] BE61 = { "R-Alt", "E6" };
        internal static readonly string[] BE7 = { "R-Win", "E7" };
        internal static readonly string[] BE71 = { "R-Win", "E7" };
        #endregion
    }
}
