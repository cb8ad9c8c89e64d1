/*
 * Displays a server's state with a text label, a busy flag and a status that recolours two
 * brushes. Text and IsBusying are plain stored properties with defaults of empty and false. Only
 * Status has a change callback, which swaps the colours of Bg1 and Bg between a green pair and a
 * red pair.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interactivity;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// ServerStatusControl.xaml 的交互逻辑
    /// </summary>
    public partial class ServerStatusControl : UserControl
    {
        public ServerStatusControl()
        {
            InitializeComponent();
        }

        #region Text
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ServerStatusControl), new PropertyMetadata(""));
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
        #endregion

        #region IsBusying
        public static readonly DependencyProperty IsBusyingProperty = DependencyProperty.Register("IsBusying", typeof(bool), typeof(ServerStatusControl), new PropertyMetadata(false));
        public bool IsBusying { get { return (bool)GetValue(IsBusyingProperty); } set { SetValue(IsBusyingProperty, value); } }
        #endregion

        #region Status
        /// <summary>
        /// No default value is given, so Status starts at the enum's zero value and the callback
        /// does not run for it. The brushes keep their markup colours until Status is first set to
        /// a different value.
        /// </summary>
        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(StatusTypeEnum), typeof(ServerStatusControl)
           , new PropertyMetadata(OnStatusChanged));
        public StatusTypeEnum Status
        {
            get { return (StatusTypeEnum)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }
        private static void OnStatusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ServerStatusControl dd = d as ServerStatusControl;
            if (dd != null)
            {
                // Reads the property rather than e.NewValue, because both hold the new value when
                // the callback runs.
                switch (dd.Status)
                {
                    case StatusTypeEnum.Connected:
                        dd.Bg1.Color = Colors.LightGreen;
                        dd.Bg.Color = Colors.Green;
                        break;
                    case StatusTypeEnum.Error:
                        dd.Bg1.Color = Colors.LightCoral;
                        dd.Bg.Color = Colors.Red;

                        break;
                    // Any status other than Error, including Connected, gets the same green pair.
                    default:
                        dd.Bg1.Color = Colors.LightGreen;
                        dd.Bg.Color = Colors.Green;
                        break;
                }
            }
        }
        #endregion
    }
}
