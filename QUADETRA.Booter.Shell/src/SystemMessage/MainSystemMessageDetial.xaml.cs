/*
 * A detail window exported to MEF as NonShared, so each lookup builds a new instance; pressing the
 * left mouse button on it drags the window, and the close button shuts it.
 */
using System
    ;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace LorveZo.WpfClient.Booter.Shell.SystemMessage
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class MainSystemMessageDetial :Window
    {
        public MainSystemMessageDetial()
        {
            this.InitializeComponent();
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
