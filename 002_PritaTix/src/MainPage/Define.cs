namespace MainPage
{
    /// <summary>
    /// The device, profile and window state shared by both programs, and the Win32 values that
    /// the device helpers pass to CreateFile.
    /// </summary>
    internal static class Define
    {
        // Set by MainWindow.SelectDevice from the device scan.
        internal static string MouseDevice = "";
        internal static string HIDDevice = "";
        internal static string DeviceVID = "";
        internal static string DevicePID = "";
        internal static string DeviceVersion = "";
        internal static string MReportLength = "";
        internal static string KReportLength = "";

        // The profile in force, 0 to 4; the settings window and its dialogs change it.
        internal static byte NowProfile;

        // Set where the WirelessLevel10M window starts; folders end with a backslash.
        internal static string ModelName = "Level 10 M Wireless";
        internal static string ProfileFolder = "";
        internal static string MacroFolder = "";

        // The wait in milliseconds after each report; 50 is what the settings window sets at start.
        internal static int CommandDelay = 50;

        // Window position, written when a window is dragged.
        internal static double Top;
        internal static double Left;

        // The repeat count of a macro button, 1 to 255, set by the MacroCount window.
        internal static int RepeatCount = 1;

        // The name shown for a device without manufacturer or product string.
        internal const string BasicMouse = "USB Mouse";

        // CreateFile: desired access, share mode and creation disposition.
        internal const uint NullValue = 0;
        internal const uint File_ShareREAD = 1;
        internal const uint File_ShareWRITE = 2;
        internal const uint File_OpenExisting = 3;

        // The opacity of a window while it owns a dialog.
        internal const double Opacity = 0.5;

        // The value name under the Run key that "Load on startup" writes.
        internal const string RegString = "PritaTix";
    }
}
