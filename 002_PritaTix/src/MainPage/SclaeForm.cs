using System;
using System.Drawing;
using System.Windows.Media;

namespace MainPage
{
    /// <summary>
    /// The screen scale that the tray menu is sized by.
    /// </summary>
    internal static class SclaeForm
    {
        /// <summary>
        /// Returns the screen DPI divided by 96, horizontal in M11 and vertical in M22, so 120 DPI
        /// gives 1.25. It is read from the screen's device context.
        /// </summary>
        internal static Matrix Scale()
        {
            using (Graphics screen = Graphics.FromHwnd(IntPtr.Zero))
            {
                return new Matrix(screen.DpiX / 96d, 0, 0, screen.DpiY / 96d, 0, 0);
            }
        }
    }
}
