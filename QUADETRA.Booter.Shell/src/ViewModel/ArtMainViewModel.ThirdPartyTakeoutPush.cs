/*
 * Turns two kinds of pushed messages into local takeaway orders. For a new-order push, the handler
 * fetches the order from the server by its server order id and skips it if its vcode already
 * exists locally. Otherwise it builds order and takeaway DTOs and either submits them for audit or
 * places the order, prints a kitchen ticket, checks it out and marks it active. The task is then
 * answered on the server. The audit setting and the goods list are cached in SystemValue, and
 * these handlers fill the cache when it is empty. A confirm push localizes and checks out an order
 * by id, then updates its takeaway state.
 */
namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Tool.MefTool.EventDefine;
    using DtoMapDtoModel;
    using LorveZo.DataTransportObject.Hall;
    using LorveZo.DataTransportObject.OrderManagementModel;
    using LorveZo.Service.Core.Dto;
    using Tool.DataTool;
    using Tool.Config;
    using SqlServiceHelper.Services;
    using Tool.Common;
    using SqlServiceHelper.Model;
    using MiviDor.XMPP;
    using MiviDor.PrintHelper;

    public partial class ArtMainViewModel : ScViewModelBase
    {
        /// <summary>
        /// Runs for each pushed new-order message. The server task is answered only when the
        /// fetched detail is complete and either a local order exists or the audit or order path
        /// finishes. A parse exception or a null place-order result ends the handler before the
        /// task is answered.
        /// </summary>
        private void HandlePushHardwareMeituanOrder(WpfClientMessageEventArg a)
        {
            MeituanPushData fastorder = a.MessageData;
            // The request carries the login token, this device's configured GUID and the pushed
            // server order id. It is sent to the server as a JSON string.
            var req = new TakeoutReqModel() { Token = SystemValue.Token, DeviceSid = ConfigManager.Instance.Config.GUID, ServerOrderId = fastorder.ServerOrderId };
            var isSuccess = false;
            string message = "";
            var detail = TakeawayService.GetTakeawayNeworder(Tool.JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString<TakeoutReqModel>(req), out isSuccess, out message);
            // The order, the takeaway and the product list must all be present. Otherwise nothing
            // is created or answered, whatever isSuccess and message hold.
            if (detail != null && detail.COrder != null && detail.CTakeaway != null && detail.COrderProduct != null)
            {
                // The vcode identifies an order already stored locally. A repeated push for the
                // same order therefore only answers the task and creates nothing new.
                if (OrderService.ExistOrderByVcode(detail.COrder.vcode))
                {
                    TaskService.ResponseTaskToServer(fastorder.TaskId);
                }
                else
                {
                    var order = detail.COrder;
                    var takeaway = detail.CTakeaway;
                    // Timestamps from the server are Unix-style numbers parsed with
                    // Convert.ToInt64. An empty field falls back to the current time. Both
                    // discount fields parse action_discount, so "3.5" gives 3.5 for each and an
                    // empty value gives 0. Real and final price both take the takeaway earnest,
                    // not total_price.
                    var koInfo = new KcCOrderInfoDTO()
                    {
                        CashierId = SystemValue.LoginAdminerId,
                        Order_From = order.@from,
                        OrderType = order.order_type,
                        SN = OrderService.GenerateSn(),
                        TotalPrice = order.total_price,
                        Vcode = order.vcode,
                        GiveDiscount = 0M,
                        ServerId = order.id,
                        Created = string.IsNullOrEmpty(order.created) ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : DatetimeHelper.TimestampToDateTime(Convert.ToInt64(order.created)).ToString("yyyy-MM-dd HH:mm:ss"),
                        ActionDiscount = string.IsNullOrEmpty(order.action_discount) ? 0M : Convert.ToDecimal(order.action_discount),
                        DiscountPrice = string.IsNullOrEmpty(order.action_discount) ? 0M : decimal.Parse(order.action_discount),
                        RealPrice = takeaway.earnest,
                        FinalPrice = takeaway.earnest,
                        Updated = string.IsNullOrEmpty(order.updated) ? DateTime.Now : DatetimeHelper.TimestampToDateTime(Convert.ToInt64(order.updated)),
                        StaffId = SystemValue.LoginAdminerId
                    };
                    // An empty user_id falls back to the parsed MasterId. An empty is_pay counts
                    // as paid (1), and empty package or delivery prices count as 0. Any other
                    // non-numeric value makes int.Parse or decimal.Parse throw.
                    var takeawayInfo = new TakeAwayOrderDTO()
                    {
                        UserId = string.IsNullOrEmpty(takeaway.user_id) ? int.Parse(SystemValue.MasterId) : int.Parse(takeaway.user_id),
                        OnTime = takeaway.ontime,
                        Created = string.IsNullOrEmpty(takeaway.created) ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : DatetimeHelper.TimestampToDateTime(Convert.ToInt64(takeaway.created)).ToString("yyyy-MM-dd HH:mm:ss"),
                        IsPay = string.IsNullOrEmpty(takeaway.is_pay) ? 1 : int.Parse(takeaway.is_pay),
                        ComeFrom = takeaway.from,
                        PackagePrice = string.IsNullOrEmpty(takeaway.takeaway_price) ? 0M : decimal.Parse(takeaway.takeaway_price),
                        ActiveArr = takeaway.active,
                        DeliverPrice = string.IsNullOrEmpty(takeaway.deliver_price) ? 0M : decimal.Parse(takeaway.deliver_price),
                        DeliverType = takeaway.deliver_type ?? "",
                        Address = takeaway.address,
                        Mark = takeaway.mark,
                        Name = takeaway.contect_name,
                        ContectPhone = takeaway.contect_phone,
                        Earnest = 0M,
                        ThirdpartId = takeaway.third_order_id,
                        ThirdpartSerial = takeaway.third_flow_num
                    };
                    // The audit setting is fetched once and cached. If the service returns no
                    // value, the cache stays empty and the next push asks again.
                    if (!SystemValue.TakeawayNeedCheck.HasValue)
                    {
                        SystemValue.TakeawayNeedCheck = UserService.GetTakeawayAudit();
                    }
                    //外卖订单需要审核
                    if (!SystemValue.TakeawayNeedCheck.HasValue || (SystemValue.TakeawayNeedCheck.HasValue && SystemValue.TakeawayNeedCheck.Value))
                    {
                        // The audit path only converts products to typed values and hands them,
                        // with the order and takeaway DTOs, to the audit call. Nothing is printed
                        // or checked out here.
                        var goods = new List<OrderGoodsAuditDto>();
                        foreach (var it in detail.COrderProduct)
                        {
                            // An empty kinds_id means no variant, as on the booking path. The
                            // other int.Parse and decimal.Parse calls throw on an empty or
                            // non-numeric field, which stops the whole handler before the task is
                            // answered.
                            goods.Add(new OrderGoodsAuditDto()
                            {
                                Goods_id = int.Parse(it.goods_id),
                                Goods_num = decimal.Parse(it.number),
                                Price = decimal.Parse(it.price),
                                Kinds_id = string.IsNullOrEmpty(it.kinds_id) ? 0 : int.Parse(it.kinds_id),
                                Is_give = it.is_give ? 1 : 0,
                                Weight = int.Parse(it.weight),
                                Goods_type = it.goods_type,
                                Remark = it.remark,
                                Retail_price = it.retail_price,
                                Retail_number = it.retail_number
                            });
                        }
                        var audit = CommonServices.ThirdPartyOrderAudit(koInfo, takeawayInfo, goods, new List<OrderPriceRecord>());
                    }
                    else
                    {
                        // The direct path resolves each product against the cached goods list to
                        // get its name, unit, category and components.
                        var cs = new List<OrderGoodDTO>();
                        if (SystemValue.AllGoodsModels == null)
                        {
                            // The load is expected to fill SystemValue.AllGoodsModels. The cache
                            // is checked again below, and if it is still null an empty list is
                            // used, so every product is skipped.
                            GoodsDataService.GetAllGoods(false);
                        }
                        var gs = SystemValue.AllGoodsModels == null
                                       ? new List<GoodsModel>()
                                       : (List<GoodsModel>)SystemValue.AllGoodsModels;

                        foreach (var it in detail.COrderProduct)
                        {
                            // The match compares the goods id as text. "7" matches an id of 7, but
                            // "07" does not, and the product is then silently left out of the
                            // order.
                            var good = gs.FirstOrDefault(good1 => good1.Id.ToString() == it.goods_id);
                            if (good == null)
                            {
                                continue;
                            }
                            var catid = good.CategoryId;

                            // A kinds_id of empty or "0" means no variant and adds nothing to the
                            // name. Otherwise the kind name is appended with no separator, so
                            // "Tea" with kind "Large" becomes "TeaLarge".
                            var kindname = "";
                            if (!string.IsNullOrEmpty(it.kinds_id) && it.kinds_id != "0")
                            {
                                kindname = GoodsDataService.GetKindName(int.Parse(it.goods_id), int.Parse(it.kinds_id));
                            }
                            var tmpChooseGoodsDetail = new ObservableCollection<OrderGoodDetailInfoDTO>();
                            if (good.HasComponent)
                            {
                                // The components of a composite item are copied field by field
                                // into new detail DTOs, so the order line holds its own
                                // collection.
                                var oList = GoodsDataService.GetComponentGoods(good.Id, null);
                                if (oList.Any())
                                {
                                    oList.ToList().ForEach(item => tmpChooseGoodsDetail.Add(new OrderGoodDetailInfoDTO()
                                    {
                                        CategoryID = item.CategoryID,
                                        CategoryName = item.CategoryName,
                                        Count = item.Count,
                                        Id = item.Id,
                                        InitCount = item.InitCount,
                                        IsSelect = item.IsSelect,
                                        KindsId = item.KindsId,
                                        Name = item.Name,
                                        RetailTotal = item.RetailTotal,
                                        Unit = item.Unit,
                                        UnitID = item.UnitID
                                    }));
                                }
                            }
                            // Values stay as strings from the server. They are enriched with the
                            // local category, unit and name, and kitchen printing is switched off
                            // per line.
                            cs.Add(new OrderGoodDTO()
                            {
                                GoodsId = it.goods_id,
                                Number = it.number,
                                Price = it.price,
                                KindsId = it.kinds_id,
                                IsGive = it.is_give.ToString(),
                                Weight = it.weight,
                                GoodsType = it.goods_type,
                                Mark = it.remark,
                                RetailPrice = it.retail_price,
                                RetailNumber = it.retail_number.ToString(),
                                IsNotHistory = true,
                                CategoryId = catid,
                                Unit = good.Unit,
                                GoodsName = good.Name + kindname,
                                CategoryName = good.CategoryName,
                                ChooseGoodsDetail = tmpChooseGoodsDetail,
                                IsPrintKitchen = 0
                            });

                        }
                        var placeanOrder = CommonServices.ThirdPartyOrder(koInfo, takeawayInfo, cs, new List<OrderPriceRecord>());
                        // A null result means the order was not placed. The handler returns before
                        // printing, checkout or answering the task.
                        if (placeanOrder.Result == null)
                        {
                            return;
                        }
                        //打印厨房小票
                        var ogs = CommonServices.GetPrintOrderGoods(cs, placeanOrder.Result.OrderId);
                        // The kitchen ticket uses the placed order's id, SN and totals. FinalPrice
                        // comes from the server's total_price, with empty counting as 0. The
                        // result's TotalPrice string must parse as a decimal.
                        var p = new LorveZo.DataTransportObject.Print.Order
                        {
                            Action = LorveZo.DataTransportObject.Print.PrintActionEnum.Order,
                            CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                            DeviceId = ConfigManager.Instance.Config.GUID,
                            FinalPrice = string.IsNullOrEmpty(order.total_price) ? 0M : decimal.Parse(order.total_price),
                            From = TakeawayService.GetThirdPartyOrderFrom(detail.CTakeaway.from),
                            Goods = ogs,
                            OrderId = placeanOrder.Result.OrderId,
                            OrderType = LorveZo.DataTransportObject.Print.OrderTypeEnum.c_takeaway,
                            PayType = LorveZo.DataTransportObject.Print.PayTypeEnum.Bank,
                            SN = placeanOrder.Result.SN,
                            Snack = null,
                            StaffId = EmployeeService.GetStaffId(),
                            StaffName = SystemValue.RealName,
                            TotalPrice = decimal.Parse(placeanOrder.Result.TotalPrice),
                            DiscountPrice = placeanOrder.Result.DiscountPrice,
                            DiscountDetail = placeanOrder.Result.DiscountDetail,
                            PrivilegeName = "",
                            IsPrintKitchen = true,
                            TakeawayInfo = takeawayInfo
                        };
                        PrintManager.Instance.OrderKitchenPrint(p);
                        RequestCheckOutSubmitDTO request = null;
                        var success = TakeawayService.CheckoutParameters(placeanOrder.Result.OrderId, order.@from, out request);
                        // The checkout request is filled from the placed order, and its real price
                        // is overridden with the takeaway earnest used when the order was built.
                        request.RealPrice = koInfo.RealPrice;
                        TakeawayCheckout(request);

                        // After checkout, the takeaway row for this server order is set to active
                        // state "2".
                        OrderService.UpdateTakeawayActive(fastorder.ServerOrderId, "2");

                    }
                    // Answers the task after either the audit path or a completed direct order.
                    TaskService.ResponseTaskToServer(fastorder.TaskId);
                }

            }
        }

        /// <summary>
        /// The message data is the order id to confirm. The order is localized and checked out
        /// first, and only then is its takeaway state updated.
        /// </summary>
        private void HandlePushPosTakeoutConfirm(WpfClientMessageEventArg a)
        {
            string fulledOrderId = a.MessageData;
            LocalizeThirdOrderAndCheckout(fulledOrderId);
            OrderService.UpdateTakeawayActive(fulledOrderId);
        }
    }
}
