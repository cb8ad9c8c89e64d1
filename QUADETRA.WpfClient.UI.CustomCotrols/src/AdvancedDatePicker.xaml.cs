/*
 * A user control that combines a date picker with hour, minute and second text boxes into one
 * DateTime. The date comes from DatePickerObj and the time of day from SelectedHour,
 * SelectedMinute and SelectedSecond, which raise PropertyChanged when set. SelectedDateTime and
 * SelectedDateTimeString are worked out on each read, so the drop-down close and button handlers
 * raise their change notifications by hand. Focus handlers track which time box the increase and
 * decrement buttons edit, and Int32ToStringConverter turns integers into text and back.
 */
namespace LorveZo.WpfClient.UI.CustomCotrols
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;


    public partial class AdvancedDatePicker : UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// Within this class Text is only written when SelectedDateTimeString is read.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(AdvancedDatePicker), new PropertyMetadata(""));



        /// <summary>
        /// The increase and decrement buttons edit _currentTextBox, and they do nothing until one
        /// of the three boxes has had focus. _oldTextBox remembers the highlighted box so that the
        /// next focus change can clear its background.
        /// </summary>
        private TextBox _currentTextBox;
        private TextBox _oldTextBox;
        /// <summary>
        /// The time parts start from the clock at construction, so an untouched control reports the
        /// time of day at which it was created.
        /// </summary>
        private int _selectedHour = DateTime.Now.Hour;
        private int _selectedMinute = DateTime.Now.Minute;
        private int _selectedSecond = DateTime.Now.Second;

        /// <summary>
        /// 起始化日期时间控件
        /// </summary>
        public AdvancedDatePicker()
            : base()
        {
            InitializeComponent();
        }


        /// <summary>
        /// 获取日期时间控件的选择时间
        /// </summary>
        public DateTime SelectedDateTime
        {
            get
            {
                // With no date chosen, or before the template part exists, the current date and
                // time serve as the base.
                DateTime dt = DateTime.Now;
                if (this.DatePickerObj != null)
                {
                    dt = this.DatePickerObj.SelectedDate != null ? (DateTime)this.DatePickerObj.SelectedDate : DateTime.Now;
                }
                // Each component moves by its difference from the base, which replaces the time of
                // day and keeps any fraction of a second. For example, a picked date at 00:00:00
                // with 14, 5 and 30 selected gives that date at 14:05:30, and a base of 10:20:00
                // with hour 8 adds -2 hours. Values outside the usual ranges carry over, so hour
                // 25 lands at 01 on the next day.
                return dt.Add(new TimeSpan(SelectedHour - dt.Hour, SelectedMinute - dt.Minute, SelectedSecond - dt.Second));

            }
        }
        /// <summary>
        /// 获取日期时间控件的选择时间的字符串形式
        /// </summary>
        public string SelectedDateTimeString
        {
            get
            {
                // Reading this property also writes Text, so anything bound to Text updates as a
                // side effect. Dashes separate the time parts, so 14:05:30 appears as 14-05-30.
                Text = SelectedDateTime.ToString("yyyy-MM-dd HH-mm-ss");
                return Text;
            }
        }




        void TextBox_Hours_GotFocus(object sender, RoutedEventArgs e)
        {
            // The previous box's highlight is cleared before this box is marked, so only one box
            // is pink at a time.
            if (this._oldTextBox != null) this._oldTextBox.Background = System.Windows.Media.Brushes.Transparent;
            // After this line both fields point at the same box, and _oldTextBox only records
            // which box to clear next time.
            this._oldTextBox = this._currentTextBox = this.TextBox_Hours;
            this._currentTextBox.Background = System.Windows.Media.Brushes.Pink;
        }




        void TextBox_Minutes_GotFocus(object sender, RoutedEventArgs e)
        {
            if (this._oldTextBox != null) this._oldTextBox.Background = System.Windows.Media.Brushes.Transparent;
            this._oldTextBox = this._currentTextBox = this.TextBox_Minutes;
            this._currentTextBox.Background = System.Windows.Media.Brushes.Pink;
        }




        void TextBox_Seconds_GotFocus(object sender, RoutedEventArgs e)
        {
            if (this._oldTextBox != null) this._oldTextBox.Background = System.Windows.Media.Brushes.Transparent;
            this._oldTextBox = this._currentTextBox = this.TextBox_Seconds;
            this._currentTextBox.Background = System.Windows.Media.Brushes.Pink;
        }




        void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // The computed properties have no setters, so closing the drop-down is the point at
            // which bindings on them are told to read again.
            this.SendPropertyChanged("SelectedDateTime");
            this.SendPropertyChanged("SelectedDateTimeString");
        }




        private void BTN_IncreaseTime_Click(object sender, RoutedEventArgs e)
        {
            int bindingTime;
            // Nothing happens when no box has had focus yet or when the box's text is not an
            // integer.
            if (this._currentTextBox != null && int.TryParse(this._currentTextBox.Text, out bindingTime))
            {
                bindingTime++;
                // No wrap or clamp is applied, so 59 becomes 60.
                this._currentTextBox.Text = bindingTime.ToString();
            }
        }




        private void BTN_DecrementTime_Click(object sender, RoutedEventArgs e)
        {
            int bindingTime;
            if (this._currentTextBox != null && int.TryParse(this._currentTextBox.Text, out bindingTime))
            {
                bindingTime--;
                // Stepping down from 0 gives -1.
                this._currentTextBox.Text = bindingTime.ToString();
            }
        }




        public event PropertyChangedEventHandler PropertyChanged;

        private void SendPropertyChanged(string propertyName)
        {
            // No event is raised when nothing has subscribed.
            if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public int SelectedHour
        {

            get { return _selectedHour; }
            set
            {
                // The notification is sent even when the value is unchanged.
                this._selectedHour = value;

                this.SendPropertyChanged("SelectedHour");


            }
        }
        public int SelectedMinute
        {

            get { return _selectedMinute; }
            set
            {
                this._selectedMinute = value;

                this.SendPropertyChanged("SelectedMinute");


            }
        }
        public int SelectedSecond
        {

            get { return _selectedSecond; }
            set
            {
                this._selectedSecond = value;

                this.SendPropertyChanged("SelectedSecond");


            }

        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // These are the same notifications as on closing the drop-down, and then the code
            // closes the drop-down itself.
            this.SendPropertyChanged("SelectedDateTime");
            this.SendPropertyChanged("SelectedDateTimeString");
            DateTimePickerComboBox.IsDropDownOpen = false;
        }
    }

    /// <summary>
    /// The members are explicit interface implementations, so they can only be reached through
    /// IValueConverter, which is how bindings call them.
    /// </summary>
    public class Int32ToStringConverter : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object obj, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws here.
            return obj.ToString();
        }

        object IValueConverter.ConvertBack(object obj, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            // Text that is not a whole number throws FormatException.
            return int.Parse((string)obj);
        }

        #endregion
    }
}
