/*
 * Shows a popup window for an incoming caller, placed relative to the bottom-right of the work
 * area. It binds the caller's TelData as DataContext and shows either the member or the non-member
 * panels. CalcTalkDuration starts a one-second Rx timer that updates the talk-duration label
 * through the Dispatcher; the timer is disposed on restart or when the window closes. The
 * radio-button handlers publish WpfClientMessageEvent messages carrying the caller's mobile, name
 * or member id for the take-out, reservation and member views. Only the two-argument constructor
 * sets the data and event aggregator that these handlers rely on.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.Globalization;
using System.Reactive.Linq;
using System.Windows;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using MiviDor.Phone;

namespace LorveZo.WpfClient.Booter.Shell.Phone
{
    /// <summary>
    /// PhoneView.xaml 的交互逻辑
    /// </summary>
    public partial class PhoneView : Window
    {
        private TelData _memberInfo;
        public Visibility ShowBtnReserve = Visibility.Visible;
        private IEventAggregator eventAggregator;
        private IDisposable _talkTimer;
        public PhoneView()
        {
            InitializeComponent();
            // Subtracting fixed offsets from the work area's width and height puts the window's
            // top-left corner a set distance from the bottom-right corner.
            Left = SystemParameters.WorkArea.Width - 354;
            Top = SystemParameters.WorkArea.Height - 244;
            // Disposing the subscription on close stops interval ticks from posting updates to a
            // closed window.
            Closed += (s, e) => { if (_talkTimer != null) _talkTimer.Dispose(); };
        }

        public PhoneView(TelData memberInfo, IEventAggregator eventAggregator)
            : this()
        {
            _memberInfo = memberInfo;
            this.eventAggregator = eventAggregator;
            // ShowInfo runs once the window has loaded; PhoneCommands also calls ShowButtonPanel
            // directly on pick-up, and that method reads the _memberInfo set here.
            Loaded += (s, e) => ShowInfo();
        }

        private void ShowInfo()
        {
            DataContext = _memberInfo;
            ShowButtonPanel();
        }

        /// <summary>
        /// 开始计算通话时长
        /// </summary>
        public void CalcTalkDuration()
        {
            // The start time is captured per call, so restarting the timer resets the displayed
            // time to zero; elapsed time comes from the clock, not from counting ticks.
            DateTime beginTime = DateTime.Now;

            if (_talkTimer != null)
                _talkTimer.Dispose();
            // Observable.Interval ticks on a background scheduler, so each update is marshalled to
            // the window's Dispatcher.
            _talkTimer = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(s =>
            {
                var time = (DateTime.Now - beginTime).TotalSeconds;
                Dispatcher.BeginInvoke(new Action<double>(ShowTalkDuration), time);
            });
        }

        public void ShowButtonPanel()
        {
            ButtonPanel.Visibility = System.Windows.Visibility.Visible;
            // Clears the duration text. On pick-up, PhoneCommands starts the timer just before
            // calling this, so the label stays blank until the first tick one second later.
            LblTalkDuration.Text = string.Empty;
            if (_memberInfo.IsMember)//是会员
            {
                RadioButtonConsume.Visibility = HeaderMember.Visibility = MemberGrid.Visibility = System.Windows.Visibility.Visible;

                HeaderNoMember.Visibility = NoMemberGrid.Visibility = System.Windows.Visibility.Collapsed;
            }
            else//非会员
            {
                RadioButtonConsume.Visibility = HeaderMember.Visibility = MemberGrid.Visibility = System.Windows.Visibility.Collapsed;

                HeaderNoMember.Visibility = NoMemberGrid.Visibility = System.Windows.Visibility.Visible;
            }

            // The reservation option depends only on whether the user is a hall user, not on
            // membership.
            RadioButtonReservation.Visibility = SystemValue.IsHallUser ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ShowTalkDuration(double totalSeconds)
        {
            // Minutes are not padded and seconds are padded to two digits, so 125.7 shows "2:05"
            // and 3725 shows "62:05".
            LblTalkDuration.Text = string.Format("{0}:{1}", (int)totalSeconds / 60, ((int)totalSeconds % 60).ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'));
        }


        private void RadioButtonTakeOut_Checked(object sender, RoutedEventArgs e)
        {
            if (!SystemValue.IsTaeoutViewEventReady)
            {
                // The mobile number is stored in SystemValue.IncomeCallTempSave only while
                // IsTaeoutViewEventReady is false; the messages below are published either way.
                SystemValue.IncomeCallTempSave = _memberInfo.Mobile;
            }
            //广播来电的状态：外卖界面、地址（订餐内容需要）
            var mesgEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
            // Two messages are published in order: first the caller's mobile and name, then a
            // request to show the take-out view with an empty order_id.
            WpfClientMessageEventArg msg = new WpfClientMessageEventArg("IncomingCallTakeOut");
            msg.MessageData.Mobile = _memberInfo.Mobile;
            msg.MessageData.Name = _memberInfo.MemberName;
            mesgEvent.Publish(msg);

            //广播显示外卖界面
            var showTakeOutViewEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
            msg = new WpfClientMessageEventArg("ShowTakeOutView");
            msg.MessageData.order_id = "";
            showTakeOutViewEvent.Publish(msg);
        }

        private void RadioButtonReservation_Checked(object sender, RoutedEventArgs e)
        {
            //发布事件：通知预订界面刷新信息
            var resultViewEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
            // The refresh message is published before the message carrying the caller's details.
            resultViewEvent.Publish(new WpfClientMessageEventArg("HallView2PreMessage"));

            //广播来电的状态：外卖界面、地址（订餐内容需要）
            var mesgEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
            WpfClientMessageEventArg msg = new WpfClientMessageEventArg("IncomingCallPreMessage");
            msg.MessageData.Mobile = _memberInfo.Mobile;
            msg.MessageData.Name = _memberInfo.MemberName;
            mesgEvent.Publish(msg);
        }

        //消费会员
        private void RadioButtonConsume_Checked(object sender, RoutedEventArgs e)
        {
            //广播：显示会员信息
            var mesgEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
            WpfClientMessageEventArg msg = new WpfClientMessageEventArg("ShowMemberWebView");
            msg.MessageData.MemberId = _memberInfo.MemberId;
            msg.MessageData.Type = "consume";
            mesgEvent.Publish(msg);
        }

        /// <summary>
        /// 点击查看会员详细信息
        /// </summary>
        private void RadioButtonMember_Checked(object sender, RoutedEventArgs e)
        {
            //广播：显示详细信息
            var mesgEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
            WpfClientMessageEventArg msg = new WpfClientMessageEventArg("ShowMemberWebView");
            // Non-members are sent an empty MemberId rather than whatever the data holds.
            msg.MessageData.MemberId = _memberInfo.IsMember ? _memberInfo.MemberId : "";
            msg.MessageData.Type = "member";
            mesgEvent.Publish(msg);
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                // Lets the user drag the window from any point while the left button is held.
                DragMove();
            }
        }
    }
}
