/*
 * Templated numeric input with a text box and plus and minus borders that keeps a non-negative
 * whole number of at most five characters. RetNumber holds the value as a string and is kept in
 * step with the text both ways: its change callback writes the text box, and TextChanged writes it
 * back. MaxNumber caps the value, with "0" meaning no cap. HaveNumber is an amount already held,
 * and typed input plus that amount must not exceed the cap. OnApplyTemplate must run before any of
 * this reaches the text box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class OnlyNumberControl : Control
    {
        /// <summary>
        /// Last text accepted by TEXT_TextChanged; it is restored when input plus HaveNumber would
        /// pass MaxNumber.
        /// </summary>
        private string lastRightVal = "0";
        static OnlyNumberControl()
        {
            // Makes the theme style and template be looked up by this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OnlyNumberControl),
                new FrameworkPropertyMetadata(typeof(OnlyNumberControl)));
        }
        private Border BORDERLESS;
        private Border BORDERADD;
        private TextBox TEXT;

        #region Template
        /// <summary>
        /// The template must supply parts named TEXT, BORDERLESS and BORDERADD of these types. The
        /// step handlers are hooked to MouseUp.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            TEXT = this.GetTemplateChild("TEXT") as TextBox;
            BORDERLESS = (this.GetTemplateChild("BORDERLESS") as Border);
            BORDERADD = (this.GetTemplateChild("BORDERADD") as Border);
            BORDERLESS.MouseUp += BORDERLESS_MouseDown;
            BORDERADD.MouseUp += BORDERADD_MouseDown;
            TEXT.TextChanged += TEXT_TextChanged;
        }

        private void TEXT_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!(e.Key == Key.NumPad0 ||
               e.Key == Key.NumPad1 ||
                e.Key == Key.NumPad2 ||
                e.Key == Key.NumPad3 ||
                e.Key == Key.NumPad4 ||
                e.Key == Key.NumPad5 ||
                e.Key == Key.NumPad6 ||
                e.Key == Key.NumPad7 ||
                e.Key == Key.NumPad8 ||
                e.Key == Key.NumPad9))
            {
                e.Handled = true;
            }
        }

        private void TEXT_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A sign, or text that is not a valid int (including empty text), resets both text and
            // value to "0". Selecting all lets the next keystroke replace it. The assignment
            // raises TextChanged again, and "0" then passes.
            if (TEXT.Text.Contains("-") || TEXT.Text.Contains("+") || !tryint(TEXT.Text))
            {
                TEXT.Text = RetNumber = "0";
                TEXT.SelectAll();
            }
            else
            {
                if (TEXT.Text != null && TEXT.Text.Length > 1)
                {
                    // Drops one leading zero, for example "05" becomes "5". The assignment
                    // re-enters this handler with the shorter text.
                    if (TEXT.Text.StartsWith("0") && !TEXT.Text.StartsWith("0."))
                    {
                        TEXT.Text = TEXT.Text.Remove(0, 1);
                    }
                }
                // Setting RetNumber runs OnRetNumberChanged, which writes the same text back to
                // the box.
                this.RetNumber = this.TEXT.Text;
                if (RetNumber != null && RetNumber.Length > 0)
                {
                    TEXT.Focus();
                    TEXT.SelectionStart = this.TEXT.Text.Length;
                }
            }
            // Caps input at five characters, for example "123456" becomes "12345" with the caret
            // at the end, so the value always fits in an int.
            if (TEXT.Text.Length > 5)
            {
                TEXT.Text = TEXT.Text.Substring(0, 5);
                TEXT.Select(TEXT.Text.Length, 0);
            }

            // HaveNumber must be integer text, or int.Parse throws here. Example: HaveNumber 3,
            // MaxNumber 10, typed "8" gives 11 > 10, so the text reverts to lastRightVal. The
            // early return keeps that earlier value as the accepted one.
            int have = int.Parse(HaveNumber);
            if (have > 0)
            {
                int inpnums = 0;
                if (int.TryParse(TEXT.Text, out inpnums))
                {
                    int pmax = int.Parse(MaxNumber);
                    if (pmax != 0 && inpnums + have > pmax)
                    {
                        TEXT.Text = lastRightVal;
                        return;
                    }
                }
            }

            lastRightVal = TEXT.Text;

        }
        #endregion

        private bool trydouble(string str)
        {
            double n;
            return double.TryParse(str, out n);
        }

        private bool tryint(string str)
        {
            int n;
            return int.TryParse(str, out n);
        }

        /// <summary>
        /// Adds one. With MaxNumber "10", 9 becomes 10 and 10 stays 10, while "0" means no cap. The
        /// new value reaches the text box and so passes through TEXT_TextChanged, where the
        /// HaveNumber limit applies.
        /// </summary>
        private void BORDERADD_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!tryint(RetNumber))
            {
                RetNumber = "0";
                return;
            }
            if (RetNumber != "")
            {
                if (MaxNumber == "0")
                {
                    RetNumber = (int.Parse(RetNumber) + 1).ToString();
                }
                else if (int.Parse(RetNumber) < int.Parse(MaxNumber))
                {
                    RetNumber = (int.Parse(RetNumber) + 1).ToString();
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Subtracts one but stops at zero. At "0" both the value and the text are rewritten to
        /// "0".
        /// </summary>
        private void BORDERLESS_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!tryint(RetNumber))
            {
                RetNumber = "0";
                TEXT.SelectAll();
                return;
            }
            if (RetNumber != "0" && RetNumber != "")
                RetNumber = (int.Parse(RetNumber) - 1).ToString();
            else
            {
                RetNumber = "0";
                TEXT.Text = "0";
            }
            e.Handled = true;
        }

        #region LowestRateDependency
        /// <summary>
        /// Upper limit as integer text, default "0", which the plus handler and the TextChanged
        /// check both treat as no cap.
        /// </summary>
        public static readonly DependencyProperty MaxNumberProperty =
  DependencyProperty.Register("MaxNumber", typeof(string), typeof(OnlyNumberControl),
  new PropertyMetadata("0", OnMaxChanged));

        public string MaxNumber
        {
            get
            {
                return (string)GetValue(MaxNumberProperty);
            }
            set
            {
                SetValue(MaxNumberProperty, value);
            }
        }

        private static void OnMaxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var con = d as OnlyNumberControl;
            // Setting the cap back to "0" also resets the current value to "0".
            if (con.MaxNumber == "0")
            {
                con.RetNumber = con.MaxNumber;
            }
        }
        #endregion

        #region HaveNumberDependency
        public static readonly DependencyProperty HaveNumberProperty =
    DependencyProperty.Register("HaveNumber", typeof(string), typeof(OnlyNumberControl),
    new PropertyMetadata("0", OnHaveNumberChanged));

        public string HaveNumber
        {
            get
            {
                return (string)GetValue(HaveNumberProperty);
            }
            set
            {
                SetValue(HaveNumberProperty, value);
            }
        }

        private static void OnHaveNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion

        #region RetNumberDependency
        /// <summary>
        /// The control's value as integer text, default "0".
        /// </summary>
        public static readonly DependencyProperty RetNumberProperty =
  DependencyProperty.Register("RetNumber", typeof(string), typeof(OnlyNumberControl),
  new PropertyMetadata("0", OnRetNumberChanged));

        public string RetNumber
        {
            get
            {
                return (string)GetValue(RetNumberProperty);
            }
            set
            {
                SetValue(RetNumberProperty, value);
            }
        }

        private static void OnRetNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var con = d as OnlyNumberControl;
            // A non-integer value is replaced by "0", which re-enters this callback. Before the
            // template is applied TEXT is null, so only the property holds the value.
            if (!con.tryint(con.RetNumber))
            {
                con.RetNumber = "0";
                con.SelectAll();
                return;
            }
            if (con.TEXT != null)
                con.TEXT.Text = con.RetNumber;
        }

        /// <summary>
        /// Deferred with BeginInvoke so it runs after the current input and text handling finishes.
        /// A "0" is fully selected so typing replaces it. Other text only gets the caret moved to
        /// its end.
        /// </summary>
        public void SelectAll()
        {
            if (TEXT != null)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    System.Windows.Input.Keyboard.Focus(TEXT);
                    if (TEXT.Text == "0")
                    {
                        TEXT.SelectAll();
                    }
                    else if (!string.IsNullOrEmpty(TEXT.Text))
                        TEXT.SelectionStart = TEXT.Text.Length;
                }));

            }
        }
        #endregion
    }
}
