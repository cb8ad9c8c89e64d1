/*
 * A TextBox for numeric entry that filters input by an input type and an optional maximum value,
 * and opens an on-screen keypad popup when clicked. Typed characters are screened in
 * PreviewTextInput, and the resulting text is checked again in TextChanged. KeyUp handles Enter by
 * closing the keypad and passing the text to ChangeFun. A mouse-up (or ClickAction) walks up the
 * element tree to a host Grid or Canvas, adds a Canvas holding a new Popup there, and fills it
 * with keypad buttons that all route into btn_Click. The Popup field is static, so opening the
 * keypad on one instance closes any keypad opened by another.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Text.RegularExpressions;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class NumberTextBox : TextBox
    {
        /// <summary>
        /// Selects which filtering rules the handlers apply; defaults to Digit, and switching to
        /// Int runs OnInputTypeChanged to drop text that is no longer valid.
        /// </summary>
        public static readonly DependencyProperty InputTypeProperty =
            DependencyProperty.Register("InputType", typeof(EnumInputType), typeof(NumberTextBox),
                new FrameworkPropertyMetadata(EnumInputType.Digit, OnInputTypeChanged));

        /// <summary>
        /// Where the keypad popup appears relative to this box; mapped to a WPF PlacementMode by
        /// ConvertPlacement each time the keypad opens.
        /// </summary>
        public static readonly DependencyProperty PlaceModeProperty =
            DependencyProperty.Register("PlaceMode", typeof(PlaceMode), typeof(NumberTextBox),
                new FrameworkPropertyMetadata(PlaceMode.Bottom, null));

        /// <summary>
        /// When true, the text is emptied every time the box gets focus.
        /// </summary>
        public static readonly DependencyProperty IsClearTextProperty =
            DependencyProperty.Register("IsClearText", typeof(bool), typeof(NumberTextBox), new PropertyMetadata(false));

        /// <summary>
        /// Upper bound checked in TextChanged for Int and Digit input; null means no bound.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(int?), typeof(NumberTextBox), new PropertyMetadata(null));

        /// <summary>
        /// Raised with the current text when Enter is released on non-blank text, or when the
        /// keypad's OK button is clicked with non-empty text.
        /// </summary>
        public event Action<string> ChangeFun;
        /// <summary>
        /// 小键盘被“关闭”后通知宿主视图收回焦点
        /// </summary>
        public event Action SetViewFocus;
        /// <summary>
        /// Opens the keypad exactly as a mouse-up on the box would, so hosts can open it from code.
        /// </summary>
        public Action ClickAction { get; private set; }

        /// <summary>
        /// Per-instance wrapper Canvas that holds the Popup inside the host panel; it is removed
        /// from its old panel before a new one is built, so repeated clicks do not pile up
        /// wrappers.
        /// </summary>
        private Canvas outCanvas;
        private Grid gridParent;
        private Canvas canvasParent;
        /// <summary>
        /// Scratch list of the ancestors visited by FindParentTopChildren; it is filled during the
        /// walk and cleared when the walk reaches a UserControl or Window.
        /// </summary>
        private List<DependencyObject> lstParent = new List<DependencyObject>();
        /// <summary>
        /// Static, so one popup is shared by every NumberTextBox; opening the keypad on any
        /// instance first closes whatever popup is open.
        /// </summary>
        private static Popup myPopup;

        public NumberTextBox()
            : base()
        {
            this.PreviewMouseUp += NumberTextBox_PreviewMouseUp;
            this.KeyUp += NumberTextBox_KeyUp;
            GotFocus += (sender, args) =>
            {
                if (IsClearText)
                {
                    Text = string.Empty;
                }
            };
            this.TextChanged += NumberTextBox_TextChanged;

            this.PreviewTextInput += NumberTextBox_PreviewTextInput;

            // Turns the ScreenKeyboardManager setting off for this box; this control supplies its
            // own keypad through the popup.
            ScreenKeyboardManager.SetEnableScreenboard(this, false);

            ClickAction = () =>
            {
                // Null sender and args are fine because the mouse-up handler reads neither.
                this.NumberTextBox_PreviewMouseUp(null, null);
            };
        }

        /// <summary>
        /// Second line of filtering, run after the text has changed, so it also catches pastes and
        /// programmatic changes that PreviewTextInput never sees. Only the first reported change is
        /// examined.
        /// </summary>
        void NumberTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (InputType == EnumInputType.String) return;

            TextBox tb = sender as TextBox;
            if (tb == null) return;

            var changes = new TextChange[e.Changes.Count];
            e.Changes.CopyTo(changes, 0);
            int offset = changes[0].Offset;

            // The parse uses the current culture. Empty text fails to parse, but a deletion has
            // AddedLength 0, so clearing the box is allowed.
            double val;
            if (!double.TryParse(tb.Text, out val) && changes[0].AddedLength > 0)
            {
                // Undoes just the inserted segment and puts the caret where it began, e.g. "12"
                // with "a" typed at offset 2 gives "12a", which fails to parse and goes back to
                // "12". Setting Text raises TextChanged again, and the restored text then passes.
                tb.Text = tb.Text.Remove(offset, changes[0].AddedLength);
                tb.Select(offset, 0);
            }
            else if (MaxValue.HasValue && val > MaxValue.Value)
            {
                if (changes[0].AddedLength > 0)
                {
                    int curretnTextCount = tb.Text.Length;
                    // The whole text is the newly added segment, as when the text is replaced at
                    // once. Instead of rejecting all of it, the last character is cut and
                    // TextChanged runs again, e.g. MaxValue 100 and "150" becomes "15", which is
                    // within range.
                    if (offset == 0 && curretnTextCount == changes[0].AddedLength && curretnTextCount > 0)
                    {
                        tb.Text = tb.Text.Remove(curretnTextCount - 1, 1);
                        tb.Select(offset, 0);
                    }
                    else
                    {
                        // Typing inside existing text that pushes it over the bound is rejected,
                        // e.g. MaxValue 100 and "10" with "5" appended gives "105", which returns
                        // to "10".
                        tb.Text = tb.Text.Remove(offset, changes[0].AddedLength);
                        tb.Select(offset, 0);
                    }
                }
                else
                {
                    // Over the bound with nothing added, e.g. deleting the point from "10.5" gives
                    // "105" above MaxValue 100, so the text is set to "100" instead.
                    tb.Text = MaxValue.ToString();
                    tb.Select(0, 0);
                }
            }
        }

        /// <summary>
        /// First line of filtering, before a typed character reaches the text; setting Handled
        /// stops the character from being inserted. For String input nothing is filtered here.
        /// </summary>
        void NumberTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (InputType == EnumInputType.Int)
            {
                // A leading zero is refused on empty Int text. There is no return here, so the
                // digit check below still runs, but Handled stays true.
                if (e.Text == "0" && string.IsNullOrEmpty(this.Text))
                {
                    e.Handled = true;
                }

                if (!Regex.IsMatch(e.Text.Trim(), "^[0-9]*$", RegexOptions.IgnoreCase))
                {
                    // When the rejected character already occurs in the text, every occurrence of
                    // it is also removed from the existing text.
                    if (this.Text != null && !string.IsNullOrEmpty(e.Text) && this.Text.IndexOf(e.Text) >= 0)
                    {
                        this.Text = this.Text.Replace(e.Text, "");
                    }

                    e.Handled = true;
                    return;
                }
            }

            if (InputType == EnumInputType.Digit)
            {
                // A decimal point is let through only when the text is non-empty and has no point
                // yet, e.g. "12" accepts "." and "12.5" does not.
                if (e.Text == "." && !string.IsNullOrEmpty(Text) && Text.IndexOf(".") < 0)
                {
                    return;
                }

                double val;
                // Any character that does not parse on its own as a number, such as a letter, a
                // sign or a refused point, is blocked.
                if (!double.TryParse(e.Text, out val))
                {
                    // The point is excluded so that refusing a second "." does not strip the
                    // existing one from the text.
                    if (this.Text != null && !string.IsNullOrEmpty(e.Text) && e.Text != "." && this.Text.IndexOf(e.Text) >= 0)
                    {
                        this.Text = this.Text.Replace(e.Text, "");
                    }

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Runs after the key's input has already been applied. Blank text ends processing at once,
        /// so Enter on an empty box does not raise ChangeFun.
        /// </summary>
        void NumberTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.Text.Trim() == "")
            {
                e.Handled = true;

                return;
            }

            // Enter closes the keypad and reports the text to ChangeFun, skipping the validity
            // checks below.
            if (e.Key == Key.Return)
            {
                this.RemoveControl();

                if (this.ChangeFun != null)
                {
                    this.ChangeFun(this.Text);
                }

                return;
            }
            else
            {
                // A MaxLength of 0 means no limit, so the length check applies only to positive
                // values.
                if (MaxLength > 0)
                {
                    if (this.Text.Trim().Length >= MaxLength)
                    {
                        e.Handled = true;
                        return;
                    }
                }

            }

            if (InputType == EnumInputType.Int)
            {
                // Int text must start with a non-zero digit, e.g. "12" matches and "012" does not.
                if (!Regex.IsMatch(this.Text.Trim(), "^[1-9]+[0-9]*$", RegexOptions.IgnoreCase))
                {
                    e.Handled = true;
                    return;
                }
            }

            if (InputType == EnumInputType.Digit)
            {
                double val;

                if (!double.TryParse(this.Text, out val))
                {
                    e.Handled = true;
                    return;
                }
            }

            if (InputType == EnumInputType.String)
            {
                // String input accepts digits only here, and an empty string also matches.
                if (!Regex.IsMatch(this.Text.Trim(), "^[0-9]*$", RegexOptions.IgnoreCase))
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Closes the shared popup whichever instance opened it; the wrapper Canvas stays in its
        /// host panel until the next keypad is built.
        /// </summary>
        void RemoveControl()
        {
            if (myPopup != null && myPopup.IsOpen)
            {
                myPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Recursively climbs from ob through logical parents, or visual parents where there is no
        /// logical parent, recording each step in lstParent. The climb stops at the first object
        /// whose base type name contains UserControl or Window. Then it scans the recorded
        /// ancestors from the one nearest that top down toward the box and returns the first Grid
        /// or Canvas found. That is the outermost Grid or Canvas inside the view, or null when
        /// there is none.
        /// </summary>
        DependencyObject FindParentTopChildren(DependencyObject ob)
        {
            if (ob == null) return null;

            // The check is on the base type's name, so it matches classes derived from UserControl
            // or Window, such as a view's own class.
            string strType = ob.GetType().BaseType.Name;
            if (!strType.Contains("UserControl") && !strType.Contains("Window"))
            {
                lstParent.Add(ob);

                DependencyObject parent = (ob as FrameworkElement).Parent;
                if (parent == null)
                {
                    parent = System.Windows.Media.VisualTreeHelper.GetParent(ob);
                }
                return FindParentTopChildren(parent);
            }
            else
            {
                DependencyObject dpParent = null;
                for (int i = lstParent.Count - 1; i >= 0; i--)
                {
                    DependencyObject obj = lstParent[i];
                    if (obj.GetType().Name == "Grid")
                    {
                        dpParent = obj;
                        i = -1;
                        break;
                    }
                    else if (obj.GetType().Name == "Canvas")
                    {
                        dpParent = obj;
                        i = -1;
                        break;
                    }
                }

                lstParent.Clear();

                return dpParent;
            }
        }

        /// <summary>
        /// Builds and opens a new keypad each time it runs; nothing from an earlier keypad is
        /// reused except to remove the old wrapper Canvas.
        /// </summary>
        void NumberTextBox_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (myPopup != null)
            {
                myPopup.IsOpen = false;
            }

            DependencyObject parent = this.Parent;
            if (this.Parent == null)
            {
                parent = System.Windows.Media.VisualTreeHelper.GetParent(this);
            }
            DependencyObject topParent = FindParentTopChildren(parent);

            // Without a host Grid or Canvas there is nowhere to insert the popup, so no keypad is
            // shown.
            if (topParent == null) return;

            myPopup = new Popup();
            myPopup.AllowsTransparency = true;
            myPopup.PopupAnimation = PopupAnimation.Fade;
            // StaysOpen false lets a click outside the popup close it.
            myPopup.StaysOpen = false;
            myPopup.PlacementTarget = this;
            myPopup.Placement = ConvertPlacement(PlaceMode);
            int width = 100;
            int height = 80;
            int split = 5;
            // Four columns of 100-wide buttons with 5 gaps: (100+5)*4-5 = 415 wide; rows give
            // (80+5)*4-5 = 335 high. The border adds 10 to each for the canvas's 5 margin.
            double canWidth = (width + split) * 4 - split;
            double canHeight = (height + split) * 4 - split;

            if (outCanvas != null)
            {
                Panel oldPanel = outCanvas.Parent as Panel;
                if (oldPanel != null)
                    oldPanel.Children.Remove(outCanvas);
            }

            outCanvas = new Canvas()
            {
                Name = "CustomerCan"
            };
            // The Popup is placed inside a Canvas that is added to the host panel, so it joins the
            // host's tree while its placement still follows PlacementTarget.
            outCanvas.Children.Add(myPopup);

            string strTopType = topParent.GetType().Name;
            if (strTopType == "Grid")
            {
                gridParent = topParent as Grid;
                if (gridParent != null)
                    gridParent.Children.Add(outCanvas);
            }
            else if (strTopType == "Canvas")
            {
                canvasParent = topParent as Canvas;
                if (canvasParent != null)
                    canvasParent.Children.Add(outCanvas);
            }
            else
            {
                return;
            }

            Canvas canvas = new Canvas()
            {
                Margin = new Thickness(5, 5, 0, 0),
            };

            Border border = new Border()
            {
                Width = canWidth + 10,
                Height = canHeight + 10,
                Background = new SolidColorBrush(Color.FromRgb(205, 205, 205)),
                CornerRadius = new CornerRadius(5),
                BorderThickness = new Thickness(1),

                Child = canvas
            };

            myPopup.Child = border;

            double top = 0;
            // Lays out digits 1 to 9 in three rows using margins as positions. A new row starts
            // when i % 3 == 1: i = 1, 4, 7 give tops 0, 85, 170 by integer division of i by 3.
            // Other digits take left = (i-1) % 3 * 105, e.g. i = 5 gives 105 and i = 6 gives 210.
            for (int i = 1; i < 10; i++)
            {
                double left;
                if (i % 3 == 1)
                {
                    left = 0;
                    top = i / 3 * (height + split);
                }
                else
                {
                    left = (i - 1) % 3 * (width + split);
                }

                Button btn = new Button();
                btn.Name = "btn" + i;
                btn.Width = width;
                btn.Height = height;
                btn.Content = i.ToString();
                btn.FontSize = 16;
                btn.HorizontalAlignment = HorizontalAlignment.Left;
                btn.VerticalAlignment = VerticalAlignment.Top;
                btn.Margin = new Thickness(left, top, 0, 0);
                btn.Background = new SolidColorBrush(Color.FromRgb(3, 195, 255));
                btn.Click += btn_Click;
                canvas.Children.Add(btn);
            }

            // The fourth column starts at x = 3 * 105 = 315 and holds clear, backspace, close and
            // OK in rows 0 to 3.
            Button btnClear = new Button()
            {
                Name = "btnClear",
                Height = height,
                Width = width,
                Content = "清除",
                FontSize = 16,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(3 * (width + split), 0, 0, 0),
                Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
            };

            btnClear.Click += btn_Click;
            canvas.Children.Add(btnClear);

            Button btnRemove = new Button()
            {
                Name = "btnRemove",
                Height = height,
                Width = width,
                FontSize = 16,
                Content = "←",
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(3 * (width + split), (height + split), 0, 0),
                Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
            };

            btnRemove.Click += btn_Click;
            canvas.Children.Add(btnRemove);

            Button btnClose = new Button()
            {
                Name = "btnClose",
                Height = height,
                Width = width,
                FontSize = 16,
                Content = "关闭",
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(3 * (width + split), (height + split) * 2, 0, 0),
                Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
            };

            btnClose.Click += btn_Click;
            canvas.Children.Add(btnClose);

            Button btnOK = new Button()
            {
                Name = "btnOK",
                Height = height,
                Width = width,
                FontSize = 16,
                Content = "确定",
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(3 * (width + split), (height + split) * 3, 0, 0),
                Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
            };

            btnOK.Click += btn_Click;
            canvas.Children.Add(btnOK);

            // Zero spans two digit columns: 2*100+5 = 205 wide, on the bottom row at y = 3 * 85 =
            // 255.
            Button btnZero = new Button()
            {
                Name = "btnO",
                Height = height,
                FontSize = 16,
                Width = width * 2 + split,
                Content = "0",
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, (height + split) * 3, 0, 0),
                Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
            };

            btnZero.Click += btn_Click;
            canvas.Children.Add(btnZero);

            // The point sits in the third column of the bottom row, beside the wide zero button.
            Button btnDot = new Button()
            {
                Name = "btnDot",
                Height = height,
                Width = width,
                Content = ".",
                FontSize = 16,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness((width + split) * 2, (height + split) * 3, 0, 0),
                Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
            };

            btnDot.Click += btn_Click;
            canvas.Children.Add(btnDot);

            if (!myPopup.IsOpen) myPopup.IsOpen = true;
        }

        /// <summary>
        /// Bottom and any unlisted value both give PlacementMode.Bottom.
        /// </summary>
        PlacementMode ConvertPlacement(PlaceMode mode)
        {
            switch (mode)
            {
                case PlaceMode.Top: return PlacementMode.Top;
                case PlaceMode.Left: return PlacementMode.Left;
                case PlaceMode.Right: return PlacementMode.Right;
                case PlaceMode.Center: return PlacementMode.Center;
                case PlaceMode.Bottom:
                default:
                    return PlacementMode.Bottom;
            }
        }

        /// <summary>
        /// Every keypad button lands here and is told apart by its Content text. The keypad writes
        /// Text directly, so PreviewTextInput is bypassed, while TextChanged still checks the
        /// result against MaxValue.
        /// </summary>
        void btn_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            string content = btn.Content.ToString();

            // For Int or Digit input, text that does not parse is thrown away before the key is
            // applied, so a key press never builds on invalid text.
            if (InputType == EnumInputType.Int)
            {
                long num = 0;
                if (!long.TryParse(this.Text, out num))
                {
                    this.Text = "";
                }
            }
            else if (InputType == EnumInputType.Digit)
            {
                double num = 0;
                if (!double.TryParse(this.Text, out num))
                {
                    this.Text = "";
                }
            }

            switch (content)
            {
                case "清除":
                    this.Text = "";
                    return;
                // Backspace drops the last character and does nothing on empty text.
                case "←":
                    if (this.Text.Length > 0)
                    {
                        this.Text = this.Text.Substring(0, this.Text.Length - 1);
                    }
                    return;
                // OK closes the popup and reports non-empty text; unlike Enter in KeyUp,
                // whitespace-only text is still reported.
                case "确定":
                    this.RemoveControl();
                    if (this.Text != "")
                    {
                        if (this.ChangeFun != null)
                        {
                            this.ChangeFun(this.Text);
                        }
                    }

                    return;
                // Close hides the popup without reporting the text, then raises SetViewFocus.
                case "关闭":
                    if (myPopup.IsOpen)
                    {
                        myPopup.IsOpen = false;
                    }
                    if (this.SetViewFocus != null)
                    {
                        this.SetViewFocus();
                    }
                    return;
            }

            if (InputType != EnumInputType.String)
            {
                if (content == ".")
                {
                    if (InputType == EnumInputType.Int && content == ".")
                    {
                        return;
                    }

                    // A point cannot start the number or appear twice, e.g. "" or "3.1" ignore it
                    // while "3" becomes "3.".
                    if (this.Text == "")
                    {
                        return;
                    }

                    if (this.Text.Contains("."))//已有小数点，不能要
                    {
                        return;
                    }
                }

                // A lone "0" is replaced by the digit rather than prefixed, e.g. "0" then "7"
                // gives "7", while "0" then "." gives "0.".
                if (this.Text.Length == 1)
                {
                    if (this.Text == "0" && content != ".")
                    {
                        this.Text = content;
                        return;
                    }
                }

                // MaxLength of 0 means unlimited, so characters are refused only once a positive
                // limit is reached.
                if (this.Text.Length >= MaxLength && MaxLength > 0)
                {
                    return;
                }
            }
            else
            {
                if (MaxLength > 0)
                {
                    if (this.Text.Length >= MaxLength)
                    {
                        return;
                    }
                }
            }

            // The key's character is appended at the end of the text, whatever the caret position.
            this.Text += content;
        }

        [Category("Common")]
        public EnumInputType InputType
        {
            get { return (EnumInputType)GetValue(InputTypeProperty); }
            set { SetValue(InputTypeProperty, value); }
        }

        public PlaceMode PlaceMode
        {
            get { return (PlaceMode)GetValue(PlaceModeProperty); }
            set { SetValue(PlaceModeProperty, value); }
        }

        /// <summary>
        /// Static callback registered in InputTypeProperty's metadata; it forwards to the instance
        /// method so subclasses can override the reaction.
        /// </summary>
        private static void OnInputTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NumberTextBox)d).OnInputTypeChanged(e);
        }

        protected virtual void OnInputTypeChanged(DependencyPropertyChangedEventArgs e)
        {
            EnumInputType type = (EnumInputType)e.NewValue;
            // Switching to Int clears text that holds any non-digit, e.g. "12.5" becomes null,
            // while "125" is kept. Other input types keep their text unchanged.
            if (type == EnumInputType.Int && !string.IsNullOrEmpty(Text))
            {
                if (Text.ToArray().Any(c => !char.IsDigit(c)))
                {
                    Text = null;
                }
            }
        }

        public bool IsClearText
        {
            get { return (bool)GetValue(IsClearTextProperty); }
            set { SetValue(IsClearTextProperty, value); }
        }

        /// <summary>
        /// Stored as a nullable int, so the bound is a whole number while Digit text may still
        /// carry decimals below it.
        /// </summary>
        public int? MaxValue
        {
            get { return (int?)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }
    }
}
