/*
 * Provides a templated numeric keypad whose keys edit a text box at its caret, with the box's text
 * bound two-way to NumberResult. The static constructor points the control at its default style.
 * OnApplyTemplate looks up the named template parts, routes every Button click inside LayoutRoot
 * to Root_Click, and applies ShowChar and ShowTextBox. Their change callbacks skip work until
 * those parts exist. Setting NumberResult from outside, for example to "", resets what the keypad
 * shows.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// 15年5月15日 修改 修改原因：在其他窗口中多次打开虚拟键盘输入数字后，键盘中上一次输入的数字存在，可以重置NumberResult属性值，默认为""
    /// </summary>
    [TemplatePart(Name = "Part_keySharp", Type = typeof(Button))]
    [TemplatePart(Name = "Part_keyStar", Type = typeof(Button))]
    [TemplatePart(Name = "Part_Input", Type = typeof(TextBox))]
    [TemplatePart(Name = "LayoutRoot", Type = typeof(Grid))]
    public class NumberMathKeyBoard : Control
    {
        #region 依赖属性
        public static readonly DependencyProperty ConfirmCommandProperty =
            DependencyProperty.Register("ConfirmCommand", typeof(ICommand), typeof(NumberMathKeyBoard),
            new PropertyMetadata(null));

        public static readonly DependencyProperty CloseCommandProperty =
            DependencyProperty.Register("CloseCommand", typeof(ICommand), typeof(NumberMathKeyBoard),
            new PropertyMetadata(null));

        /// <summary>
        /// Defaults to true; once the template is applied, the callback keeps the box's visibility
        /// in step with it.
        /// </summary>
        public static readonly DependencyProperty ShowTextBoxProperty =
            DependencyProperty.Register("ShowTextBox", typeof(bool), typeof(NumberMathKeyBoard),
            new PropertyMetadata(true, new PropertyChangedCallback(OnTextBoxShowChanged)));

        /// <summary>
        /// Defaults to ""; through the binding set in OnApplyTemplate, the text box writes here on
        /// every edit.
        /// </summary>
        public static readonly DependencyProperty NumberResultProperty =
            DependencyProperty.Register("NumberResult", typeof(string), typeof(NumberMathKeyBoard),
            new PropertyMetadata(""));

        public static readonly DependencyProperty ShowCharProperty =
            DependencyProperty.Register("ShowChar", typeof(bool), typeof(NumberMathKeyBoard),
            new PropertyMetadata(true, new PropertyChangedCallback(OnShowCharChanged)));

        /// <summary>
        /// Root_Click stops inserting once the text reaches this length; the default is 10000.
        /// </summary>
        public static readonly DependencyProperty TextMaxLenthProperty =
            DependencyProperty.Register("TextMaxLenth", typeof(int), typeof(NumberMathKeyBoard),
            new UIPropertyMetadata(10000));



        static NumberMathKeyBoard()
        {
            // Without this override the control would use the plain Control style, which has no
            // template, so OnApplyTemplate would find none of its parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumberMathKeyBoard),
                new FrameworkPropertyMetadata(typeof(NumberMathKeyBoard)));
        }


        #endregion

        /// <summary>
        /// Caret position shared between the steps of Root_Click; it is read from the text box
        /// before each edit and written back after.
        /// </summary>
        private int selectPos;

        #region 控件
        /// <summary>
        /// 展示内容
        /// </summary>
        private TextBox input;
        /// <summary>
        /// 键盘部分
        /// </summary>
        private Grid grid;

        /// <summary>
        /// 数字键盘部分‘#’按键，修改为‘-’
        /// </summary>
        private Button buttonchar;

        /// <summary>
        /// 数字键盘部分‘*’按键，修改为‘.’
        /// </summary>
        private Button buttonstar;

        #endregion

        public override void OnApplyTemplate()
        {

            base.OnApplyTemplate();

            // Parts are found by the names declared in the TemplatePart attributes; a name missing
            // from the template leaves its field null.
            buttonchar = this.GetTemplateChild("Part_keySharp") as Button;
            buttonstar = this.GetTemplateChild("Part_keyStar") as Button;
            input = this.GetTemplateChild("Part_Input") as TextBox;
            grid = this.GetTemplateChild("LayoutRoot") as Grid;

            // Key clicks bubble up to the grid, so this one handler serves every key.
            grid.AddHandler(Button.ClickEvent, new RoutedEventHandler(Root_Click));

            //TextBox双向绑定
            Binding binding = new Binding();
            binding.Source = this;
            binding.Mode = BindingMode.TwoWay;
            binding.Path = new PropertyPath("NumberResult");
            // PropertyChanged pushes each edit to NumberResult at once instead of waiting for the
            // box to lose focus.
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            input.SetBinding(TextBox.TextProperty, binding);
            // Current values are applied here because the change callbacks do nothing before the
            // parts exist.
            buttonchar.IsEnabled = buttonstar.IsEnabled = ShowChar;
            input.Visibility = ShowTextBox ? Visibility.Visible : Visibility.Collapsed;
        }

        #region 属性
        /// <summary>
        /// 可添加“确定”按键控制器
        /// </summary>
        public ICommand ConfirmCommand
        {
            get
            {
                return (ICommand)GetValue(ConfirmCommandProperty);
            }
            set
            {
                SetValue(ConfirmCommandProperty, value);
            }
        }

        /// <summary>
        /// 可添加“关闭”按键控制器
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return (ICommand)GetValue(CloseCommandProperty);
            }
            set
            {
                SetValue(CloseCommandProperty, value);
            }
        }

        /// <summary>
        /// 如果设为true，则展示输入框
        /// </summary>
        public bool ShowTextBox
        {
            get
            {
                return (bool)GetValue(ShowTextBoxProperty);
            }
            set
            {
                SetValue(ShowTextBoxProperty, value);
            }
        }

        /// <summary>
        /// 如果值改变，更新输入框是否可见
        /// </summary>
        /// <param name="d"></param>
        /// <para name="ert"></para>
        /// <returns></returns>
        private static void OnTextBoxShowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumberMathKeyBoard nc = d as NumberMathKeyBoard;
            // Before OnApplyTemplate the box does not exist; OnApplyTemplate applies the value
            // once it does.
            if (nc.input != null)
            {
                nc.input.Visibility = nc.ShowTextBox ? Visibility.Visible : Visibility.Collapsed;
            }
        }


        /// <summary>
        /// 将输入框内的内容双向绑定
        /// </summary>
        public string NumberResult
        {
            get
            {
                return (string)GetValue(NumberResultProperty);
            }
            set
            {
                SetValue(NumberResultProperty, value);
            }
        }

        /// <summary>
        /// 如果设为true，则权限数字键盘符号：#，*
        /// </summary>
        public bool ShowChar
        {
            get
            {
                return (bool)GetValue(ShowCharProperty);
            }
            set
            {
                SetValue(ShowCharProperty, value);
            }
        }

        /// <summary>
        /// 如果值改变，#，*可用或者不可用
        /// </summary>
        /// <param name="d"></param>
        /// <para name="ert"></para>
        /// <returns></returns>
        private static void OnShowCharChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumberMathKeyBoard nc = d as NumberMathKeyBoard;
            // Skipped before the template is applied; OnApplyTemplate sets both buttons from
            // ShowChar then.
            if (nc.buttonchar != null)
            {
                nc.buttonchar.IsEnabled = nc.buttonstar.IsEnabled = nc.ShowChar;
            }
        }

        /// <summary>
        /// 输入框中字符串最大长度
        /// </summary>
        public int TextMaxLenth
        {
            get
            {
                return (int)GetValue(TextMaxLenthProperty);
            }
            set
            {
                SetValue(TextMaxLenthProperty, value);
            }
        }
        #endregion

        #region 点击事件

        private void Root_Click(object sender,
            RoutedEventArgs e)
        {
            // OriginalSource is the button actually clicked, since sender is the grid the handler
            // is attached to.
            Button btn = e.OriginalSource as Button;

            if (btn != null)
            {
                string content = btn.Content.ToString();
                // Removes the character before the caret: "123" with the caret at 2 becomes "13"
                // with the caret at 1. A caret at 0 or an empty box leaves the text unchanged.
                if (content == "退格")
                {
                    if (!string.IsNullOrEmpty(input.Text))
                    {
                        selectPos = input.SelectionStart;
                        if (selectPos != 0)
                        {
                            input.Text = input.Text.Substring(0, selectPos - 1) + input.Text.Substring(selectPos);
                            selectPos--;
                            input.Focus();
                            // Replacing Text moves the caret, so focusing the box and selecting an
                            // empty range puts the caret back at the edit.
                            input.Select(selectPos, 0);
                        }
                    }

                }
                else if (content == "清除")
                {
                    // Clearing the box also sets NumberResult to "" through the binding.
                    input.Clear();
                }
                else if (content == "关闭" || content == "取号")
                {

                }
                else
                {
                    // Any other key inserts its label at the caret while the text is shorter than
                    // TextMaxLenth. "15" with the caret at 1 plus "7" gives "175" with the caret
                    // at 2; with TextMaxLenth 3, "123" accepts nothing more.
                    selectPos = input.SelectionStart;
                    if (input.Text.Length < TextMaxLenth)
                    {
                        input.Text = input.Text.Substring(0, selectPos) + content + input.Text.Substring(selectPos);
                        selectPos++;
                        input.Focus();
                    }
                    // This also runs when the text is full, restoring the caret without changing
                    // the text.
                    input.Select(selectPos, 0);
                }
            }
        }

        #endregion

    }
}
