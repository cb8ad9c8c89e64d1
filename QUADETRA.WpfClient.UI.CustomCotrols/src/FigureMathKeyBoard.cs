/*
 * An on-screen numeric keypad that builds a number in the string RetNumber and can mirror it into
 * an attached TextBox. Each button click inside the template's BACKGRID reaches Root_Click, which
 * edits RetNumber by button name, writes it to the TextBox, trims it to two decimal places and to
 * MaxNumber, then raises OnValueChanged. Every change to RetNumber also raises OnValueChanged
 * through its property callback, so one click can raise the event several times. FigureType
 * chooses whether the dot or the delete key is visible, and attaching a TextBox resets both values
 * to "0".
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

// ReSharper disable CheckNamespace
namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// 加载数字类型用户控件
    /// </summary>
    public class FigureMathKeyBoard : Control
    {
        /// <summary>
        /// Template parts, found by name in OnApplyTemplate; they stay null until the template is
        /// applied.
        /// </summary>
        private UniformGrid GRIDBACK;
        private Button BTNDELETE;
        private Button BTNRESET;
        private Button BTNDOT;

        public static readonly DependencyProperty FigureTypeProperty = DependencyProperty.Register(
            "FigureType", typeof(FigureType), typeof(FigureMathKeyBoard),
            new PropertyMetadata(FigureType.Reset, OnTypeChanged));

        /// <summary>
        /// 数字键盘类型
        /// </summary>
        public FigureType FigureType
        {
            get { return (FigureType) GetValue(FigureTypeProperty); }
            set
            {
                SetValue(FigureTypeProperty, value);
            }
        }

        private static void OnTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FigureMathKeyBoard FigureMathKeyBoard = d as FigureMathKeyBoard;
            // Before the template is applied the buttons are null and nothing happens;
            // OnApplyTemplate calls this again.
            if (FigureMathKeyBoard.BTNDELETE != null)
            {
                // Dot shows the decimal key and hides delete; every other type does the opposite.
                if (FigureMathKeyBoard.FigureType == FigureType.Dot)
                {
                    FigureMathKeyBoard.BTNDOT.Visibility = Visibility.Visible;
                    FigureMathKeyBoard.BTNDELETE.Visibility = Visibility.Hidden;
                }
                else
                {
                    FigureMathKeyBoard.BTNDOT.Visibility = Visibility.Hidden;
                    FigureMathKeyBoard.BTNDELETE.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// 依赖属性：数字键盘状态值
        /// </summary>
        public static readonly DependencyProperty RetNumberProperty = DependencyProperty.Register(
            "RetNumber", typeof(string), typeof(FigureMathKeyBoard),
            new PropertyMetadata("0", OnValueChangedCallback));

        /// <summary>
        /// 数字键盘状态值
        /// </summary>
        public string RetNumber
        {
            get { return (string) GetValue(RetNumberProperty); }
            set { SetValue(RetNumberProperty, value); }
        }


        /// <summary>
        /// 依赖属性:状态值发生改变事件
        /// </summary>
        public static readonly RoutedEvent OnValueChangedEvent = EventManager.RegisterRoutedEvent(
            "OnValueChanged", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(FigureMathKeyBoard));


        private static void OnValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataBox = d as FigureMathKeyBoard;
            if (dataBox != null)
            {
                // Fires for every RetNumber change, including the intermediate ones made inside
                // Root_Click.
                dataBox.RaiseEvent(new FigureMathKeyBoardEventArgs(OnValueChangedEvent, e) { RetNumber = dataBox.RetNumber });
            }
        }


        /// <summary>
        /// 状态值发生改变事件
        /// </summary>
        public event RoutedEventHandler OnValueChanged
        {
            add { AddHandler(OnValueChangedEvent, value); }
            remove { RemoveHandler(OnValueChangedEvent, value); }
        }

        /// <summary>
        /// 依赖属性：限制最大进入金额
        /// </summary>
        public static readonly DependencyProperty MaxNumberProperty = DependencyProperty.Register(
            "MaxNumber", typeof(string), typeof(FigureMathKeyBoard),
            new PropertyMetadata("0"));

        /// <summary>
        /// 限制最大进入金额
        /// </summary>
        public string MaxNumber
        {
            get { return (string)GetValue(MaxNumberProperty); }
            set { SetValue(MaxNumberProperty, value); }
        }

        /// <summary>
        /// 依赖属性：连接外置TextBox
        /// </summary>
        public static readonly DependencyProperty FigureTextBoxProperty = DependencyProperty.Register(
            "FigureTextBox", typeof(TextBox), typeof(FigureMathKeyBoard),
            new PropertyMetadata(null, OnTargetTextBoxChanged));

        /// <summary>
        /// 连接外置TextBox
        /// </summary>
        public TextBox FigureTextBox
        {
            get { return (TextBox)GetValue(FigureTextBoxProperty); }
            set { SetValue(FigureTextBoxProperty, value); }
        }

        private static void OnTargetTextBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var FigureMathKeyBoard = d as FigureMathKeyBoard;
            if (FigureMathKeyBoard != null && FigureMathKeyBoard.FigureTextBox != null)
            {
                // Attaching a TextBox starts both the keypad value and the box text from "0";
                // setting it to null leaves them as they are.
                if (FigureMathKeyBoard.RetNumber != "0")
                {
                    FigureMathKeyBoard.RetNumber = "0";
                }
                if (FigureMathKeyBoard.FigureTextBox.Text != "0")
                {
                    FigureMathKeyBoard.FigureTextBox.Text = "0";
                }
            }
        }

        static FigureMathKeyBoard()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FigureMathKeyBoard),
                new FrameworkPropertyMetadata(typeof(FigureMathKeyBoard)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            BTNDELETE = GetTemplateChild("BTNDELETE") as Button;
            BTNRESET = GetTemplateChild("BTNRESET") as Button;
            BTNDOT =  GetTemplateChild("BTNDOT") as Button;
            GRIDBACK = GetTemplateChild("BACKGRID") as UniformGrid;
            // AddHandler on the grid catches Click bubbling up from any button inside it, so the
            // keys need no handlers of their own.
            GRIDBACK.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Root_Click));
            OnTypeChanged(this, default(DependencyPropertyChangedEventArgs));
        }

        void Root_Click(object sender, RoutedEventArgs e)
        {
            var button = e.OriginalSource as Button;
            if (button == null) return;
            // Keys are told apart by their template Name; any other button is treated as a digit
            // key whose Content is appended.
            switch (button.Name)
            {
                case "BTNDELETE":
                    // Guards Substring on an empty string; deleting from "5" gives "", and from
                    // "0" also gives "".
                    if (RetNumber == "")
                    {
                        return;
                    }
                    RetNumber = RetNumber.Substring(0,RetNumber.Length - 1);
                    break;
                case "BTNRESET":
                    RetNumber = "0";
                    break;
                case "BTNDOT":
                    if (!RetNumber.Contains("."))
                    {
                        // After delete has emptied the value, the dot gives "0." rather than a
                        // bare ".".
                        if (string.IsNullOrEmpty(RetNumber))
                        {
                            RetNumber = "0.";
                        }
                        else
                        {
                            RetNumber += button.Content.ToString();
                        }
                    }
                    break;
                default:
                    // A lone "0" is replaced rather than extended: "0" then 7 gives "7", while
                    // "12" then 7 gives "127".
                    if (RetNumber != "0")
                    {
                        RetNumber += button.Content.ToString();
                    }
                    else
                    {
                        RetNumber = button.Content.ToString();
                    }
                    break;
            }

            if (FigureTextBox != null)
            {
                FigureTextBox.Text = RetNumber;
                if (FigureTextBox.Text != null)
                {
                    // Moves the caret to the end of the text unless the text is "0".
                    Dispatcher.Invoke(new Action(() =>
                    {
                        if (FigureTextBox.Text == "0")
                        {
                            return;
                        }
                        FigureTextBox.SelectionStart = FigureTextBox.Text.Length;
                    }));
                }
            }

            // Allows at most two decimal places by dropping the last character: "12.34" plus 5
            // becomes "12.345", whose fraction has three digits, so it is cut back to "12.34".
            var retNumber = RetNumber.Split('.');
            if (retNumber.Length > 1)
            {
                if (retNumber[1].Length > 2)
                {
                    RetNumber = RetNumber.Substring(0, RetNumber.Length - 1);
                }
            }

            // An empty MaxNumber or "0" means no limit. Otherwise one trailing character is
            // removed when the value exceeds it: with MaxNumber "100", "100" then 0 gives "1000",
            // which is cut back to "100". An unparsable RetNumber such as "" leaves retNum at 0.
            if (!string.IsNullOrEmpty(MaxNumber) && MaxNumber != "0")
            {
                double retNum;
                double.TryParse(RetNumber, out retNum);
                if (retNum > double.Parse(MaxNumber))
                {
                    RetNumber = RetNumber.Substring(0, RetNumber.Length - 1);
                }
            }
            // Re-syncs the TextBox only when the trimming above changed the value.
            if (FigureTextBox != null && FigureTextBox.Text != RetNumber)
            {
                FigureTextBox.Text = RetNumber;
                if (FigureTextBox.Text != "0")
                {
                    FigureTextBox.SelectionStart = FigureTextBox.Text.Length;
                }
            }
            // Raises once more with the final value, after any trimming.
            RaiseEvent(new FigureMathKeyBoardEventArgs(OnValueChangedEvent, e){RetNumber = RetNumber});
        }
    }

    //自定的的事件类型参数类
    public class FigureMathKeyBoardEventArgs : RoutedEventArgs
    {
        public FigureMathKeyBoardEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }
        /// <summary>
        /// The keypad value at the moment the event was raised.
        /// </summary>
        public string RetNumber { get; set; }
    }
}
