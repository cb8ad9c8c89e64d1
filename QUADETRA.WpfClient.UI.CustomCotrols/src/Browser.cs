/*
 * A WPF control that picks up a WindowsFormsHost part named "cefhost" when its template is applied
 * and exposes a string Address dependency property with an empty default. Each Address change goes
 * from the static metadata callback to a virtual instance method that subclasses can override.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;


namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class Browser:Control
    {
        /// <summary>
        /// Null until OnApplyTemplate runs. It stays null if the template has no "cefhost" part or
        /// if that part is not a WindowsFormsHost.
        /// </summary>
        private WindowsFormsHost wfh=null;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            wfh = GetTemplateChild("cefhost") as WindowsFormsHost;
        }

        public static readonly DependencyProperty AddressProperty = DependencyProperty.Register("Address",
                                  typeof(string), typeof(Browser), new FrameworkPropertyMetadata("", OnAddressChanged));


        static Browser()
        {
            // Makes WPF look for a default style keyed by Browser rather than by Control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Browser), new FrameworkPropertyMetadata(typeof(Browser)));
        }


        [System.ComponentModel.Category("Common")]
        public string Address
        {
            get { return (string)GetValue(AddressProperty); }
            set { SetValue(AddressProperty, value); }
        }

        /// <summary>
        /// Static callback registered in the AddressProperty metadata; it forwards the change to
        /// the overridable instance method.
        /// </summary>
        private static void OnAddressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Browser)d).OnAddressChanged(e);
        }

        protected virtual void OnAddressChanged(DependencyPropertyChangedEventArgs e)
        {
            // Clearing Address to null stops here.
            if (e.NewValue == null)
            {
                return;
            }
            
            if (String.IsNullOrEmpty(e.NewValue.ToString()))
            {
   
            }
        }
       
    }
}
