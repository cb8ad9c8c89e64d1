/*
 * Moves a Border between two grid placements when IsFullURL changes: true puts it in row 1
 * spanning two rows, false puts it in row 2 alone. Both placements end at row 2, so true only
 * extends the border upward.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace WpfClient.UI.Resources.Behaviour
{
    public class ShowFullURLBehaviour : Behavior<Border>
    {
        public static readonly DependencyProperty IsFullURLProperty = DependencyProperty.Register("IsFullURL", typeof(bool),
            typeof(ShowFullURLBehaviour),
            new PropertyMetadata(false, OnShowChanged));


        private Border Border;
        protected override void OnAttached()
        {
            base.OnAttached();
            Border = this.AssociatedObject;
        }
        public bool IsFullURL
        {
            get { return (bool)GetValue(IsFullURLProperty); }
            set { SetValue(IsFullURLProperty, value); }
        }

        /// <summary>
        /// This runs only when the value changes and uses the Border stored by OnAttached; a change
        /// before attaching passes null to Grid.SetRow, which throws ArgumentNullException.
        /// </summary>
        static void OnShowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as ShowFullURLBehaviour;
            if (obj.IsFullURL)
            {
                Grid.SetRow(obj.Border, 1);
                Grid.SetRowSpan(obj.Border, 2);
            }
            else
            {
                Grid.SetRow(obj.Border, 2);
                Grid.SetRowSpan(obj.Border, 1);
            }
        }
    }
}
