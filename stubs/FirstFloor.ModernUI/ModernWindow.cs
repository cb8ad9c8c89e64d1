// Stand-in for FirstFloor.ModernUI: ModernWindow, the window base class the kitchen display's
// prompt window derives from. The kitchen code only uses it as a WPF window (its look comes from
// the window's own MainWindowStyleKey style), so it keeps Window's default style.
using System.Windows;

namespace FirstFloor.ModernUI.Windows.Controls
{
    /// <summary>A WPF window; the kitchen display styles it itself.</summary>
    public class ModernWindow : Window
    {
    }
}
