/*
 * Goods and member search as the user types. TextChanged on each search box is throttled to one
 * second, then the view model is queried on the UI thread and the results fill a popup list.
 * Checking a radio item copies its text into the box and sets the matching cached item as the view
 * model's selection. The caches _tmpFoods and _tmpMembers serve that lookup and the exact-match
 * test that stops the copied text from starting a new search. The other handlers filter keys for a
 * recharge amount and a mobile number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Config;
using WpfClient.Modules.Coupon.ViewModel;

namespace WpfClient.Modules.Coupon.View
{
    /// <summary>
    /// MemberStoreGoodsView.xaml 的交互逻辑
    /// </summary>
    public partial class MemberStoreGoodsView : Window
    {
        /// <summary>
        /// Each constructor overwrites this static, so it refers to the most recently created
        /// window.
        /// </summary>
        public static MemberStoreGoodsView Instance;
        //用于判断之前搜索中有没有该列表的值
        private List<SearchStoreFood> _tmpFoods = null;
        /// <summary>
        /// Holds the members from the last query. It is replaced on each search and read when a
        /// member radio is checked.
        /// </summary>
        private List<SearchMemInfo> _tmpMembers = null;

        [Import]
        public MemberStoreGoodsViewModel DataSource
        {
            // Returns null until MEF has set the import, or if DataContext holds another type.
            get { return this.DataContext as MemberStoreGoodsViewModel; }
            set
            {
                this.DataContext = value;
            }
        }

        public MemberStoreGoodsView()
        {
            InitializeComponent();
            Instance = this;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // FromEventPattern attaches by event name through reflection. Throttle delivers the
            // text on a timer thread, not the UI thread, so both handlers marshal back through
            // Dispatcher.
            Observable.FromEventPattern<EventArgs>(TxtFoodName, "TextChanged").Select(x => (x.Sender as TextBox).Text).Throttle(TimeSpan.FromSeconds(1)).Subscribe(TextChangeStop);    //只捕获停止输入的时间差为1000ms的字符  

            Observable.FromEventPattern<EventArgs>(TxtMemberNum, "TextChanged").Select(x => (x.Sender as TextBox).Text).Throttle(TimeSpan.FromSeconds(1)).Subscribe(MemTextChangeStop);    //只捕获停止输入的时间差为1000ms的字符  
        }

        #region 输入框停止输入事件

        private void TextChangeStop(string value)
        {
            // value is the text when the throttle fired. The query below reads TxtFoodName.Text,
            // which differs only if typing resumed before this queued work ran.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                if (string.IsNullOrEmpty(value.Trim()))
                {
                    PopupFood.IsOpen = false;
                    FoodsList.ItemsSource = null;
                    SetSearchTextFocus(true);
                    return;
                }

                // Besides empty text, this stops on text equal to a FullName from the last
                // results, such as text written by Food_OnChecked. Example: the results hold "Milk
                // Tea", the user checks it, the box reads "Milk Tea", and one second later this
                // branch closes the popup instead of querying again.
                if (string.IsNullOrEmpty(value.Trim()) || _tmpFoods != null && _tmpFoods.Exists(it => it.FullName == value))
                {
                    PopupFood.IsOpen = false;
                    FoodsList.ItemsSource = null;
                    SetSearchTextFocus(true);
                    return;
                }
                // The old selection is cleared before querying, so a stale item does not stay
                // selected beside a new list.
                PopupFood.IsOpen = true;
                //查询出对应的商品并且显示出来
                DataSource.SelectStoreFood = null;
                List<SearchStoreFood> foods = DataSource.GetFoodDetailList(TxtFoodName.Text);
                FoodsList.ItemsSource = foods;

                if (_tmpFoods == null)
                {
                    _tmpFoods = new List<SearchStoreFood>();
                }
                // The cache is replaced, not merged, so only the latest results count for matching
                // and selection.
                _tmpFoods.Clear();
                _tmpFoods.AddRange(foods);

                // An empty result closes the popup again, leaving the cache empty.
                if (!foods.Any())
                {
                    PopupFood.IsOpen = false;
                    FoodsList.ItemsSource = null;
                }
                SetSearchTextFocus(true);
            }));
        }

        private void MemTextChangeStop(string value)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                // The cache is created lazily so the Exists test below never meets null.
                if (_tmpMembers == null)
                {
                    _tmpMembers = new List<SearchMemInfo>();
                }

                if (string.IsNullOrEmpty(value.Trim()))
                {
                    PopupMember.IsOpen = false;
                    MembersList.ItemsSource = null;
                    SetSearchTextFocus(true);
                    return;
                }

                // The untrimmed text needs at least four characters, so "138" stops here without a
                // query. Text equal to a cached Sid or Mobile also stops, which covers text
                // written by Member_OnChecked.
                if (string.IsNullOrEmpty(value.Trim()) || value.Length < 4 || _tmpMembers.Exists(it => it.Sid == value || it.Mobile == value))
                {
                    PopupMember.IsOpen = false;
                    MembersList.ItemsSource = null;
                    SetSearchTextFocus(true);
                    return;
                }
                PopupMember.IsOpen = true;
                //查询出对应的会员并且显示出来
                DataSource.SelectMemInfo = null;
                // The query uses the box's current text, and the previous member selection has
                // already been cleared.
                List<SearchMemInfo> members = DataSource.GetMemBriefList(TxtMemberNum.Text);
                MembersList.ItemsSource = members;

                // The cache now matches exactly what the popup lists.
                _tmpMembers.Clear();
                _tmpMembers.AddRange(members);

                if (!members.Any())
                {
                    PopupMember.IsOpen = false;
                    MembersList.ItemsSource = null;
                }
                SetSearchTextFocus(true);
            }));
        }
        #endregion

//单选框选中事件
private void Food_OnChecked(object sender, RoutedEventArgs e)
        {
            // Queued at Background priority, below input and rendering. The text assignment fires
            // TextChanged, which reaches TextChangeStop after one second and ends in its
            // exact-match branch.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                var radio = sender as RadioButton;
                if (radio == null) return;
                TxtFoodName.Text = radio.Content.ToString();
                PopupFood.IsOpen = false;
                // The lookup succeeds only if the radio's content text equals an item's FullName.
                // Otherwise SelectStoreFood becomes null.
                DataSource.SelectStoreFood = _tmpFoods.FirstOrDefault(it => it.FullName == TxtFoodName.Text);
            }));
        }
        
        private void Member_OnChecked(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                var radio = sender as RadioButton;
                if (radio == null) return;
                TxtMemberNum.Text = radio.Content.ToString();
                PopupMember.IsOpen = false;
                // Either Sid or Mobile may match, so the radio can show either value.
                DataSource.SelectMemInfo = _tmpMembers.FirstOrDefault(it => it.Sid == TxtMemberNum.Text||it.Mobile == TxtMemberNum.Text);
            }));
        }
        
        
        /// <summary>
        /// 选项查询框获取焦点
        /// </summary>
        /// <param name="isEnable"></param>
        public void SetSearchTextFocus(bool isEnable)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
            }));
        }

        #region 充值模块点数
        /// <summary>
        /// Space is filtered at key-down because TextBox does not report it through
        /// PreviewTextInput.
        /// </summary>
        private void tbxRechargeAmount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // 去除空格输入  
            if (e.Key == Key.Space)
                e.Handled = true;
        }

        private void tbxRechargeAmount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only the incoming text is checked here. The whole resulting string is checked next.
            if (!isNumberic(e.Text))
            {
                e.Handled = true;
                return;
            }

            // newStr, built below, is the box text as it would read after inserting the input at
            // the caret.
            var textBox = e.Source as TextBox;

            //不输入'.' 也有个'.'
            var newStr = textBox.Text.Insert(textBox.CaretIndex, e.Text);
            if (newStr.Contains('.'))
            {
                var index = newStr.IndexOf('.');
                // strRight runs from the '.' up to but not including the last character. Example:
                // typing "5" at the end of "12.34" gives "12.345", index 2, Substring(2, 3) =
                // ".34", length 3 > 2, so it is refused. "12.34" yields ".3" and passes.
                var strRight = newStr.Substring(index, newStr.Length - 1 - index);
                if (!string.IsNullOrEmpty(strRight) && strRight.Length > 2)
                {
                    e.Handled = true;
                    return;
                }
            }

            // Only a string that parses and exceeds 1000000 is refused. 1000000 passes, while
            // 1000000.5 does not.
            double max = 1000000;
            double value;
            if (double.TryParse(newStr, out value) && value > max)
            {
                e.Handled = true;
                return;
            }


            e.Handled = false;
        }

        //是否是数字
        public static bool isNumberic(string _string)
        {
            // Accepts digits and any number of '.' characters, so "12.5" is true and "1a" is
            // false. char.IsDigit also accepts non-ASCII decimal digits.
            if (string.IsNullOrEmpty(_string))
                return false;

            foreach (var c in _string)
            {
                if (!char.IsDigit(c))
                {
                    if (c == '.')
                    {
                        continue;
                    }
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 充值模块手机号码
        /// <summary>
        /// Every other key, including arrows, Delete and Tab, is marked handled and never reaches
        /// the box.
        /// </summary>
        private void tbxUserMobile_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // 只允许数字和退格输入  
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Back) { }
            else e.Handled = true;
        }

        private void tbxUserMobile_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var str = e.Text;

            long result;
            // Checks only the newly typed text e.Text, not the whole box. It passes when it has at
            // most 12 characters and parses as a long.
            if (str.Length <= 12 && long.TryParse(str, out result))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// Only closes the member popup; the button's SearchSidCommand runs the search.
        /// </summary>
        private void btnSearchInfo_Click(object sender, RoutedEventArgs e)
        {
            PopupMember.IsOpen = false;
        }
    }
}
