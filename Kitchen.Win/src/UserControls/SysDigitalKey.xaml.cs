/*
 * Implements an on-screen keyboard that types into the TextBox stored in Tag and closes the Popup
 * stored in Pop. Each key handler edits Tag's text, moves the caret to the end and marks the mouse
 * event handled. Enter and Escape close the popup first and then raise YesKey or EscKey. The
 * KeyBoard property switches between the number and letter grids and changes the control's minimum
 * size.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Kitchen.Win.UserControls
{
    public partial class SysDigitalKey : UserControl
    {
        #region 属性值
        public static readonly DependencyProperty PopProperty = DependencyProperty.Register("Pop", typeof(object), typeof(SysDigitalKey));
        /// <summary>
        /// WPF does not run the changed callback for the default Number value, so the initial grid
        /// visibility comes from the XAML until KeyBoard is set to a different value.
        /// </summary>
        public static readonly DependencyProperty KeyBoardProperty = DependencyProperty.Register("KeyBoard", typeof(KeyType), typeof(SysDigitalKey), new PropertyMetadata(KeyType.Number, OnKeyBoardChanged));
        private static void OnKeyBoardChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The letter layout needs at least 800 by 311 units and the number pad 311 by 311;
            // only one grid is visible at a time.
            if ((d as SysDigitalKey).KeyBoard == KeyType.Letter)
            {
                (d as SysDigitalKey).MinWidth = 800;
                (d as SysDigitalKey).MinHeight = 311;
                (d as SysDigitalKey).Letter_Grid.Visibility = Visibility.Visible;
                (d as SysDigitalKey).Number_Grid.Visibility = Visibility.Collapsed;
            }
            else
            {
                (d as SysDigitalKey).MinWidth = 311;
                (d as SysDigitalKey).MinHeight = 311;
                (d as SysDigitalKey).Number_Grid.Visibility = Visibility.Visible;
                (d as SysDigitalKey).Letter_Grid.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// 回车键点击, 事件;
        /// </summary>
        public event Action<Object, Object> YesKey;
        /// <summary>
        /// 退出键点击,事件;
        /// </summary>
        public event Action<Object> EscKey;

        /// <summary>
        /// 触发这个项目的控件
        /// </summary>
        public object Pop { get { return this.GetValue(PopProperty); } set { this.SetValue(PopProperty, value); } }
        /// <summary>
        /// 键盘类型属性, 可选择 字母型和数字类型;
        /// </summary>
        public KeyType KeyBoard { get { return (KeyType)this.GetValue(KeyBoardProperty); } set { this.SetValue(KeyBoardProperty, value); } }
        #endregion 属性值
        #region 方法
        public SysDigitalKey()
        {
            InitializeComponent();
        }

        private void OK_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Pop is Popup)
                (Pop as Popup).IsOpen = false;
            // The popup is already closed when handlers run, and they receive both the popup and
            // the target text box.
            if (YesKey != null) YesKey(Pop, Tag);
            e.Handled = true;
        }
        private void Delete_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (Tag as TextBox).Focus();
            // An empty box is left as is; otherwise one trailing character is dropped, so "123"
            // becomes "12" and the caret moves to index 2.
            if (!((Tag as TextBox).Text.Length < 1))
                (Tag as TextBox).Text = (Tag as TextBox).Text.Remove((Tag as TextBox).Text.Length - 1);
            (Tag as TextBox).SelectionStart = (Tag as TextBox).Text.Length;
            e.Handled = true;
        }
        private void Weed_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (Tag as TextBox).Focus();
            (Tag as TextBox).Text = "";
            (Tag as TextBox).SelectionStart = (Tag as TextBox).Text.Length;
            e.Handled = true;
        }
        /// <summary>
        /// Each key Border carries its character in Uid, so one handler serves all keys: "12" plus
        /// a key whose Uid is "3" gives "123".
        /// </summary>
        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (Tag as TextBox).Focus();
            (Tag as TextBox).Text += (sender as Border).Uid;
            (Tag as TextBox).SelectionStart = (Tag as TextBox).Text.Length;
            // Marking the event handled stops MouseLeftButtonUp from bubbling to ancestor
            // elements.
            e.Handled = true;
        }

        private void Esc_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Pop is Popup)
                (Pop as Popup).IsOpen = false;
            if (EscKey != null) EscKey(Pop);
            e.Handled = true;
        }

        /// <summary>
        /// Toggles the layout; setting KeyBoard fires OnKeyBoardChanged, which swaps the visible
        /// grid.
        /// </summary>
        private void KeyType_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (KeyBoard == KeyType.Letter)
                KeyBoard = KeyType.Number;
            else
                KeyBoard = KeyType.Letter;
        }
        #endregion 方法
        #region 数据类型
        /// <summary>
        /// 键盘类型; 数字, 字母型;
        /// </summary>
        public enum KeyType
        {
            Number,
            Letter
        }
        #endregion 数据类型
    }
}
