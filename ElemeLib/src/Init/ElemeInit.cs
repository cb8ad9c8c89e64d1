/*
 * Loads the restaurant's third-party takeout settings from the server on a background thread and
 * publishes them on a Prism event. The subscriber to that event builds the Eleme API client and
 * reconciles a local JSON file that maps Eleme food IDs to local IDs. It then picks one of two
 * modes: one starts a 10-second poll for new order IDs, the other stops it. Polled IDs, and IDs
 * from the public push subscriptions, flow to one handler that removes duplicates, fetches order
 * details and republishes them. OnElemeNewOrders then saves each order locally and may confirm it
 * on both sides. Init must run before any mode switch, because the timer it creates is used there;
 * shared settings live in the ElemeConfigHelper and SystemValue statics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.Config;
using System.ComponentModel.Composition;
using ElemeLib.ElemeInterfaces;
using System.Timers;
using LorveZo.Tool.TraceManager;
using ElemeLib.Models;
using ElemeLib.Models.Enums;
using System.IO;
using Newtonsoft.Json;
using ElemeLib.Models.RspModels;
using OrderDetail = ElemeLib.Models.OrderDetail;
using LorveZo.DataTransportObject.Hall.TakeAway;
using LorveZo.DataTransportObject.Hall;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.Settings.Takeout;
using DtoMapDtoModel;
using ElemeLib.Tools.JsonConvertTool;
using LorveZo.DataTransportObject.UrlPath;
using Microsoft.Practices.Prism.Events;
using LorveZo.DataTransportObject.OrderManagementModel;
using Newtonsoft.Json.Linq;
using System.Collections;
using LorveZo.Tool;
using MiviDor.Speech;
using System.Runtime.Serialization.Json;


namespace ElemeLib.Init
{
    [Export]
    public class ElemeInit
    {


        /// <summary>
        /// The value is in milliseconds for System.Timers.Timer, so a poll runs every 10 seconds.
        /// </summary>
        private const int NEWORDERS_POLLING_INTERVAL = 10000;
        /// <summary>
        /// 轮询Timer
        /// </summary>
        private System.Timers.Timer _elemeTimer;
        /// <summary>
        /// Every exchange with other components goes through Prism events on this aggregator, both
        /// the subscriptions made here and the messages sent to the client UI.
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// restaurant_is_open过滤次数
        /// </summary>
        private int _mRefreshIsOpen = 6;
        /// <summary>
        /// 主动取单订单缓存
        /// </summary>
        private List<string> _tmpOrderIds = new List<string>();
        /// <summary>
        /// 第三方接单订阅是否已添加
        /// </summary>
        private bool _thirdpartTakeoutInited = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventAggregator"></param>
        [ImportingConstructor]
        public ElemeInit(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// 初始化
        /// </summary>      
        public void Init()
        {
            // The timer is created here but not started; Elapsed is attached and the timer started
            // only in SwitchToSolbevioMode.
            _elemeTimer = new System.Timers.Timer(NEWORDERS_POLLING_INTERVAL);
            //启动获取饿了么配置信息线程
            Thread getElemeMapsThread = new Thread(GetElemeMapRelations);
            // A background thread does not keep the process alive at shutdown.
            getElemeMapsThread.IsBackground = true;
            // Init returns at once; the settings fetch, the subscriptions and the mode choice all
            // happen later on this thread.
            getElemeMapsThread.Start();

        }
        /// <summary>
        /// 获取饿了么配置信息和菜品的映射信息
        /// </summary>
        private void GetElemeMapRelations()
        {
            //订阅获取饿了么配置信息事件
            SubscribeElemeConfig();
            //初始化获取饿了么配置信息
            InitElemeConfig();
        }

        //初始化获取饿了么配置信息
        private void InitElemeConfig()
        {
            // A synchronous HTTP call that returns null on request failure, or when the key, the
            // secret or a positive restaurant_Id is missing.
            TakeOutThirdPartSetting elemeConfig = GetElemeConfig();
            // A null result is published so that the subscriber turns Eleme ordering mode off.
            if (elemeConfig != null)
            {
                //配置主机信息 为空或者为0则表示非主机配置的
                if (!elemeConfig.tp_restaurant_id.Equals(SystemValue.MasterId))
                {
                    // Settings belonging to a host other than SystemValue.MasterId are treated
                    // like missing settings: publishing null disables Eleme ordering here.
                    _eventAggregator.GetEvent<PassElemeConfigEvent>().Publish(null);
                }
                else
                {
                    // Repeats the test in GetElemeConfig; if it failed, nothing would be published
                    // and no mode would be chosen.
                    if (!string.IsNullOrEmpty(elemeConfig.consumer_key) &&
                             !string.IsNullOrEmpty(elemeConfig.consumer_secret) &&
                                 elemeConfig.restaurant_Id > 0)
                    {
                        // Copies the settings into the DTO the subscriber expects; NeedShowOrders
                        // set to true makes whichever mode is chosen ask the client to show the
                        // order view.
                        TakeoutSettingsDTO _currentElemeConfig = new TakeoutSettingsDTO();
                        _currentElemeConfig.Consumer_key = elemeConfig.consumer_key;
                        _currentElemeConfig.Consumer_secret = elemeConfig.consumer_secret;
                        _currentElemeConfig.Restaurant_Id = elemeConfig.restaurant_Id;
                        _currentElemeConfig.Tp_restaurant_id = elemeConfig.tp_restaurant_id;
                        _currentElemeConfig.UpdateTime = elemeConfig.updateTime;
                        _currentElemeConfig.Id = elemeConfig.id;
                        _currentElemeConfig.NeedShowOrders = true;
                        _eventAggregator.GetEvent<PassElemeConfigEvent>().Publish(_currentElemeConfig);
                    }
                }
            }
            else
            {
                // A null model makes the subscriber clear both IsInElemeOrderingMode and
                // IsElemeConfiged.
                _eventAggregator.GetEvent<PassElemeConfigEvent>().Publish(null);
            }
        }
        /// <summary>
        /// 订阅获取饿了么配置信息事件
        /// </summary>
        private void SubscribeElemeConfig()
        {
            //订阅饿了么配置信息
            _eventAggregator.GetEvent<PassElemeConfigEvent>().Subscribe(model =>
                {
                    // Any exception from the API calls, the file access or the JSON parsing ends
                    // this handler before a mode is chosen.
                    try
                    {
                        // Null means no usable settings: both flags are cleared and no client is
                        // created.
                        if (model == null)
                        {
                            ConfigManager.Instance.Config.IsInElemeOrderingMode = false;
                            SystemValue.IsElemeConfiged = false;
                            return;
                        }
                        // These statics are read by other components to know whether Eleme is
                        // configured.
                        SystemValue.TakeoutSetting = model;
                        SystemValue.IsElemeConfiged = true;
                        // A new client replaces any earlier one each time settings are published,
                        // and every later API call in this class goes through
                        // ElemeConfigHelper.elemeFuncs.
                        ElemeConfigHelper.elemeFuncs = new ElemFuncs(model.Restaurant_Id, model.Tp_restaurant_id, model.Consumer_key, model.Consumer_secret);
                        //初始化获取菜品映射信息
                        ElemeConfigHelper.elemeFuncs.GetCategoriesAndFoods();
                        //将所有的饿了么菜品都放入到一个List
                        List<Food> allElemeFoods = new List<Food>();
                        // Flattens the categories held in ElemeConfigHelper.AllElemeCategories,
                        // read after GetCategoriesAndFoods, into one food list.
                        foreach (var category in ElemeConfigHelper.AllElemeCategories)
                        {
                            allElemeFoods.AddRange(category.FoodInfos);
                        }
                        // The file sits in the application base directory and holds a JSON array
                        // of ElemeBriefMap entries pairing ElemeId with LocalId.
                        string mapFilePath = AppDomain.CurrentDomain.BaseDirectory + "ElemeMappings.txt";
                        string mappingContent = "";
                        //判定本地菜品映射信息文件是否存在                        
                        if (File.Exists(mapFilePath))
                        {
                            // FileMode.Open only runs on this branch, where the file is known to
                            // exist.
                            using (FileStream fs = new FileStream(mapFilePath, FileMode.Open))
                            {
                                mappingContent = new StreamReader(fs).ReadToEnd();
                            }
                            //将映射文件内容转换为映射列表
                            var elemeMappings = JsonConvert.DeserializeObject<List<ElemeBriefMap>>(mappingContent);
                            // Newtonsoft returns null for an empty file, such as one created and
                            // never written, so an empty list is used instead.
                            if (elemeMappings == null)
                            {
                                elemeMappings = new List<ElemeBriefMap>();
                            }
                            // Foods missing from the file are added only to the in-memory list;
                            // this branch does not write the file back.
                            int newAddCount = 0;
                            //若有某个菜品不在映射信息里，则将该菜品信息 放入到该List
                            foreach (var food in allElemeFoods)
                            {
                                // Matching is by ElemeId, so existing entries keep their LocalId.
                                // Example: file [{ElemeId A, LocalId "x"}] and foods A, B give
                                // [{A,"x"},{B,""}] with newAddCount 1.
                                if (!elemeMappings.Exists(it => it.ElemeId == food.Food_id))
                                {
                                    elemeMappings.Add(new ElemeBriefMap() { LocalId = "", ElemeId = food.Food_id });
                                    newAddCount++;
                                }
                            }
                            //放入最新的全局饿了么映射信息
                            ElemeConfigHelper.ElemeBriefMaps.Clear();
                            // Clearing first replaces the global mapping list rather than
                            // appending to it.
                            ElemeConfigHelper.ElemeBriefMaps.AddRange(elemeMappings);
                        }
                        else
                        {
                            //若映射文件一开始不存在，则创建该映射文件并初始化该文件
                            File.Create(mapFilePath).Close();
                            //将饿了么所有的菜品映射信息
                            //转换为简要映射关系的List
                            List<ElemeBriefMap> elemeMappings = new List<ElemeBriefMap>();
                            // Every food starts with an empty LocalId, so a new file alone never
                            // puts the process into the polling mode below.
                            allElemeFoods.ForEach(it =>
                            {
                                elemeMappings.Add(new ElemeBriefMap
                                {
                                    LocalId = "",
                                    ElemeId = it.Food_id
                                });
                            });
                            //将简要映射List转化为JSON字符串
                            string jsonContent = JsonConvert.SerializeObject(elemeMappings);
                            // The StreamWriter overwrites the empty file just created with the
                            // JSON array.
                            using (StreamWriter sw = new StreamWriter(mapFilePath))
                            {
                                sw.Write(jsonContent);
                                sw.Flush();
                            }
                            ElemeConfigHelper.ElemeBriefMaps.AddRange(elemeMappings);
                        }
                        //判定是否所有LocalId都有映射关系，若没有则用原来的本地模式
                        bool notAllMapingsDefined = false;
                        // The flag is true only when the list has entries and none of them has an
                        // empty LocalId, so an empty list gives false. Example: two entries, one
                        // with LocalId "" gives false and SwitchToElemeMode is used.
                        if (ElemeConfigHelper.ElemeBriefMaps.Any() && !ElemeConfigHelper.ElemeBriefMaps.Any(
                            it => string.IsNullOrEmpty(it.LocalId)))
                        {
                            notAllMapingsDefined = true;
                        }
                        // .Value throws if IsInElemeOrderingMode is null; the catch below logs
                        // that. SwitchToSolbevioMode is chosen only when the flag is set and every
                        // food is mapped.
                        if (ConfigManager.Instance.Config.IsInElemeOrderingMode.Value && notAllMapingsDefined)//饿了么模式并且所有映射关系都已定义
                        {
                            SwitchToSolbevioMode(model.NeedShowOrders);
                        }
                        else
                        {
                            SwitchToElemeMode(model.NeedShowOrders);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The failure is only logged: no mode switch runs, and a client created
                        // earlier in this handler stays in place.
                        SysLogsManager.Instance.AddLogs("ArtMainViewModel订阅饿了么配置信息发生异常：" + ex.Message);
                    }
                });
            //订阅订单模式变化
            _eventAggregator.GetEvent<PassOrderModeChangedEvent>().Subscribe(model =>
                {
                    // Value 2 stops polling and value 1 starts it; any other value is ignored.
                    // Both paths ask the client to show the order view.
                    if (model == 2)
                    {
                        SwitchToElemeMode(true);
                    }
                    else if (model == 1)
                    {
                        //切换到外卖新版
                        SwitchToSolbevioMode(true);
                    }
                });

        }

        /// <summary>
        /// Sets the order mode and the restaurant status on Eleme, then adds the order
        /// subscriptions once, refreshes local orders and starts polling. The error outputs of both
        /// API calls are not checked.
        /// </summary>
        private void SwitchToSolbevioMode(bool needShowOrders = false)
        {
            string mErrMsg;
            // The restaurant ID comes from ElemeConfigHelper, not from the model passed to the
            // settings subscriber.
            ElemeConfigHelper.elemeFuncs.UpdateOrderMode(ElemeConfigHelper.restaurant_id, OrderModes.OpenPlatform, out mErrMsg);
            ElemeConfigHelper.elemeFuncs.UpdateRestaurantStatus(ElemeConfigHelper.restaurant_id, 1, out mErrMsg);
            //初始化订单
            InitThirdpartTakeout();
            //刷新本地订单
            _eventAggregator.GetEvent<PassLocalOrdersEvent>().Publish(true);
            // Publishing zero resets the unchecked-order count shown by the subscribers.
            _eventAggregator.GetEvent<PassElemeUncheckedCountEvent>().Publish(0);
            // Removing the handler before adding it keeps exactly one Timer_TimesUp attached,
            // however often this mode is entered.
            _elemeTimer.Elapsed -= Timer_TimesUp;
            _elemeTimer.Elapsed += Timer_TimesUp;
            // With AutoReset set, Elapsed repeats every interval until StopTimer runs. Polling
            // only does work if IsInElemeOrderingMode is true, and this method does not set it.
            _elemeTimer.AutoReset = true;
            // InitThirdpartTakeout adds its subscriptions only on the first call to this method.
            StartTimer();
            // Asks the client to show the Eleme order view through a string message.
            if (needShowOrders)
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowElemeOrders"));
            }
        }


        /// <summary>
        /// 切换到本地接单
        /// </summary>
        private void SwitchToElemeMode(bool needShowOrders = false)
        {
            // Clears the flag that Timer_TimesUp checks and stops the timer. Subscriptions added
            // by InitThirdpartTakeout are not removed, so pushed order IDs are still handled.
            ConfigManager.Instance.Config.IsInElemeOrderingMode = false;
            StopTimer();
            if (needShowOrders)
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                    new WpfClientMessageEventArg("ShowElemeOrders"));
            }
        }


        private void StartTimer()
        {
            // Setting Enabled and calling Start both start the timer; calling them on a running
            // timer leaves it running.
            _elemeTimer.Enabled = true;
            _elemeTimer.Start();
        }
        /// <summary>
        /// No SynchronizingObject is set, so Elapsed runs on a thread-pool thread. A tick that
        /// takes longer than 10 seconds can overlap the next one, and every downstream subscriber
        /// runs on that thread.
        /// </summary>
        private void Timer_TimesUp(object sender, ElapsedEventArgs e)
        {
            // Ticks return at once while ordering mode is off; the countdown below is not
            // decremented then.
            if (!ConfigManager.Instance.Config.IsInElemeOrderingMode.Value)
            {
                return;
            }
            // New order IDs are fetched on every active tick, before the open-status check.
            var orderIds = ElemeConfigHelper.elemeFuncs.GetNewOrderIds(ElemeConfigHelper.restaurant_id);
            // A countdown from 6: ticks one to five leave it at 5 down to 1, and the sixth reaches
            // 0. That tick checks whether the restaurant is open and reopens it if not, then
            // resets the count, so the check runs about every 60 seconds.
            if (--_mRefreshIsOpen == 0)
            {
                var restaurant = ElemeConfigHelper.elemeFuncs.GetRestaurantInfo(ElemeConfigHelper.restaurant_id);
                if (restaurant != null && !restaurant.Is_open)
                {
                    string mErrMsg;
                    ElemeConfigHelper.elemeFuncs.UpdateRestaurantStatus(ElemeConfigHelper.restaurant_id, 1, out mErrMsg);
                }
                _mRefreshIsOpen = 6;
            }
            // Polled IDs carry no push task, so the empty string is used as the task_id key that
            // RecvElemeOrders reads.
            if (orderIds != null && orderIds.Count > 0)
            {
                IDictionary dic = new Dictionary<string, List<string>>();
                dic.Add("", orderIds);
                _eventAggregator.GetEvent<PassElemeNewOrderIdsEvent>().Publish(dic);
            }
        }

        /// <summary>
        /// Only the first call subscribes. Prism event subscriptions keep the earlier handlers, so
        /// later calls return without subscribing again.
        /// </summary>
        private void InitThirdpartTakeout()
        {
            // Prism keeps every subscription, so without this guard each mode switch would add
            // duplicate order handlers.
            if (_thirdpartTakeoutInited)
                return;
            _thirdpartTakeoutInited = true;
            //订阅新订单
            RecvElemeOrders();
            //订阅第三方接单操作
            SubscribeElemeOrders();
        }
        /// <summary>
        /// 订阅第三方接单操作
        /// </summary>
        private void SubscribeElemeOrders()
        {
            // OnElemeNewOrders receives the detail batches that RecvElemeOrders publishes.
            _eventAggregator.GetEvent<PassElemeNewOrdersEvent>().Subscribe(OnElemeNewOrders);
        }

        /// <summary>
        /// 第三方客户端触发接单动作
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <returns></returns>
        private bool AcceptOrder(string orderID)
        {
            //1-服务器修改
            RequestOrderInformationDTO _mRequestOrderInformation = new RequestOrderInformationDTO();
            // Sends the local order ID, with fixed ActiveArr and IsPrint values, as JSON to the
            // takeaway-activation endpoint.
            _mRequestOrderInformation.ActiveArr = "2";
            _mRequestOrderInformation.ID = orderID;
            _mRequestOrderInformation.IsPrint = 1;
            string postClientData = SingleJsonConvertHelper.Instance.ConvertToString(_mRequestOrderInformation);
            // The request is synchronous and blocks the thread that published the order event.
            JObject jsonResponse = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleOnChangeTakeawayActiveClick, postClientData);
            string mErrMsgState;
            // On success, printing is triggered and true is returned; on failure, the server
            // message is logged and false is returned. OnElemeNewOrders ignores the result.
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(jsonResponse, out mErrMsgState))
            {
                //激发自动打印（因为默认设置了自动打印外卖订单功能）
                _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                return true;
            }
            else
            {
                SysLogsManager.Instance.AddLogs(mErrMsgState);
                return false;
            }
        }

        /// <summary>
        /// Both polled IDs and pushed IDs arrive here. Each ID is fetched successfully at most once
        /// per process because of _tmpOrderIds.
        /// </summary>
        private void RecvElemeOrders()
        {
            //订阅新订单信息
            _eventAggregator.GetEvent<PassElemeNewOrderIdsEvent>().Subscribe(model =>
            {
                // An exception stops the rest of the batch; IDs fetched before it stay recorded in
                // _tmpOrderIds.
                try
                {
                    // Only the first dictionary entry is used: its key becomes task_id and its
                    // value the ID list. A null model makes the loop throw, which the catch logs.
                    IDictionary dic = model as IDictionary;
                    List<string> newOrderIds = null;
                    string task_id = string.Empty;
                    foreach (var key in dic.Keys)
                    {
                        task_id = (string)key;
                        newOrderIds = dic[key] as List<string>;
                        break;
                    }
                    if (newOrderIds != null && newOrderIds.Count > 0)
                    {
                        List<Order> orderDetails = new List<Order>();
                        foreach (var id in newOrderIds)
                        {
                            //判断需要获取的订单ID是否已存在
                            if (_tmpOrderIds.Contains(id))
                                continue;

                            // The ID is recorded before the detail fetch and released again if the
                            // fetch fails, so only a failed parse is not retried.
                            _tmpOrderIds.Add(id);
                            long order_id = -1;
                            if (long.TryParse(id, out order_id))
                            {
                                Order _order = null;
                                try
                                {
                                    // The second argument is passed as it stands; the order ID has
                                    // already been parsed from its string form.
                                    _order = ElemeConfigHelper.elemeFuncs.GetOrderDetail(order_id, 1);
                                }
                                finally
                                {
                                    // The finally block runs even when GetOrderDetail throws, so
                                    // the ID is released before the outer catch logs the error.
                                    if (_order == null)
                                        _tmpOrderIds.Remove(id);
                                }
                                // Orders for a different tp_restaurant_id are dropped, but their
                                // ID stays recorded, so they are not fetched again.
                                if ((_order != null) && _order.Tp_restaurant_id.Equals(ElemeConfigHelper.tp_restaurant_id))
                                {
                                    orderDetails.Add(_order);
                                }
                            }
                        }
                        if (orderDetails.Count > 0)
                        {
                            // The batch is republished under the same task_id, so the server-side
                            // save can relate it to the push that produced it.
                            IDictionary _dic = new Dictionary<string, List<Order>>();
                            _dic.Add(task_id, orderDetails);
                            // Prism's default subscription runs the handler on the publisher's
                            // thread, so OnElemeNewOrders runs inside this handler.
                            _eventAggregator.GetEvent<PassElemeNewOrdersEvent>().Publish(_dic);
                        }
                    }
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("订阅并处理新订单ID发生异常：{0}", ex.Message));
                }
            });
        }

        private TakeOutThirdPartSetting GetElemeConfig()
        {
            // The request is sent with an empty body.
            JObject jsonResponse = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.GetThirdPartConfig, "");
            ElemeSettings model;
            string mErrMsg;
            // The helper reports request success and fills both the typed model and an error
            // message.
            bool isHttpSucceed = SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jsonResponse, out model, out mErrMsg);
            if (!isHttpSucceed || model == null || model.TakeOutThirdPartSetting == null)
            {
                // Shows the error message to the user, then returns null so that Eleme mode is
                // disabled.
                HttpBaseHelper.Instance.ShowMessage(mErrMsg, "提示");
                return null;
            }
            // A null or empty consumer_key or consumer_secret gives null.
            if (!string.IsNullOrEmpty(model.TakeOutThirdPartSetting.consumer_key) && !string.IsNullOrEmpty(model.TakeOutThirdPartSetting.consumer_secret) && model.TakeOutThirdPartSetting.restaurant_Id > 0)
            {
                return model.TakeOutThirdPartSetting;
            }
            return null;
        }

        private void StopTimer()
        {
            _elemeTimer.Stop();
        }

        #region 通用推送功能

        /// <summary>
        /// 订阅处理饿了么通用推送事件
        /// </summary>
        public void SubscribeGeneralPush()
        {
            //订阅饿了么推送事件 通用推送
            _eventAggregator.GetEvent<PassGeneralPushEvent>().Subscribe(model =>
            {
                // Only a Dictionary<string, string> is handled. Its first pair gives the push task
                // ID as the key and the raw push JSON as the value.
                if (model != null && model is Dictionary<string, string>)
                {
                    Dictionary<string, string> dic = (Dictionary<string, string>)model;
                    if (dic.Keys.Count <= 0)
                    {
                        return;
                    }
                    string jsonStr = string.Empty;
                    string task_id = string.Empty;
                    foreach (var pair in dic)
                    {
                        task_id = pair.Key;
                        jsonStr = pair.Value;
                        break;
                    }
                    // The JSON is parsed twice: first as GeneralPush to read Push_action, then as
                    // the action's own type.
                    GeneralPush generalPush = JsonConvert.DeserializeObject<GeneralPush>(jsonStr);
                    if (generalPush != null)
                    {
                        // Only new orders and status updates are forwarded; refunds, deliveries
                        // and unknown action codes are ignored.
                        switch ((ElemePushActions)generalPush.Push_action)
                        {
                            case ElemePushActions.new_order:
                                // Each forwarded model is given the task ID so that later steps
                                // can pass it along.
                                NewOrdersPush newOrdersModel = JsonConvert.DeserializeObject<NewOrdersPush>(jsonStr);
                                newOrdersModel.Task_id = task_id;
                                _eventAggregator.GetEvent<PassNewOrdersPushEvent>().Publish(newOrdersModel);
                                break;
                            case ElemePushActions.order_status_update:
                                OrderStatusChangePush orderStatusModel = JsonConvert.DeserializeObject<OrderStatusChangePush>(jsonStr);
                                orderStatusModel.Task_id = task_id;
                                _eventAggregator.GetEvent<PassOrderStatusChangePushEvent>().Publish(orderStatusModel);
                                break;
                            case ElemePushActions.refund_order:
                                break;
                            case ElemePushActions.delivery:
                                break;
                            default:
                                break;
                        }
                    }
                }
            });
        }
        /// <summary>
        /// 订阅处理推送新订单ID事件
        /// </summary>
        public void SubscribePushNewOrderIds()
        {
            //订阅饿了么推送事件 通用推送：由于这里只处理新订单推送，因此需要指定类型NewOrdersPush
            _eventAggregator.GetEvent<PassNewOrdersPushEvent>().Subscribe(model =>
            {
                // The push task ID travels with the ID list, and RecvElemeOrders passes it on as
                // the key of its batch.
                if (model != null && model is NewOrdersPush)
                {
                    string[] order_ids = (model as NewOrdersPush).Eleme_order_ids;
                    if (order_ids.Length > 0)
                    {
                        IDictionary dic = new Dictionary<string, List<string>>();
                        dic.Add((model as NewOrdersPush).Task_id, order_ids.ToList());
                        _eventAggregator.GetEvent<PassElemeNewOrderIdsEvent>().Publish(dic);
                    }
                }
            });
        }
        /// <summary>
        /// 订阅处理订单推送订单状态变化事件
        /// </summary>
        public void SubscribePushOrderStatusChange()
        {
            //订阅饿了么推送事件 通用推送：由于这里只处理订单状态变化推送，因此需要指定类型OrderStatusChangePush
            _eventAggregator.GetEvent<PassOrderStatusChangePushEvent>().Subscribe(model =>
            {
                if (model != null && model is OrderStatusChangePush)
                {
                    OrderStatusChangePush orderStatusChangePush = model as OrderStatusChangePush;
                    //如果订单被关闭（New_status：-1，订单取消）
                    if (orderStatusChangePush.New_status == (int)OrderStatuses.STATUS_CODE_INVALID)
                    {
                        // Only the invalid status, which the code treats as a cancellation, is
                        // forwarded; every other status change is ignored. Extra is copied into
                        // the cancellation.
                        CancelOrderStatus _cancelOrderStatus = new CancelOrderStatus();
                        _cancelOrderStatus.StatusResponse = new OrderStatusResponse()
                        {
                            Extra = orderStatusChangePush.Extra,
                            Status_code = OrderStatuses.STATUS_CODE_INVALID
                        };
                        _eventAggregator.GetEvent<PassOrderCanceledEvent>().Publish(_cancelOrderStatus);
                    }
                }
            });
        }
        #endregion

        #region 接收饿了么新订单推送


        /// <summary>
        /// 第三方客户端响应新餐饮订单信息
        /// </summary>
        /// <param name="model"></param>
        private void OnElemeNewOrders(object model)
        {
            // Only a Dictionary<string, List<Order>> is read, and only its first entry.
            Dictionary<string, List<Order>> dic = model as Dictionary<string, List<Order>>;
            List<Order> orderList = null;
            string task_id = string.Empty;
            RequestTakeAwayInfoDTO _mRequestOrder;
            if (dic.Count <= 0)
                return;

            foreach (var pair in dic)
            {
                task_id = pair.Key;
                orderList = pair.Value;
                break;
            }
            if (orderList == null || orderList.Count <= 0)
            {
                return;
            }
            else
            {
                bool isSucceed = false;
                string mErrMsg = null;
                foreach (Order eleOrder in orderList)
                {
                    //汇总订单中所有分组的菜品
                    List<OrderDetail.Group> orderGroups = new List<OrderDetail.Group>();
                    // Flattens the order's groups of items into one list; empty groups add
                    // nothing.
                    foreach (OrderDetail.Group[] groups in eleOrder.OrderDetail.OrderGroupsList)
                    {
                        if (groups.Length > 0)
                        {
                            for (int i = 0; i < groups.Length; i++)
                            {
                                orderGroups.Add(groups[i]);
                            }
                        }
                    }
                    //将饿了么菜品转换为本地菜品对象
                    List<OrderGoodDTO> orderGoods = new List<OrderGoodDTO>();
                    // Each item becomes one local goods line keyed by tp_food_id, with quantity
                    // and price converted by ToString and fixed defaults for the other fields.
                    foreach (OrderDetail.Group group in orderGroups)
                    {
                        OrderGoodDTO orderGood = new OrderGoodDTO()
                        {
                            GoodsId = group.tp_food_id,
                            KindsId = "0",
                            Number = group.quantity.ToString(),
                            Price = group.price.ToString(),
                            Mark = "",
                            IsGive = "0",
                            AlertPrice = "0",
                            RetailNumber = "0",
                            OrderId = "0",
                            Action = "ADD"
                        };
                        orderGoods.Add(orderGood);
                    }
                    //发票信息
                    StringBuilder invoiceBuilder = new StringBuilder();
                    // An invoiced order gets a marker, plus the invoice title if present, appended
                    // to the description in Mark.
                    if (eleOrder.Invoiced == 1)
                    {
                        invoiceBuilder.Append("；需要发票；");
                        if (!string.IsNullOrEmpty(eleOrder.Invoice))
                        {
                            invoiceBuilder.AppendFormat(" 发票抬头：{0}", eleOrder.Invoice);
                        }
                    }

                    // OrderStatus is "0" when TakeawayNeedCheck is true or null and "2" otherwise;
                    // the same test decides auto-acceptance below. ContactPhone takes the first
                    // number in Phone_list, or empty if there is none.
                    _mRequestOrder = new RequestTakeAwayInfoDTO()
                    {
                        Goods = SingleJsonConvertHelper.Instance.ConvertToJsonString(orderGoods),
                        Address = eleOrder.Address,
                        ContactName = eleOrder.Consignee,
                        ContactPhone = eleOrder.Phone_list.Length > 0 ? eleOrder.Phone_list[0] : "",
                        Mark = eleOrder.Description + invoiceBuilder.ToString(),
                        OnTime = eleOrder.Deliver_time.HasValue ? eleOrder.Deliver_time.Value.ToString("yyyy-MM-dd HH:mm:ss") : "",
                        OrderStatus = (SystemValue.TakeawayNeedCheck ?? true) ? "0" : "2",
                        CancelReason = "",
                        ComeFrom = "eleme",
                        From = "eleme",
                        Task_id = task_id,
                        ThirdpartId = eleOrder.Order_id.ToString(),
                        ThirdpartSerial = eleOrder.Restaurant_number.ToString()
                    };
                    RespondTakeAwayInfoDTO _mRespondOrder = new RespondTakeAwayInfoDTO();
                    RespondTakeAwayInfoDTOViewModel _mRespondOrderVM = new RespondTakeAwayInfoDTOViewModel();
                    // Posts the request to the save endpoint. The returned view model holds the
                    // local OrderId that AcceptOrder needs.
                    _mRespondOrderVM = ExcuteExtenssion.Excute<RequestTakeAwayInfoDTO, RespondTakeAwayInfoDTO, RespondTakeAwayInfoDTOViewModel>(
                        _mRequestOrder, _mRequestOrder,
                        _mRespondOrder, UrlPathInfo.Instance.ScreenTakeawayOnSaveOrderGoodsClick, out isSucceed, out mErrMsg);

                    if (isSucceed)
                    {
                        try
                        {
                            // The spoken alert plays only after the order has been saved locally.
                            SpeechHandle.Speek("饿了么，有新订单");
                            // Without a required check, the order is confirmed on Eleme first and
                            // accepted locally only if extinfo is "ok", ignoring case.
                            if (!(SystemValue.TakeawayNeedCheck ?? true))
                            {
                                string extinfo;
                                ElemeConfigHelper.elemeFuncs.UpdateOrderStatus(eleOrder.Order_id, OrderStatuses.STATUS_CODE_PROCESSED_AND_VALID, "Normal status modify", out extinfo);
                                if ("ok".Equals(extinfo, StringComparison.OrdinalIgnoreCase))
                                {
                                    AcceptOrder(_mRespondOrderVM.OrderId);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed confirmation is only logged; the saved order remains
                            // unaccepted.
                            SysLogsManager.Instance.AddLogs(string.Format("更改饿了么订单状态发生异常：{0}", ex.Message));
                        }

                    }
                    else
                    {
                        HttpBaseHelper.Instance.ShowMessage(mErrMsg, "提示");
                        // A failure skips only this order; the remaining orders of the batch are
                        // still processed and the refresh events below are published.
                        continue;
                    }
                }
                if (orderList.Count > 0)
                {
                    //更改饿了么订单状态
                    _eventAggregator.GetEvent<PassOrderStatusChangedEvent>().Publish(true);
                    // These refresh events are published once per batch, after all of its orders
                    // have been tried.
                    _eventAggregator.GetEvent<PassLocalOrdersEvent>().Publish(true);
                    _eventAggregator.GetEvent<PassElemeUncheckedCountEvent>().Publish(0);
                }
            }
        }
        #endregion
    }
}
