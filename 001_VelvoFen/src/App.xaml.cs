using System.Windows;

namespace VelvoFen
{
    /// <summary>
    /// Starts the on-screen overlay; PritaTix starts this program.
    /// </summary>
    public partial class App : Application
    {
    }
}
