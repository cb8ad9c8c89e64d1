/*
 * The startup window finds ordering hosts on the network and logs in to one of them. When its
 * drop-in animation ends, it starts ReceiveProbe. ReceiveProbe listens for UDP on port 10800,
 * lists each sending host in AddressList and tracks whether the chosen host is still sending. A
 * host comes from the saved "IP" setting, a list selection or a typed address. Setting Address
 * starts a background thread that loads settings, registers, and loads table types, tables, dish
 * types and orders in that fixed order, then opens the main window. If any step fails, the finally
 * block restores the selection or manual-entry panel. ManualActo decides which of the two panels
 * is used.
 */
using Kitchen.Model;
using static Kitchen.View.UI.Datas;
using Kitchen.Win.UserControls;
using Kitchen.Win.Wins;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows.Input;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using Kitchen.Win.Start.Wins;
using Kitchen.Win.UIHande;


namespace Kitchen.Win.Start
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// The vertical offset that centres Work_Bor in the work area; the load animation ends at
        /// this Canvas.Top value.
        /// </summary>
        double _Cal;
        /// <summary>
        /// Set on the UI thread once all loading steps succeed. The loader's finally block reads it
        /// to decide whether to bring the selection UI back.
        /// </summary>
        bool IsLogin;
        /// <summary>
        /// 1 means picking from the discovered list, 2 means typing an address; ActoManual switches
        /// between them.
        /// </summary>
        private int ManualActo = 1;
        /// <summary>
        /// Keyed by the sender's IP. Each value is the display text "payload  IP:address", which
        /// AddressList_ListBox_SelectionChanged splits again. ReceiveProbe fills it from its
        /// receive thread.
        /// </summary>
        private Dictionary<string, string> _AddressList = new Dictionary<string, string>();
        /// <summary>
        /// Empty means no host is chosen yet. ReceiveProbe adds new hosts only while it is empty
        /// and compares incoming packets against it.
        /// </summary>
        private string _Address = "";

        /// <summary>Occurs when a property value changes.</summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Only the AddressList setter raises this; the Cal and Address setters do not notify
        /// bindings.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// 高度
        /// </summary>
        public double Cal { get { return _Cal; } set { _Cal = value; } }
        /// <summary>
        /// 地址总集
        /// </summary>
        public Dictionary<string, string> AddressList
        {
            get { return _AddressList; }
            set
            {
                // Only replacing the whole dictionary notifies bindings. ReceiveProbe changes it
                // in place and resets the list box's ItemsSource instead.
                _AddressList = value;
                NotifyPropertyChanged("AddressList");
            }
        }
        /// <summary>
        /// ip地址
        /// </summary>
        public string Address
        {
            get { return _Address; }
            set
            {
                _Address = value;
                UIDate.Address = value;
                // Hides the mode switch while loading runs; the finally block shows it again if
                // login does not complete.
                Swt_Bor.Visibility = Visibility.Collapsed;

                // Loading runs on its own thread so the window keeps responding. Each progress
                // text goes through Dispatcher.BeginInvoke because the controls belong to the UI
                // thread.
                Thread dataInitThread = new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        UIDate.IS.ClearData();
                        //---------------------------得到参数
                        int Id = 0;

                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Prompt_Text.Text = "检查是否使用出品系统...";
                        }));

                        // The configuration flag and the four time settings, keyed C1, C2, C3 and
                        // C5, are read into shared state before registration.
                        UIDate.IsKichen = UIDate.SysuiData.GetConfigure("IsKichen");
                        GlobalConfig.TimeInterval = UIDate.SysuiData.GetTimeConfig("C1");
                        GlobalConfig.TotalTime = UIDate.SysuiData.GetTimeConfig("C2");
                        GlobalConfig.TakeoutTimeAlarm = UIDate.SysuiData.GetTimeConfig("C3");
                        GlobalConfig.HallTimeAlarm = UIDate.SysuiData.GetTimeConfig("C5");

                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Prompt_Text.Text = "正在注册传菜系统...";
                        }));

                        // Register returns 0 when registration fails and -1 when the ordering mode
                        // cannot be read. Any other value is stored as text in BusinessType; for
                        // example, 2 becomes "2".
                        Id = UIDate.IS.Register(value, "register", UIDate.SysuiData.InspectRegisterDeviceID());
                        if (Id == 0)
                        {
                            MessageBox.Show("注册传菜系统失败");
                            // The lambda captures the setter's value parameter, so clearing it
                            // here makes the finally block reset _Address to empty in list mode.
                            // That lets ReceiveProbe start collecting hosts again.
                            value = "";
                            return;
                        }
                        else if (Id == -1)
                        {
                            MessageBox.Show("分析点餐系统模式错误");
                            value = "";
                            return;
                        }
                        UIDate.BusinessType = Id.ToString();

                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Prompt_Text.Text = "初始化餐桌类型...";
                        }));

                        Id = UIDate.IS.InitialTableType(value, "initRoom");
                        // Each later step returns an int, and any value below 1 is treated as
                        // failure, which stops the sequence with a message.
                        if (Id < 1)
                        {
                            MessageBox.Show("初始化餐桌类型失败");
                            value = "";
                            return;
                        }

                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Prompt_Text.Text = "初始化餐桌...";
                        }));

                        Id = UIDate.IS.InitialTable(value, "initSeat");
                        if (Id < 1)
                        {
                            MessageBox.Show("初始化餐桌失败");
                            value = "";
                            return;
                        }

                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Prompt_Text.Text = "初始化菜品类型...";
                        }));

                        Id = UIDate.IS.InitialDishesType(value, "initGoods");
                        if (Id < 1)
                        {
                            MessageBox.Show("初始化菜品类型失败");
                            value = "";
                            return;
                        }

                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Prompt_Text.Text = "初始化订单...";
                        }));
                        Id = UIDate.IS.InitiaOrder(value, "orderSearch");
                        if (Id < 1)
                        {
                            MessageBox.Show("初始化订单失败");
                            value = "";
                            return;
                        }
                        // On the UI thread, after all steps succeed: if InspectMtrd is true,
                        // KitDishesWin is shown modally, and ShowDialog blocks until it closes.
                        // Only then does HomeMainWin open and this window close.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            IsLogin = true;
                            if (UIDate.SysuiData.InspectMtrd())
                            {
                                KitDishesWin km = new KitDishesWin();
                                km.Owner = this;
                                km.ShowDialog();
                            }

                            HomeMainWin _main = new HomeMainWin();
                            _main.Show();
                            Close();
                        }));

                        // Runs on the loader thread without waiting for the queued UI work, so
                        // deviceInfo is filled from the chosen host for later crash reports.
                        App.GetMerchantInfo(value);
                    }
                    catch (Exception ex)
                    {
                        // Raises the caught exception again inside a call on the UI thread, so it
                        // surfaces on the dispatcher and not only on this thread.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            throw ex;
                        }));
                    }
                    finally
                    {
                        // Runs after success, after any early return and after an exception. If
                        // login did not complete, it shows the list or manual-entry panel to match
                        // ManualActo, and shows Swt_Bor again in both cases.
                        if (!IsLogin)
                        {
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                if (ManualActo == 1)
                                {
                                    AddressList_ListBox.IsEnabled = true;
                                    if (AddressList_ListBox.SelectedItem != null)
                                    {
                                        Yes_Bor.Visibility = Visibility.Visible;
                                    }

                                    AddressList_ListBox.Visibility = Visibility.Visible;
                                    Prompt_Text.Text = "正在自动扫描智慧点餐系统...";
                                    // Writes the field directly instead of through the setter, so
                                    // restoring the address does not start another loading thread.
                                    _Address = value;
                                }
                                else
                                {
                                    Manual_Bor.Visibility = Visibility.Visible;
                                    AddressList_ListBox.Visibility = Visibility.Collapsed;
                                    Yes_Bor.Visibility = Visibility.Collapsed;
                                    Login_Grid.Visibility = Visibility.Collapsed;
                                }
                                Swt_Bor.Visibility = Visibility.Visible;
                            }));
                        }
                    }
                }));
                dataInitThread.Name = string.Format("初始基础数据");
                dataInitThread.SetApartmentState(ApartmentState.STA);
                // As a background thread it does not keep the process alive once the windows have
                // closed.
                dataInitThread.IsBackground = true;
                dataInitThread.Start();
            }
        }

        public MainWindow()
        {
            InitializeComponent();

            // For example, a work area 1040 high and a Work_Bor 400 high give (1040 - 400) / 2 =
            // 320.
            Cal = (SystemParameters.WorkArea.Height - Work_Bor.Height) / 2;

            // Binding to the window itself exposes Cal and AddressList to the XAML.
            this.DataContext = this;

            this.Loaded += (s1, e1) =>
            {
                // Moves Canvas.Top from 0 to Cal over 3 seconds with an elastic ease-out of 5
                // oscillations and springiness 5. Network discovery starts only after the
                // animation completes.
                DoubleAnimation DoubleAni = new DoubleAnimation(0, Cal, new Duration(TimeSpan.FromSeconds(3)));
                DoubleAni.Completed += (s2, e2) =>
                {
                    OpenMonitor(s2, e2);
                };
                ElasticEase Ela = new ElasticEase();              //弹性缓动
                Ela.EasingMode = EasingMode.EaseOut;
                Ela.Oscillations = 5;
                Ela.Springiness = 5;
                DoubleAni.EasingFunction = Ela;
                Work_Bor.BeginAnimation(Canvas.TopProperty, DoubleAni); //开始动画
            };
        }


        /// <summary>
        /// Starts the UDP listener first. If the saved "IP" setting is non-empty, it hides the list
        /// and assigns Address, which starts loading at once. Otherwise it waits for broadcasts to
        /// fill the list.
        /// </summary>
        private void OpenMonitor(object sender, EventArgs e)
        {
            ReceiveProbe.OpenMonitor(this);
            if (UIDate.SysuiData.GetConfigure("IP") != "")
            {
                AddressList_ListBox.Visibility = Visibility.Collapsed;
                Yes_Bor.Visibility = Visibility.Collapsed;
                Prompt_Text.Text = "正在链接智慧点餐系统...";
                Address = UIDate.SysuiData.GetConfigure("IP");
            }
            else
            {
                Prompt_Text.Text = "正在自动扫描智慧点餐系统...";
            }
        }

        private void AddressList_ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (AddressList_ListBox.SelectedItem != null)
            {
                Yes_Bor.Visibility = Visibility.Visible;
                // The item text ends in "IP:address". Cutting from "IP:" and then dropping 3
                // characters leaves only the address; for "Shop  IP:x", the steps give "IP:x" and
                // then "x".
                Yes_Bor.Uid = AddressList_ListBox.SelectedItem.ToString().Substring(AddressList_ListBox.SelectedItem.ToString().IndexOf("IP:"));
                Yes_Bor.Uid = Yes_Bor.Uid.Substring(3);
            }
        }

        /// <summary>
        /// In manual mode the typed text must parse as an IP address first. Both modes then stop if
        /// IsFreeUser returns true. List mode locks the list, assigns Address and saves it to the
        /// "IP" setting. Manual mode assigns Address without saving it.
        /// </summary>
        private void Yes_Bor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (ManualActo == 2)
            {
                try
                {
                    IPAddress.Parse(Add_Text.Text);
                }
                catch (Exception)
                {
                    MessageBox.Show("不是一个有效的IP地址，请重新输入！");
                    return;
                }
            }

            if (ManualActo == 1)
            {
                if (IsFreeUser(Yes_Bor.Uid))
                {
                    return;
                }
                AddressList_ListBox.IsEnabled = false;
                Yes_Bor.Visibility = Visibility.Collapsed;
                Address = Yes_Bor.Uid;
                // The Address setter returns as soon as its thread starts, so the address is saved
                // before loading has finished or succeeded.
                UIDate.SysuiData.UpdateConfigure("IP", Address);
            }
            else
            {
                if (IsFreeUser(Add_Text.Text))
                {
                    return;
                }
                Address = Add_Text.Text;
                Login_Grid.Visibility = Visibility.Visible;
                Manual_Bor.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Posts an empty body to getMerchantType on port 6380 of the host and reads a list of
        /// booleans. It returns true, and blocks the login with a message, only when the list is
        /// non-empty and its first value is true. Any exception shows an error and returns false,
        /// so the login continues.
        /// </summary>
        private bool IsFreeUser(string ip)
        {
            try
            {
                var url = string.Format("http://{0}:6380//Users/getMerchantType", ip);
                string result = PublicHande.HttpPost(url, "");
                var re = PublicHande.JsonDeserialize<Root<List<bool>>>(result);

                if (re.data.Any() && re.data[0])
                {
                    MessageBox.Show("抱歉！此系统只对付费用户开放。", "提示");
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                MessageBox.Show("访问主机数据库异常", "提示");
                return false;
            }

        }

        /// <summary>
        /// Switches ManualActo between 1 and 2 and swaps the list and manual-entry panels to match.
        /// </summary>
        private void ActoManual(object sender, MouseButtonEventArgs e)
        {
            if (ManualActo == 1)
            {
                Manual_Bor.Visibility = Visibility.Visible;
                AddressList_ListBox.Visibility = Visibility.Collapsed;
                Yes_Bor.Visibility = Visibility.Collapsed;
                Login_Grid.Visibility = Visibility.Collapsed;
                ManualActo = 2;
            }
            else
            {
                Manual_Bor.Visibility = Visibility.Collapsed;
                AddressList_ListBox.Visibility = Visibility.Visible;
                if (AddressList_ListBox.SelectedItem != null)
                {
                    Yes_Bor.Visibility = Visibility.Visible;
                }

                // Login_Grid is shown again here because manual mode hides it.
                Login_Grid.Visibility = Visibility.Visible;
                ManualActo = 1;
            }
        }

        private void Esc_Bor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Environment.Exit(0);
        }

        private void Key_Bor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!Popup_Key.IsOpen)
            {
                Popup_Key.IsOpen = true;
            }
            else
            {
                Popup_Key.IsOpen = false;
            }
        }

        /// <summary>
        /// The keypad's confirm key reuses the confirm handler, which does not read its sender or
        /// event arguments, so passing nulls is enough.
        /// </summary>
        private void SysDigitalKey_YesKey(object sender, object obj)
        {
            Yes_Bor_MouseLeftButtonUp(null, null);
        }
    }
    /// <summary>
    /// Holds the shared UDP socket, the receive thread and a 1500 ms timer. The loop restarts the
    /// timer before each blocking receive, and a packet from the current Address stops it and sets
    /// IsOnline. If the timer elapses instead, IsOnline is cleared.
    /// </summary>
    public static class ReceiveProbe
    {
        private static UdpClient udpcRecv;   //本机发送UDP报文实例
        private static Thread thrRecv;   //接收消息线程
        /// <summary>
        /// Controls both the receive loop and whether OpenMonitor starts or stops the listener.
        /// </summary>
        public static bool IsUdpcRecvStart = false;   //Udp接收器是否启动
        private static System.Timers.Timer timersTimer = new System.Timers.Timer();

        private static void ReceiveMessage(MainWindow _manWin)
        {
            // Receive overwrites this endpoint with each packet's sender.
            IPEndPoint RemoteIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
            while (IsUdpcRecvStart)
            {
                try
                {
                    timersTimer.Start();
                    Byte[] receiveBytes = udpcRecv.Receive(ref RemoteIpEndPoint);
                    if (_manWin.Address == RemoteIpEndPoint.Address.ToString())
                    {
                        timersTimer.Stop();
                        if (!UIDate.IsOnline)
                        {
                            UIDate.IsOnline = true;
                        }
                    }
                    // New hosts are recorded only while no address is chosen. The key check means
                    // each sender is added once, with its payload decoded as UTF-8 plus its IP.
                    if (_manWin.Address == "" && !_manWin.AddressList.ContainsKey(RemoteIpEndPoint.Address.ToString()))
                    {
                        _manWin.AddressList.Add(RemoteIpEndPoint.Address.ToString(),
                                                string.Format("{0}  IP:{1}", Encoding.UTF8.GetString(receiveBytes, 0, receiveBytes.Length), RemoteIpEndPoint.Address.ToString()));
                        _manWin.AddressList_ListBox.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // Clearing ItemsSource first makes the list box re-read the Values
                            // collection, because a Dictionary raises no change notifications.
                            _manWin.AddressList_ListBox.ItemsSource = null;
                            _manWin.AddressList_ListBox.ItemsSource = _manWin.AddressList.Values;
                        }));
                    }
                }
                catch (Exception ex)
                {
                    _manWin.Dispatcher.Invoke(new Action(() =>
                    {
                        throw ex;
                    }));
                }
            }
        }

        /// <summary>
        /// Acts as a toggle. When the listener is stopped, the call binds port 10800 (reusing an
        /// existing client) and starts the receive thread. When it is running, the call aborts the
        /// thread and closes the socket. The timer is enabled with a 1500 ms interval on every
        /// call.
        /// </summary>
        public static void OpenMonitor(MainWindow _manWin)
        {
            timersTimer.Enabled = true;
            timersTimer.Interval = 1500;
            timersTimer.Elapsed += new System.Timers.ElapsedEventHandler(timersTimer_Elapsed);
            ThreadStart ReceiveData = new ThreadStart(() => ReceiveMessage(_manWin));
            if (!IsUdpcRecvStart)
            {
                if (udpcRecv == null)
                {
                    udpcRecv = new UdpClient(10800);
                }
                udpcRecv.EnableBroadcast = true;                          //关键是下面两句代码
                thrRecv = new Thread(ReceiveData);
                IsUdpcRecvStart = true;
                thrRecv.Start();
                Console.WriteLine("UDP监听器已成功启动");
            }
            else
            {
                thrRecv.Abort();
                udpcRecv.Close();
                IsUdpcRecvStart = false;
                Console.WriteLine("UDP监听器已成功关闭");
            }
        }

        /// <summary>
        /// Runs on a timer thread when no packet from the chosen host has stopped the timer in
        /// time, and marks the host offline.
        /// </summary>
        static void timersTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (UIDate.IsOnline)
            {
                UIDate.IsOnline = false;
            }
        }
    }
}
