/*
 * Runs the checkout dialog in which a member number, coupon or voucher is entered and checked
 * against the CheckOutViewModel that it imports as DataContext. Input arrives three ways: typed
 * text, throttled into a popup of matching members; whole values from the number box's ChangeFun;
 * and camera scans passed to DecodeScanResultHandler. Each path cuts prefixes such as SID= and
 * leading * or # before it sets SearchText and calls SearchMember. OK compares the member password
 * as MD5 hex strings, then calls SendCouponMessage and closes only if that returns true. OnLoaded
 * subscribes to recharge and checkout events, Dispose removes those subscriptions, and Closed
 * always stops the camera.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Events;
using WpfClient.Modules.HallModule.ViewModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.ViewTool;
using MiviDor.BarCode;
using MiviDor.Common;

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    /// <summary>
    /// CouponWindow.xaml 的交互逻辑
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class CouponWindow : Window, ICouponWindow, IDisposable
    {
        /// <summary>
        /// Handler for ExecuteCheckoutEvent, kept in a field so Dispose can unsubscribe the same
        /// delegate that OnLoaded subscribed.
        /// </summary>
        private Action<bool> action;
        /// <summary>
        /// The recharge handlers and events are static, so a newly loaded window can unsubscribe
        /// whatever handlers an earlier instance left before it adds its own.
        /// </summary>
        public static Action<bool> enterRechargeAction;
        public static Action<bool> returnRechargeAction;
        public static RechargeReturnEvent returnRechargeEvent;
        public static RechargeEnterEvent enterRechargeEvent;
        /// <summary>
        /// True while a ChangeFun value is being cleaned and searched; while it is set, ChangeFun
        /// and the Return-key handler ignore input.
        /// </summary>
        private bool _isSearching;

        [Import]
        public CheckOutViewModel DataSource
        {
            get { return DataContext as CheckOutViewModel; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Must be imported before Loaded fires, because OnLoaded and Dispose fetch their events
        /// from it.
        /// </summary>
        [Import]
        public IEventAggregator EventAggregator { get; set; }

        public CouponWindow()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            Closed += OnClosed;
            // ChangeFun hands over a whole value from the member-number box. It is ignored while a
            // search is already running, either here or in the view model.
            TxtMemberNum.ChangeFun += (str) =>
                                       {
                                           if (_isSearching || DataSource.IsMemberSearching)
                                           {
                                               return;
                                           }
                                           // Observable.Start runs the lambda on a pool thread,
                                           // which only queues the search onto the UI thread at
                                           // Background priority. When the lambda finishes, the
                                           // subscription queues the reset of _isSearching at that
                                           // same priority, so the reset runs after the queued
                                           // search block.
                                           Observable.Start(() =>
                                                                {
                                                                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                                                                                                                              {
                                                                                                                                  _isSearching = true;
                                                                                                                                  PopupMember.IsOpen = false;
                                                                                                                                  // Upper-cases the input, keeps the part after an
                                                                                                                                  // SID= or SID marker, then drops leading * and #.
                                                                                                                                  // For example, sid=*8801 becomes SID=*8801, splits
                                                                                                                                  // into an empty part and *8801, and yields 8801.
                                                                                                                                  // With no marker the whole upper-cased text is kept;
                                                                                                                                  // with two markers only the part before the first
                                                                                                                                  // one is kept.
                                                                                                                                  var strarry = str.ToUpper().Split(new[] { "SID=", "SID" }, StringSplitOptions.None);
                                                                                                                                  TxtMemberNum.Text = (strarry.Length == 2 ? strarry[1] : strarry[0]).TrimStart('*', '#');
                                                                                                                                  // An empty result, such as input that was only SID=,
                                                                                                                                  // skips the search; the queued reset still clears
                                                                                                                                  // _isSearching.
                                                                                                                                  if (string.IsNullOrEmpty(TxtMemberNum.Text))
                                                                                                                                      return;
                                                                                                                                  DataSource.SearchText = TxtMemberNum.Text;
                                                                                                                                  DataSource.SearchMember(true);
                                                                                                                              }));
                                                                })
                                                     .Subscribe(prop => Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                                                                                                                            {
                                                                                                                                _isSearching = false;
                                                                                                                            })));
                                       };
            // Draws a strikethrough with a 10-unit round-capped pen. Its dashes have zero length
            // and repeat every 1.2 pen widths (12 units), so it renders as a row of round dots
            // across the typed text.
            PasswordBox.TextDecorations = new TextDecorationCollection
            {
                new TextDecoration
            {
                Location = TextDecorationLocation.Strikethrough,
                Pen = new Pen(Brushes.Black, 10)
                        {
                            DashCap = PenLineCap.Round,
                            StartLineCap = PenLineCap.Round,
                            EndLineCap = PenLineCap.Round,
                            DashStyle = new DashStyle(new double[] {0, 1.2}, 0.6f)
                        }
            }
            };
            PasswordBox.IsVisibleChanged += PasswordBox_IsVisibleChanged;
        }

        void PasswordBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Focus is deferred to ContextIdle, so the layout and rendering work queued at higher
            // priorities runs before the newly visible box takes focus.
            if ((bool)e.NewValue)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                                                                                  {
                                                                                      PasswordBox.Focus();
                                                                                  }));
            }
        }

        void EnterKeyAction(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Escape is handled exactly like the Cancel button.
        /// </summary>
        void EscKeyAction(object sender, RoutedEventArgs e)
        {
            BtnCancel_OnClick(sender, e);
        }

        /// <summary>
        /// Runs on every close, whichever path closed the window: it hides the darkening overlay
        /// and releases the camera.
        /// </summary>
        void OnClosed(object sender, EventArgs eventArgs)
        {
            DataSource.BlackOpacityVisible = Visibility.Collapsed;
            StopCameras();
        }

        /// <summary>
        /// Gives the view model a reference to this window, then wires the input handlers and event
        /// subscriptions. Each Loaded event adds another KeyDown handler and another throttle
        /// subscription.
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            DataSource.CouponWin = this;
            TxtMemberNum.Focus();
            StartCameras();

            // Return only cleans the text. A value with exactly one '=' is cut to the part after
            // it, minus leading * or #, so ID=#77 becomes 77. Text without '=' is left as typed,
            // and no search starts here.
            TxtMemberNum.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Return)
                {
                    if (_isSearching || DataSource.IsMemberSearching)
                    {
                        return;
                    }
                    var compareType = TxtMemberNum.Text.Split(new string[] { "=" }, StringSplitOptions.None);
                    if (compareType.Length == 2)
                    {
                        TxtMemberNum.Text = compareType[1].TrimStart('*', '#');
                    }
                }
            };

            // Emits the box's text only after it has stayed unchanged for one second, so
            // TextChangeStop sees the last value of a burst of typing. The throttle calls back on
            // a timer thread, which is why TextChangeStop dispatches to the UI thread.
            Observable.FromEventPattern<EventArgs>(TxtMemberNum, "TextChanged")
                      .Select(x => ((TextBox)x.Sender).Text)
                      .Throttle(TimeSpan.FromSeconds(1))
                      .Subscribe(value => TextChangeStop(value));

            // Removes the handler that an earlier window left on the shared event before this
            // instance subscribes its own.
            if (returnRechargeEvent != null)
            {
                returnRechargeEvent.Unsubscribe(returnRechargeAction);
            }
            // Leaving recharge restarts the camera and entering recharge stops it.
            // Dispatcher.Invoke blocks the publishing thread until the UI thread has finished that
            // work.
            returnRechargeAction = new Action<bool>(a =>
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    StartCameras();
                }));
            });
            returnRechargeEvent = EventAggregator.GetEvent<RechargeReturnEvent>();
            returnRechargeEvent.Subscribe(returnRechargeAction);

            if (enterRechargeEvent != null)
            {
                enterRechargeEvent.Unsubscribe(enterRechargeAction);
            }
            enterRechargeAction = new Action<bool>(a =>
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    StopCameras();
                }));
            });
            enterRechargeEvent = EventAggregator.GetEvent<RechargeEnterEvent>();
            enterRechargeEvent.Subscribe(enterRechargeAction);

            // A checkout request with true presses OK asynchronously on the UI thread; false is
            // ignored. The sender and event args are passed as null, and BtnOK_OnClick does not
            // read them.
            this.action = new Action<bool>(a =>
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (a)
                    {
                        BtnOK_OnClick(null, null);
                    }
                }));
            });
            EventAggregator.GetEvent<ExecuteCheckoutEvent>().Subscribe(this.action);
        }

        /// <summary>
        /// 开启摄像头
        /// </summary>
        private void StartCameras()
        {
            try
            {
                // Without a camera the window works by typing only, and nothing is started.
                bool isExist = ScanCodeHandler.Instance.IsCameraExist();
                if (!isExist)
                {
                    return;
                }
                //设置摄像头资源
                VideoSourcePlayer.VideoSource = ScanCodeHandler.Instance.StartCapture(DecodeScanResultHandler);
                // StartCapture receives DecodeScanResultHandler for decoded text, and the source
                // it returns is set on the player before Start.
                VideoSourcePlayer.Start();


            }
            catch (Exception ex)
            {
                // Start failures are only written to the console; the window stays usable for
                // typed input.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 停止摄像头
        /// </summary>
        private void StopCameras()
        {
            try
            {
                // The scan handler is disposed first. The player is then signalled and waited on
                // until it stops, and only then is its source cleared.
                ScanCodeHandler.Instance.Dispose();
                if (VideoSourcePlayer != null)
                {
                    VideoSourcePlayer.SignalToStop();
                    VideoSourcePlayer.WaitForStop();
                    VideoSourcePlayer.VideoSource = null;
                }
            }
            catch (Exception ex)
            {
                // Stop failures are logged and not rethrown, so closing carries on.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Touches controls, so the work runs synchronously through the window's dispatcher.
        /// </summary>
        private void DecodeScanResultHandler(string retStr)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Empty results, and scans while checkout is disabled, are dropped.
                if (string.IsNullOrEmpty(retStr) || !DataSource.IsCheckoutEnabled)
                    return;

                // A scan with exactly one '=' keeps the part after it, so SID=#4567 gives 4567;
                // otherwise the whole scan is used, minus leading * and #. Unlike typed input, the
                // search starts at once and focus moves to the password box.
                var compareType = retStr.Split(new string[] { "=" }, StringSplitOptions.None);
                TxtMemberNum.Text = (compareType.Length == 2 ? compareType[1] : retStr).TrimStart('*', '#');
                DataSource.SearchText = TxtMemberNum.Text;
                DataSource.SearchMember(true);
                SetPasswordFocus();
                return;
            }));
        }

        public static bool InChinese(string chineseString)
        {
            // True if the string contains at least one character from U+4E00 to U+9FA5, the main
            // block of CJK unified ideographs.
            return System.Text.RegularExpressions.Regex.IsMatch(chineseString, @"[\u4e00-\u9fa5]+");
        }

        private void PasswordBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Return in the password box submits, just like the OK button.
            if (e.Key == Key.Return)
            {
                BtnOK_OnClick(null, null);
            }
        }

        private void RadioButton_OnChecked(object sender, RoutedEventArgs e)
        {
            var rdo = sender as RadioButton;
            if (rdo == null) return;
            // Checked can fire while the XAML is still loading, before the named borders are
            // assigned, so those calls are ignored.
            if (BorderYouhui == null || BorderDaijin == null) return;

            // RdoYouhui selects coupon mode; any other radio button selects voucher mode and loads
            // the voucher list.
            if (rdo.Name == "RdoYouhui")
            {
                DataSource.Cameraflag = CouponType.Coupon;
                BorderYouhui.Visibility = Visibility.Visible;
                BorderDaijin.Visibility = Visibility.Collapsed;
            }
            else
            {
                DataSource.Cameraflag = CouponType.Voucher;
                BorderYouhui.Visibility = Visibility.Collapsed;
                BorderDaijin.Visibility = Visibility.Visible;
                DataSource.GetVoucherList();
            }
        }

        private void BtnOK_OnClick(object sender, RoutedEventArgs e)
        {
            // A missing lookup is fetched again before validation: in member mode when no member
            // or no member name was found, and in coupon mode when no voucher or voucher name was
            // found. Voucher mode, and modes that already have a result, go straight to
            // SearchMemberCallBack.
            if ((DataSource.Cameraflag == CouponType.Member && (DataSource.RespondSearchMemberDTOViewModel == null || DataSource.RespondSearchMemberDTOViewModel.Ret.Name == null))
                || (DataSource.Cameraflag == CouponType.Coupon && (DataSource.RespondSearchVoucherDTOViewModel == null || DataSource.RespondSearchVoucherDTOViewModel.Name == null)))
            {
                DataSource.SearchText = TxtMemberNum.Text.Trim();
                //这里为什么要重新初始化，因为使用的地方太多了，避免影响其他逻辑，所以重新传递一个方法
                DataSource.SearchMember(true, () =>
                                                  {
                                                      // The callback runs on the UI thread. It skips
                                                      // validation for snack users paying by snack card.
                                                      Dispatcher.Invoke(new Action(() =>
                                                                                       {
                                                                                           if (SystemValue.IsSnackUser && DataSource.isSnackCardCheckout == true)
                                                                                           {
                                                                                           }
                                                                                           else
                                                                                           {
                                                                                               SearchMemberCallBack();
                                                                                           }
                                                                                       }));
                                                  });
            }
            else SearchMemberCallBack();
        }

        /// <summary>
        /// 会员查询回调
        /// </summary>
        private void SearchMemberCallBack()
        {
            // Queued on the UI thread. In member mode with a password set, the typed password must
            // hash to the stored Password; otherwise a hint is shown and the method stops with the
            // window still open.
            Dispatcher.BeginInvoke(new Action(() =>
                                                  {
                                                      btnUpdatePsd.Visibility = Visibility.Collapsed;
                                                      bool flag;
                                                      if (DataSource.Cameraflag == CouponType.Member && DataSource.RespondSearchMemberDTOViewModel.Ret.HasMemberPsd)
                                                      {
                                                          //判断是否输入密码
                                                          if (string.IsNullOrEmpty(PasswordBox.Text))
                                                          {
                                                              TxtPsdTip.Text = "请输入密码";
                                                              PasswordBox.Focus();
                                                              return;
                                                          }
                                                          // Md5Encrypt returns lowercase hex, so the stored
                                                          // Password must be in the same form for Equals to
                                                          // match.
                                                          var t = Md5Encrypt(PasswordBox.Text);
                                                          if (!t.Equals(DataSource.RespondSearchMemberDTOViewModel.Ret.Password))
                                                          {
                                                              // A wrong password shows the change-password button
                                                              // and clears the entry for another try.
                                                              btnUpdatePsd.Visibility = Visibility.Visible;
                                                              TxtPsdTip.Text = "密码不对";
                                                              PasswordBox.Focus();
                                                              PasswordBox.Text = string.Empty;
                                                              return;
                                                          }
                                                      }
                                                      //判断余额是否不足弹出提示
                                                      if (DataSource.Cameraflag == CouponType.Member && DataSource.ShowShortOfBalance == Visibility.Visible && SystemValue.IsSnackUser && DataSource.isSnackCardCheckout == true)
                                                      {
                                                          // For snack users paying by snack card, a balance
                                                          // shortage flagged by the view model only raises a
                                                          // message box at Send priority, and the window stays
                                                          // open.
                                                          Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => new MessageBoxService().Show("会员卡余额不足", "提示")));
                                                      }
                                                      else
                                                      {
                                                          TxtPsdTip.Text = string.Empty;
                                                          // Dispose removes the event subscriptions whatever
                                                          // SendCouponMessage returns; the window closes only
                                                          // when it returns true.
                                                          flag = DataSource.SendCouponMessage();
                                                          Dispose();
                                                          if (flag)
                                                          {
                                                              Close();
                                                          }
                                                      }
                                                  }));
        }

        /// <summary>
        /// Hides the overlay and cancels by mode: member mode runs the view model's cancel command,
        /// and coupon mode calls SendCouponMessage and ignores its result. In every mode the
        /// subscriptions are then removed and the window closes.
        /// </summary>
        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            DataSource.BlackOpacityVisible = Visibility.Collapsed;
            if (DataSource.Cameraflag == CouponType.Member)
            {
                DataSource.CancelMemberCommand.Execute(null);
            }
            else if (DataSource.Cameraflag == CouponType.Coupon)
            {
                DataSource.SendCouponMessage();
            }
            else if (DataSource.Cameraflag == CouponType.Voucher)
            {
            }
            //原来是在if里面Dispose，现在为了以防万一写在外面。
            Dispose();
            Close();
        }

        /// <summary>
        /// 使用MD5加密
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public string Md5Encrypt(string input)
        {
            MD5 md5;
            byte[] output = null;
            string sPara = input;
            try
            {
                md5 = new MD5CryptoServiceProvider();
                output = md5.ComputeHash(Encoding.UTF8.GetBytes(sPara));
            }
            catch (Exception ex)
            {
                // When FIPS policy is enforced, creating MD5CryptoServiceProvider throws. An error
                // whose message mentions FIPS leads to the registry change and one retry; a second
                // failure shows a message asking to turn the policy off and restart.
                if (ex.Message != null && ex.Message.Contains("FIPS"))
                {
                    //修改注册表
                    YnUtilities.SetFIPSRegedit();
                    try
                    {
                        md5 = new MD5CryptoServiceProvider();
                        output = md5.ComputeHash(Encoding.UTF8.GetBytes(sPara));
                    }
                    catch (Exception ex2)
                    {
                        LorveZo.WpfClient.Transport.ClientService.HttpBaseHelper.Instance.ShowMessage("请在注册表关闭FIPS策略后重启系统或联系管理员");
                    }
                }
            }

            // Each byte becomes two lowercase hex digits, so a 16-byte hash gives 32 characters
            // and 0x0A gives 0a. If hashing failed for any reason, output stays null and an empty
            // string is returned.
            StringBuilder sb = new StringBuilder();
            if (output != null)
            {
                for (int i = 0; i < output.Length; i++)
                {
                    sb.Append(output[i].ToString("x2"));
                }
            }
            return sb.ToString().ToLower();
        }
        public void SetPasswordFocus()
        {
            // Closes the member popup and focuses the password box at Render priority, after any
            // pending data-binding work.
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                                                                       {
                                                                           PopupMember.IsOpen = false;
                                                                           PasswordBox.Focus();
                                                                       }));
        }
        /// <summary>
        /// Removes the recharge handlers the static fields hold at this moment and this window's
        /// checkout handler, then hides the money display. It runs before Close on the OK, cancel
        /// and shutdown paths.
        /// </summary>
        public void Dispose()
        {
            if (enterRechargeEvent != null)
            {
                enterRechargeEvent.Unsubscribe(enterRechargeAction);
            }

            if (returnRechargeEvent != null)
            {
                returnRechargeEvent.Unsubscribe(returnRechargeAction);
            }

            this.EventAggregator.GetEvent<ExecuteCheckoutEvent>().Unsubscribe(this.action);
            Dispose(true);
            GC.SuppressFinalize(this);
            DataSource.ShowMoneyVisible = Visibility.Collapsed;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
        }

        private void TextChangeStop(string value)
        {
            // Runs one second after typing stops. Outside member mode it only copies the trimmed
            // text into SearchText and re-enables and focuses the box.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                if (!DataSource.Cameraflag.Equals(CouponType.Member))
                {
                    DataSource.SearchText = value.Trim();
                    TxtMemberNum.IsEnabled = true;
                    TxtMemberNum.Focus();
                }
                else if (string.IsNullOrEmpty(value.Trim()) || value.Length < 4 || !string.IsNullOrEmpty(TextBlockName.Text))
                {
                    // In member mode, empty text, fewer than 4 characters (counted before
                    // trimming) or a member name already shown closes the popup. For example, 123
                    // has length 3 and produces no list.
                    PopupMember.IsOpen = false;
                    MembersList.ItemsSource = null;
                    SetSearchTextFocus(true);
                    return;
                }
                else
                {
                    // Otherwise the popup opens with members matching the text after any sid=
                    // prefix: SID=123456 is lower-cased and cut to 123456, and the box keeps the
                    // lower-cased text. An empty match list closes the popup again.
                    PopupMember.IsOpen = true;
                    var strarry = value.ToLower().Split(new[] { "sid=", "sid" }, StringSplitOptions.None);
                    TxtMemberNum.Text = (strarry.Length == 2 ? strarry[1] : strarry[0]).TrimStart('*', '#');
                    var memberlist = DataSource.GetMembersList(TxtMemberNum.Text.Trim());
                    DataSource.SearchText = TxtMemberNum.Text.Trim();
                    MembersList.ItemsSource = memberlist.Select(s => new PhoneInfo { Name = s });
                    if (!memberlist.Any())
                    {
                        PopupMember.IsOpen = false;
                        MembersList.ItemsSource = null;
                    }
                    SetSearchTextFocus(true);
                }
            }));
        }

        private void Member_OnChecked(object sender, RoutedEventArgs e)
        {
            // Picking a member in the popup copies its content into the box and searches for it.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                                                                       {
                                                                           var rdo = sender as RadioButton;
                                                                           if (rdo == null) return;

                                                                           TxtMemberNum.Text = rdo.Content.ToString();
                                                                           PopupMember.IsOpen = false;
                                                                           DataSource.SearchText = TxtMemberNum.Text;
                                                                           DataSource.SearchMember(true);
                                                                       }));
        }

        public void SetSearchTextFocus(bool isEnable)
        {
            // Enabling also moves focus: to the password box when it is shown and a member with an
            // Id is loaded, otherwise to the number box. Disabling leaves focus where it is.
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                TxtMemberNum.IsEnabled = isEnable;
                if (isEnable)
                {
                    if (DataSource.PsdVisible == Visibility.Visible && DataSource.RespondSearchMemberDTOViewModel != null && DataSource.RespondSearchMemberDTOViewModel.Ret != null && !string.IsNullOrEmpty(DataSource.RespondSearchMemberDTOViewModel.Ret.Id))
                    {
                        PasswordBox.Focus();
                    }
                    else
                    {
                        TxtMemberNum.Focus();
                    }
                }
            }));
        }

        /// <summary>
        /// Closes the window from outside its buttons. It hides the overlay, removes subscriptions
        /// and closes, without the per-mode cancel steps of BtnCancel_OnClick.
        /// </summary>
        public void Shutdown()
        {
            DataSource.BlackOpacityVisible = Visibility.Collapsed;
            Dispose();
            Close();
        }
    }
}
