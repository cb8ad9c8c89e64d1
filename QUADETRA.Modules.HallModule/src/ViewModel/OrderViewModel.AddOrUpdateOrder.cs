/*
 * Sends changes to a takeaway order's dishes and then refreshes the ordering screen, and opens
 * takeaway pop-up views. AddOrUpdateOrder turns new rows into ADD items and weighed history rows
 * into WEIGHT items, then posts each list as URL-encoded JSON over a synchronous HTTP request. It
 * stores the last URL and parameters in _strGiveUrl and _strGiveParam, so RefreshDatas can send
 * the same request again after a permission login. AddOrUpdateOrder_New builds one print Order and
 * submits it through OrderLogic; on success it prints to the kitchen, writes the operation log and
 * syncs the order. PublishShowWindowMessage shows a named view in the takeaway region and
 * publishes its messages.
 */
using AForge.Video;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using LorveZo;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.Print;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using MiviDor.PrintHelper;

using UserControl = System.Windows.Controls.UserControl;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.Service.Core.Dto;
using WpfClient.Modules.HallModule.DataService;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;
using DtoMapDtoModel;
using Order = LorveZo.DataTransportObject.Print.Order;
namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// 点菜的VM
    /// </summary>
    public partial class OrderViewModel : ScViewModelBase
    {
        #region 历史消费相关

        /// <summary>
        /// 加菜或更新数据
        /// </summary>
        /// <param name="models">模型数据</param>
        private void AddOrUpdateOrder(List<HistoryGoodDTOViewModel> models, bool bolKitchen = false)
        {
            // Only rows not yet saved (IsNotHistory) are taken, and each is sent with Action "ADD"
            // whatever its own Action is. A null KindId becomes "0", and Icon "change" sets
            // AlertPrice to "1". For a CANCELGIVE row, CurrentCancelNumber is sent in place of
            // Number.
            List<OrderGoodDTO> add = models.Where(x => x.IsNotHistory)                             //获取未插入数据库的菜品
                .Select(model => new OrderGoodDTO
                {
                    GoodsId = model.GoodId,
                    KindsId = model.KindId ?? "0",
                    Number = model.Action == "CANCELGIVE" ? model.CurrentCancelNumber : model.Number,
                    Price = model.Price,
                    Mark = model.Mark,
                    IsGive = model.IsGive ? "1" : "0",
                    AlertPrice = model.Icon == "change" ? "1" : "0",
                    SeatId = SeatDTOViewModel == null ? "" : SeatDTOViewModel.Id,
                    RetailNumber = "0",
                    Id = model.Id,
                    Weight = model.Weight,
                    Action = "ADD",
                    OrderId = _orderId,
                    Chooses = SetChooserService.GetOrderFoodChooses(model),
                    GoodsName = model.Name,
                    Unit = model.Unit,
                    CategoryId = model.CategoryId,
                    CategoryName = model.CategoryName
                }).ToList();

            if (add.Any())
            {
                _strGiveUrl = UrlPathInfo.Instance.ScreenTakeawayOnChangeOrderGoods;
                // The body is "goods=" followed by the URL-encoded JSON list, then
                // "&sub_kitch_print=1". It is kept in fields so that RefreshDatas can send exactly
                // this request again later.
                _strGiveParam = ("goods=" + System.Net.WebUtility.UrlEncode(SingleJsonConvertHelper.Instance.ConvertToJsonString(add))) + "&sub_kitch_print=1";
                JObject j = HttpBaseHelper.Instance.GetRequestJObjectSync(_strGiveUrl, _strGiveParam);

                string strMsg;
                // CheckJsonResult returns false for a failed response and puts the server's
                // message in strMsg. That message decides between the permission branch and a
                // plain message box.
                if (!SingleJsonConvertHelper.Instance.CheckJsonResult(j, out strMsg))
                {
                    //权限不够
                    if (strMsg == "没有权限")
                    {
                        // For the permission case the response's "data" is read as a string
                        // dictionary, and its "alias" entry is passed to the login window.
                        var dic = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(j["data"].ToString());
                        if (null == dic)
                        {
                            HttpBaseHelper.Instance.ShowMessage("权限数据有误", "提示");
                            return;
                        }
                        string strAlias = dic["alias"];
                        // A login view model is opened to authorize the gift. RefreshDatas is
                        // subscribed to its Evt_Refresh, so the stored request is sent again once
                        // that event fires.
                        UserLoginViewModel = new UserLoginViewModel
                        {
                            EatingName = "赠菜验证权限",
                            Alias = strAlias
                        };
                        //需要登录完成后执行一下刷新
                        UserLoginViewModel.Evt_Refresh += RefreshDatas;
                        UserLoginViewModel.IsShowCreatOrderWindow = true;
                    }
                    else
                    {
                        HttpBaseHelper.Instance.ShowMessage(strMsg, "提示");
                    }
                    // Any failure returns here, so the weight update section below does not run
                    // for this call either.
                    return;
                }

                //刷新
                RefreshHistory(false);
                // On success the history is reloaded before the dishes panel is collapsed, and
                // kitchen printing only runs when bolKitchen is true.
                DishesViewVisible = Visibility.Collapsed;
                if (bolKitchen)
                {
                    PrintFood();
                }

                //操作日志
                add.ForEach(item =>
                {
                    // The log entry is written only after the server accepted the whole list.
                    // int.Parse needs _orderId to be numeric, or it throws FormatException.
                    var model = new OperationlogModel
                    {
                        OperatorId = OperationLogService.GetLoginStuffId(),
                        OrderId = int.Parse(_orderId),
                        Type = "jc",
                        Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                        ComeFrom = "pc"
                    };
                    // The suffix is built from the flags. With AlertPrice "1" and IsGive "1" it is
                    // "&改价&赠菜", and with neither flag it is empty. It fills placeholder {5}, right
                    // after the dish name in the content text.
                    string bol = item.AlertPrice == "1" ? "&改价" : "";
                    bol += item.IsGive == "1" ? "&赠菜" : "";
                    model.Content = string.Format("{0}，外卖加菜{5} 数量：{1}{2}，菜品备注：{3}，出品状态：{4} ",
                                        item.GoodsName,
                                        item.Number,
                                        item.Unit,
                                        item.Mark,
                                        "即起",
                                        bol);
                    model.AuthorizerId = 0;
                    OperationLogService.Add(model);
                });
            }



            //修改重量
            List<OrderGoodDTO> update =
                models.Where(x => !x.IsNotHistory && x.Goods_type == "is_weight").Select(model => new OrderGoodDTO
                {
                    GoodsId = model.GoodId,
                    KindsId = model.KindId ?? "0",
                    Number = model.Action == "CANCELGIVE" ? model.CurrentCancelNumber : model.Number,
                    Price = model.Price,
                    Mark = model.Mark,
                    IsGive = model.IsGive ? "1" : "0",
                    AlertPrice = model.Icon == "change" ? "1" : "0",
                    SeatId = SeatDTOViewModel == null ? "" : SeatDTOViewModel.Id,
                    RetailNumber = "0",
                    Id = model.Id,
                    Weight = model.Weight,
                    Action = "WEIGHT",
                    OrderId = _orderId
                })
                .ToList();
            // Weighed history rows ("is_weight") go in a second request with Action "WEIGHT". It
            // only runs if the add step above succeeded or had nothing to send. A failure here
            // only shows the message, and there is no refresh or log.
            if (update.Any())
            {
                _strGiveUrl = UrlPathInfo.Instance.ScreenTakeawayOnChangeOrderGoods;
                // This overwrites _strGiveUrl and _strGiveParam, so RefreshDatas would later
                // replay this weight request rather than the add request.
                _strGiveParam = ("goods=" + System.Net.WebUtility.UrlEncode(SingleJsonConvertHelper.Instance.ConvertToJsonString(update)))
                                + "&sub_kitch_print=1";
                JObject j = HttpBaseHelper.Instance.GetRequestJObjectSync(_strGiveUrl, _strGiveParam);

                string strMsg;
                if (!SingleJsonConvertHelper.Instance.CheckJsonResult(j, out strMsg))
                {
                    HttpBaseHelper.Instance.ShowMessage(strMsg, "提示");
                }
            }
        }

        /// <summary>
        /// 外卖加菜（使用新的OrderGoodChangeDto协议）
        /// </summary>
        /// <param name="models">点菜数据</param>
        private void AddOrUpdateOrder_New(List<HistoryGoodDTOViewModel> models, decimal packagePrice, decimal deliveryPrice, bool isPrintKitchen = false)
        {
            // Weighed history rows and new rows are merged into one list. A history row that is
            // not weighed is left out. Unlike AddOrUpdateOrder, SeatId is always empty, and extra
            // fields such as GoodSn, ChooseGoodsDetail and the operator ids are carried along.
            List<OrderGoodDTO> newOrderList = new List<OrderGoodDTO>();

            models.ForEach(model =>
            {
                if (!model.IsNotHistory && model.Goods_type == "is_weight")     //改变菜品
                {
                    newOrderList.Add(new OrderGoodDTO
                    {
                        Action = "WEIGHT",
                        AlertPrice = model.Icon == "change" ? "1" : "0",
                        Chooses = SetChooserService.GetOrderFoodChooses(model),
                        GoodsId = model.GoodId,
                        GoodSn = model.GoodSn,
                        GoodsName = model.Name,
                        Id = model.Id,
                        IsGive = model.IsGive ? "1" : "0",
                        KindsId = model.KindId ?? "0",
                        Mark = model.Mark,
                        Number = model.Action == "CANCELGIVE" ? model.CurrentCancelNumber : model.Number,
                        OrderId = _orderId,
                        Price = model.Price,
                        RetailNumber = "0",
                        SeatId = "",
                        Unit = model.Unit,
                        Weight = model.Weight,
                        IsNotHistory = model.IsNotHistory,
                        CategoryId = model.CategoryId,
                        CategoryName = model.CategoryName,
                        GoodsType = model.Goods_type,
                        ChooseGoodsDetail = SetChooserService.GetChooseGoodsDetail(model.ChooseGoodsDetail),
                        OperateRemark = model.OperateRemark,
                        OperateStaffId = model.OperateStaffId,
                        OperateUserId = model.OperateUserId,
                        JoinStore = model.JoinStore,
                        IsPrintKitchen = model.IsPrintKitchen,
                    });

                }
                else if (model.IsNotHistory)    //新菜品
                {
                    // A new row keeps its own Action and only falls back to "ADD" when Action is
                    // null, so a new row can also be sent as, say, CANCELGIVE.
                    newOrderList.Add(new OrderGoodDTO
                    {
                        Action = model.Action ?? "ADD",
                        AlertPrice = model.Icon == "change" ? "1" : "0",
                        CategoryId = model.CategoryId,
                        CategoryName = model.CategoryName,
                        Chooses = SetChooserService.GetOrderFoodChooses(model),
                        GoodsId = model.GoodId,
                        GoodsName = model.Name,
                        GoodSn = model.GoodSn,
                        Id = model.Id,
                        IsGive = model.IsGive ? "1" : "0",
                        KindsId = model.KindId ?? "0",
                        Mark = model.Mark,
                        Number = model.Action == "CANCELGIVE" ? model.CurrentCancelNumber : model.Number,
                        OrderId = _orderId,
                        Price = model.Price,
                        RetailNumber = "0",
                        SeatId = "",
                        Unit = model.Unit,
                        Weight = model.Weight,
                        IsNotHistory = model.IsNotHistory,
                        GoodsType = model.Goods_type,
                        ChooseGoodsDetail = SetChooserService.GetChooseGoodsDetail(model.ChooseGoodsDetail),
                        OperateRemark = model.OperateRemark,
                        OperateStaffId = model.OperateStaffId,
                        OperateUserId = model.OperateUserId,
                        JoinStore = model.JoinStore,
                        IsPrintKitchen = model.IsPrintKitchen,
                    });
                }

            });
            // Nothing is sent, printed or logged when the list is empty.
            if (newOrderList.Any())
            {
                // The DTOs are turned into print goods for this order. The takeaway record and the
                // order are then loaded by the numeric order id to fill the header.
                List<OrderGoods> lstGoods = CommonServices.GetPrintOrderGoods(newOrderList, _orderId, "window");
                SqlTakeawayOrderDto sqlTakeawayOrderDto = TakeawayService.GetTakeawayInfo(int.Parse(_orderId));
                var order = OrderLogic.Instance.GetOrder(int.Parse(_orderId));
                // Action Sub with FinalPrice 0 marks this as a change to goods. Times are
                // formatted as "yyyy-MM-dd HH:mm:ss". Package and delivery prices come from the
                // parameters, not from the stored takeaway record.
                Order printOrder = new Order
                {
                    Action = PrintActionEnum.Sub,
                    CreateTime = order.Created.ToString("yyyy-MM-dd HH:mm:ss"),
                    DeviceId = ConfigManager.Instance.Config.GUID,
                    FinalPrice = 0,
                    From = FromEnum.pc,
                    Goods = lstGoods,
                    OrderId = _orderId,
                    OrderType = OrderTypeEnum.Takeaway,
                    SN = order.Sn.ToString(),
                    Snack = null,
                    TakeawayInfo = new TakeAwayOrderDTO()
                    {
                        ActiveArr = sqlTakeawayOrderDto.Active_arr.ToString(),
                        Address = sqlTakeawayOrderDto.Address,
                        ContectPhone = sqlTakeawayOrderDto.Contact_phone,
                        Name = sqlTakeawayOrderDto.Contact_name,
                        PackagePrice = packagePrice,
                        DeliverPrice = deliveryPrice,
                        OnTime = sqlTakeawayOrderDto.Ontime.ToString("yyyy-MM-dd HH:mm:ss"),
                        Mark = sqlTakeawayOrderDto.Mark,
                        Earnest = sqlTakeawayOrderDto.Earnest
                    },
                    StaffId = EmployeeService.GetStaffId(),
                    StaffName = SystemValue.RealName,
                    IsPrintKitchen = isPrintKitchen,
                };
                // The same printOrder object is both submitted here and later passed to the
                // kitchen printer, so both use identical goods.
                BaseDto<int> result = OrderLogic.Instance.GeneralChangeOrderGoods(printOrder);

                if (result.IsSuccess)
                {
                    // The goods list status is refreshed only when at least one row is ADD or SUB
                    // and at least one input model has JoinStore. For example, a call with only
                    // WEIGHT rows skips it.
                    if (newOrderList.Any(p => p.Action == "SUB" || p.Action == "ADD") && models.Any(p => p.JoinStore))
                    {
                        RefreshGoodListStatus();
                    }
                    //刷新修改列表的数据
                    DishesViewVisible = Visibility.Collapsed;
                    //打印
                    PrintManager.Instance.OrderKitchenPrint(printOrder);
                    //操作日志
                    WriteDiancaiOperationLog(newOrderList, false);


                    // The sync runs last, after the print and the log.
                    CommonServices.PhpOrderSync(_orderId);

                }
                else
                {
                    // On failure nothing is printed, logged or synced, and the dishes panel stays
                    // open.
                    HttpBaseHelper.Instance.ShowMessage(result.Message, "提示");
                }
            }
        }

        /// <summary>
        /// 刷新历史消费记录
        /// </summary>
        private void RefreshDatas()
        {
            //刷新历史数据
            JObject j = HttpBaseHelper.Instance.GetRequestJObjectSync(_strGiveUrl, _strGiveParam);
            string strMsg = "";
            // The request sent again is the one stored last by AddOrUpdateOrder. On the permission
            // path that is always the add request, because that method returns before the weight
            // step.
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(j, out strMsg))
            {
                RefreshHistory(false);
                DishesViewVisible = Visibility.Collapsed;
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage(strMsg, "提示");
            }
        }

        #endregion

        /// <summary>
        /// Sends every saved history row, not only weighed ones, with the row's own Action.
        /// AlertPrice is forced to "0" and a null Mark becomes "". On success it reloads the
        /// history the same way the other methods do.
        /// </summary>
        private void ModifyWeightHistory(List<HistoryGoodDTOViewModel> models)
        {
            List<OrderGoodDTO> update = new List<OrderGoodDTO>();
            foreach (var model in models.Where(x => !x.IsNotHistory))
            {
                //执行修改
                update.Add(new OrderGoodDTO
                {
                    GoodsId = model.GoodId,
                    KindsId = model.KindId ?? "0",
                    Number = model.Number,
                    Price = model.Price,
                    Mark = model.Mark ?? "",
                    IsGive = model.IsGive ? "1" : "0",
                    AlertPrice = "0",
                    SeatId = SeatDTOViewModel == null ? "" : SeatDTOViewModel.Id,
                    RetailNumber = "0",
                    Id = model.Id,
                    Action = model.Action,
                    OrderId = _orderId,
                    Weight = model.Weight
                });
            }
            if (update.Count != 0)
            {
                string url = UrlPathInfo.Instance.ScreenTakeawayOnChangeOrderGoods;
                // Unlike the other requests, this one has no sub_kitch_print part and uses local
                // variables. So RefreshDatas cannot replay it.
                var j = HttpBaseHelper.Instance.GetRequestJObjectSync(url,
                        "goods=" + System.Net.WebUtility.UrlEncode(SingleJsonConvertHelper.Instance.ConvertToJsonString(update)),0);
                string strMsg = "";
                if (SingleJsonConvertHelper.Instance.CheckJsonResult(j, out strMsg))
                {
                    ///刷新
                    RefreshHistory(false);
                    DishesViewVisible = Visibility.Collapsed;
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(strMsg, "提示");
                }
            }
        }


        /// <summary>
        /// 打开页面通知点菜屏和菜品页面
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="viewName"></param>
        /// <param name="dataSource"></param>
        private void PublishShowWindowMessage<T>(string viewName, T dataSource)
        {
            IsShowMoreCheckOutButtons = false;
            // PopLock makes sure that the region change and both messages of one call are not
            // mixed with another call on the same lock.
            lock (PopLock)
            {

                // The view is looked up by name. On first use it is created through the service
                // locator and registered under that same name, so later calls reuse the same
                // instance.
                object view = regionManager.Regions["TakeoutWinRegion"].GetView(viewName);
                if (view == null)
                {
                    view = serviceLocator.GetInstance<object>(viewName);
                    regionManager.Regions["TakeoutWinRegion"].Add(view, viewName);
                }

                regionManager.Regions["TakeoutWinRegion"].Activate(view);
                // The pop-up's 关闭 (CloseWindowCommand) hides the panel as this screen's own close does.
                if ((view as FrameworkElement)?.DataContext is ScViewModelBase popModel) popModel.CloseWindowCommand = CloseCheckOutInfoCommand;
                Settruefalseflag(false);


                // Two messages are sent in this order: first "Show" plus the view name, then
                // "Send" plus the view name plus "Source". For viewName "X" they are "ShowX" and
                // then "SendXSource". Both carry an empty desk name and the current order id.
                var eventArg = new WpfClientMessageEventArg(string.Format("Show{0}", viewName));
                eventArg.MessageData.DeskName = String.Empty;
                eventArg.MessageData.OrderId = _orderId;
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(eventArg);

                //通知界面数据
                eventArg = new WpfClientMessageEventArg(string.Format("Send{0}Source", viewName));
                // The data is passed as a generic object together with the seat, and Source
                // "takeout" marks where it came from.
                eventArg.MessageData.ItemSource = dataSource;
                eventArg.MessageData.SeatDTOViewModel = SeatDTOViewModel;
                eventArg.MessageData.DeskName = String.Empty;
                eventArg.MessageData.OrderId = _orderId;
                eventArg.MessageData.Source = "takeout";
                
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(eventArg);
                
                //通知操作界面发生变化
                DishesViewVisible = BlackOpacityVisible = Visibility.Visible;
                // The dishes view and the dark overlay are both shown, the order buttons are
                // hidden, and focus moves to the search box.
                IsShowMoreOrderButtons = false;

                OrderView.SetSearchBoxFocus();
            }
        }

    }
}
