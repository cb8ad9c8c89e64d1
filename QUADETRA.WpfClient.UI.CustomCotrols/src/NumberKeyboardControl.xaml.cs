/*
 * Drives a focused TextBox from an on-screen keypad by synthesizing keyboard input rather than
 * editing the text directly, so each keystroke lands in whatever element holds keyboard focus. A
 * box becomes the target through InputTextBox, for example set by SetNumberKeyBoradControlBehavior
 * when that box gains focus. Setting it focuses the box, and every key press focuses it again
 * afterwards. InputType switches the decimal point key on or off.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public partial class NumberKeyBoardControl
    {
        public NumberKeyBoardControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 数字键盘Button按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // 不是直接调用， Focus。

            // 而是放到 界面线程消息队列尾插入一个新消息，当前面的消息执行完后才有用。

            this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(delegate()
            {
                Button btn = sender as Button;
                if (btn != null)
                {
                    //判断当前TextBox是否为空
                    if (InputTextBox != null)
                    {
                        string text = InputTextBox.Text;

                        string content = btn.Content.ToString();
                        int position = InputTextBox.SelectionStart;
                        //光标到起头为position
                        switch (content)
                        {
                            // Clearing writes "0" directly instead of simulating keys, so the box
                            // shows a zero rather than being empty.
                            case "清空":
                                InputTextBox.Text = "0";
                                position = 1;
                                break;
                            case "退格":
                                // Backspace is sent as a simulated key press, so it acts at the
                                // caret and on any selection of the focused box.
                                WindowsInput.InputSimulator.SimulateKeyPress(WindowsInput.VirtualKeyCode.BACK);
                                break;
                            case ".":
                                // An empty box receives "0." rather than a bare point.
                                if (string.IsNullOrEmpty(InputTextBox.Text))
                                {
                                    WindowsInput.InputSimulator.SimulateKeyPress(WindowsInput.VirtualKeyCode.NUMPAD0);
                                    WindowsInput.InputSimulator.SimulateKeyPress(WindowsInput.VirtualKeyCode.DECIMAL);
                                    break;
                                }
                                // IndexOf gives -1 when there is no point and 0 when the text
                                // starts with one, and both cases allow typing a point; a point at
                                // any later index blocks it. "12" with the caret at 0 gets "0" and
                                // "." typed there, giving "0.12"; with the caret at the end it
                                // becomes "12."; "1.5" is left alone.
                                if (InputTextBox.Text.IndexOf('.') <= 0)
                                {
                                    position = InputTextBox.SelectionStart;
                                    if (position == 0)
                                    {
                                        content = "0.";
                                        WindowsInput.InputSimulator.SimulateKeyPress(WindowsInput.VirtualKeyCode.NUMPAD0);
                                    }
                                    WindowsInput.InputSimulator.SimulateKeyPress(WindowsInput.VirtualKeyCode.DECIMAL);
                                }
                                break;
                            default:
                                // Any other key types its own label text, so a digit key types
                                // that digit.
                                WindowsInput.InputSimulator.SimulateTextEntry(content);
                                break;
                        }
                        // Focus returns to the target box so the next synthesized key lands there
                        // too.
                        InputTextBox.Focus();
                    }
                }
            }));
        }
        #region 依赖属性


        /// <summary>
        /// 将输入框的引用依赖属性传递过来
        /// </summary>
        public TextBox InputTextBox
        {
            get { return (TextBox)GetValue(InputTextBoxProperty); }
            set { SetValue(InputTextBoxProperty, value); }
        }
        /// <summary>
        /// 依赖属性的内对象
        /// </summary>
        public static readonly DependencyProperty InputTextBoxProperty =
            DependencyProperty.Register("InputTextBox", typeof(TextBox), typeof(NumberKeyBoardControl),
            new PropertyMetadata(new PropertyChangedCallback(OnInputTextBoxChanged)));

        /// <summary>
        /// 依赖属性改变事件，依赖属性改变（当前输入框改变）Focus当前输入框
        /// </summary>
        /// <param name="d"></param>
        /// <para name="ert"></para>
        /// <returns></returns>
        private static void OnInputTextBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Focusing the newly assigned box makes it the receiver of the keypad's simulated
            // keystrokes.
            NumberKeyBoardControl nc = d as NumberKeyBoardControl;
            if (nc.InputTextBox != null)
            {
                nc.InputTextBox.Focus();
            }
        }

        /// <summary>
        /// 数字键盘输入类型，控制是否给数字键盘的具体按键的显隐属性可用。
        /// 这里的属性用法比较特殊：输入类型是int时，“小数点按键”隐藏
        /// </summary>
        public static readonly DependencyProperty InputTypeProperty =
            DependencyProperty.Register("InputType", typeof(EnumNumInputType),
            typeof(NumberKeyBoardControl),
            new FrameworkPropertyMetadata(EnumNumInputType.Int, new PropertyChangedCallback(OnInputTypeChanged)));

        /// <summary>
        /// 小数点在数字键盘中出现的模式
        /// </summary>
        /// <param name="d"></param>
        /// <para name="ert"></para>
        /// <returns></returns>
        private static void OnInputTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumberKeyBoardControl nc = d as NumberKeyBoardControl;
            // This callback runs only when the value actually changes, so while the property stays
            // at its Int default it never runs.
            if (nc.InputType == EnumNumInputType.Int)
            {
                nc.btnDot.IsEnabled = false;
            }
            else
            {
                nc.btnDot.IsEnabled = true;
            }
        }


        /// <summary>
        /// 输入类型控制设置
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public EnumNumInputType InputType
        {
            get { return (EnumNumInputType)GetValue(InputTypeProperty); }
            set
            {
                SetValue(InputTypeProperty, value);

            }
        }



        #endregion
    }
}
