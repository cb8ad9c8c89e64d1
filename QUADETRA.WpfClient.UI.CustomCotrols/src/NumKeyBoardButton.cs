/*
 * Shows a touch keypad in a popup when this button is clicked and hands the typed number to
 * subscribers. The first click walks up the logical tree to find the outermost Grid or Canvas
 * under the enclosing view. It hosts the popup there and builds the keys once; later clicks reuse
 * the same popup and text box. Every key goes through btn_Click, which edits the shared text box.
 * Confirming with the OK key or Enter raises ChangeFun with the text and closes the popup, and
 * closing by any route clears the text and raises SetViewFocus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Input;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// 数字键盘按键
    /// </summary>
    public class NumKeyBoardButton : Button
    {
        /// <summary>
        /// Set only when the host container found above this button is a Grid; it is the container
        /// that receives the popup's canvas.
        /// </summary>
        private Grid gridParent;

        /// <summary>
        /// Counterpart of gridParent, set only when the host container is a Canvas.
        /// </summary>
        private Canvas canvasParent;

        /// <summary>
        /// Null until the first click builds the keypad; a non-null value is what marks the keypad
        /// as already built.
        /// </summary>
        private Popup _myPopup;

        /// <summary>
        /// The entry box shared by every key: btn_Click reads and rewrites its text, and the
        /// popup's Closed handler empties it.
        /// </summary>
        private TextBox _txtNum;

        /// <summary>
        /// Scratch list used only during one FindParentTopChildren walk; every walk ends by
        /// clearing it, so separate walks never mix entries.
        /// </summary>
        private List<DependencyObject> lstParent = new List<DependencyObject>();

        /// <summary>
        /// Raised by ConfirmClick with the entered text, only when that text is not empty, just
        /// before the popup closes.
        /// </summary>
        public event Action<string> ChangeFun;

        /// <summary>
        /// Raised after the popup has closed and its text has been cleared.
        /// </summary>
        public event Action SetViewFocus;

        public NumKeyBoardButton()
        {
            this.Click += NumKeyBoardButton_Click;
            // Exposes the same open routine that a click runs, so code can open the keypad without
            // raising a click.
            ClickAction = new Action(NumKeyBoardButtonClick);
        }

        public Action ClickAction { get; private set; }

        private void NumKeyBoardButton_Click(object sender, RoutedEventArgs e)
        {
            NumKeyBoardButtonClick();
        }

        /// <summary>
        /// 弹出输入键盘
        /// </summary>
        private void NumKeyBoardButtonClick()
        {
            if (_myPopup == null)//首次生成
            {
                //向上查找得到容器
                DependencyObject ob = FindParentTopChildren(this.Parent);
                // Returning here leaves the popup null, so the next click searches for a host
                // again.
                if (ob == null)
                    return;

                // StaysOpen false lets a click outside the popup close it, which runs the same
                // Closed handler as the Close and OK keys.
                _myPopup = new Popup()
                {
                    AllowsTransparency = true,
                    PopupAnimation = PopupAnimation.Fade,
                    StaysOpen = false,
                    PlacementTarget = this,
                    Placement = PlacementMode.Bottom,
                    Focusable = true
                };

                // When confirming, ChangeFun has already received the text, so clearing it here
                // resets the keypad for its next opening without losing the value.
                _myPopup.Closed += (sender, args) =>
                    {
                        _txtNum.Text = "";
                        if (SetViewFocus != null)
                        {
                            SetViewFocus();
                        }
                    };

                int btnWidth = 100;
                int btnHeight = 80;
                int clearWidth = 415;
                int clearHeight = 40;

                int margin = 5;

                // Worked sizes: clearMargin = 40 + 5 = 45 is the top of the first key row, just
                // below the text box. popWidth = 105 * 4 - 5 = 415 covers four columns with three
                // gaps and matches clearWidth. popHeight = 85 * 4 + 40 = 380 ends exactly where
                // the bottom row ends (300 + 80).
                int clearMargin = clearHeight + margin;
                double popWidth = (btnWidth + margin) * 4 - margin;
                double popHeight = (btnHeight + margin) * 4 + clearHeight;

                Canvas customCanvas = new Canvas()
                {
                    Name = "CustomerCan"
                };

                // Adding the popup to a fresh canvas inside the host container places it in that
                // container's logical tree; the host itself gains only this one child.
                customCanvas.Children.Add(_myPopup);

                // The host is matched by exact type name, so a class derived from Grid or Canvas
                // matches neither branch.
                string obType = ob.GetType().Name;
                if (obType == "Grid")
                {
                    gridParent = ob as Grid;
                    gridParent.Children.Add(customCanvas);
                }
                else if (obType == "Canvas")
                {
                    canvasParent = ob as Canvas;
                    canvasParent.Children.Add(customCanvas);
                }
                else
                {
                    return;
                }

                //主容器面板
                Canvas layout = new Canvas()
                {
                    Margin = new Thickness(5, 5, 0, 0)
                };
                //按键容器
                Border layoutContent = new Border()
                {
                    Width = popWidth + 10,
                    Height = popHeight + 10,
                    Background = new SolidColorBrush(Color.FromRgb(205, 205, 205)),
                    CornerRadius = new CornerRadius(5),
                    BorderThickness = new Thickness(1),
                    Child = layout
                };
                _myPopup.Child = layoutContent;
                // btnTop carries over between loop passes: it is set only at the first key of each
                // row of three and reused for the other two keys in that row.
                double btnTop = 0;
                //创建文本输入框
                _txtNum = new TextBox()
                {
                    Name = "_txtNum",
                    Width = clearWidth,
                    Height = clearHeight,
                    FontSize = 16,
                    Margin = new Thickness(0, 0, 0, 0)
                };
                // Enter in the text box confirms just like the OK key; keys typed on a physical
                // keyboard go straight into the box rather than through btn_Click.
                _txtNum.PreviewKeyUp += (sender, args) =>
                {
                    if (args.Key != Key.Return)
                        return;
                    ConfirmClick();
                };
                layout.Children.Add(_txtNum);
                //创建1-9按钮
                for (int i = 1; i < 10; i++)
                {
                    // Digits fill a 3x3 grid from the top. Because i / 3 is integer division, i =
                    // 1, 4, 7 give rows 0, 1, 2 and btnTop = 45, 130, 215. The other keys take
                    // left = ((i - 1) % 3) * 105, so i = 5 gives 105 and i = 9 gives 210. Children
                    // of the layout canvas are placed by Margin alone, which offsets them from its
                    // top-left corner.
                    double btnLeft = 0;
                    //计算按钮Top坐标
                    if (i % 3 == 1)
                    {
                        btnLeft = 0;
                        btnTop = Convert.ToInt32(i / 3) * (btnHeight + margin) + clearMargin;
                    }
                    else
                        btnLeft = ((i - 1) % 3) * (btnWidth + margin);


                    Button btn = new Button()
                    {
                        Name = "btn" + i.ToString(),
                        Width = btnWidth,
                        Height = btnHeight,
                        Content = i.ToString(),
                        FontSize = 16,
                        HorizontalAlignment = HorizontalAlignment.Left,
                        VerticalAlignment = VerticalAlignment.Top,
                        Margin = new Thickness(btnLeft, btnTop, 0, 0),
                        Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
                    };

                    // All keys, digits and commands alike, share btn_Click, which dispatches on
                    // each key's Content text, so changing a label changes what the key does.
                    btn.Click += new RoutedEventHandler(btn_Click);
                    layout.Children.Add(btn);
                }
                //创建清除
                Button btnClear = new Button()
                {
                    Name = "btnClear",
                    Height = btnHeight,
                    Width = btnWidth,
                    Content = "清除",
                    FontSize = 16,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Margin = new Thickness(3 * (btnWidth + margin), clearMargin, 0, 0),
                    Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
                };
                // The four command keys stack in the right column at left 3 * 105 = 315: Clear at
                // top 45, backspace at 130, Close at 215 and OK at 300, each top being clearMargin
                // plus rows * 85.
                btnClear.Click += new RoutedEventHandler(btn_Click);
                layout.Children.Add(btnClear);

                //创建回退
                Button btnReturn = new Button()
                {
                    Name = "btnClear",
                    Height = btnHeight,
                    Width = btnWidth,
                    FontSize = 16,
                    Content = "←",
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Margin = new Thickness(3 * (btnWidth + margin), btnHeight + margin + clearMargin, 0, 0),
                    Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
                };

                btnReturn.Click += new RoutedEventHandler(btn_Click);
                layout.Children.Add(btnReturn);

                //创建关闭
                Button btnClose = new Button()
                {
                    Name = "btnClose",
                    Height = btnHeight,
                    Width = btnWidth,
                    FontSize = 16,

                    Content = "关闭",
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Margin = new Thickness(3 * (btnWidth + margin), (btnHeight + margin) * 2 + clearMargin, 0, 0),
                    Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
                };

                btnClose.Click += new RoutedEventHandler(btn_Click);
                layout.Children.Add(btnClose);

                //创建确定
                Button btnOK = new Button()
                {
                    Name = "btnOK",
                    Height = btnHeight,
                    Width = btnWidth,
                    FontSize = 16,
                    Content = "确定",
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Margin = new Thickness(3 * (btnWidth + margin), (btnHeight + margin) * 3 + clearMargin, 0, 0),
                    Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
                };

                btnOK.Click += new RoutedEventHandler(btn_Click);
                layout.Children.Add(btnOK);

                //创建0
                Button btnO = new Button()
                {
                    Name = "btnO",
                    Height = btnHeight,
                    FontSize = 16,
                    Width = (btnWidth * 2 + margin),
                    Content = "0",
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Margin = new Thickness(0, (btnHeight + margin) * 3 + clearMargin, 0, 0),
                    Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
                };

                // Zero spans the first two columns, with width 2 * 100 + 5 = 205 and left 0, in
                // the bottom row at top 300; the decimal point key sits beside it at left 210.
                btnO.Click += new RoutedEventHandler(btn_Click);
                layout.Children.Add(btnO);

                Button btnDot = new Button()
                {
                    Name = "btnDot",
                    Height = btnHeight,
                    Width = btnWidth,
                    Content = ".",
                    FontSize = 16,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Margin = new Thickness((btnWidth + margin) * 2, (btnHeight + margin) * 3 + clearMargin, 0, 0),
                    Background = new SolidColorBrush(Color.FromRgb(3, 195, 255))
                };

                btnDot.Click += new RoutedEventHandler(btn_Click);
                layout.Children.Add(btnDot);
            }

            // Every click, the first included, opens the popup if it is closed and focuses the
            // text box, so physical keys and Enter reach it.
            if (!_myPopup.IsOpen)
            {
                _myPopup.IsOpen = true;
            }
            _txtNum.Focus();
        }

        /// <summary>
        /// Input mode that binds two-way by default and defaults to Digit; btn_Click treats Int as
        /// integer-only and every other value as decimal.
        /// </summary>
        public static readonly DependencyProperty IntPutTypeProperty = DependencyProperty.Register(
            "IntPutType", typeof (EnumInputType), typeof (NumKeyBoardButton),
            new FrameworkPropertyMetadata(EnumInputType.Digit,
                                          FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        [Category("Common")]
        public EnumInputType IntPutType
        {
            get { return (EnumInputType) GetValue(IntPutTypeProperty); }
            set { SetValue(IntPutTypeProperty, value); }
        }


        /// <summary>
        ///  删除键盘弹出层
        /// </summary>
        private void ClosePopupControl()
        {

            // Covers both a keypad never built and one already closed; closing runs the popup's
            // Closed handler, which empties the text box.
            if (_myPopup != null && _myPopup.IsOpen)
            {
                _myPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// 查找父节点，用户生成遮罩层
        /// </summary>
        /// <param name="ob"></param>
        /// <returns></returns>
        private DependencyObject FindParentTopChildren(DependencyObject ob)
        {
            // Reaching the top of the logical tree without meeting a view class ends the walk with
            // no host.
            if (ob == null)
            {
                lstParent.Clear();
                return null;
            }

            // The walk stops at the first element whose direct base class name contains
            // UserControl or Window, such as a class declared as deriving from Window; that
            // element itself is not added to the list.
            string baseType = ob.GetType().BaseType.Name;
            if (!baseType.Contains("UserControl") && !baseType.Contains("Window"))
            {

                // Each element below the view is recorded, nearest to the button first.
                lstParent.Add(ob);

                return FindParentTopChildren((ob as FrameworkElement).Parent);
            }
            else
            {
                //循环找到父容器
                DependencyObject parentElement = null;
                // Scanning from the end picks the element closest to the view. For a chain of
                // button, StackPanel, Grid A, Grid B and then the view, the result is Grid B
                // rather than Grid A.
                for (int i = lstParent.Count - 1; i >= 0; i--)
                {
                    DependencyObject obj = lstParent[i];
                    if (obj.GetType().Name == "Grid")
                    {
                        parentElement = obj as Grid;
                        break;
                    }
                    if (obj.GetType().Name == "Canvas")
                    {
                        parentElement = obj as Canvas; break;
                    }
                }

                // Clearing here lets the next walk start from an empty list.
                lstParent.Clear();

                return parentElement;
            }
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            if (button == null)
                return;
            string str;
            int position;
            double fPosition;

            // Before any key is applied, text that fails to parse for the current mode is wiped.
            // In Int mode, "1.5" typed from a physical keyboard becomes "" before the key is
            // added, and an empty box stays empty.
            if (IntPutType == EnumInputType.Int)
            {
                if (!int.TryParse(_txtNum.Text,out position))
                {
                    _txtNum.Text = "";
                }
            }
            else
            {
                if (!double.TryParse(_txtNum.Text,out fPosition))
                {
                    _txtNum.Text = "";
                }
            }

            str = button.Content.ToString();
            switch (str)
            {
                case "清除":
                    _txtNum.Text = "";
                    break;
                case "←"://必须用小箭头
                    if (_txtNum.Text.Length > 0)
                    {
                        _txtNum.Text = _txtNum.Text.Substring(0, _txtNum.Text.Length - 1);
                    }
                    break;
                case "确定":
                    ConfirmClick();
                    break;
                case "关闭":
                    // Closing here runs the Closed handler, so any unconfirmed text is discarded.
                    if (_myPopup.IsOpen)
                    {
                        _myPopup.IsOpen = false;
                    }
                    break;
                default:
                    // The point is refused in Int mode, as the first character, and when one is
                    // already present, so decimal text holds at most one point and never starts
                    // with it.
                    if (str == ".")
                    {
                        if (IntPutType == EnumInputType.Int && str == ".")
                        {
                            return;
                        }
                        //第一个字符是小数点
                        if (_txtNum.Text == "")
                        {
                            return;
                        }

                        //如果已经包含了小数点
                        if (_txtNum.Text.Contains("."))
                        {
                            return;
                        }
                    }

                    // A lone "0" is replaced by the next digit rather than extended: "0" then "7"
                    // gives "7", while "0" then "." gives "0.".
                    if (_txtNum.Text.Length == 1)
                    {
                        //第一个字符是0
                        if (_txtNum.Text == "0" && str != ".")
                        {
                            _txtNum.Text = str;
                            return;
                        }
                    }
                    _txtNum.Text += str;
                    break;
            }
        }

        /// <summary>
        /// 当前确认按下操作后操作方法
        /// </summary>
        private void ConfirmClick()
        {
            // Empty text confirms nothing and keeps the popup open; otherwise subscribers get the
            // text before ClosePopupControl closes the popup and clears it.
            if (_txtNum.Text == "")
                return;
            if (ChangeFun != null)
            {
                ChangeFun(_txtNum.Text);
            }

            ClosePopupControl();
        }


    }


}
