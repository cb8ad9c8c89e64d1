/*
 * Code-behind for a user control whose whole layout and behaviour come from its XAML, loaded by
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace LorveZo.WpfClient.UI.CustomCotrols.FigureKeyBoard
{
    /// <summary>
    /// 数字键盘
    /// </summary>
    public partial class FigureKeyboard : UserControl
    {
        public FigureKeyboard()
        {
            InitializeComponent();
        }
    }
}
