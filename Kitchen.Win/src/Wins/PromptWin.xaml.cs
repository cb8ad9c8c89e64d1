/*
 * A ModernWindow subclass whose constructor only loads its XAML; it has no code-behind logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Kitchen.Win.Pages;

namespace Kitchen.Win.Wins
{
    /// <summary>
    /// PromptWin.xaml 的交互逻辑
    /// </summary>
    public partial class PromptWin : FirstFloor.ModernUI.Windows.Controls.ModernWindow
    {

        public PromptWin()
        {
            InitializeComponent();
        }

    }
}
