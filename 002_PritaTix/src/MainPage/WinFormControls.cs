using System.IO;
using System.Windows.Forms;

namespace MainPage
{
    /// <summary>
    /// Windows Forms dialogs used by the WPF windows.
    /// </summary>
    internal static class WinFormControls
    {
        /// <summary>
        /// Lets the user pick a program and returns { path, display name, process name }; the names
        /// are the file name without extension, which is what Process.ProcessName gives for a
        /// running program. Link is true for a profile link, which is matched by process name, so
        /// only programs are offered; a button launch (false) may also pick any file, because
        /// RunApp opens it through the shell. A shortcut resolves to its target. Cancel returns
        /// three empty strings, which the callers take as nothing chosen.
        /// </summary>
        internal static string[] SelectLinkFile(bool Link)
        {
            string[] file = new string[] { "", "", "" };
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Application (*.exe)|*.exe" + (Link ? "" : "|All files (*.*)|*.*");
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    file[0] = dialog.FileName;
                    file[1] = Path.GetFileNameWithoutExtension(dialog.FileName);
                    file[2] = file[1];
                }
            }
            return file;
        }
    }
}
