/*
 * Detail window that SystemMessageViewModel opens modally, with one message as its DataContext; it
 * can be dragged with the left mouse button and closed by its close button.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using LorveZo.Tool.Config;


namespace WpfClient.Moudlues.Message.View
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export("SystemMessageDetial", typeof(object))]
    public partial class SystemMessageDetial : Window
    {
        public SystemMessageDetial()
        {
            InitializeComponent();
        }


        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, so presses of other buttons are ignored.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
