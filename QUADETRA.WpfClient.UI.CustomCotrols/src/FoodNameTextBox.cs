/*
 * A TextBox that limits what can be typed according to InputType. With Int it takes only digits,
 * with Digit it takes a number with at most one decimal point, and with String the text is free
 * apart from the key-up pattern check. PreviewTextInput rejects bad characters before they enter.
 * TextChanged then undoes inserted text that fails to parse or that pushes the value past
 * MaxValue. Return on KeyUp closes the popup and passes the text to ChangeFun. btn_Click builds
 * text from button captions under the same length, leading-zero and decimal-point limits, and the
 * popup field is static, so every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public partial class FoodNameTextBox : TextBox
    {
        
        /// <summary>
        /// Defaults to Digit; each change runs OnInputTypeChanged, which may clear the current
        /// text.
        /// </summary>
        public static readonly DependencyProperty InputTypeProperty =
            DependencyProperty.Register("InputType", typeof(EnumInputType), typeof(FoodNameTextBox), new FrameworkPropertyMetadata(EnumInputType.Digit, new PropertyChangedCallback(OnInputTypeChanged)));

        [System.ComponentModel.Category("Common")]
        public EnumInputType InputType
        {
            get { return (EnumInputType)this.GetValue(InputTypeProperty); }
            set { this.SetValue(InputTypeProperty, value); }
        }
        /// <summary>
        /// Defaults to Bottom and has no change callback; ConvertPlacement turns it into a Popup
        /// PlacementMode.
        /// </summary>
        public static readonly DependencyProperty PlaceModeProperty =
            DependencyProperty.Register("PlaceMode", typeof(PlaceMode), typeof(FoodNameTextBox), new FrameworkPropertyMetadata(PlaceMode.Bottom, null));
        public PlaceMode PlaceMode
        {
            get { return (PlaceMode)this.GetValue(PlaceModeProperty); }
            set { this.SetValue(PlaceModeProperty, value); }
        }

        /// <summary>
        /// The static callback forwards to the virtual instance method, so derived classes can
        /// override the reaction.
        /// </summary>
        static void OnInputTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FoodNameTextBox)d).OnInputTypeChanged(e);
        }

        protected virtual void OnInputTypeChanged(DependencyPropertyChangedEventArgs e)
        {
            var inputType = (EnumInputType)e.NewValue;
            // Only a switch to Int checks the text: if any character is not a digit, as the '.' in
            // "12.5", the text is cleared; switching to Digit or String keeps it.
            if (inputType == EnumInputType.Int && !string.IsNullOrEmpty(this.Text) && this.Text.Where(c => !char.IsDigit(c)).Any())
            {
                this.Text = null;
            }
        }

        /// <summary>
        /// When true, the GotFocus handler in the constructor empties the text every time the box
        /// gets focus.
        /// </summary>
        public static readonly DependencyProperty IsClearTextProperty =
            DependencyProperty.Register("IsClearText", typeof(bool), typeof(FoodNameTextBox), new PropertyMetadata(false));
        public bool IsClearText
        {
            get { return (bool)GetValue(IsClearTextProperty); }
            set { SetValue(IsClearTextProperty, value); }
        }

        /// <summary>
        /// Null means no upper bound; TextChanged compares the parsed number against it.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(int?), typeof(FoodNameTextBox), new PropertyMetadata(null));
        public int? MaxValue
        {
            get { return (int?)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }


 

        private Canvas outCanvas;
        private Grid gridParent;
        private Canvas canvasParent;
        /// <summary>
        /// Static, so one popup is shared by all instances; closing it from any box closes it for
        /// all.
        /// </summary>
        private static Popup myPopup;
        /// <summary>
        /// Collects the ancestors visited by FindParentTopChildren; it is cleared when a walk ends
        /// at a UserControl or Window.
        /// </summary>
        List<DependencyObject> lstParent = new List<DependencyObject>();
        public FoodNameTextBox()
        {
            this.PreviewMouseUp += NumberTextBox_PreviewMouseUp;
            this.KeyUp += NumberTextBox_KeyUp;
            this.GotFocus += delegate(object sender, RoutedEventArgs args)
            {
                if (this.IsClearText)
                {
                    this.Text = String.Empty;
                }
            };
            this.TextChanged += NumberTextBox_TextChanged;
            this.PreviewTextInput += NumberTextBox_PreviewTextInput;
            ScreenKeyboardManager.SetEnableScreenboard(this,false);
            // Lets other code run the mouse-up behaviour without a mouse event; the handler then
            // gets null sender and args.
            ClickAction = () => { NumberTextBox_PreviewMouseUp(null, null); };
        }
        /// <summary>
        /// Receives the text when Return is released in a non-blank box or the confirm key is
        /// clicked with non-empty text.
        /// </summary>
        public event Action<String> ChangeFun;
        public Action ClickAction { get; private set; }
        /// <summary>
        /// 数字文本框改变
        /// </summary>
        private void NumberTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (InputType != EnumInputType.String)
            {
                TextBox tb = sender as TextBox;
                if (tb == null)
                    return;
                //获取改变值
                var textchanged = new TextChange[e.Changes.Count];
                e.Changes.CopyTo(textchanged, 0);
                // Only the first TextChange is used; its Offset and AddedLength mark exactly the
                // span to undo.
                var offset = textchanged[0].Offset;
                //解析判断
                double num = 0;//不安全的转型会将NULL变为0
                // If the whole text no longer parses and something was inserted, the insertion is
                // cut out and the caret put where it began: "12" with "a" typed at 1 becomes
                // "1a2", fails, and loses one char at 1, back to "12". Deletions that leave
                // unparseable text, such as an empty box, are kept.
                if (!double.TryParse(tb.Text, out num) && textchanged[0].AddedLength > 0)
                {
                    tb.Text = tb.Text.Remove(offset, textchanged[0].AddedLength);
                    tb.Select(offset, 0);
                }
                //判断允许范围
                else if (MaxValue.HasValue && num > MaxValue)
                {
                    if (textchanged[0].AddedLength > 0)
                    {
                        var textlength = tb.Text.Length;
                        // When the insertion replaced the whole text from offset 0, as a paste,
                        // only its last character is dropped. With MaxValue 100, pasting "5000"
                        // gives "500", and setting Text raises this handler again, trimming to
                        // "50", which is within range.
                        if (offset == 0 && textlength == textchanged[0].AddedLength && textlength > 0)
                        {
                            tb.Text = tb.Text.Remove(textlength - 1, 1);
                            tb.Select(offset, 0);
                        }
                        else
                        {
                            // Ordinary typing past the limit: with MaxValue 100, typing "5" after
                            // "20" gives 205, so the "5" is removed.
                            tb.Text = tb.Text.Remove(offset, textchanged[0].AddedLength);
                            //超过长度修改光标位置
                            tb.Select(offset, 0);
                        }
                    }
                    else
                    {
                        // A deletion can raise the value: with MaxValue 100, deleting the point
                        // from "10.05" gives 1005, so the text becomes "100" with the caret at the
                        // start.
                        tb.Text = MaxValue.ToString();
                        tb.Select(0, 0);
                    }
                }
            }
        }
        private void NumberTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (this.InputType == EnumInputType.Int)
            {
                // Marks a "0" into an empty box handled but does not return; "0" still passes the
                // digit pattern below.
                if (e.Text == "0" && string.IsNullOrEmpty(this.Text))
                {
                    e.Handled = true;
                }
                if (!Regex.IsMatch(e.Text.Trim(), "^[0-9]*$", RegexOptions.IgnoreCase))
                {
                    // Non-digit input is rejected, and if the same text already appears in the
                    // box, every occurrence of it is removed.
                    if (this.Text != null && !string.IsNullOrEmpty(e.Text) && this.Text.IndexOf(e.Text) >= 0)
                    {
                        this.Text = this.Text.Replace(e.Text, "");//删除已经输入的特殊字符
                    }
                    e.Handled = true;
                    return;
                }

            }
            if (this.InputType == EnumInputType.Digit)
            {
                // A point passes only into non-empty text that has none yet; any other input must
                // parse as a double on its own, so "5" passes and "a" is rejected.
                if (e.Text == "." && !string.IsNullOrEmpty(this.Text) && this.Text.IndexOf(".") < 0)
                {
                    return;
                }
                double d=0;
                if (!double.TryParse(e.Text,out d))
                {
                    // The point is excluded here, so a rejected "." never strips the existing
                    // point.
                    if (this.Text != null && !string.IsNullOrEmpty(e.Text) && e.Text != "." && this.Text.IndexOf(e.Text) >= 0)
                    {
                        this.Text = this.Text.Replace(e.Text, "");//删除已经输入的特殊字符
                    }
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// 控制单位文本框输入
        /// </summary>
        private void NumberTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Blank text ends the handler before Return is checked, so Return in an empty box
            // neither closes the popup nor raises ChangeFun.
            if (this.Text.Trim() == "")
            {
                e.Handled = true;
                return;
            }
            else if (e.Key == Key.Return)
            {
                RemoveControl();
                if (ChangeFun != null)
                {
                    ChangeFun(this.Text);
                }
                return;
            }
            else if (this.MaxLength > 0 && this.Text.Trim().Length >= this.MaxLength)
            {
                e.Handled = true;
                return;
            }
            else
            {
                if (InputType == EnumInputType.Int || InputType == EnumInputType.Digit || this.InputType == EnumInputType.String)
                {
                    if (!Regex.IsMatch(this.Text.Trim(), "^[\u4e00-\u9fa5_a-zA-Z0-9]+$", RegexOptions.IgnoreCase))
                    {
                        e.Handled = true;
                    }
                }
            }
        }
        private void RemoveControl()
        {

            if(myPopup != null)
            {
                if (myPopup.IsOpen)
                {
                    myPopup.IsOpen = false;
                }
            }
            
        }
        /// <summary>
        /// Walks up from ob, using the logical Parent and falling back to the visual parent, and
        /// records each element until one whose direct base type's name contains UserControl or
        /// Window. It then scans the recorded list from the outermost element inward and returns
        /// the first Grid or Canvas, matched by exact type name so subclasses don't count, or null
        /// if there is none.
        /// </summary>
        private DependencyObject FindParentTopChildren(DependencyObject ob)
        {
            if (ob==null)
            {
                return null;
            }
            string _ftype = ob.GetType().BaseType.Name;
            if (_ftype.Contains("UserControl") == false && _ftype.Contains("Window") == false)
            {
                lstParent.Add(ob);
                DependencyObject _parent = (ob as FrameworkElement).Parent;
                if (_parent == null)
                {
                    _parent = VisualTreeHelper.GetParent(ob);
                }
                return FindParentTopChildren(_parent);
            } 
            else
            {
                DependencyObject _parent = null;
                for (int i = lstParent.Count - 1; i >= 0; i--)
                {
                    var o = lstParent[i];
                    if (o.GetType().Name == "Grid")
                    {
                        _parent = o;
                        i = -1;
                        break;
                    }
                    else if (o.GetType().Name == "Canvas")
                    {
                        _parent = o;
                        i = -1;
                        break;
                    }
                }
                lstParent.Clear();
                return _parent;
            }         
        }
        /// <summary>
        /// Top, Left, Right and Center map to their namesakes; Bottom and any other value give
        /// PlacementMode.Bottom.
        /// </summary>
        private PlacementMode ConvertPlacement(PlaceMode mode)
        {
            switch (mode)
            {
                case PlaceMode.Top:
                    return PlacementMode.Top;
                case PlaceMode.Left:
                    return PlacementMode.Left;
                case PlaceMode.Right:
                    return PlacementMode.Right;
                case PlaceMode.Center:
                    return PlacementMode.Center;
                default:
                    return PlacementMode.Bottom;
            }
        }
        /// <summary>
        /// Handles keypad buttons by their Content text; for Int or Digit it first empties text
        /// that doesn't parse as long or double, so keys append only to a valid number or an empty
        /// box.
        /// </summary>
        void btn_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            string key = btn.Content.ToString();
            if (InputType == EnumInputType.Int)
            {
                long intnum = 0;
                if (!long.TryParse(this.Text,out intnum))
                {
                    this.Text="";
                }
            }
            else if (InputType == EnumInputType.Digit)
            {
                double douum = 0;
                if (!double.TryParse(this.Text, out douum))
                {
                    this.Text = "";
                }
            }
            // Four captions act as commands: one empties the text, "←" drops the last character,
            // one closes the popup and passes non-empty text to ChangeFun, and one only closes the
            // popup; any other caption is appended.
            switch (key)
            {
                case "清除":
                    this.Text = "";
                    break;
                case "←":
                    if (Text.Length > 0)
                    {
                         this.Text = this.Text.Substring(0, this.Text.Length - 1);
                    }
                    break;
                case "确定":
                    RemoveControl();
                    if (this.Text != "")
                    {
                        if (ChangeFun != null)
                        {
                            ChangeFun(this.Text);
                        }
                    }
                    break;
                case "关闭":
                    if (myPopup.IsOpen)
                    {
                        myPopup.IsOpen = false;
                    }
                    break;
                default:
                    if (InputType != EnumInputType.String)
                    {
                        // A point is ignored for Int, and for Digit when the text is empty or
                        // already has one.
                        if (key == ".")
                        {
                            //去除整数点
                            if (InputType == EnumInputType.Int && key == ".")
                            {
                                break;
                            }
                            //小数第一个数不能为"."
                            if (this.Text == "")
                            {
                                break;
                            }
                            //小数前面已经有"."
                            if (this.Text.Contains("."))
                            {
                                break;
                            }                          
                        }
                        //第一个数为0,且输入的不为"."，直接替换
                        if (this.Text.Length == 1)
                        {
                            // A lone "0" is replaced rather than extended: "7" on "0" gives "7",
                            // not "07", while "." gives "0."; this happens before the MaxLength
                            // check.
                            if (this.Text == "0" && key !=".")
                            {
                                this.Text = key;
                                break;
                            }
                        }
                        //有长度限制则已经输入最大长度则不能再增加
                        if (this.Text.Length >= this.MaxLength && this.MaxLength>0)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // String mode has no numeric rules; only MaxLength limits appending.
                        if (this.MaxLength > 0)
                        {
                            //有长度限制则已经输入最大长度则不能再增加
                            if (this.Text.Length >= this.MaxLength)
                            {
                                break;
                            }
                        }
                    }

                    this.Text += key;
                    break;
            }
        }
   
    }
}
