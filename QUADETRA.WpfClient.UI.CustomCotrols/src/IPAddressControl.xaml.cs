/*
 * Shows an IPv4-style address as four chained text boxes and keeps them in sync with one dotted
 * Text property. Setting Text splits it into the boxes, and editing any box rebuilds Text by
 * joining all four boxes with dots.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// IPAddressControl.xaml 的交互逻辑
    /// </summary>
    public partial class IPAddressControl : UserControl
    {
        public IPAddressControl()
        {
            InitializeComponent();
            // Each box is given its left and right neighbour, with null at both ends of the chain.
            txt1.SetLeftAndRightTextBox(null, txt2);
            txt2.SetLeftAndRightTextBox( txt1, txt3);
            txt3.SetLeftAndRightTextBox( txt2, txt4);
            txt4.SetLeftAndRightTextBox(txt3, null);
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(IPAddressControl), new PropertyMetadata(OnTextChanged));
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }


        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IPAddressControl ss = d as IPAddressControl;
            if (e.NewValue != null)
            {

                string[] temp = e.NewValue.ToString().Split('.');

                if (temp.Length == 4)
                {
                    ss.txt1.Text = temp[0];
                    ss.txt2.Text = temp[1];
                    ss.txt3.Text = temp[2];
                    ss.txt4.Text = temp[3];
                }
                else
                {
                    ss.txt1.Text = "";
                    ss.txt2.Text = "";
                    ss.txt3.Text = "";
                    ss.txt4.Text = "";

                }
            }
            else
            {
                ss.txt1.Text = "";
                ss.txt2.Text = "";
                ss.txt3.Text = "";
                ss.txt4.Text = "";
            }
        }

        private void txt_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skips the rebuild until all four box fields have been assigned.
            if (txt1 != null && txt2 != null && txt3 != null && txt4 != null)
            {
                // Four empty boxes give "...", which splits back into four empty parts, so joining
                // and splitting stay consistent.
                this.Text = string.Format("{0}.{1}.{2}.{3}", txt1.Text, txt2.Text, txt3.Text, txt4.Text);

            }
        }
    }
}
