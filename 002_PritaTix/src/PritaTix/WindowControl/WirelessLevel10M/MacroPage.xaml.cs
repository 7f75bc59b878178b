/*
 * Edits keyboard macros kept as .mac files in MainPage.Define.MacroFolder. The selected file's
 * bytes live in MacroData and its decoded steps in the shared MainPage.Macro.MacroList.
 * Window_Loaded hooks WndProc into this window's messages and fills the file list; choosing a file
 * reads it into MacroData and decodes its steps for the list view. While recording, WndProc turns
 * messages numbered 0xFF into steps, adds or inserts them, and CalMacroLength encodes the whole
 * list back into MacroData, as the editing handlers also do. OK, Apply or Enter in the name box
 * write MacroData to disk.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using PritaTix.Warning;

namespace PritaTix.WindowControl.WirelessLevel10M
{
    public partial class MacroPage : Window
    {
        /// <summary>
        /// Pointer position relative to this window, refreshed on every mouse move and read by
        /// Window_MouseLeftButtonDown to decide whether a press may drag the window.
        /// </summary>
        private Point WindowMouseXY = new Point(0, 0);
        /// <summary>
        /// White brush passed along with each hover image change of the labels.
        /// </summary>
        private SolidColorBrush Color1 = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        /// <summary>
        /// Suffix counter for NewFile. It persists between calls, so a retry continues from the
        /// last value instead of starting over, and a successful create with suffix "01" resets it
        /// to 1.
        /// </summary>
        private int filecount = 1;
        /// <summary>
        /// Bytes of the selected macro file. Byte 2 is set to 0x0A, bytes 3 and 4 hold the
        /// step-data length (4 bytes per step) low byte first, byte 5 holds the byte length of the
        /// UTF-16 name and bytes 6 onward the name, and step i starts at 46 + i * 4. Selecting a
        /// file replaces the array with that file's contents.
        /// </summary>
        private byte[] MacroData = new byte[256];
        /// <summary>
        /// True while the pointer is over STOP; WndProc ignores input then, so the click that ends
        /// recording is not itself recorded.
        /// </summary>
        private bool mouseinSTOP = false;
        /// <summary>
        /// Step produced by the latest WndProc message; CalMacroLength removes this exact object
        /// when the list no longer fits in MacroData.
        /// </summary>
        private MainPage.Macro.Macrox KeyData;
        /// <summary>
        /// Warning dialog currently open, if any; kept so activation can be forwarded to it and so
        /// closing this window closes it too.
        /// </summary>
        private Window PopWindow;

        public MacroPage()
        {
            InitializeComponent();
            PathUIString();
        }

        private void PathUIString()
        {
            MainPage.Functions.PathUIString(MainG.Children);
        }

        /// <summary>
        /// Rebuilds the combo box from every .mac file under the macro folder, subfolders included.
        /// An empty folder first gets a fresh file from the resource template, so the list normally
        /// has at least one entry.
        /// </summary>
        private void ListMacro()
        {
            MacroList.Items.Clear();
            string[] Fi = Directory.GetFiles(MainPage.Define.MacroFolder, "*.mac", SearchOption.AllDirectories);
            if (Fi.Length == 0)
            {
                // An empty FileCount first tries plain NewMacro.mac; NewFile falls back to
                // numbered names if that file exists.
                NewFile(".mac", Properties.Resources.Macro, MainPage.Define.MacroFolder, "NewMacro", "");
            }
            Fi = Directory.GetFiles(MainPage.Define.MacroFolder, "*.mac", SearchOption.AllDirectories);
            for (int i = 0; Fi.Length > i; i++)
            {
                ComboBoxItem Item = new ComboBoxItem();
                Item.VerticalAlignment = VerticalAlignment.Stretch;
                Item.HorizontalAlignment = HorizontalAlignment.Stretch;
                Item.Width = 193;
                Item.Height = 25;
                Item.MaxWidth = 193;
                Item.MinHeight = 25;
                Item.MaxWidth = 193;
                Item.MinHeight = 25;
                Item.Style = this.TryFindResource("TtComboBoxItemII") as Style;
                Item.FontSize = 14;
                // Content is the path relative to the macro folder without .mac, shortened for
                // display; ToolTip keeps the full relative name, and the handlers rebuild the file
                // path as MacroFolder + ToolTip + ".mac". For a file at <MacroFolder>sub\Fire.mac
                // the ToolTip is sub\Fire.
                Item.Content = MainPage.Functions.SmallerString(Fi[i].Replace(@"\\", @"\").Replace(MainPage.Define.MacroFolder, "").Replace(".mac", ""), 28);
                Item.ToolTip = Fi[i].Replace(@"\\", @"\").Replace(MainPage.Define.MacroFolder, "").Replace(".mac", "");
                MacroList.Items.Add(Item);
                Item = null;
            }
        }

        /// <summary>
        /// Encodes MacroList into MacroData, four bytes per step, and stores the step-data length
        /// in bytes 3 and 4. Bytes after the last step keep their old values; loading never reads
        /// them because it decodes only as many steps as the stored length gives. It runs after
        /// each change to the list, so MacroData follows what the list view shows.
        /// </summary>
        private void CalMacroLength()
        {
            try
            {
                for (int i = 0; MainPage.Macro.MacroList.Count > i; i++)
                {
                    // Per step: the key code from GetKeyScanCode for the button and action, then
                    // 0x01, then the delay in units of 10 ms as a 16-bit value, low byte first.
                    MacroData[46 + i * 4] = MainPage.Macro.GetKeyScanCode(MainPage.Macro.MacroList[i].Button, MainPage.Macro.MacroList[i].Action);
                    MacroData[47 + i * 4] = 0x01;
                    // The "ms" suffix is stripped before parsing. A delay of "1230ms" gives 123,
                    // stored as 123 and 0; "60000ms" gives 6000, stored as 112 and 23, since 23 *
                    // 256 + 112 = 6000.
                    MacroData[48 + i * 4] = (byte)((Convert.ToInt32(MainPage.Macro.MacroList[i].Delay.Replace("ms", "")) / 10) % 256);
                    MacroData[49 + i * 4] = (byte)((Convert.ToInt32(MainPage.Macro.MacroList[i].Delay.Replace("ms", "")) / 10) / 256);
                }
                MacroData[2] = 0x0A;
                // This is the length in bytes, not the step count: 3 steps give 12 in byte 3 and 0
                // in byte 4, and loading divides by 4 again.
                MacroData[3] = (byte)(MainPage.Macro.MacroList.Count * 4 % 256);
                MacroData[4] = (byte)(MainPage.Macro.MacroList.Count * 4 / 256);
            }
            catch (SystemException)
            {
                // Reached when a step does not fit in MacroData or a delay is not a number. In a
                // 256-byte buffer, step index 52 would need bytes 254 to 257. The step just
                // recorded (KeyData), which an insert may have put mid-list, is dropped, recording
                // stops and a warning is shown.
                MainPage.Macro.MacroList.Remove(KeyData);
                MacroData[2] = 0x0A;
                MacroData[3] = (byte)(MainPage.Macro.MacroList.Count * 4 % 256);
                MacroData[4] = (byte)(MainPage.Macro.MacroList.Count * 4 / 256);
                // Ends recording so no more steps arrive while the warning is up, then rebinds the
                // view to the shortened list and selects its last step.
                StopRecord();
                MacroListView.ItemsSource = null;
                MacroListView.ItemsSource = MainPage.Macro.MacroList;
                MacroListView.SelectedIndex = MainPage.Macro.MacroList.Count - 1;
                MacroListView.ScrollIntoView(MainPage.Macro.MacroList[MacroListView.SelectedIndex]);
                ShowPopWindow("Warning!", MainPage.Language.Text102);
            }
        }

        /// <summary>
        /// Creates FileFloder\FileName+FileCount+FileExtension from the template bytes, with the
        /// name written into the header, and returns the name it created. FileMode.CreateNew makes
        /// an existing file raise IOException, and that exception drives the retry with numbered
        /// suffixes.
        /// </summary>
        private string NewFile(string FileExtension, byte[] File, string FileFloder, string FileName, string FileCount)
        {
            try
            {
                FileStream fs = new FileStream(FileFloder + @"\" + FileName + FileCount + FileExtension, FileMode.CreateNew);
                // Reached only after the create succeeded, so a new "01" file restarts the
                // counter.
                if (FileCount == "01")
                { filecount = 1; }
                using (BinaryWriter writer = new BinaryWriter(fs))
                {
                    // Header: byte 5 of the template gets the UTF-16 byte length of the name, and
                    // bytes 6 to 50 get the name bytes, zero-filled after them. "NewMacro01" is 10
                    // characters, so byte 5 becomes 20.
                    byte[] FileNameb = Encoding.Unicode.GetBytes(FileName + FileCount);
                    byte[] FileNameI = new byte[47];
                    FileNameI[0] = (byte)FileNameb.Length;
                    for (int i = 1; FileNameb.Length + 1 > i; i++) { FileNameI[i] = FileNameb[i - 1]; }
                    for (int i = 0; 46 > i; i++) { File[i + 5] = FileNameI[i]; }
                    for (int i = 0; File.Length > i; i++) { writer.BaseStream.WriteByte(File[i]); }
                    writer.Close();
                }
                fs.Dispose();
            }
            catch (IOException)
            {
                string CreatedName = FileName + FileCount;
                // With suffix "" and NewMacro.mac taken, the call repeats with filecount formatted
                // to two digits, such as "01". With a suffix given, the counter is raised first:
                // NewMacro01 taken leads to NewMacro02, and so on.
                if (FileCount == "")
                {
                    CreatedName = NewFile(FileExtension, File, FileFloder, FileName, string.Format("{0:00}", filecount));
                }
                else
                {
                    filecount++;
                    // Retries stop at 99; once filecount reaches 100 nothing is created and the
                    // name that failed is returned.
                    if (100 > filecount)
                    { CreatedName = NewFile(FileExtension, File, FileFloder, FileName, string.Format("{0:00}", filecount)); }
                }
                // The name from the deepest successful call is passed back up through each level.
                return CreatedName;
            }
            return (FileName + FileCount);
        }

        /// <summary>
        /// Hooked into this window's message loop in Window_Loaded. It sees every message but acts
        /// only on 0xFF, and it returns IntPtr.Zero without setting handled, so normal processing
        /// continues.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
        {
            // Input is taken only while RECORD and IRECORD are both disabled, the pointer is off
            // STOP and RecordG is enabled. MacroList_SelectionChanged enables RecordG when a macro
            // is selected and disables it otherwise.
            if (0xFF == Msg && false == RECORD.IsEnabled && false == IRECORD.IsEnabled && false == mouseinSTOP && true == RecordG.IsEnabled)
            {
                MainPage.Functions.GetRawData(lParam);
                KeyData = MainPage.Macro.RecordMacro(hwnd, Msg, wParam, lParam);

                // A null No means RecordMacro made no step from this message.
                if (KeyData.No != null)
                {
                    // For normal recording (insert panel hidden) the delay is either the fixed
                    // value from DelayText or zero; with neither box checked, the delay from
                    // RecordMacro is kept. When the insert panel is visible, its own boxes decide
                    // instead.
                    if (DefaultDT.IsChecked.Value && Visibility.Hidden == INSERTG.Visibility)
                    {
                        KeyData.Delay = DelayText.Text;
                    }
                    else if (IgnoreDT.IsChecked.Value && Visibility.Hidden == INSERTG.Visibility)
                    {
                        KeyData.Delay = "0";
                    }
                    if (IDefaultDT.IsChecked.Value && Visibility.Visible == INSERTG.Visibility)
                    {
                        KeyData.Delay = IDelayText.Text;
                    }
                    else if (IIgnoreDT.IsChecked.Value && Visibility.Visible == INSERTG.Visibility)
                    {
                        KeyData.Delay = "0";
                    }
                    if (60000 < Convert.ToInt32(KeyData.Delay))
                    {
                        KeyData.Delay = "60000";
                    }
                    // The measured delay belongs to the gap before the new step, so it is stored
                    // on the step that plays just before it, and the new step starts at 0 ms.
                    // Rounding down to a multiple of 10 matches the 10 ms units CalMacroLength
                    // stores: 1234 becomes 1230. The first step of an empty list gets 0.
                    if (0 < MainPage.Macro.MacroList.Count)
                    {
                        KeyData.Delay = ((Convert.ToInt32(KeyData.Delay) / 10) * 10).ToString();
                        // When inserting before the selected step, the step ahead of the insertion
                        // point is SelectedIndex - 1. At index 0 there is none, so the selected
                        // step itself takes the delay.
                        if (INSERTG.IsEnabled && 0 == ICOMBOBOX.SelectedIndex)
                        {
                            if (0 != MacroListView.SelectedIndex)
                            {
                                MainPage.Macro.MacroList[MacroListView.SelectedIndex - 1].Delay = KeyData.Delay + "ms";
                            }
                            else
                            {
                                MainPage.Macro.MacroList[MacroListView.SelectedIndex].Delay = KeyData.Delay + "ms";
                            }
                        }
                        else
                        {
                            MainPage.Macro.MacroList[MacroListView.SelectedIndex].Delay = KeyData.Delay + "ms";
                        }
                        KeyData.Delay = "0";
                    }
                    else
                    { KeyData.Delay = "0"; }
                    // CalMacroLength strips this suffix before parsing, so each stored delay
                    // carries it.
                    KeyData.Delay += "ms";
                    // Insert before: the new step takes the selected index and the selection moves
                    // back to the original step, so the next recorded step lands after this one
                    // and still before that step. Insert after: the selection moves to the new
                    // step, so the next one follows it. Otherwise the step is appended and
                    // selected, which is where the next delay is stored.
                    if (INSERTG.IsEnabled && 0 == ICOMBOBOX.SelectedIndex)
                    {
                        MainPage.Macro.MacroList.Insert(MacroListView.SelectedIndex, KeyData);
                        MacroListView.SelectedIndex += 1;
                    }
                    else if (INSERTG.IsEnabled && 1 == ICOMBOBOX.SelectedIndex)
                    {
                        MainPage.Macro.MacroList.Insert(MacroListView.SelectedIndex + 1, KeyData);
                        MacroListView.SelectedIndex++;
                    }
                    else
                    {
                        MainPage.Macro.MacroList.Add(KeyData);
                        MacroListView.SelectedIndex = MainPage.Macro.MacroList.Count - 1;
                    }
                    // Clearing ItemsSource first makes the view re-read the list; assigning the
                    // same instance again would not refresh it. Clearing also drops the
                    // selection, so it is set again afterwards.
                    int OI = MacroListView.SelectedIndex;
                    MacroListView.ItemsSource = null;
                    MacroListView.ItemsSource = MainPage.Macro.MacroList;
                    MacroListView.SelectedIndex = OI;
                    MacroListView.ScrollIntoView(MainPage.Macro.MacroList[MacroListView.SelectedIndex]);
                    // May drop this step and stop recording if MacroData has no room for it.
                    CalMacroLength();
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Shows a modal warning, closing any earlier one first, and returns its DialogResult.
        /// </summary>
        private Boolean ShowPopWindow(string Title, string Message)
        {
            if (PopWindow != null)
            {
                try { PopWindow.Close(); PopWindow = null; }
                catch (SystemException) { }
                PopWindow = new WarningOneB(Title, Message);
                PopWindow.ShowDialog();
            }
            else
            {
                PopWindow = new WarningOneB(Title, Message);
                PopWindow.ShowDialog();
            }
            return PopWindow.DialogResult.Value;
        }

        /// <summary>
        /// Brings an open warning forward whenever this window is activated.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            try
            {
                if (PopWindow != null)
                {
                    PopWindow.Activate();
                }
            }
            catch (SystemException)
            {

            }
        }

        /// <summary>
        /// Closes an open warning along with this window; errors from closing are ignored.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (PopWindow != null)
                {
                    PopWindow.Close();
                }
            }
            catch (SystemException)
            {

            }
        }

        /// <summary>
        /// The handle from WindowInteropHelper exists once the window is loaded, so raw-input
        /// registration and the WndProc hook happen here. MacroList is cleared before any file is
        /// loaded because it is shared through MainPage.Macro rather than owned by this window.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MainPage.Macro.initKeyDatax();

            MainPage.Functions.RegRawInput2(new WindowInteropHelper(this).Handle);
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(this.WndProc);
            MainPage.Macro.MacroList.Clear();
            ListMacro();

            // The list view's two columns show each step's Button and Delay properties.
            xb.DisplayMemberBinding = new System.Windows.Data.Binding("Button");
            xd.DisplayMemberBinding = new System.Windows.Data.Binding("Delay");
            ICOMBOBOX.SelectedIndex = 0;
            // Setting the selection raises MacroList_SelectionChanged, which loads the first file
            // into MacroData and the list view.
            if (0 == MacroList.Items.Count)
            {
                NewFile(".mac", Properties.Resources.Macro, MainPage.Define.MacroFolder, "NewMacro", "01");
                ListMacro();
                MacroList.SelectedIndex = 0;
            }
            else
            {
                MacroList.SelectedIndex = 0;
            }
            // Apply starts disabled; STOP, DELETECMD and IINSERT enable it after a change.
            ApplyB.IsEnabled = false;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            WindowMouseXY = Mouse.GetPosition(this);
        }

        /// <summary>
        /// Only presses in the top band, left of x = 1048 and above y = 45, drag the window.
        /// DragMove throws InvalidOperationException when the left button is no longer down, and
        /// that exception is swallowed.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (1048 > WindowMouseXY.X && 45 > WindowMouseXY.Y)
                {
                    DragMove();
                }
            }
            catch (InvalidOperationException) { }
        }

        /// <summary>
        /// Hover handlers here and below swap a label's background between its ON and OFF images.
        /// </summary>
        private void ApplyB_MouseEnter(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonON.png", UriKind.Absolute), Color1);
        }

        private void ApplyB_MouseLeave(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonOFF.png", UriKind.Absolute), Color1);
        }

        private void ApplyB_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Reports false to the caller and writes nothing to disk.
        /// </summary>
        private void CancelB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = false;
        }

        private void OKB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Writes the name from MacTextBox into the header, then saves MacroData over the
            // selected file under its existing name; only Enter in the name box renames the file.
            // "Fire" is 8 UTF-16 bytes, so byte 5 becomes 8 and bytes 6 to 13 hold the name.
            if (-1 < MacroList.SelectedIndex)
            {
                byte[] MacNameStr = Encoding.Unicode.GetBytes(MacTextBox.Text);
                MacroData[5] = (byte)(MacNameStr.Length);
                for (int i = 0; MacNameStr.Length > i; i++) { MacroData[6 + i] = MacNameStr[i]; }
                File.WriteAllBytes(MainPage.Define.MacroFolder + ((ComboBoxItem)MacroList.Items[MacroList.SelectedIndex]).ToolTip + ".mac", MacroData);
            }
            this.DialogResult = true;
        }

        /// <summary>
        /// Same save as OK without closing; Apply is then disabled until the next change.
        /// </summary>
        private void ApplyB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (-1 < MacroList.SelectedIndex)
            {
                byte[] MacNameStr = Encoding.Unicode.GetBytes(MacTextBox.Text);
                MacroData[5] = (byte)(MacNameStr.Length);
                for (int i = 0; MacNameStr.Length > i; i++) { MacroData[6 + i] = MacNameStr[i]; }
                File.WriteAllBytes(MainPage.Define.MacroFolder + ((ComboBoxItem)MacroList.Items[MacroList.SelectedIndex]).ToolTip + ".mac", MacroData);
                ApplyB.IsEnabled = false;
            }
        }

        /// <summary>
        /// On Enter, saves MacroData as a new file at the top of the macro folder under the typed
        /// name, removes the selected macro's old file, rebuilds the list and selects the entry
        /// whose text equals the typed name. Other keys do nothing.
        /// </summary>
        private void SaveMacroName(object sender, string e)
        {
            if ("Return" == e)
            {
                this.Cursor = Cursors.Wait;
                string str = MacTextBox.Text;
                byte[] MacNameStr = Encoding.Unicode.GetBytes(MacTextBox.Text);
                MacroData[5] = (byte)(MacNameStr.Length);
                for (int i = 0; MacNameStr.Length > i; i++) { MacroData[6 + i] = MacNameStr[i]; }
                File.WriteAllBytes(MainPage.Define.MacroFolder + MacTextBox.Text + ".mac", MacroData);
                // With a macro selected its old file goes; with none (after COPY or IMPORT) there
                // is no old file.
                if (MacroList.SelectedIndex > -1)
                {
                    string OldFile = MainPage.Define.MacroFolder + ((ComboBoxItem)MacroList.Items[MacroList.SelectedIndex]).ToolTip + ".mac";
                    // Names are compared ignoring case because Windows file names are
                    // case-insensitive; deleting a name that differs only in case would remove the
                    // file just written.
                    if (!string.Equals(OldFile, MainPage.Define.MacroFolder + MacTextBox.Text + ".mac", StringComparison.OrdinalIgnoreCase))
                    { File.Delete(OldFile); }
                }

                ListMacro();
                for (int i = 0; MacroList.Items.Count > i; i++)
                {
                    // If no entry matches, the selection stays as ListMacro left it.
                    if (((ComboBoxItem)MacroList.Items[i]).Content.ToString() == str)
                    {
                        MacroList.SelectedIndex = i;
                        this.Cursor = null;
                        return;
                    }
                }
                this.Cursor = null;
            }
        }

        private void MacTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Passes the key's name, so only "Return" triggers the save.
            SaveMacroName(sender, e.Key.ToString());
        }

        private void MacTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Removes characters Windows forbids in file names, one kind per call. Assigning Text
            // raises TextChanged again, so pasted "a:b*c" loses ':' on the first pass and '*' on
            // the next.
            TextBox TB = ((TextBox)sender);
            if (TB.Text.Contains(@"\"))
            { TB.Text = TB.Text.Replace(@"\", ""); }
            else if (TB.Text.Contains("/"))
            { TB.Text = TB.Text.Replace("/", ""); }
            else if (TB.Text.Contains(":"))
            { TB.Text = TB.Text.Replace(":", ""); }
            else if (TB.Text.Contains("*"))
            { TB.Text = TB.Text.Replace("*", ""); }
            else if (TB.Text.Contains("?"))
            { TB.Text = TB.Text.Replace("?", ""); }
            else if (TB.Text.Contains('"'))
            { TB.Text = TB.Text.Replace("\"", ""); }
            else if (TB.Text.Contains("<"))
            { TB.Text = TB.Text.Replace("<", ""); }
            else if (TB.Text.Contains(">"))
            { TB.Text = TB.Text.Replace(">", ""); }
            else if (TB.Text.Contains("|"))
            { TB.Text = TB.Text.Replace("|", ""); }
            // Names of 15 or more characters are cut to 14, which keeps the header name at 28
            // bytes or fewer.
            if (15 <= TB.Text.Length)
            { TB.Text = TB.Text.Substring(0, 14); }
            // Replacing Text moves the caret to the start; this puts it back at the end.
            TB.Select(TB.Text.Length, 0);
        }

        private void MRB_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void New_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Creates a template file, starting from suffix "01", and selects it, which loads it
            // through MacroList_SelectionChanged. NewFile writes it at the top of the macro
            // folder, where its display text is just the returned name.
            string str= NewFile(".mac", Properties.Resources.Macro, MainPage.Define.MacroFolder, "NewMacro", "01");
            ListMacro();
            for (int i = 0; MacroList.Items.Count > i; i++)
            {
                if (((ComboBoxItem)MacroList.Items[i]).Content.ToString() == str)
                {
                    MacroList.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Copies the chosen file into the macro folder under its own file name, replacing any file
        /// of that name. Copy errors are ignored, and the list is rebuilt even when the dialog is
        /// cancelled.
        /// </summary>
        private void IMPORT_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.FileName = "";
            dialog.InitialDirectory = MainPage.Define.MacroFolder;
            dialog.Filter = "Macro File(*.mac)|*.mac";
            dialog.ShowDialog();
            if (dialog.FileName != string.Empty)
            {
                try
                {
                    File.Copy(dialog.FileName, MainPage.Define.MacroFolder + dialog.SafeFileName, true);
                }
                catch (SystemException) { }
            }
            ListMacro();
        }

        private void EXPORT_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Copies the selected macro's file to the path chosen in the save dialog, overwriting
            // it. Copy errors are ignored, and nothing is copied when no macro is selected.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = "";
            dialog.InitialDirectory = MainPage.Define.MacroFolder;
            dialog.Filter = "Macro File(*.mac)|*.mac";
            dialog.ShowDialog();
            ComboBoxItem Item = new ComboBoxItem();
            if (0 < MacroList.Items.Count && -1 < MacroList.SelectedIndex)
            {
                Item = (ComboBoxItem)MacroList.Items[MacroList.SelectedIndex];
                try
                {
                    File.Copy(MainPage.Define.MacroFolder + Item.ToolTip.ToString() + ".mac", dialog.FileName, true);
                }
                catch (SystemException) { }
            }
            else { Item = null; return; }
            if (dialog.FileName != string.Empty)
            {
                try
                {
                    File.Copy(MainPage.Define.MacroFolder + Item.ToolTip.ToString() + ".mac", dialog.FileName, true);
                }
                catch (SystemException) { }
            }
            Item = null;
        }

        /// <summary>
        /// BasePath holds the source path without extension, and Extension holds the extension.
        /// Tries _1, _2 and so on until a name is free: with "A_1.mac" present, "A.mac" is copied
        /// to "A_2.mac".
        /// </summary>
        private void CopyFile(string BasePath, int FileCount, string Extension)
        {
            if (File.Exists(BasePath + "_" + FileCount + Extension))
            {
                FileCount++;
                CopyFile(BasePath, FileCount, Extension);
            }
            else
            {
                File.Copy(BasePath + Extension, BasePath + "_" + FileCount + Extension);
            }
        }

        private void COPY_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Copies the selected macro beside itself with a _N suffix. The name is cut at its
            // first "_", so copying Fire_1 checks Fire_1, finds it taken and creates Fire_2 from
            // Fire.mac. A name with no "_" makes Remove(-1) throw, and the catch copies under the
            // full name: Fire gives Fire_1.
            if (0 < MacroList.Items.Count && -1 < MacroList.SelectedIndex)
            {
                ComboBoxItem Item = new ComboBoxItem();
                Item = (ComboBoxItem)MacroList.Items[MacroList.SelectedIndex];
                try
                {
                    CopyFile(MainPage.Define.MacroFolder + Item.ToolTip.ToString().Remove(Item.ToolTip.ToString().IndexOf("_")), 1, ".mac");
                }
                catch (SystemException)
                {
                    CopyFile(MainPage.Define.MacroFolder + Item.ToolTip, 1, ".mac");
                }
                ListMacro();
                Item = null;
            }
        }

        /// <summary>
        /// Loads the selected file into MacroData and decodes it into MacroList. The step count is
        /// the length in bytes 3 and 4 divided by 4: values 12 and 0 give 3 steps, read from
        /// offsets 46, 50 and 54, each passed to GetMacroxData with its 1-based number. Errors such
        /// as a missing or short file are swallowed, and MacroList keeps the steps decoded so far.
        /// </summary>
        private void MacroList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                MainPage.Macro.MacroList.Clear();
                ComboBoxItem Item = new ComboBoxItem();

                if (0 < MacroList.Items.Count && -1 < MacroList.SelectedIndex)
                {
                    // WndProc checks RecordG, so recording works only while a macro is selected.
                    RecordG.IsEnabled = true;
                    Item = (ComboBoxItem)MacroList.Items[MacroList.SelectedIndex];
                    MacTextBox.Text = Item.Content.ToString();
                    MacTextBox.ToolTip = Item.Content.ToString();
                    MacroData = File.ReadAllBytes(MainPage.Define.MacroFolder + Item.ToolTip + ".mac");//讀取資料
                    MainPage.Macro.Macrox Mx = new MainPage.Macro.Macrox();

                    for (int i = 0; (MacroData[3] + (MacroData[4] * 256)) / 4 > i; i++)
                    {
                        Mx = MainPage.Macro.GetMacroxData(MacroData[46 + i * 4], MacroData[47 + i * 4], MacroData[48 + i * 4], MacroData[49 + i * 4], i + 1, 0x0A);//轉換資料
                        MainPage.Macro.MacroList.Add(Mx);//轉換資料
                    }
                    MacroListView.ItemsSource = null;
                    MacroListView.ItemsSource = MainPage.Macro.MacroList;
                    // The last step is selected because a normal recording stores the next delay
                    // on the selected step.
                    MacroListView.SelectedIndex = MainPage.Macro.MacroList.Count - 1;
                    try { MacroListView.ScrollIntoView(MainPage.Macro.MacroList[MacroListView.SelectedIndex]); }
                    catch (SystemException) { }
                }
                else { RecordG.IsEnabled = false; MacTextBox.Text = ""; MacTextBox.ToolTip = ""; }
                Item = null;//清除
            }
            catch (SystemException) { }
        }

        private void INSERT_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Switches to insert mode: RECORD and STOP are disabled, and INSERTG is shown and
            // enabled. WndProc reads INSERTG's state to choose where steps and delays go.
            RECORD.IsEnabled = false;
            STOP.IsEnabled = false;
            INSERTG.IsEnabled = true;
            INSERTG.Visibility = Visibility.Visible;
        }

        private void DELETE_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Deletes the selected macro's file only when more than one macro is listed, so the
            // last one is never removed. Index 0 is selected either way, which reloads the first
            // macro.
            if (1 < MacroList.Items.Count && -1 < MacroList.SelectedIndex)
            {
                ComboBoxItem Item = new ComboBoxItem();
                Item = (ComboBoxItem)MacroList.Items[MacroList.SelectedIndex];
                File.Delete(MainPage.Define.MacroFolder + Item.ToolTip + ".mac");
                ListMacro();
                Item = null;
            }
            MacroList.SelectedIndex = 0; //更新列表
        }

        private void ICANCEL_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends any insert recording and returns to normal mode by hiding and disabling
            // INSERTG.
            IStopRecord();

            RECORD.IsEnabled = true;
            STOP.IsEnabled = true;
            INSERTG.IsEnabled = false;
            INSERTG.Visibility = Visibility.Hidden;
        }


        private void MoveUp_MouseEnter(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/MoveUp_ON.png", UriKind.Absolute), Color1);
        }

        private void MoveUp_MouseLeave(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/MoveUp_OFF.png", UriKind.Absolute), Color1);
        }

        private void MoveUp_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Moves the selected step up by inserting it one place earlier and then removing the
            // old entry, which has shifted down one place. With [A, B, C] and C selected,
            // inserting at 1 gives [A, C, B, C], and removing index 3 gives [A, C, B].
            if (0 < MacroListView.SelectedIndex)
            {
                int OS = MacroListView.SelectedIndex;
                MainPage.Macro.MacroList.Insert(OS - 1, MainPage.Macro.MacroList[OS]);
                MainPage.Macro.MacroList.RemoveAt(OS + 1);
                // Step numbers are rewritten from 1 after every reorder, so No stays equal to
                // position + 1.
                for (int i = 0; MainPage.Macro.MacroList.Count > i; i++) { MainPage.Macro.MacroList[i].No = (i + 1).ToString(); }
                MacroListView.ItemsSource = null;
                MacroListView.ItemsSource = MainPage.Macro.MacroList;
                MacroListView.SelectedIndex = OS - 1;
                if (0 < OS - 2)
                {
                    MacroListView.ScrollIntoView(MainPage.Macro.MacroList[OS - 2]);
                }
                CalMacroLength();
            }
        }

        private void MoveDown_MouseEnter(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/MoveDown_ON.png", UriKind.Absolute), Color1);
        }

        private void MoveDown_MouseLeave(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/MoveDown_OFF.png", UriKind.Absolute), Color1);
        }

        private void MoveDown_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Moves the selected step down by inserting it two places later and removing the
            // original. With [A, B, C] and A selected, inserting at 2 gives [A, B, A, C], and
            // removing index 0 gives [B, A, C]. The last step cannot move down.
            if (-1 < MacroListView.SelectedIndex && MacroListView.SelectedIndex != MacroListView.Items.Count - 1)
            {
                int OS = MacroListView.SelectedIndex;
                MainPage.Macro.MacroList.Insert(OS + 2, MainPage.Macro.MacroList[OS]);
                MainPage.Macro.MacroList.RemoveAt(OS);
                for (int i = 0; MainPage.Macro.MacroList.Count > i; i++) { MainPage.Macro.MacroList[i].No = (i + 1).ToString(); }
                MacroListView.ItemsSource = null;
                MacroListView.ItemsSource = MainPage.Macro.MacroList;
                MacroListView.SelectedIndex = OS + 1;
                if (OS + 2 < MacroListView.Items.Count)
                {
                    MacroListView.ScrollIntoView(MainPage.Macro.MacroList[OS + 2]);
                }
                CalMacroLength();
            }
        }

        private void RECORD_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Selects the last step first because WndProc stores each new step's delay on the
            // selected step. Disabling RECORD meets one of WndProc's conditions for taking input,
            // and StartRecord gets the number the next step will carry.
            MacroListView.SelectedIndex = MacroListView.Items.Count - 1;
            MN.IsEnabled = false;
            INSERT.IsEnabled = false;

            MoveUp.IsEnabled = false;
            MoveDown.IsEnabled = false;
            DELETECMD.IsEnabled = false;

            STOP.IsEnabled = true;
            RECORD.IsEnabled = false;
            MacroListView.IsEnabled = false;
            MainPage.Macro.StartRecord(MainPage.Macro.MacroList.Count + 1);
        }

        /// <summary>
        /// Enabling RECORD again closes WndProc's gate, so later input is not recorded.
        /// </summary>
        private void StopRecord()
        {
            MN.IsEnabled = true;
            INSERT.IsEnabled = true;

            MoveUp.IsEnabled = true;
            MoveDown.IsEnabled = true;
            DELETECMD.IsEnabled = true;

            STOP.IsEnabled = false;
            RECORD.IsEnabled = true;
            MacroListView.IsEnabled = true;
            MainPage.Macro.StopRecord();
        }

        private void STOP_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            StopRecord();
            // Recording may have changed the list, so Apply is enabled.
            ApplyB.IsEnabled = true;
        }

        private void STOP_MouseEnter(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonON.png", UriKind.Absolute), Color1);
            mouseinSTOP = true;
        }

        private void STOP_MouseLeave(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonOFF.png", UriKind.Absolute), Color1);
            mouseinSTOP = false;
        }

        /// <summary>
        /// With DLock checked, a step whose Action equals Language.S75 is deleted together with the
        /// first later step of the same Button whose Action equals S76. An S76 step is deleted with
        /// the nearest earlier S75 step of that Button. Without a partner only the step itself
        /// goes, and steps with any other action are kept. With DLock unchecked, only the selected
        /// step is removed.
        /// </summary>
        private void DelCommand(int index)
        {
            int MisIndex = index;
            int MisIndexR = 0;
            MainPage.Macro.Macrox MacroStep = new MainPage.Macro.Macrox();
            if (DLock.IsChecked == true)
            {
                if (-1 < index && MacroListView.Items.Count > index)
                {
                    MacroStep = MainPage.Macro.MacroList[index];

                    if (MacroStep.Action == MainPage.Language.S75)
                    {
                        // Searches forward from the step itself. For [X S75, Y S75, X S76] at
                        // index 0, i = 2 matches; removing 0 gives [Y S75, X S76], the partner has
                        // shifted to MisIndexR - 1 = 1, and the result is [Y S75].
                        for (int i = (index); MainPage.Macro.MacroList.Count > i; i++)
                        {
                            if (MacroStep.Button == MainPage.Macro.MacroList[i].Button)
                            {
                                if (MacroStep.Action == MainPage.Language.S75)
                                {
                                    if (MainPage.Macro.MacroList[i].Action == MainPage.Language.S76)
                                    {
                                        MisIndexR = i;
                                        MainPage.Macro.MacroList.RemoveAt(index);
                                        MainPage.Macro.MacroList.RemoveAt(MisIndexR - 1);
                                        break;
                                    }
                                }
                                else
                                {
                                    MainPage.Macro.MacroList.RemoveAt(index);
                                    break;
                                }
                            }
                            // If no partner is found by the last index, only the step at index is
                            // removed, and the shorter list then ends the loop.
                            if (i == MainPage.Macro.MacroList.Count - 1)
                            {
                                MainPage.Macro.MacroList.RemoveAt(index);
                            }
                        }
                    }
                    else if (MacroStep.Action == MainPage.Language.S76)
                    {
                        // Searches backward. With the same list at index 2, i = 0 matches;
                        // removing it shifts the selected step to index - 1 = 1, leaving [Y S75].
                        for (int i = (index); 0 <= i; i--)
                        {
                            if (MacroStep.Button == MainPage.Macro.MacroList[i].Button)
                            {
                                if (MacroStep.Action == MainPage.Language.S76)
                                {
                                    if (MainPage.Macro.MacroList[i].Action == MainPage.Language.S75)
                                    {
                                        MisIndexR = i;
                                        MainPage.Macro.MacroList.RemoveAt(MisIndexR);
                                        MainPage.Macro.MacroList.RemoveAt(index - 1);
                                        break;
                                    }
                                }
                                else
                                {
                                    MainPage.Macro.MacroList.RemoveAt(index);
                                    break;
                                }
                            }
                            // If no partner is found by index 0, only the step itself is removed.
                            if (i == 0)
                            {
                                MainPage.Macro.MacroList.RemoveAt(index);
                            }
                        }
                    }
                    else { return; }
                    for (int i = 0; MainPage.Macro.MacroList.Count > i; i++) { MainPage.Macro.MacroList[i].No = (i + 1).ToString(); }
                    MacroListView.ItemsSource = null;
                    MacroListView.ItemsSource = MainPage.Macro.MacroList;
                    // Both branches select the step now at the deleted index, or the last step
                    // when that index is past the end. They differ only for an empty list: one
                    // keeps the old index and the other selects -1.
                    if (System.Environment.Is64BitOperatingSystem)
                    {
                        if ((MisIndex >= MacroListView.Items.Count) && MacroListView.Items.Count != 0)
                        { MacroListView.SelectedIndex = (MacroListView.Items.Count) - 1; }
                        else
                        { MacroListView.SelectedIndex = (MisIndex); }
                    }
                    else
                    {
                        if (MisIndex < MacroListView.Items.Count)
                        { MacroListView.SelectedIndex = (MisIndex); }
                        else
                        { MacroListView.SelectedIndex = (MacroListView.Items.Count) - 1; }
                    }
                }
            }
            else
            {
                if (-1 < MacroListView.SelectedIndex && MainPage.Macro.MacroList.Count > MacroListView.SelectedIndex)
                {
                    MainPage.Macro.MacroList.RemoveAt(MacroListView.SelectedIndex);
                    MacroListView.ItemsSource = null;
                    MacroListView.ItemsSource = MainPage.Macro.MacroList;
                }
            }

        }

        private void DELETECMD_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Deletes the step, re-encodes MacroData without it and marks the macro as changed.
            DelCommand(MacroListView.SelectedIndex);
            CalMacroLength();
            ApplyB.IsEnabled = true;
        }

        /// <summary>
        /// Keeps DelayText a number from 0 to 60000 with at most 5 digits: "99999" becomes "60000",
        /// and empty or non-numeric text becomes "10". Each replacement raises TextChanged again,
        /// and the second pass leaves the text unchanged.
        /// </summary>
        private void DelayText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (5 < ((TextBox)sender).Text.Length)
            {
                ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(5);
            }
            try
            {
                if (60000 < Convert.ToInt32(((TextBox)sender).Text))
                {
                    ((TextBox)sender).Text = "60000";
                }
            }
            catch (SystemException)
            { ((TextBox)sender).Text = "10"; }
        }

        private void DelayText_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the main-row and keypad digit keys stay unhandled; non-numeric text that still
            // arrives is reset by DelayText_TextChanged.
            if (
            Key.D0 != e.Key && Key.D1 != e.Key && Key.D2 != e.Key && Key.D3 != e.Key && Key.D4 != e.Key &&
            Key.D5 != e.Key && Key.D6 != e.Key && Key.D7 != e.Key && Key.D8 != e.Key && Key.D9 != e.Key &&
            Key.NumPad0 != e.Key && Key.NumPad1 != e.Key && Key.NumPad2 != e.Key && Key.NumPad3 != e.Key && Key.NumPad4 != e.Key &&
            Key.NumPad5 != e.Key && Key.NumPad6 != e.Key && Key.NumPad7 != e.Key && Key.NumPad8 != e.Key && Key.NumPad9 != e.Key

            )
            {
                e.Handled = true;
            }
        }

        private void ICOMBOBOX_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Modes 0 and 1 record new steps before or after the selected step and show the record
            // controls. Modes 2 and 3 set a delay on the step before the selected one or on the
            // selected one, showing IINSERT instead with the fixed IDelayText delay checked.
            // Changes apply only while this window is active.
            if (IsActive == true)
            {
                if (0 == ICOMBOBOX.SelectedIndex || 1 == ICOMBOBOX.SelectedIndex)
                {
                    IAuDTT.Visibility = Visibility.Visible;
                    IAutoDT.Visibility = Visibility.Visible;
                    IAutoDT.IsEnabled = true;
                    IIgnoreDT.Visibility = Visibility.Visible;
                    IIgnoreDT.IsEnabled = true;
                    IIgnoreDTT.Visibility = Visibility.Visible;

                    IRECORD.Visibility = Visibility.Visible;
                    ISTOP.Visibility = Visibility.Visible;
                    IINSERT.Visibility = Visibility.Hidden;
                    ICANCEL.Visibility = Visibility.Visible;
                }
                else if (2 == ICOMBOBOX.SelectedIndex || 3 == ICOMBOBOX.SelectedIndex)
                {
                    IAuDTT.Visibility = Visibility.Hidden;
                    IAutoDT.Visibility = Visibility.Hidden;
                    IAutoDT.IsEnabled = false;
                    IIgnoreDT.Visibility = Visibility.Hidden;
                    IIgnoreDT.IsEnabled = false;
                    IIgnoreDTT.Visibility = Visibility.Hidden;

                    IRECORD.Visibility = Visibility.Hidden;
                    ISTOP.Visibility = Visibility.Hidden;
                    IINSERT.Visibility = Visibility.Visible;
                    ICANCEL.Visibility = Visibility.Visible;
                    IDefaultDT.IsChecked = true;
                }
            }
        }

        private void MacroListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Insert mode needs a selected step to position against.
            if (-1 < MacroListView.SelectedIndex) { INSERT.IsEnabled = true; }
            else { INSERT.IsEnabled = false; }
        }

        private void IINSERT_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Mode 2 puts IDelayText on the step before the selected one; at index 0 there is
            // none, the indexing throws and nothing changes. Mode 3 puts it on the selected step.
            // The view is rebound and the buffer re-encoded either way.
            if (-1 < MacroListView.SelectedIndex)
            {
                if (2 == ICOMBOBOX.SelectedIndex)
                {
                    try { MainPage.Macro.MacroList[MacroListView.SelectedIndex - 1].Delay = IDelayText.Text + "ms"; }
                    catch (SystemException) { }
                }
                else if (3 == ICOMBOBOX.SelectedIndex)
                {
                    try { MainPage.Macro.MacroList[MacroListView.SelectedIndex].Delay = IDelayText.Text + "ms"; }
                    catch (SystemException) { }
                }
                int OI = MacroListView.SelectedIndex;
                MacroListView.ItemsSource = null;
                MacroListView.ItemsSource = MainPage.Macro.MacroList;
                MacroListView.SelectedIndex = OI;
                MacroListView.ScrollIntoView(MainPage.Macro.MacroList[MacroListView.SelectedIndex]);
                CalMacroLength();
                ApplyB.IsEnabled = true;
            }
        }

        private void IDelayText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same limits as DelayText_TextChanged, applied to the insert panel's delay box.
            if (5 < ((TextBox)sender).Text.Length)
            {
                ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(5);
            }
            try
            {
                if (60000 < Convert.ToInt32(((TextBox)sender).Text))
                {
                    ((TextBox)sender).Text = "60000";
                }
            }
            catch (SystemException)
            { ((TextBox)sender).Text = "10"; }
        }

        private void IStopRecord()
        {
            // Re-enables the insert and editing controls; enabling IRECORD again closes WndProc's
            // gate.
            ICOMBOBOX.IsEnabled = true;
            IAutoDT.IsEnabled = true;
            IDefaultDT.IsEnabled = true;
            IIgnoreDT.IsEnabled = true;
            IDelayText.IsEnabled = true;
            MN.IsEnabled = true;
            INSERT.IsEnabled = true;
            MoveUp.IsEnabled = true;
            MoveDown.IsEnabled = true;
            DELETECMD.IsEnabled = true;
            ISTOP.IsEnabled = false;
            IRECORD.IsEnabled = true;
            MacroListView.IsEnabled = true;
            MainPage.Macro.StopRecord();
        }

        private void ISTOP_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            IStopRecord();
        }

        private void IRECORD_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A selection past the end is pulled back to the last step, so WndProc's indexing of
            // the selected step stays inside the list. Disabling IRECORD, with RECORD already
            // disabled by INSERT, opens WndProc's gate.
            if (MacroListView.SelectedIndex >= MainPage.Macro.MacroList.Count)
            {
                MacroListView.SelectedIndex = (MainPage.Macro.MacroList.Count) - 1;
            }
            ICOMBOBOX.IsEnabled = false;
            IAutoDT.IsEnabled = false;
            IDefaultDT.IsEnabled = false;
            IIgnoreDT.IsEnabled = false;
            IDelayText.IsEnabled = false;
            MN.IsEnabled = false;
            INSERT.IsEnabled = false;
            MoveUp.IsEnabled = false;
            MoveDown.IsEnabled = false;
            DELETECMD.IsEnabled = false;
            ISTOP.IsEnabled = true;
            IRECORD.IsEnabled = false;
            MacroListView.IsEnabled = false;
            MainPage.Macro.StartRecord(MainPage.Macro.MacroList.Count + 1);
        }
    }
}
