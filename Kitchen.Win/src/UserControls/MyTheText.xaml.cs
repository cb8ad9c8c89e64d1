/*
 * Wraps a text box with an overlaid hint: the hint shows the TipContent string while the box is
 * empty and is cleared once the user types. Setting TipContent reruns the same refresh that text
 * changes use. The Loaded handler exposes the inner box through Content_Text and raises
 * PropertyChanged so bindings pick it up.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Kitchen.Win.UserControls
{
    public partial class MyTheText : UserControl, INotifyPropertyChanged
    {
        #region 属性
        #region 实现INotifyPropertyChanged接口
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
        /// <summary>
        /// 显示原始文本;
        /// </summary>
        private TextBox _Content_Text;
        /// <summary>
        /// This is assigned in the Loaded handler rather than the constructor, so listeners get a
        /// change notification once the control is in the tree.
        /// </summary>
        public TextBox Content_Text
        {
            get { return _Content_Text; }
            set
            {
                _Content_Text = value;
                NotifyPropertyChanged("Content_Text");
            }
        }
        public string ForegroundColor { get { return _ForegroundColor; } set { _ForegroundColor = value; } }
        /// <summary>
        /// The default is opaque black in ARGB hex form, and the setter raises no change
        /// notification.
        /// </summary>
        string _ForegroundColor = "#FF000000";
        #endregion
        #region 变量

        int tt = 0;
        string tip = string.Empty;
        string _tipContent = string.Empty;
        string _UserText = string.Empty;
        #endregion
        #region 方法

        public MyTheText()
        {
            InitializeComponent();
            this.Loaded += (s1, e1) =>
            {
                Content_Text = Con_Text;
            };
            if (string.IsNullOrWhiteSpace(TipContent))
            {
                _tipContent = "";
            }
            txtUserTip.Text = TipContent;
        }

        /// <summary>
        /// The TipContent setter also calls this with null arguments, which it never reads. With
        /// non-empty input it keeps the typed text and the last non-blank hint before blanking the
        /// hint.
        /// </summary>
        private void user_TextChanged(object sender, RoutedEventArgs e)
        {
            if (Con_Text.Text.Length == 0)
            {
                txtUserTip.Text = TipContent;
            }
            else
            {
                _UserText = Con_Text.Text;
                if (!string.IsNullOrWhiteSpace(txtUserTip.Text))
                    tip = txtUserTip.Text;
                txtUserTip.Text = string.Empty;
            }
        }
        public string TipContent
        {
            set
            {
                if (value != _tipContent)
                {
                    _tipContent = value;
                }
                // The refresh runs even when the value is unchanged, so reassigning the same tip
                // reapplies it to an empty box.
                user_TextChanged(null, null);
            }
            get { return _tipContent; }
        }
        private void password_KeyDown(object sender, KeyEventArgs e) { }
        #endregion
    }
}
