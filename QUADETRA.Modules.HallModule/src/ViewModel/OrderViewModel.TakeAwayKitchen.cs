/*
 * Takeaway ordering flow for the order screen. It checks the new items against sold-out goods,
 * then either updates the saved order or creates a new takeaway order. A new order is printed,
 * logged, sent to the pass-dish kitchen queue and synced online in the background. Afterwards the
 * form is cleared or checkout starts. The methods share _orderId, CurrentGoods and
 * RequestSaveTakeAwayInfoDTOViewModel, and "0" in _orderId means no order has been saved yet.
 * IsGoodsEnabled must run before anything is sent, and ClearFoodOrderList sets _orderId back to
 * "0" so the next save creates a new order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Security.Policy;
using System.Windows;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.TakeAway;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.WpfClient.UI.CustomCotrols;

namespace WpfClient.Modules.HallModule.ViewModel
{
    using System.Threading.Tasks;

    using DtoMapDtoModel;

    using Microsoft.Practices.Prism.Events;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;


    using MiviDor.PrintHelper;
    using LorveZo.Service.Core.Dto;
    using LorveZo.SqlServiceHelper;
    using LorveZo.Tool.MefTool;
    using LorveZo.WpfClient.Business;
    using LorveZo.WpfClient.Transport;

    // 外卖
    public partial class OrderViewModel
    {
        /// <summary>
        /// Saves or updates the takeaway order through the generic Excute request, optionally
        /// printing to the kitchen. On success it clears the form and shows a tip. It returns early
        /// without clearing when goods are sold out, nothing is new, or the request fails.
        /// </summary>
        void TakeAwayKitchenOrNo(bool isKithen)
        {
            // Set before the sold-out check, so it holds even when the method returns early.
            OnTimeChecked = true;
            // When sold-out items are found they have already been removed from CurrentGoods and
            // reported, so the user can simply submit again.
            if (!IsGoodsEnabled())
            {
                return;
            }

            // A non-"0" id means this screen already saved an order, so the whole current list
            // goes to the update path instead of creating a second order.
            if (_orderId != "0")
            {
                AddOrUpdateOrder(CurrentGoods.ToList(), isKithen);
            }
            else
            {
                // Only items flagged IsNotHistory are new on this order. Items loaded from an
                // earlier save are skipped so they are not sent twice.
                var addGoods = CurrentGoods.Where(x => x.IsNotHistory).Select(ConvertHistoryToOrderGoodDto)
                    .ToList();

                // Returns with no message and leaves the list untouched when there is nothing new
                // to send.
                if (!addGoods.Any() || !CurrentGoods.Any())
                {
                    return;
                }

                var orderDtoSave = new RequestTakeAwayInfoDTO
                {
                    Goods = SingleJsonConvertHelper.Instance.ConvertToJsonString(addGoods),
                    Address = RequestSaveTakeAwayInfoDTOViewModel.Address,
                    ContactName = RequestSaveTakeAwayInfoDTOViewModel.ContactName,
                    ContactPhone = RequestSaveTakeAwayInfoDTOViewModel.ContactPhone,
                    Mark = RequestSaveTakeAwayInfoDTOViewModel.Mark,
                    OnTime = RequestSaveTakeAwayInfoDTOViewModel.OnTime ?? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                };
                // Builds the delivery time from the date and time pickers, using "00:00" when no
                // time is chosen. For example, today's date with no time parses as today at 00:00,
                // which is already past, so the branch below uses now plus 30 minutes.
                var time = string.Format("{0} {1}", OnTimeDate, OnTimeTime ?? "00:00");
                DateTime dateTime;
                // Both an unparsable value and a time not later than now fall back to now plus 30
                // minutes, so OnTime is always sent in the future.
                if (!DateTime.TryParse(time,out dateTime))
                {
                    dateTime = DateTime.Now.AddMinutes(30);   
                }
                else if (dateTime <= DateTime.Now)
                {
                    dateTime = DateTime.Now.AddMinutes(30);
                }
                orderDtoSave.OnTime = dateTime.ToString("yyyy-MM-dd HH:mm:ss");


                var responseEmptyObject= new RespondTakeAwayInfoDTO();
                
                var respondObjectOrder = new RespondTakeAwayInfoDTOViewModel();
                bool result1;
                string resultMsg;
                // Posts the request to the takeaway save URL and maps the reply into the view
                // model. result1 and resultMsg report whether the call succeeded and its message.
                respondObjectOrder = orderDtoSave.Excute<RequestTakeAwayInfoDTO, RespondTakeAwayInfoDTO, RespondTakeAwayInfoDTOViewModel>(orderDtoSave, responseEmptyObject,UrlPathInfo.Instance.ScreenTakeawayOnSaveOrderGoodsClick, out result1, out resultMsg);
                // On failure the message is shown and the form is kept, so nothing is cleared and
                // the user can retry.
                if (!result1)
                {
                    HttpBaseHelper.Instance.ShowMessage(resultMsg, "提示");
                    return;
                }

                //保存会员信息
                if (!string.IsNullOrEmpty(orderDtoSave.ContactPhone))
                {
                    // Member data is only looked up when a contact phone was entered.
                    GetMemberData(orderDtoSave.ContactPhone, false, true);
                }


                // The new id must be stored before PrintFood and the log entries below, because
                // both read _orderId.
                _orderId = respondObjectOrder.OrderId;
                // The kitchen ticket is printed only for the kitchen variant, and only if there
                // are goods in the current or history list.
                if (isKithen && (CurrentGoods.Any() || RespondGetHistoryGoodDTOViewModel.Goods.Any()))
                {
                    PrintFood();
                }

                //写日志
                addGoods.ForEach(item =>
                {
                    // One operation log entry is written per new item. int.Parse throws if the
                    // returned OrderId is not numeric. In the content text, placeholder {6} puts
                    // the kitchen or no-kitchen label first, and {5} adds the price-change or gift
                    // suffixes when those flags are "1".
                    var log = new OperationlogModel
                    {
                        OperatorId = OperationLogService.GetLoginStuffId(),
                        OrderId = int.Parse(_orderId),
                        Type = "dc",
                        Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                        ComeFrom = "pc",
                        Content =
                                    string.Format(
                                        "{6}，{0}，外卖点菜{5} 数量：{1}{2}，菜品备注：{3}，出品状态：{4} ", item.GoodsName,
                                        item.Number, item.Unit, item.Mark, "即起",
                                        (item.AlertPrice == "1" ? "&改价" : "")
                                        + (item.IsGive == "1" ? "&赠菜" : ""), isKithen ? " 落单打厨 " : " 落单不打厨 "),
                        AuthorizerId = 0
                    };
                    OperationLogService.Add(log);
                });
            }

            // Runs for both the update and create paths. It resets _orderId to "0", so the next
            // submit starts a new order.
            ClearFoodOrderList();
            UpdateSecondScreenOrder(0);

            //通知打印
             _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
             // Tip text depends on whether the kitchen was printed.
             OperTipText = isKithen?"打厨成功":"落单成功";
        }

        /// <summary>
        /// TakeAwayKitchenOrNo_New
        /// </summary>
        /// <param name="isKithen">是否打厨</param>
        /// <param name="gotoCheckout">落单后去结账</param>
        private void TakeAwayKitchenOrNo_New(bool isKithen, bool gotoCheckout = false)
        {
            // Set before validation, so it holds on every exit below.
            OnTimeChecked = true;
            if (!IsGoodsEnabled())
            {
                // The command-completed flag is set on this early exit and on the minimum-price
                // exit below.
                _isCommandCompleted = true;
                return;
            }

            // 读取门店信息
            var merchantForCheckout = MerchantsLogic.Instance.GetMerchantForCheckout();
            // Stores the merchant settings in SystemValue so later checkout code can read the same
            // values.
            SystemValue.CurCheckoutMerchantInfo = merchantForCheckout;
            var countPrice = CommonServices.CalTotalMoney(CurrentGoods.ToList());
            // Minimum order check. If Allow_takeaway_price is 20 and the goods total 15, the user
            // sees "外卖20元起送" and nothing is saved.
            if (countPrice < (double)merchantForCheckout.Allow_takeaway_price)
            {
                _isCommandCompleted = true;
                HttpBaseHelper.Instance.ShowMessage(
                    $"外卖{merchantForCheckout.Allow_takeaway_price}元起送",
                    "提示");
                return;
            }

            var packagePrice = 0M;
            var deliverPrice = 0M;
            // The delivery fee always comes from the merchant setting, whatever the order total
            // is.
            deliverPrice = merchantForCheckout.Distribution_Price;

            // When the total reaches Free_takeaway_price, no box fee is charged. Otherwise fee
            // type 0 charges the flat Takeaway_price, and any other type charges per item. For
            // example, a per-item fee of 1.5 with Numbers "2" and "1" gives 1.5 × 3 = 4.5.
            // decimal.Parse throws if a Number is not numeric.
            if (countPrice >= (double)merchantForCheckout.Free_takeaway_price)
            {
                packagePrice = 0m;
            }
            else
            {
                packagePrice = merchantForCheckout.Lunchbox_Fee_Type == 0
                                   ? merchantForCheckout.Takeaway_price
                                   : (merchantForCheckout.Lunchbox_Pre_Fee * CurrentGoods.Sum(it => decimal.Parse(it.Number)));
            }

            // The update path receives the computed box and delivery fees so the saved order
            // carries them.
            bool isUpdate = _orderId != "0";

            if (isUpdate)
            {
                AddOrUpdateOrder_New(CurrentGoods.ToList(), packagePrice, deliverPrice, isKithen);
            }
            else
            {
                var addGoods = CurrentGoods.Where(x => x.IsNotHistory).Select(ConvertHistoryToOrderGoodDto)
                    .ToList();

                // Returns with no message and leaves the list untouched when there is nothing new
                // to send.
                if (!addGoods.Any() || !CurrentGoods.Any())
                {
                    return;
                }

                // When no delivery time was entered, the time comes from
                // OrderService.GetDatabaseOnTime.
                var onTime = string.IsNullOrEmpty(RequestSaveTakeAwayInfoDTOViewModel.OnTime)
                                 ? OrderService.GetDatabaseOnTime()
                                 : RequestSaveTakeAwayInfoDTOViewModel.OnTime;

                // Null contact fields become empty strings, so the request never carries null
                // text. Earnest and IsPay are zero for a new unpaid order.
                var takeawayOrderInfo = new TakeAwayOrderDTO
                {
                    OnTime = onTime,
                    Address = RequestSaveTakeAwayInfoDTOViewModel.Address ?? "",
                    ContectPhone = RequestSaveTakeAwayInfoDTOViewModel.ContactPhone ?? "",
                    Name = RequestSaveTakeAwayInfoDTOViewModel.ContactName ?? "",
                    Mark = RequestSaveTakeAwayInfoDTOViewModel.Mark ?? "",
                    Earnest = 0M,
                    PackagePrice = packagePrice,
                    DeliverPrice = deliverPrice,
                    ComeFrom = "pc",
                    IsPay = 0,
                    ActiveArr = "3",
                    DeliverType = "custom",
                };

                // The amount sent is the non-gift goods total plus box and delivery fees. For
                // example, 50 + 2 + 5 = 57 is sent as "57.00" through the F2 format.
                var calTakeawayTotalMoney = CommonServices.CalNonGiveTotalMoney(CurrentGoods.ToList());
                calTakeawayTotalMoney += (double)(takeawayOrderInfo.PackagePrice + takeawayOrderInfo.DeliverPrice);
                // Creates the order from the new goods, the formatted total, the full current list
                // and the takeaway details.
                var takeawayOrderBaseDto =CommonServices.TakeawayOrderKitchen(addGoods, calTakeawayTotalMoney.ToString("F2"), CurrentGoods.ToList(), takeawayOrderInfo);
                // 调用接口保存订单
                if (!takeawayOrderBaseDto.IsSuccess || takeawayOrderBaseDto.Result == null)
                {
                    // Falls back to a generic failure text when the server returns no message.
                    string dtoMsg = takeawayOrderBaseDto.Message;
                    if (string.IsNullOrEmpty(dtoMsg)) { dtoMsg = "保存失败"; }
                    HttpBaseHelper.Instance.ShowMessage(dtoMsg, "提示");
                    return;
                }

                var snackOrder = takeawayOrderBaseDto.Result;

                // 调用打印方法
                var printOrderGoods = CommonServices.GetPrintOrderGoods(addGoods, snackOrder.OrderId, "window");

                // Print payload for the new order. TotalPrice adds GiveDiscount back onto the
                // final price. For example, TotalPrice "57.00" with GiveDiscount 8 prints 65 as
                // the total and 57 as the final price. IsPrintKitchen decides whether kitchen
                // tickets are produced.
                var printOrder = new LorveZo.DataTransportObject.Print.Order
                {
                    Action = LorveZo.DataTransportObject.Print.PrintActionEnum.Add,
                    CreateTime = snackOrder.Created,
                    DeviceId = ConfigManager.Instance.Config.GUID,
                    FinalPrice = decimal.Parse(snackOrder.TotalPrice),
                    From = LorveZo.DataTransportObject.Print.FromEnum.pc,
                    Goods = printOrderGoods,
                    OrderId = snackOrder.OrderId,
                    OrderType = LorveZo.DataTransportObject.Print.OrderTypeEnum.Takeaway,
                    PayType = LorveZo.DataTransportObject.Print.PayTypeEnum.Cash,
                    SN = snackOrder.SN,
                    Snack = null,
                    StaffId = EmployeeService.GetStaffId(),
                    StaffName = SystemValue.RealName,
                    TotalPrice = decimal.Parse(snackOrder.TotalPrice) + snackOrder.GiveDiscount,
                    DiscountPrice = snackOrder.DiscountPrice,
                    DiscountDetail = snackOrder.DiscountDetail,
                    PrivilegeName = snackOrder.PrivilegeName,
                    IsPrintKitchen = isKithen,
                    TakeawayInfo = takeawayOrderInfo
                };

                // 打印
                PrintManager.Instance.OrderKitchenPrint(printOrder);

                // 记录订单ID
                _orderId = snackOrder.OrderId;

                // 写操作日志
                WriteDiancaiOperationLog(addGoods, true);

                // 出品部发送信息
                try
                {
                    // The pass-dish message is built inside try, so a failure here is only logged
                    // and does not undo the order already saved and printed. The stored order is
                    // re-read for its created time, sn and remarks.
                    var order = OrderLogic.Instance.GetOrder(int.Parse(_orderId));

                    // Order header for the pass-dish message. The update stamp uses the current
                    // time, and the seat is empty because takeaway has no table.
                    var childOrder = new LorveZo.DataTransportObject.Hall.PassDish.PassDishOrder
                    {
                        CGood_has_component = 0,
                        COrder_created = order.Created.ToString("yyyy-MM-dd HH:mm:ss"),
                        COrder_id = _orderId,
                        COrder_mark = order.Mark,
                        COrder_order_from = order.Order_from,
                        COrder_order_type = order.Order_type,
                        COrder_remark = order.Remark,
                        COrder_sn = order.Sn.ToString(),
                        COrder_updated = DatetimeHelper.GetTimeStamp(DateTime.Now).ToString(),
                        CSeat_id = "",
                        CSnack_serial = false,
                        deliver_time = null
                    };
                    var childOrderGoods = new List<LorveZo.DataTransportObject.Hall.PassDish.PassDishOrderGoods>();
                    // A plain item produces one pass-dish line. A set meal produces one line per
                    // chosen component, and each component is also stored as a kitchen package
                    // row.
                    foreach (var historyGoodDetailInfoDTO in addGoods)
                    {
                        // 正常菜品细节处理
                        if (
                            !historyGoodDetailInfoDTO.ChooseGoodsDetail
                                .Any())
                        {
                            // Items whose goods details cannot be found are skipped, so they never
                            // reach the pass-dish queue.
                            var detailGood = GoodsDataService.GetCGodsDetails(historyGoodDetailInfoDTO.GoodsId);
                            if (detailGood == null)
                            {
                                continue;
                            }


                            // 新的出品部

                            var childGood = new LorveZo.DataTransportObject.Hall.PassDish.PassDishOrderGoods()
                            {
                                CGoodsKind_attr_name = null,
                                CGood_category_id = historyGoodDetailInfoDTO.CategoryId.ToString(),
                                CGood_goods_type = historyGoodDetailInfoDTO.GoodsType,
                                CGood_good_sn = historyGoodDetailInfoDTO.GoodSn,
                                CGood_has_component = 0,
                                CGood_id = historyGoodDetailInfoDTO.GoodsId,
                                CGood_name = historyGoodDetailInfoDTO.GoodsName,
                                CGood_pynumber = detailGood.Pynumber,
                                CGood_unit = historyGoodDetailInfoDTO.Unit,
                                COrderGood_dish_kitchen_status = "1",
                                COrderGood_goods_num = historyGoodDetailInfoDTO.Number,
                                num = null,
                                COrderGood_id = historyGoodDetailInfoDTO.Id,
                                COrderGood_is_chuancai = "0",
                                COrderGood_is_delete = false,
                                COrderGood_kinds_id = historyGoodDetailInfoDTO.KindsId,
                                COrderGood_remark = historyGoodDetailInfoDTO.OperateRemark,
                                COrderGood_reminder_status = historyGoodDetailInfoDTO.Reminder_Status,
                                COrderGood_update_time = DatetimeHelper.GetTimeStamp(DateTime.Now).ToString(),
                                COrderGood_weight = historyGoodDetailInfoDTO.Weight,
                                COrder_id = _orderId
                            };

                            childOrderGoods.Add(childGood);
                        }
                        else
                        {
                            //  套餐类型发送出品部处理

                            foreach (var kitchenPkgDto in historyGoodDetailInfoDTO.ChooseGoodsDetail)
                            {
                                // Components whose goods details cannot be found are skipped
                                // entirely, with no package row and no pass-dish line.
                                var detailGood = GoodsDataService.GetCGodsDetails(kitchenPkgDto.Id);

                                if (detailGood == null)
                                {
                                    continue;
                                }

                                // 加入进pos的出品部
                                var pkgItem = new LorveZo.DataTransportObject.Hall.PassDish.KitchenPkgDto()
                                {
                                    CGoodsComponent_goods_id = int.Parse(historyGoodDetailInfoDTO.GoodsId),
                                    CGoodsKind_attr_name = "",
                                    CGood_category_id = int.Parse(kitchenPkgDto.CategoryID),
                                    CGood_goods_type = detailGood.Goods_type,
                                    CGood_good_sn = detailGood.GoodSn,
                                    CGood_has_component = 1,
                                    CGood_id = int.Parse(kitchenPkgDto.Id),
                                    Id = 0,
                                    CGood_name = kitchenPkgDto.Name,
                                    CGood_unit = kitchenPkgDto.Unit,
                                    COrderGood_dish_kitchen_status = 1,
                                    COrderGood_goods_num = 1,
                                    COrderGood_id = int.Parse(historyGoodDetailInfoDTO.Id),
                                    COrderGood_remark = "",
                                    COrderGood_reminder_status = "ji_qi",
                                    COrderGood_update_time =
                                                                   DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                    COrderGood_weight = 0,
                                    COrder_id = int.Parse(_orderId),
                                    created = DateTime.Now,
                                    is_chuancai = 0,
                                    is_delete = 0,
                                    num = kitchenPkgDto.Count,
                                    pynumber = detailGood.Pynumber
                                };

                                // Stores the package row before the pass-dish line is built. That
                                // line's COrderGood_id is built from pkgItem.Id after this call,
                                // prefixed with "pk_".
                                OrderService.AddKitchenPackage(pkgItem);

                                // 新的出品部
                                var childGood = new LorveZo.DataTransportObject.Hall.PassDish.PassDishOrderGoods
                                {
                                    CGoodsKind_attr_name = null,
                                    CGood_category_id = kitchenPkgDto.CategoryID,
                                    CGood_goods_type = detailGood.Goods_type,
                                    CGood_good_sn = detailGood.GoodSn,
                                    CGood_has_component = 1,
                                    CGood_id = kitchenPkgDto.Id,
                                    CGood_name = kitchenPkgDto.Name,
                                    CGood_pynumber = detailGood.Pynumber,
                                    CGood_unit = kitchenPkgDto.Unit,
                                    COrderGood_dish_kitchen_status = "1",
                                    COrderGood_goods_num = kitchenPkgDto.Count.ToString(),
                                    num = kitchenPkgDto.Count.ToString(),
                                    COrderGood_id = "pk_" + pkgItem.Id.ToString(),
                                    COrderGood_is_chuancai = "0",
                                    COrderGood_is_delete = false,
                                    COrderGood_kinds_id = kitchenPkgDto.KindsId,
                                    COrderGood_remark = "",
                                    COrderGood_reminder_status = historyGoodDetailInfoDTO.Reminder_Status,
                                    COrderGood_update_time = DatetimeHelper.GetTimeStamp(DateTime.Now).ToString(),
                                    COrderGood_weight = "0",
                                    COrder_id = _orderId
                                };
                                // Component lines copy the parent item's reminder status, but
                                // their remark is always empty.
                                childOrderGoods.Add(childGood);
                            }
                        }
                    }

                    // The envelope action "order" wraps the header and all collected lines in one
                    // message.
                    LorveZo.DataTransportObject.Hall.PassDish.PassDishDto cphOutDto
                        = new LorveZo.DataTransportObject.Hall.PassDish.PassDishDto
                        {
                            action = "order",
                            data = new LorveZo.DataTransportObject.Hall.PassDish.PassDishData
                            {
                                COrder = childOrder,
                                COrderGoods = childOrderGoods.ToArray()
                            },
                        };

                    // The message is serialized to JSON and handed to WriteKitchenOutMsg with
                    // IsSuc 0 and the text "外卖" in ErrorInfo.
                    string sendMsg = JsonConvert.SerializeObject(cphOutDto);
                    var kitOutMsg = new LorveZo.DataTransportObject.Hall.PassDish.KitchenOutSendMsgDto
                    {
                        ErrorInfo = "外卖",
                        IsSuc = 0,
                        Msgs = sendMsg
                    };

                    CommonServices.WriteKitchenOutMsg(kitOutMsg);
                }
                catch (Exception e)
                {
                    // Only the exception message is logged, so the stack trace is lost.
                    SysLogsManager.Instance.AddLogs(e.Message);
                }

                // 同步线上
                Task.Factory.StartNew(() =>
                {
                    // The sync runs on a background task so the screen does not wait for it. Its
                    // result is not checked here.
                    var url = UrlPathInfo.Instance.OrderSync;
                    var paramOrder = $"order_id={snackOrder.OrderId}";
                    HttpBaseHelper.Instance.GetRequestJObjectSync(url, paramOrder, 0);
                });
            }

            // When going straight to checkout, the list is not cleared here, so checkout still
            // sees the current goods and _orderId.
            if (gotoCheckout)
            {
                TakeAwayCheckOutAndOrder_New();
            }
            else
            {
                ClearFoodOrderList();
                UpdateSecondScreenOrder(0);

                //通知打印
                _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                OperTipText = isKithen ? "打厨成功" : "落单成功";
            }
        }

        /// <summary>
        ///     判断下单中商品是否被沽清
        /// </summary>
        /// <returns></returns>
        bool IsGoodsEnabled()
        {
            // Only new items are checked. With none, the method returns true without querying.
            var ids = CurrentGoods.Where(x => x.IsNotHistory).Select(item => item.GoodId).ToList();
            if (!ids.Any())
            {
                return true;
            }

            // The returned ids are the goods that are no longer available. An empty result means
            // all new items can still be ordered.
            var disabledIds = GoodsDataService.GetGoodsEnabledByIds(ids);
            if (!disabledIds.Any())
            {
                return true;
            }

            // Runs on the UI thread and waits for it to finish, because it changes CurrentGoods
            // and shows a dialog.
            Dispatcher.Invoke(new Action(() =>
            {
                var names = new List<string>();
                var removeItems =
                    CurrentGoods.Where(s => s.IsNotHistory && disabledIds.Contains(s.GoodId)).ToList();

                foreach (var historyGoodDTOViewModel in removeItems)
                {
                    names.Add(historyGoodDTOViewModel.Name);
                    // Only new items are removed. History items with the same id stay on the
                    // order.
                    CurrentGoods.Remove(historyGoodDTOViewModel);
                }

                // The second screen and the amounts are refreshed after removal, so the totals
                // match the shortened list.
                UpdateSecondScreenOrder(0);
                CalOrderAmount();
                HttpBaseHelper.Instance.ShowMessage("菜品【" + string.Join("、", names) + "】\r\n已被沽清，请重新下单。",
                    "");
            }));

            // Returns false whenever anything was removed, so the caller stops and the user must
            // submit again.
            return false;
        }

        void ClearFoodOrderList()
        {
            // Stock and menu status is refreshed only when some item is flagged JoinStore.
            if (CurrentGoods != null && CurrentGoods.Any(p => p.JoinStore))
            {
                RefreshGoodListStatus();
            }

            CurrentGoods.Clear();
            TakeAwayTotalPrice = "0";
            TakeAwayTotalCount = "0";
            RequestSaveTakeAwayInfoDTOViewModel.Address = "";
            RequestSaveTakeAwayInfoDTOViewModel.ContactName = "";
            RequestSaveTakeAwayInfoDTOViewModel.ContactPhone = "";
            RequestSaveTakeAwayInfoDTOViewModel.OnTime = "";
            RequestSaveTakeAwayInfoDTOViewModel.OrderId = "";
            RequestSaveTakeAwayInfoDTOViewModel.Mark = "";

            // Resetting to "0" makes the next submit create a new order.
            _orderId = "0";
            AddressListVisibility = Visibility.Collapsed;
            AddressTextboxVisibility = Visibility.Visible;
            MemberInfoModel = null;
            // The default delivery time is now plus 30 minutes, matching the fallback used when
            // building OnTime.
            OnTimeDate = DateTime.Now.ToString("yyyy-MM-dd");
            OnTimeTime = DateTime.Now.AddMinutes(30.0).ToString("HH:mm");
        }

        void RefreshGoodListStatus()
        {
            // Runs on a background scheduler so rebuilding the food cache does not block the
            // screen. _updateCacheGoods is set before CacheAllFoods is called.
            Observable.Start(() =>
            {
                _updateCacheGoods = true;
                CacheAllFoods();
                // The food list is reloaded only when a category is selected, starting from page 1
                // with no keyword.
                if (_currentCategoryId > 0)
                {
                    var dtoPara = new RequestGetFoodListDTO
                    {
                        CategoryId = _currentCategoryId.ToString(),
                        Keyword = "",
                        Page = "1"
                    };
                    ChangeKind(dtoPara);
                }
            });
        }

        void SaveSuccess(JObject resultObj)
        {
        }

        /// <summary>
        /// Asks the server to print the saved order as a "seat_order" request, using an empty seat
        /// id when no seat is selected. _orderId must already hold the saved id.
        /// </summary>
        void PrintFood()
        {
            var seatId = string.Empty;
            if (SeatDTOViewModel != null)
            {
                seatId = SeatDTOViewModel.Id;
            }

            var dto = new RequestCPrintersManagerCallPrintDTO
            {
                Action = "seat_order",
                OrderId = _orderId,
                SeatId = seatId,
            };
            string msg;
            // A failed request only shows a message. The print event below is still published.
            if (!dto.Excute(dto, out msg, UrlPathInfo.Instance.CPrintersManagerCallPrint))
            {
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
            }
            //触发打印
            _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
        }
    }
}
