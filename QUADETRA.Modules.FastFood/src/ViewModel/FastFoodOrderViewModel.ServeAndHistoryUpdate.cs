/*
 * Handles changes to the lines of a fast-food (snack) order. Single dishes can be flagged or
 * unflagged through IsHuaCai. Batches of new or changed lines are sent as a print order through
 * OrderLogic.KcChangeOrderGoods. Weight-only edits are posted straight over HTTP. Other methods
 * open dialogs by publishing window messages. All of this shares _orderId, OrderInfo, SnackInfo
 * and DishesViewVisible. After a successful batch send, the code hides the dish view, writes the
 * operation log and only then calls PhpOrderSync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.Print;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Business;
using WpfClient.Modules.HallModule.DataService;
using LorveZo.WpfClient.Transport;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.WpfClient.UI;
using Order = LorveZo.DataTransportObject.Print.Order;
using JsonConvertTool = LorveZo.Tool.JsonConvertTool;

namespace WpfClient.Modules.FastFood.ViewModel
{
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
        //划菜
        private void DishesFood(HistoryGoodDTOViewModel model)
        {
            // Takes the same _obj lock as CancelDishesFood, so the IsHuaCai check, the server call
            // and the local flag update run as one step for callers that lock on _obj.
            lock(_obj)
            {
                var requestModel = new RequestDishesFoodDTO { COrderGoodsId = model.Id };

                // The guard reads only the local flag. An item already flagged never reaches the
                // server, and the method returns without reloading history.
                if(model.IsHuaCai)
                {
                    HttpBaseHelper.Instance.ShowMessage("该菜品已经划菜！", "提示");
                    return;
                }
                string strMessage;
                // Excute posts the request to the ScreenOrderDishesGood endpoint. When it returns
                // false, strMessage holds the text shown to the user.
                bool bolResult = requestModel.Excute(requestModel, out strMessage, UrlPathInfo.Instance.ScreenOrderDishesGood);
                if(bolResult)
                {
                    // The local flag is set before the reload, and DishesViewVisible is collapsed
                    // whether or not the reload finds anything.
                    model.IsHuaCai = true;
                    DishesViewVisible = Visibility.Collapsed;
                    LoadHistoryOrderInfo();
                }else
                {
                    HttpBaseHelper.Instance.ShowMessage(strMessage, "提示");
                }
            }
        }

        //取消划菜
        private void CancelDishesFood(HistoryGoodDTOViewModel model)
        {
            // Shares the _obj lock with DishesFood, so a flag and an unflag on the same view model
            // cannot interleave.
            lock(_obj)
            {
                var strMessage = "";
                // Mirrors DishesFood: an item that is not flagged returns at once, and no request
                // is sent.
                if(!model.IsHuaCai)
                {
                    HttpBaseHelper.Instance.ShowMessage("该菜品已经取消划菜！", "提示");
                    return;
                }
                var requestModel = new RequestDishesFoodDTO { COrderGoodsId = model.Id };

                // Uses the same request DTO as DishesFood and differs only in the
                // CancelScreenOrderDishesGood endpoint.
                bool bolResult = requestModel.Excute(requestModel, out strMessage, UrlPathInfo.Instance.CancelScreenOrderDishesGood);

                if(bolResult)
                {
                    model.IsHuaCai = false;
                    DishesViewVisible = Visibility.Collapsed;
                    LoadHistoryOrderInfo();
                }else
                {
                    HttpBaseHelper.Instance.ShowMessage(strMessage, "提示");
                }
            }
        }

        /// <summary>
        /// Returns false only when the server rejects the batch. It returns true both when nothing
        /// qualifies to be sent and when the send succeeds.
        /// </summary>
        private bool AddOrUpdateOrder(List<HistoryGoodDTOViewModel> models)
        {
            var newOrderList = new List<OrderGoodDTO>();
            models.ForEach(model =>
            {
                // Picks lines in this order: a history line with Goods_type "is_weight" is sent as
                // "WEIGHT", and a new line (IsNotHistory true) keeps its Action or defaults to
                // "ADD". Any other history line is dropped. Example: {IsNotHistory=false,
                // "is_weight"} gives WEIGHT, {IsNotHistory=true, Action=null} gives ADD, and
                // {IsNotHistory=false, "normal"} is skipped.
                if(!model.IsNotHistory && model.Goods_type == "is_weight")
                {
                    // For a CANCELGIVE line, Number carries CurrentCancelNumber, the amount being
                    // un-given, instead of the full Number. AlertPrice is "1" only when Icon is
                    // "change".
                    newOrderList.Add(new OrderGoodDTO
                    {
                        Action = "WEIGHT",
                        AlertPrice = (model.Icon == "change" ? "1" : "0"),
                        Chooses = SetChooserService.GetOrderFoodChooses(model),
                        GoodsId = model.GoodId,
                        GoodSn = model.GoodSn,
                        GoodsName = model.Name,
                        Id = model.Id,
                        IsGive = (model.IsGive ? "1" : "0"),
                        KindsId = model.KindId ?? "0",
                        Mark = model.Mark,
                        Number = (model.Action == "CANCELGIVE" ? model.CurrentCancelNumber : model.Number),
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
                        JoinStore = model.JoinStore
                    });
                }else if(model.IsNotHistory)
                {
                    newOrderList.Add(new OrderGoodDTO
                    {
                        Action = model.Action ?? "ADD",
                        AlertPrice = (model.Icon == "change" ? "1" : "0"),
                        CategoryId = model.CategoryId,
                        CategoryName = model.CategoryName,
                        Chooses = SetChooserService.GetOrderFoodChooses(model),
                        GoodsId = model.GoodId,
                        GoodsName = model.Name,
                        GoodSn = model.GoodSn,
                        Id = model.Id,
                        IsGive = (model.IsGive ? "1" : "0"),
                        KindsId = model.KindId ?? "0",
                        Mark = model.Mark,
                        Number = (model.Action == "CANCELGIVE" ? model.CurrentCancelNumber : model.Number),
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
                        JoinStore = model.JoinStore
                    });
                }
            });

            if(newOrderList.Any())
            {
                // Converts the DTOs into print goods for the "window" source. The print order is
                // stamped with the current local time and always requests kitchen printing.
                var lstPrintOrder = CommonServices.GetPrintOrderGoods(newOrderList, _orderId, "window");
                var printOrder = new Order()
                {
                    Action = PrintActionEnum.Order,
                    CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    DeviceId = ConfigManager.Instance.Config.GUID,
                    FinalPrice = 0,
                    From = FromEnum.pc,
                    Goods = lstPrintOrder,
                    OrderId = _orderId,
                    OrderType = OrderTypeEnum.Snack,
                    SN = OrderInfo.Sn.ToString(),
                    Snack = new SnacksDto()
                    {
                        Serial = SnackInfo.Serial,
                        Serial_code = SnackInfo.Serial_code,
                        Id = SnackInfo.Id
                    },
                    StaffId = EmployeeService.GetStaffId(),
                    StaffName = SystemValue.RealName,
                    IsPrintKitchen = true
                };
                // Only this single call decides success. None of the follow-up steps below run
                // when it fails.
                var returnValue = OrderLogic.Instance.KcChangeOrderGoods(printOrder);
                if(returnValue.IsSuccess)
                {
                    // Refreshes the goods list only if some sent line is ADD or SUB and at least
                    // one of the input models has JoinStore true. The JoinStore check covers every
                    // model passed in, including lines that were not sent.
                    if(newOrderList.Any(p => (p.Action == "SUB" || p.Action == "ADD")))
                    {
                        if(models.Any(p => p.JoinStore == true))
                        {
                            RefreshGoodListStatus();
                        }
                    }
                    DishesViewVisible = Visibility.Collapsed;
                    // The log is written before PhpOrderSync, and both run only after the server
                    // accepted the change.
                    WriteDiancaiOperationLog(newOrderList, false, true);
                    CommonServices.PhpOrderSync(_orderId);

                }else
                {
                    HttpBaseHelper.Instance.ShowMessage(returnValue.Message, "提示");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sends the models whose IsNotHistory equals bolCheck. Kitchen printing happens only when
        /// isPrintKitchen is "1". For SUB lines, returnReason replaces Mark. The return value
        /// follows the same rule as AddOrUpdateOrder.
        /// </summary>
        private bool ModifyHistory(List<HistoryGoodDTOViewModel> models, bool bolCheck,
            string isPrintKitchen = "0", string returnReason = "")
        {
            // Keeps a line if its Action is non-empty or its Status is exactly "". A null Status
            // does not match "". Example with bolCheck=false: {Action=null, Status=""} is kept and
            // sent as ADD, while {Action=null, Status="done"} is dropped.
            var lists = models.Where(x => x.IsNotHistory == bolCheck)
                .Where(item => !string.IsNullOrEmpty(item.Action) || item.Status == "")
                .Select(model =>
                new OrderGoodDTO
                {
                    Action = model.Action ?? "ADD",
                    AlertPrice = (model.Icon == "change" ? "1" : "0"),
                    #region 口味/时价菜
                    Chooses = SetChooserService.GetOrderFoodChooses(model), //口味数据
                    #endregion
                    GoodsId = model.GoodId,
                    GoodSn = model.GoodSn,
                    GoodsName = model.Name,
                    Id = model.Id,
                    IsGive = (model.IsGive ? "1" : "0"),
                    KindsId = model.KindId ?? "0",
                    Mark = (model.Action == "SUB" ? returnReason : model.Mark),
                    Number = (model.Action == "CANCELGIVE" ? model.CurrentCancelNumber : model.Number),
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
                    ChooseGoodsDetail =  SetChooserService.GetChooseGoodsDetail(model.ChooseGoodsDetail),
                    OperateRemark = model.OperateRemark,
                    OperateStaffId = model.OperateStaffId,
                    OperateUserId = model.OperateUserId,
                    JoinStore = model.JoinStore,
                    IsPrintKitchen = model.IsPrintKitchen
                }).ToList();



            if(lists.Any())
            {
                var lstPrintOrder = CommonServices.GetPrintOrderGoods(lists, _orderId, "window");
                var printOrder = new Order()
                {
                    Action = PrintActionEnum.Order,
                    CreateTime = SnackInfo.Created.ToString("yyyy-MM-dd HH:mm:ss"),
                    DeviceId = ConfigManager.Instance.Config.GUID,
                    FinalPrice = 0,
                    From = FromEnum.pc,
                    Goods = lstPrintOrder,
                    OrderId = _orderId,
                    OrderType = OrderTypeEnum.Snack,
                    SN = OrderInfo.Sn.ToString(),
                    Snack = new SnacksDto()
                    {
                        Serial = SnackInfo.Serial,
                        Serial_code = SnackInfo.Serial_code,
                        Id = SnackInfo.Id
                    },
                    StaffId = EmployeeService.GetStaffId(),
                    StaffName = SystemValue.RealName,
                    IsPrintKitchen = isPrintKitchen == "1"
                };
                // The kitchen and pass notifications, the refresh, the log and the sync below all
                // depend on this call succeeding.
                var returnValue = OrderLogic.Instance.KcChangeOrderGoods(printOrder);
                if(returnValue.IsSuccess)
                {
                    // Counts the ADD lines and asks GetNewOrderGoodsIds for that many ids on the
                    // order before the kitchen notice. Example: 3 ADD lines give addCount 3, so 3
                    // ids are requested and passed with "add".
                    if(lists.Any(p => p.Action == "ADD"))
                    {
                        //堂口
                        var addCount = lists.Count(p => p.Action == "ADD");
                        var goodIds = CommonServices.GetNewOrderGoodsIds(_orderId, addCount);
                        CommonServices.KitchenAndPass(_orderId, goodIds, SnackInfo.Serial.ToString(), "add");

                    }

                    // The SUB notice sends an empty id list. It carries only the order id, the
                    // snack serial and the "sub" flag.
                    if(lists.Any(p => p.Action == "SUB"))
                    {
                        //堂口
                        CommonServices.KitchenAndPass(_orderId, new List<int>(), SnackInfo.Serial.ToString(), "sub");
                    }
                    // The inner models.Any does not depend on p. The refresh therefore runs when
                    // any sent line is ADD or SUB and any input model has JoinStore true.
                    if(lists.Any(p => (p.Action == "SUB" || p.Action == "ADD") && models.Any(x => x.JoinStore == true)))
                    {
                        RefreshGoodListStatus();
                    }
                    DishesViewVisible = Visibility.Collapsed;
                    WriteDiancaiOperationLog(lists, false, true);
                    CommonServices.PhpOrderSync(_orderId);
                }else
                {
                    HttpBaseHelper.Instance.ShowMessage(returnValue.Message, "提示");
                    return false;
                }


            }
            return true;
        }

        /// <summary>
        /// Sends every history line (IsNotHistory false) with no filter on Action or goods type. It
        /// uses a smaller field set, with AlertPrice fixed at "0" and a null Mark sent as "". It
        /// bypasses KcChangeOrderGoods, returns nothing and writes no log or sync.
        /// </summary>
        private void ModifyWeightHistory(List<HistoryGoodDTOViewModel> models)
        {
            var lists = new List<OrderGoodDTO>();
            foreach(var model in models.Where(x => !x.IsNotHistory))
            {
                var orderGood = new OrderGoodDTO()
                {
                    Action = model.Action,
                    AlertPrice = "0",
                    GoodsId = model.GoodId,
                    GoodSn = model.GoodSn,
                    GoodsName = model.Name,
                    Id = model.Id,
                    IsGive = (model.IsGive ? "1" : "0"),
                    KindsId = model.KindId ?? "0",
                    Mark = model.Mark ?? "",
                    Number = model.Number,
                    OrderId = _orderId,
                    Price = model.Price,
                    RetailNumber = "0",
                    SeatId = "",
                    Unit = model.Unit,
                    Weight = model.Weight
                };

                lists.Add(orderGood);
            }

            if(lists.Count != 0)
            {
                // Builds the endpoint by swapping one path segment of ScreenChangeOrderGoods. If
                // that segment is absent, Replace leaves the URL unchanged.
                string url = UrlPathInfo.Instance.ScreenChangeOrderGoods.Replace("ScreenOrder/onChangeOrderGoodsClick", "Kc/onChangeOrderGoods");
                // The body is a form: goods is the URL-encoded JSON of the list, so '&' or '='
                // inside item text cannot split the fields. staff_id is the current staff id.
                var jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(url, string.Format(@"goods={0}&staff_id={1}",
                                       System.Net.WebUtility.UrlEncode(JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJsonString(lists)), EmployeeService.GetStaffId()), 0);

                string strModel;
                // CheckJsonResult reports success and gives back a message. On failure the message
                // is shown and the dish view stays as it was.
                if(JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(jObject, out strModel))
                {
                    DishesViewVisible = Visibility.Collapsed;
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(strModel, "提示");
                }
            }
        }

        /// <summary>
        /// Clears EatingName and opens the add-food window with FUNC_FOODADD. It then publishes
        /// HideStatusTab on the same aggregator.
        /// </summary>
        private void ShowOprationAddFoodWindow(HistoryGoodDTOViewModel model)
        {
            EatingName = "";
            this.PublishShowWindowMessage("OprationAddFoodWindow", model, FUNC_FOODADD);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("HideStatusTab"));
        }

        /// <summary>
        /// Same pattern as the add window, but it opens the history-edit window tagged with
        /// FUNC_FOODUPDATE.
        /// </summary>
        private void ShowOprationHistoryFoodWindow(HistoryGoodDTOViewModel model)
        {
            EatingName = "";
            this.PublishShowWindowMessage("OprationHistoryFoodWindow", model, FUNC_FOODUPDATE);
        }

        private void ShowGdWindow(HistoryGoodDTOViewModel model)
        {
            // Sets EatingName to a fixed label and opens KcGdListView with an empty function tag.
            EatingName = "提取挂单";
            this.PublishShowWindowMessage("KcGdListView", model, "");
        }
        #region 选口味

        /// <summary>
        /// Loads GoodsKindView into SnackWinRegion, turns the operation flags off, then publishes
        /// SendGoodsKindViewSource tagged FUNC_SELECTEDKIND. Only Item1 (KindsCount) and Item2
        /// (RemarkCount) of counts are read.
        /// </summary>
        private void ShowSelectedKindWindow(int goodsId, Tuple<int, int, int> counts, decimal addNumber)
        {
            IsShowMoreCheckOutButtons = false;
            RegionManage.LoadRegionView("GoodsKindView", "SnackWinRegion");//加载点菜元素
            SetOperationFlags(false);
            WpfClientMessageEvent messageEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            WpfClientMessageEventArg messageArg = new WpfClientMessageEventArg("SendGoodsKindViewSource");
            messageArg.MessageData.KindsCount = counts.Item1;
            messageArg.MessageData.RemarkCount = counts.Item2;
            messageArg.MessageData.GoodsId = goodsId;
            messageArg.MessageData.AddNumber = addNumber;
            messageArg.MessageData.Source = FUNC_SELECTEDKIND;
            messageEvent.Publish(messageArg);
            // Shown after the message is published. DishesFood, CancelDishesFood and the batch
            // senders collapse it again on success.
            DishesViewVisible = Visibility.Visible;
        }

        private void ShowSelectFoodSetUI(ChooseableFoodSet foodSet)
        {
            // A null set returns before EatingName changes, so the previous title stays.
            if(foodSet == null) return;
            // The title is the set name followed by a fixed hint in parentheses.
            EatingName = string.Format("{0}(长按可取消菜品选择)", foodSet.Name);
            this.PublishShowWindowMessage("SelectFoodSetUI", foodSet, "FastFoodSelectFoodSetCallBack");
        }
        #endregion
    }
}
