/*
 * Keeps local order and dish data in step with a remote ordering service and redraws the current
 * page after each change. Socket messages from the configured address and strings pulled by
 * periodic scans both go through JsonDta. JsonDta picks a handler by the message's action, updates
 * stored data through UIDate's services, may open a notice window, and then refreshes on the UI
 * dispatcher. OpenTime loads data once, refreshes and scans, then repeats that every 15 seconds on
 * a DispatcherTimer, with each scan on its own thread. Shared state lives in UIDate, so work
 * started off the UI thread sends window creation and page refresh through
 * Application.Current.Dispatcher.Invoke.
 */
using Kitchen.Model.Table;
using Kitchen.ServiceView.Service;
using Kitchen.View.UI;
using static Kitchen.View.UI.Datas;
using static Kitchen.Win.Command.Com.NotGroupingBackgroundCom;
using Kitchen.Win.Wins;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Kitchen.Win.UIHande
{
    /// <summary>
    /// 应用程序辅助类
    /// </summary>
    public class Sys
    {
        /// <summary>
        /// 扫描锁定
        /// </summary>
        private static readonly object _scanObject = new object();

        #region 扫描时间
        /// <summary>
        /// 累计扫描时间
        /// </summary>
        private static int ScanningDataTime;
        #endregion

        #region 开启服务
        /// <summary>
        /// 开启服务
        /// </summary>
        public static void OpenSocket()
        {
            // Call once: each call adds another handler, and each handler runs JsonDta for the
            // same message.
            Sockets.SocketServer.SocketOrederDishes += (json, clientipe) =>
            {
                // Only messages whose sender string equals UIDate.Address are processed; a message
                // from any other endpoint is dropped without notice.
                if (clientipe == UIDate.Address)
                    JsonDta(json);
            };
            Sockets.SocketServer.Start();

        }
        #endregion

        #region 开启心跳
        /// <summary>
        /// 开启心跳
        /// </summary>
        public static void OpenTime()
        {
            // The first pass runs on the calling thread before the timer exists, so data is loaded
            // and the page drawn without waiting 15 seconds. ScanningData only starts a thread and
            // returns at once.
            GetSourceData();
            RefreshMainPage();
            ScanningData();

            // DispatcherTimer raises Tick on the dispatcher of the thread that created it, so
            // OpenTime must be called from the UI thread for the tick body to run there.
            DispatcherTimer dt = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(15),
            };
            dt.Tick += (s1, e1) =>
            {
                // The tick body runs under _scanObject. The scan thread is only started inside the
                // lock and does not hold it while it works.
                lock (_scanObject)
                {
                    GetSourceData();   //整理数据
                    ScanningData();

                    //开启刷新消息
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(RefreshMainPage));

                    // SysTime is stamped once the refresh is queued, not when it runs. BeginInvoke
                    // at Background priority lets RefreshMainPage run only after this handler
                    // returns.
                    UIDate.SysTime = DateTime.Now;  //重新计数
                }
            };
            dt.Start();
        }
        #endregion

        #region 获取数据源
        /// <summary>
        /// 获取数据源
        /// </summary>
        private static void GetSourceData()
        {
            // The reload order is orders, then their dishes, then checked-dish flags, and only
            // then ArrangementOvertimeData over the reloaded set. The return values of these
            // service calls are not checked here, unlike the init sequence in JsonDta.
            UIDate.IS.InitiaOrder(UIDate.Address, "orderSearch");
            UIDate.IS.InitiaOrderDishes(UIDate.Address, "orderGoodsSearch");
            UIDate.IS.UpdateHasCheckedDishes(UIDate.Address);
            UIDate.SysuiData.ArrangementOvertimeData();
        }
        #endregion

        #region 刷新主页面
        /// <summary>
        /// 刷新主页面
        /// </summary>
        public static void RefreshMainPage()
        {

            #region isKichen_sq变量赋值
            // The count is recomputed on every refresh, whatever page is shown, with
            // UIDate.IsKichenSQL passed to GetOrederDishesCount.
            UIDate.CookingStatusCuont = UIDate.SysuiData.GetOrederDishesCount(UIDate.IsKichenSQL);
            #endregion

            #region 刷新主页
            // Only the page named by NaviPageType is reloaded, and each branch zeros that page's
            // _Count before GetData(false). For any other value, only the count above changes.
            if (UIDate.NaviPageType == NaviPageEnum.Recom)
            {
                Recom._Count = 0;
                Recom.GetData(false);
            }
            else if (UIDate.NaviPageType == NaviPageEnum.Hall)
            {
                ISCooking._Count = 0;
                ISCooking.GetData(false);
            }
            else if (UIDate.NaviPageType == NaviPageEnum.Takeout)
            {
                Take._Count = 0;
                Take.GetData(false);
            }
            #endregion
        }
        #endregion

        #region 报警
        /// <summary>
        /// 报警
        /// </summary>        
        private static void AlarmClockDataFinish()
        {

            // Only the earliest entry is checked, so at most one due alarm is handled per call.
            // For example, with two entries already past, the first is removed and the list is
            // reloaded from GetTimeAlarm.
            if (UIDate.TimeAlarm.Count >= 1)
            {
                if (UIDate.TimeAlarm[0] <= DateTime.Now)
                {
                    UIDate.TimeAlarm.Remove(UIDate.TimeAlarm[0]);

                    // The removal acts on the old list, which is then replaced wholesale by the
                    // list GetTimeAlarm returns.
                    UIDate.TimeAlarm = UIDate.SysuiData.GetTimeAlarm();
                }
            }
        }
        #endregion

        #region 扫描

        #region 扫描数据线程
        /// <summary>
        /// 扫描数据
        /// </summary>
        public static void ScanningData()
        {
            // Each call starts a fresh thread, so scans from separate calls can overlap.
            Thread n = new Thread(() =>
            {
                // Any exception from the DNS lookup, the service call or JsonDta ends this scan
                // quietly; the next tick scans again.
                try
                {
                // When UIDate.IsOnline is false, the thread exits without doing any work.
                if (UIDate.IsOnline)
                {
                    #region 获取IP
                    string sIP = string.Empty;
                    // The loop keeps the last IPv4 (InterNetwork) address in the host's list, not
                    // the first. With no IPv4 address, sIP stays empty and is still sent.
                    IPAddress[] arrIPAddresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                    foreach (IPAddress ip in arrIPAddresses)//遍历IP地址集合
                    {
                        if (ip.AddressFamily.ToString() == "InterNetwork")
                        {
                            sIP = ip.ToString();
                        }
                    }
                    #endregion
                    //线程扫描
                    Root<List<string>> redult = UIDate.IS.GetScanningData(UIDate.Address, "MsgErrorSearch", UIDate.SysuiData.InspectRegisterDeviceID(),sIP);
                    // A null result, or result false, skips processing; otherwise the strings are
                    // applied in list order.
                    if (redult != null && redult.result)
                    {
                        foreach (string sJson in redult.data)
                        {
                            // The first null entry ends the loop, so strings after it in the same
                            // batch are not applied.
                            if (sJson == null)
                                break;
                            JsonDta(sJson);
                        }
                    }
                }
                }
                catch (Exception)
                {
                    // 本次扫描失败，等待下次心跳重新扫描
                }
            });
            // ScanningData returns without waiting for the thread.
            n.Start();
        }
        #endregion

        #region 扫描数据
        /// <summary>
        /// 扫描数据
        /// <param name="state"></param>
        /// </summary>
        public static void ScanDataFunc(Object state)
        {
            #region ForEach扫描
            #region 获取IP
            // Does the same scan as ScanningData but on the caller's thread and without a
            // try/catch, so exceptions from DNS, the service or JsonDta reach the caller.
            if (UIDate.IsOnline)
            {
                string sIP = string.Empty;
                // As in ScanningData, the last IPv4 address in the list is the one sent.
                IPAddress[] arrIPAddresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                foreach (IPAddress ip in arrIPAddresses)//遍历IP地址集合
                {
                    if (ip.AddressFamily.ToString() == "InterNetwork")
                    {
                        sIP = ip.ToString();
                    }
                }
                #endregion
                Root<List<string>> redult = UIDate.IS.GetScanningData(UIDate.Address, "MsgErrorSearch", UIDate.SysuiData.InspectRegisterDeviceID(), sIP);
                if (redult != null && redult.result)
                {
                    foreach (string sJson in redult.data)
                    {
                        // The first null entry stops this batch.
                        if (sJson == null)
                            break;
                        JsonDta(sJson);
                    }
                }
            }
            #endregion
        }
        #endregion

        #region 处理Json
        /// <summary>
        /// 处理Json 
        /// </summary>        
        private static void JsonDta(string obj)
        {
            #region 序列化Json
            // An empty message returns here and also skips the refresh at the end.
            if (obj == "") return;
            // This first pass reads only the envelope's action. Each case below deserializes the
            // same text again with the data type it expects.
            var pr = PublicHande.JsonDeserialize<SockeMode<object>>(obj);
            if (pr == null)
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    throw new Exception(String.Format("Socket - Json 错误：{0}", obj));
                }));
            // At most one case sets noWin, inside a synchronous Dispatcher.Invoke, so it is
            // assigned before the switch ends and is shown after it.
            NoticeWin noWin = null;   //新菜品提示窗口
            #endregion

            // Matching is case-insensitive through ToLower, so "Add" and "ADD" both take the add
            // branch. An action matching no case falls through straight to the refresh.
            switch (pr.action.ToLower())
            {
                #region 加菜
                case "add":
                    var newSesdishes = PublicHande.JsonDeserialize<SockeMode<SocketOrder>>(obj);
                    // A return below 1 counts as failure and throws, which skips the notice and
                    // the refresh; on the scan thread that throw is caught there.
                    if (InterfaceService.it.SetOrderDishes(newSesdishes.data.COrderGoods) < 1)
                        throw new Exception(String.Format("加菜到指定订单错误！"));
                    // The notice opens only when IsKichen equals "0"; for other values the dishes
                    // are stored without a window.
                    if (UIDate.IsKichen == "0")
                    {
                        //开启通知窗口
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                // Action codes 1 (add), 2 (order) and 4 (qi_cai) tag which case
                                // produced the window.
                                noWin = new NoticeWin { NoticeText = "收到新菜品 - 【加菜】", Json = obj, Action = 1 };
                            }));
                    }
                    break;
                #endregion

                #region 订单
                case "order":
                    var newOrdeDishes = PublicHande.JsonDeserialize<SockeMode<SocketOrder>>(obj);
                    // The single order is wrapped in a list for SetOrder, whose result is not
                    // checked, before its dishes are stored.
                    List<MOrder> orders = new List<MOrder> { newOrdeDishes.data.COrder };
                    InterfaceService.it.SetOrder(orders);
                    if (InterfaceService.it.SetOrderDishes(newOrdeDishes.data.COrderGoods) < 1)
                        throw new Exception("新订单接收错误！");
                    if (UIDate.IsKichen == "0")
                    {

                        //开启通知窗口
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                string sText = "收到新堂食订单";
                                // Order type "c_takeaway" switches to the takeout text; any other
                                // type keeps the dine-in text.
                                if(newOrdeDishes.data.COrder.COrder_order_type == "c_takeaway")
                                {
                                    sText = "收到新外卖订单";
                                }
                                noWin = new NoticeWin { NoticeText = sText, Json = obj, Action = 2 };
                            }));
                    }
                    break;
                #endregion

                #region 催菜
                case "hurry_dishes":
                    var cuiCai = PublicHande.JsonDeserialize<SockeMode<List<string>>>(obj);
                    // Each id gets service state "2". The first id whose update returns below 1
                    // throws, so earlier ids stay updated and NewsCount is unchanged.
                    foreach (string CIDs in cuiCai.data)
                    {
                        #region 修改菜品状态
                        //修改菜品状态
                        if (UIDate.PutDishesData.UpdateDishesServiceState(CIDs, "2") < 1)
                            throw new Exception(String.Format("更新菜品服务状态错误！"));
                        #endregion
                    }
                    // NewsCount rises by one per message, not per dish id.
                    UIDate.NewsCount++;
                    break;
                #endregion

                #region 起菜
                case "qi_cai":
                    var qiCai = PublicHande.JsonDeserialize<SockeMode<List<string>>>(obj);
                    // Same per-id update as hurry_dishes but with state "1". Unlike add and order,
                    // the notice here opens whatever IsKichen holds.
                    foreach (string CIDs in qiCai.data)
                    {
                        #region 修改菜品状态
                        //修改菜品状态
                        if (UIDate.PutDishesData.UpdateDishesServiceState(CIDs, "1") < 1)
                            throw new Exception(String.Format("更新菜品服务状态错误！"));
                        #endregion
                    }
                    //开启通知窗口
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            noWin = new NoticeWin { NoticeText = "菜品状态 - 【起菜】", Json = obj, Action = 4 };
                        }));
                    break;
                #endregion

                #region 退菜
                case "sub":
                    var returnsin = PublicHande.JsonDeserialize<SockeMode<List<MRetreatFood>>>(obj);
                    // A num of 0 deletes the dish; any other value replaces its measure, e.g. a
                    // num converting to 1.5 sets the measure to 1.5.
                    foreach (MRetreatFood retreatFood in returnsin.data)
                    {
                        //减菜
                        if (Convert.ToDouble(retreatFood.num) == 0)
                            UIDate.SysuiData.DeleteDishes(retreatFood.id);
                        else
                            UIDate.SysuiData.UpdateDishesMeasure(retreatFood.id, Convert.ToDouble(retreatFood.num));
                    }
                    break;
                #endregion

                #region 超时设置
                case "softconfigsave":
                    var softConfig = PublicHande.JsonDeserialize<SockeMode<SoftConfig>>(obj);
                    // If any of the four timing fields is null, the method shows a message and
                    // returns, so no settings change and the final refresh is skipped.
                    if (softConfig.data.time_alter == null || softConfig.data.time_alter_seat_order == null
                        || softConfig.data.time_interval == null || softConfig.data.time_total == null)
                    {
                        MessageBox.Show("接收到的传菜配置信息错误！\r\n请联系管理员");
                        return;
                    }
                    //开启提示等待，清除数据
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // The prompt opens before the settings change and the data is cleared; the
                        // completion prompt follows only if every step below succeeds.
                        HomeMainWin.homeMainWin.OpenPrompt("点餐系统超时设置已重新设定，请稍后，正在重新整理数据");
                    }));

                    //更新设置
                    UIDate.SysuiData.UpdateConfigure(softConfig.data);

                    //清除数据
                    UIDate.IS.ClearData();

                    #region 重新初始化
                    int bRelust = 0;

                    #region 重新注册系统
                    bRelust = 0;
                    // Registration comes first. A return of 0 or -1 stops with a message, and any
                    // other value becomes BusinessType, e.g. 2 gives "2". A stop at any step here
                    // or below leaves local data cleared.
                    bRelust = UIDate.IS.Register(UIDate.Address, "register", UIDate.SysuiData.InspectRegisterDeviceID());
                    if (bRelust == 0)
                    {
                        MessageBox.Show("注册传菜系统失败");
                        return;
                    }

                    if (bRelust == -1)
                    {
                        MessageBox.Show("分析点餐系统模式错误");
                        return;
                    }

                    //赋值业务类型
                    UIDate.BusinessType = bRelust.ToString();

                    #endregion

                    #region 重新初始化餐桌类型
                    // Each later step runs only if the one before succeeded, and each must return
                    // at least 1. The order is table types, tables, dish types, orders, then order
                    // dishes.
                    bRelust = UIDate.IS.InitialTableType(UIDate.Address, "initRoom");
                    if (bRelust < 1)
                    {
                        MessageBox.Show("初始化餐桌类型失败");
                        return;
                    }
                    #endregion

                    #region 重新初始化餐桌
                    bRelust = UIDate.IS.InitialTable(UIDate.Address, "initSeat");
                    if (bRelust < 1)
                    {
                        MessageBox.Show("初始化餐桌失败");
                        return;
                    }
                    #endregion

                    #region 重新初始化菜品类型
                    bRelust = UIDate.IS.InitialDishesType(UIDate.Address, "initGoods");
                    if (bRelust < 1)
                    {
                        MessageBox.Show("初始化菜品类型失败");
                        return;
                    }
                    #endregion

                    #region 重新初始化订单
                    bRelust = UIDate.IS.InitiaOrder(UIDate.Address, "orderSearch");
                    if (bRelust < 1)
                    {
                        MessageBox.Show("初始化订单失败");
                        return;
                    }
                    #endregion

                    #region 重新初始化订单菜品
                    bRelust = UIDate.IS.InitiaOrderDishes(UIDate.Address, "orderGoodsSearch");
                    if (bRelust < 1)
                    {
                        MessageBox.Show("初始化订单菜品失败");
                        return;
                    }
                    #endregion

                    //整理数据
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // Derived data is rebuilt on the UI thread after all loads. The selected
                        // page is then set to UIDate.NCP before the completion prompt.
                        UIDate.CookingStatusCuont = UIDate.SysuiData.GetOrederDishesCount(UIDate.IsKichenSQL);
                        UIDate.SysuiData.ArrangementOvertimeData();

                        UIDate.HomeMainWinSelectedPage = UIDate.NCP;

                        HomeMainWin.homeMainWin.OpenPrompt("数据整理完成");
                    }));
                    #endregion

                    // After this break, the shared refresh below runs ArrangementOvertimeData once
                    // more and redraws the page.
                    break;
                #endregion

                #region 厨部分类
                case "kitchen_sort":
                    var kitchenSorts = PublicHande.JsonDeserialize<SockeMode<List<MDishesType>>>(obj);

                    foreach (var kitchen in kitchenSorts.data)
                    {
                        // Category_sort is passed in its string form.
                        UIDate.SysuiData.UpdateDishesTypeSort(kitchen.id, kitchen.Category_sort.ToString());
                    }
                    break;
                #endregion

                #region 转菜
                case "switchgoods":
                    var switchDishes = PublicHande.JsonDeserialize<SockeMode<SwitchGoods>>(obj);

                    // Moves one dish to another order, by the two ids in the message.
                    UIDate.SysuiData.UpdateDishesOreder(switchDishes.data.COrderGood_id, switchDishes.data.order_id);
                    break;
                #endregion

                #region 转餐位
                case "switchseat":
                    var switchSeat = PublicHande.JsonDeserialize<SockeMode<SwitchSeat>>(obj);

                    // Moves the order to the seat id given in the message.
                    UIDate.SysuiData.UpdateOrderTable(switchSeat.data.order_id, switchSeat.data.seat_id);
                    break;
                #endregion

                #region 更改过厨
                case "updatekitchenstatus":
                    var kitchenStatus = PublicHande.JsonDeserialize<SockeMode<MDish>>(obj);

                    // Overwrites the dish's kitchen status with the value carried in the message.
                    UIDate.SysuiData.UpdateDishesState(kitchenStatus.data.id, kitchenStatus.data.COrderGood_dish_kitchen_status);
                    break;
                #endregion

                #region 改称重
                case "changeweight":
                    var dishWeight = PublicHande.JsonDeserialize<SockeMode<MDishWeight>>(obj);
                    // Overwrites the dish's weight with the value carried in the message.
                    UIDate.SysuiData.UpdateDishWeight(dishWeight.data.id, dishWeight.data.weight);
                    break;
                #endregion
            }

            //回调
            if (noWin != null)
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // The handler acts only on code 3: it reads Json as a list of ids and opens a
                    // news window with them, or does nothing if deserialization yields null.
                    noWin.OpenNotice += (Action, Json) =>
                    {
                        switch (Action)
                        {
                            case 3:  // 超时催菜
                                var cuiCaiIn = PublicHande.JsonDeserialize<SockeMode<List<string>>>(Json);
                                if (cuiCaiIn == null) return;
                                OpenNewsWind.Open(HomeMainWin.homeMainWin, cuiCaiIn.data, "[u][b][size=16]催菜[/size][/b][/u]", "");
                                break;
                        }
                    };
                    // Show is non-modal, so JsonDta goes on to the refresh without waiting for the
                    // window to close.
                    noWin.Show();
                }));

            //刷新数据
            Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // Every message that gets through the switch without throwing or returning
                    // ends here, rebuilding derived data and redrawing the current page on the UI
                    // thread.
                    UIDate.SysuiData.ArrangementOvertimeData();
                    RefreshMainPage();
                }));

        }
        #endregion

        #endregion
    }
}
