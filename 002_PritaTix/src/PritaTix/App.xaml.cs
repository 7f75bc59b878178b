using System.Windows;

namespace PritaTix {
    /// <summary>
    /// Starts the tray program. Usage: PritaTix.exe [-s] [language]
    /// </summary>
    public partial class App : Application {
        /// <summary>
        /// Args[0] is "true" when the settings window is not to open on the first device scan (the
        /// -s that the "Load on startup" entry passes); Args[1] is the language number.
        /// </summary>
        internal static string[] Args = new string[] { "false", null };

        private void Application_Startup(object sender, StartupEventArgs e) {
            foreach (string arg in e.Args) {
                if (arg == "-s") {
                    Args[0] = "true";
                } else {
                    Args[1] = arg;
                }
            }
            // MainWindow only holds the tray icon and the device-change hook: it is shown, so that
            // it gets its handle and Loaded, but not seen.
            new MainWindow { WindowStyle = WindowStyle.None, ResizeMode = ResizeMode.NoResize, ShowInTaskbar = false, ShowActivated = false, Width = 0, Height = 0 }.Show();
        }
    }
}
