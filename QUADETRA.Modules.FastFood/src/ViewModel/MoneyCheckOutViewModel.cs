/*
 * Runs the cash payment step of a snack or takeaway checkout screen. InitPageData must run first:
 * it stores the goods, works out the amount due (plus delivery and box fees for takeaway, and any
 * deposit on an existing order) and fills three quick cash amounts, the first of which also sets
 * the tendered cash. EnsureCommand is gated by CanCheckout and calls CashCheckoutNew. That method
 * saves the order through CommonServices, builds a ticket with added and deleted lines, prints it,
 * opens the cash drawer and notifies other screens. Logging, discount-record cleanup and the
 * waiting-list update run in the background.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.FastFood.DataService;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.Print;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using MiviDor.PrintHelper;
using MiviDor.Printer;
using LorveZo.Service.Core.Helpers;
using LorveZo.Service.Core.Dto;
using LorveZo.Tool.TraceManager;
using Order = LorveZo.DataTransportObject.Print.Order;
using SnacksDto = LorveZo.DataTransportObject.OrderManagementModel.SnacksDto;

namespace WpfClient.Modules.FastFood.ViewModel
{
    /// <summary>
    /// Exported as a shared MEF part, so every importer gets the same instance; per-checkout state
    /// such as OrderId, Earnest and CurrentGoods carries over between checkouts until InitPageData
    /// or the caller resets it.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MoneyCheckOutViewModel : ScViewModelBase
    {
        /// <summary>
        /// Used to publish WpfClientMessageEvent and InvokePrintEvent to other modules.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 启动界面类型，快餐（Snack）还是外卖（Takeaway）
        /// </summary>
        private IndustryType _industryType;

        [ImportingConstructor]
        public MoneyCheckOutViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // The view this model is bound to, loaded from the FastFood module's component
            // resources.
            WindowUricreateorder = new Uri("QUADETRA.Modules.FastFood;component/View/MoneyCheckOutView.xaml", UriKind.RelativeOrAbsolute);

            RespondCheckOutDTOViewModel = new RespondCheckOutDTOViewModel();



            CloseCommand = new RelayCommand(() =>
                {
                    IsShowCreatOrderWindow = false;
                });

            // Treats the command parameter as the cash tendered. Its setter recomputes ChargePrice
            // before EnsureCommand is executed with the new RealPrice.
            CashWipeCommand = new RelayCommand(s =>
            {
                RealPrice = s.ToString();
                EnsureCommand.Execute(null);
            });

            // The checkout only runs when CanCheckout returns true, so the tendered amount,
            // deposit and serial number rules are enforced before anything is saved.
            EnsureCommand = new RelayCommand(() =>
            {
                CashCheckoutNew();
            }, CanCheckout);
            // Snack is the default until InitPageData is called with another industry type.
            _industryType = IndustryType.Snack;
        }

        /// <summary>
        /// Publishes a SetSearchBoxFocus action under the SnackCardCheckoutSucess key, so a
        /// listener can put the cursor back in the search box when this window closes.
        /// </summary>
        public void UIClosed()
        {
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SnackCardCheckoutSucess")
                {
                    MessageData = new ScanPayModel()
                    {
                        Action = "SetSearchBoxFocus"
                    }
                });
        }

        /// <summary>
        /// 是否可以结账
        /// </summary>
        /// <returns></returns>
        private bool CanCheckout()
        {
            // When the serial number box is shown, an empty serial or "0" blocks checkout.
            if (IsShowSn == Visibility.Visible)
            {
                if (string.IsNullOrEmpty(Lsh) || Lsh == "0")
                {
                    return false;
                }
            }

            // Both prices are stored as text. Text that does not parse as a float, including an
            // empty string, disables checkout.
            if (!float.TryParse(FinalPrice, out float finalPrice))
            {
                return false;
            }

            if (!float.TryParse(RealPrice, out float realPrice))
            {
                return false;
            }

            // With a deposit, the change must parse and be zero or more. When part of the deposit
            // is refunded, RealPrice must be exactly 0, because nothing more is collected.
            if (Earnest > 0)
            {
                if (!decimal.TryParse(ChargePrice, out decimal chargePrice))
                {
                    return false;
                }
                if (chargePrice < 0)
                {
                    return false;
                }
                if (RefundEarnest > 0 && realPrice != 0)
                {
                    return false;
                }
            }
            else if (finalPrice > realPrice)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns "0" when there is no saved order yet; otherwise FastFoodService looks up the
        /// serial number for OrderId.
        /// </summary>
        public string GetSerialNumByOrderId()
        {
            if (string.IsNullOrEmpty(OrderId) || OrderId == "0")
                return "0";
            return new Modules.FastFood.DataService.FastFoodService().GetSerialNumByOrderId(OrderId);
        }

        //新的收银方法
        private void CashCheckoutNew()
        {
            // Stays SnackCashCheckout unless a takeaway branch below changes it. The value goes to
            // the printer as the order type.
            OrderTypeEnum orderType = OrderTypeEnum.SnackCashCheckout;
            // Hides the dim overlay and the cash window before any service call, so they are
            // closed even if saving fails below.
            BlackOpacityVisible = Visibility.Collapsed;
            IsShowCreatOrderWindow = false;

            //转换所点商品的数据格式
            List<OrderGoodDTO> newOrderList = CurrentGoods.Where(x => x.IsNotHistory).Select(s => ConvertHistoryToOrderGoodDto(s, "add")).ToList();

            KcCOrderInfoDTO orderKitchenCheckoutDto = null;

            List<OrderGoods> printGoods = new List<OrderGoods>();
            SnacksDto printSnackDto = null;

            // True until an existing OrderId is found. It chooses between the new-order and
            // add-to-order services, the print action (Order or Add) and the log type (dc or jc).
            bool isNewOrder = true;

            BaseDto<KcCOrderInfoDTO> result;
            //快餐调用结账接口
            if (OrderId != "0" && !string.IsNullOrEmpty(OrderId))
            {
                if (_industryType == IndustryType.Takeout)
                {
                    orderType = OrderTypeEnum.Takeaway;
                    // Copies the fees worked out in InitPageData onto the takeaway info that is
                    // saved and printed. TakeAwayOrderInfo must be set by the caller before a
                    // takeaway checkout.
                    TakeAwayOrderInfo.DeliverPrice = DeliveryPrice;
                    TakeAwayOrderInfo.PackagePrice = PackagePrice;
                    TakeAwayOrderInfo.Order_Id = OrderId;
                    result = CommonServices.ChangeTakeawayOrderGoodsCheckout(newOrderList, FinalPrice, RealPrice, CurrentGoods, OrderId, Earnest, RefundEarnest, TakeAwayOrderInfo);
                }
                else
                {
                    // For snacks, the service may fill printSnackDto by ref. That object is used
                    // later for the ticket and for the serial number saved to config.
                    result = CommonServices.ChangeOrderGoodsCheckout(newOrderList, FinalPrice, RealPrice, CurrentGoods, OrderId, Earnest, RefundEarnest, ref printSnackDto);
                }
                isNewOrder = false;
            }
            else
            {
                if (_industryType == IndustryType.Takeout)
                {
                    orderType = OrderTypeEnum.Takeaway;
                    TakeAwayOrderInfo.DeliverPrice = DeliveryPrice;
                    TakeAwayOrderInfo.PackagePrice = PackagePrice;
                    // New orders send _totalPrice, the unrounded goods total kept by
                    // CalTotalMoney, and not the rounded FinalPrice.
                    result = CommonServices.TakeawayOrderKitchenCheckout(newOrderList, _totalPrice, RealPrice, CurrentGoods, TakeAwayOrderInfo);
                }
                else
                {
                    // The next line reads IsAutoSerialCode.Value, so the serial code setting has
                    // to be loaded first when it has not been read yet.
                    if (SystemValue.IsAutoSerialCode == null)
                    {
                        SettingService.GetSerialCodeType();
                    }
                    if (SystemValue.IsAutoSerialCode.Value)
                    {
                        // With automatic serial numbers, the typed serial is cleared so the order
                        // goes out with an empty Lsh.
                        Lsh = "";
                    }

                    result = CommonServices.OrderKitchenCheckout(newOrderList, _totalPrice, RealPrice, CurrentGoods, Lsh, ref printSnackDto);
                }
            }

            // A null result, a failed result or a missing Result payload ends the checkout with a
            // message. Nothing is printed, and OrderId is left unchanged.
            if (result != null && result.IsSuccess)
            {
                orderKitchenCheckoutDto = result.Result;
            }
            else
            {
                var snLastMsg = "落单打厨数据保存失败";
                if (result != null && !string.IsNullOrEmpty(result.Message))
                {
                    // The server's own message is preferred over the default save-failed text when
                    // one is given.
                    snLastMsg = result.Message;
                }
                HttpBaseHelper.Instance.ShowMessage(snLastMsg, "提示");
                return;
            }


            if (orderKitchenCheckoutDto == null)
            {
                HttpBaseHelper.Instance.ShowMessage("落单打厨数据保存失败", "提示");
                return;
            }

            //处理优惠文本
            orderKitchenCheckoutDto.DiscountPrice = orderKitchenCheckoutDto.GiveDiscount - orderKitchenCheckoutDto.RoundPrice;
            // DiscountPrice is the gift amount minus the rounding. For example, GiveDiscount 5 and
            // RoundPrice 0.3 give DiscountPrice 4.7 and the text "[取舍金额：-0.3 赠送金额：5]". When both
            // are zero, the text is empty, with no brackets.
            orderKitchenCheckoutDto.DiscountDetail = orderKitchenCheckoutDto.RoundPrice != 0 ? string.Format("取舍金额：{0} ", -1 * orderKitchenCheckoutDto.RoundPrice) : "";
            orderKitchenCheckoutDto.DiscountDetail += orderKitchenCheckoutDto.GiveDiscount > 0 ? string.Format("赠送金额：{0}", orderKitchenCheckoutDto.GiveDiscount) : "";
            orderKitchenCheckoutDto.DiscountDetail = orderKitchenCheckoutDto.DiscountDetail.Length > 0 ? string.Format("[{0}]", orderKitchenCheckoutDto.DiscountDetail) : "";

            // OrderId has to hold the saved id before the background log below runs, because
            // WriteDiancaiOperationLog and ConvertHistoryToOrderGoodDto read this field. The print
            // data, discount cleanup and sync calls also use it.
            OrderId = orderKitchenCheckoutDto.OrderId;
            // Writes one operation log per new line on a background scheduler. The timestamp taken
            // at the start lets the subscriber log a warning when the work takes over one second.
            Observable.Start<DateTime>(() =>
            {
                DateTime start = DateTime.Now;
                //写点菜数据操作日志
                WriteDiancaiOperationLog(newOrderList, isNewOrder);
                return start;
            }).Subscribe(p =>
            {
                var useTime = DateTime.Now.Subtract(p).TotalMilliseconds;
                if (useTime > 1000)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("快餐现金结账写入点菜操作日志耗时：{0}", useTime));
                }
            });

            //处理打印数据
            if (isNewOrder)
            {
                // A new order prints only the lines just saved, tagged with the "window" source.
                printGoods = CommonServices.GetPrintOrderGoods(newOrderList, OrderId, "window");
            }
            else
            {
                int index = 0;
                try
                {
                    // Copies Id values from newOrderList back onto the unsaved items in
                    // CurrentGoods. Both lists come from the same IsNotHistory filter in the same
                    // order, so positions match. If the counts differ, the index error is caught
                    // and the remaining items keep their old ids.
                    CurrentGoods.Where(p => p.IsNotHistory).ToList().ForEach(p =>
                    {
                        p.Id = newOrderList[index].Id; index++;
                    });
                }
                catch (Exception)
                {

                }

                // An existing order prints every current line, not just the new ones.
                printGoods = CommonServices.GetPrintOrderGoods(CurrentGoods, OrderId);
                var unPrintOrderGoodsId = GoodsDataService.GetUnPrintOrderGoodsId(OrderId);
                // Lines the local store still reports as unprinted are flagged as new again, so
                // they are printed as new even if they were saved in an earlier round.
                if (unPrintOrderGoodsId.Any())
                {
                    foreach (var goodId in unPrintOrderGoodsId)
                    {
                        var printOrderGoods = printGoods.FirstOrDefault(it => it.Id == goodId);
                        if (printOrderGoods != null)
                        {
                            printOrderGoods.IsNotHistory = true;
                        }
                    }
                }


                #region 增加退菜记录
                try
                {
                    var isNotChg = true;
                    // Loads the order's line history to find deleted lines, so the ticket can also
                    // show what was removed. The whole block is in one try: a parse failure here
                    // is logged and the remaining deleted lines are skipped, but the checkout goes
                    // on.
                    var historyRes = OrderLogic.Instance.GetKcOrderGoodInfoByOrderId(int.Parse(OrderId), isNotChg);
                    var histInfoGoods = historyRes.Goods.ToList();
                    var delItems = histInfoGoods.FindAll(it => it.IsDelete);
                    if (delItems.Any())
                    {
                        foreach (var item in delItems)
                        {
                            // Each deleted line becomes a print line with IsDelete set. Number,
                            // Price and Weight are parsed from text, so non-numeric text throws
                            // into the catch below.
                            var printDtoItem = new OrderGoods()
                            {
                                IsDelete = true,

                                Action = item.Action,
                                CategoryId = item.CategoryId.ToString(),
                                CategoryName = item.CategoryName,
                                ChooseDetail = null,
                                GoodsId = item.GoodId,
                                GoodsName = item.Name,
                                GoodType = item.Goods_type,
                                Id = item.Id,
                                IsAlertPrice = item.IsModify,
                                IsGive = item.IsGive,
                                IsNotHistory = item.IsNotHistory,
                                IsPrintKitchen = item.IsPrintKitchen,
                                JoinStore = item.JoinStore,
                                KindsId = item.KindId,
                                Mark = item.Mark,
                                MemberPrice = item.MemberPrice,
                                Number = int.Parse(item.Number),
                                OperateFrom = item.OperateFrom,
                                OperateRemark = item.OperateRemark,
                                OperateStaffId = item.OperateStaffId,
                                OperateUserId = item.OperateUserId,
                                OrderId = OrderId,
                                Price = decimal.Parse(item.Price),
                                Reminder_Status = item.Reminder_Status,
                                RetailNumber = item.RetailNumber,
                                Staff = item.OperateStaffId,
                                Unit = item.Unit,
                                UnitId = 0,
                                Weight = decimal.Parse(item.Weight)
                            };

                            // The list is created even when there are no choices, so the printer
                            // always gets a non-null ChooseDetail. Choice prices are fixed at 0.
                            printDtoItem.ChooseDetail = new List<GoodsComponentChoose>();
                            if (item.ChooseGoodsDetail.Any())
                            {
                                foreach (var choose in item.ChooseGoodsDetail)
                                {
                                    printDtoItem.ChooseDetail.Add(new GoodsComponentChoose()
                                    {
                                        CategoryId = choose.CategoryID,
                                        CategoryName = choose.CategoryName,
                                        GoodsId = choose.Id,
                                        GoodsName = choose.Name,
                                        IsChoose = choose.IsSelect,
                                        Number = choose.Count,
                                        Price = 0,
                                        Unit = choose.Unit
                                    });
                                }
                            }

                            printGoods.Add(printDtoItem);
                        }
                    }
                }
                catch (Exception exx)
                {
                    SysLogsManager.Instance.AddLogs(exx.Message);
                }
                #endregion
            }

            // Removes the order's discount records on a background scheduler, with the same
            // one-second slow-call log as the operation log above.
            Observable.Start<DateTime>(() =>
            {
                DateTime start = DateTime.Now;
                FastFoodService.DeleteOrderDiscountRecord(OrderId);
                return start;
            }).Subscribe(p =>
            {
                var useTime = DateTime.Now.Subtract(p).TotalMilliseconds;
                if (useTime > 1000)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("FastFoodService.DeleteOrderDiscountRecord耗时：{0}", useTime));
                }
            });



            //显示找零
            string collectionText = string.Format("现金收款：{0}{1}{2}{3}", orderKitchenCheckoutDto.ReceivablePrice, orderKitchenCheckoutDto.ChangePrice > 0 ? string.Format("，找零：{0}", orderKitchenCheckoutDto.ChangePrice) : "", Earnest > 0 ? string.Format("，{0}：{1}", earnestPaytype, Earnest) : "", RefundEarnest > 0 ? string.Format("，退订金：{0}", RefundEarnest) : "");


            // Prints the ticket. The total adds GiveDiscount back onto the server's TotalPrice, so
            // the gifts appear as part of the gross amount and are then shown in DiscountPrice.
            new PrintManager().OrderPrint(
                new Order()
            {
                Action = isNewOrder ? PrintActionEnum.Order : PrintActionEnum.Add,
                CreateTime = orderKitchenCheckoutDto.Created,
                CheckTime = orderKitchenCheckoutDto.CheckTime,
                DeviceId = ConfigManager.Instance.Config.GUID,
                FinalPrice = decimal.Parse(orderKitchenCheckoutDto.FinalPrice),
                From = FromEnum.pc,
                Goods = printGoods,
                OrderId = OrderId,
                OrderType = orderType,
                PayType = PayTypeEnum.Cash,
                SN = orderKitchenCheckoutDto.SN,
                Snack = printSnackDto,
                StaffId = EmployeeService.GetStaffId(),
                StaffName = SystemValue.RealName,
                TotalPrice = (decimal.Parse(orderKitchenCheckoutDto.TotalPrice) + orderKitchenCheckoutDto.GiveDiscount),
                DiscountPrice = orderKitchenCheckoutDto.DiscountPrice,
                DiscountDetail = orderKitchenCheckoutDto.DiscountDetail,
                PrivilegeName = orderKitchenCheckoutDto.PrivilegeName,
                CollectionDetail = collectionText,
                TakeawayInfo = TakeAwayOrderInfo
            });

            // Saves the snack serial from the printed snack data into the local config for snack
            // checkouts only; this reads printSnackDto.Serial, so the checkout service must have
            // filled printSnackDto.
            if (_industryType == IndustryType.Snack)
            {
                ConfigManager.Instance.Config.SnackSerialNum = printSnackDto.Serial;
            }

            // The change shown to the listener comes from the server's ChangePrice, not from the
            // value worked out while typing. It is written back only when someone subscribes.
            if (Evt_Refresh != null)
            {
                ChargePrice = orderKitchenCheckoutDto.ChangePrice.ToString();
                Evt_Refresh(Lsh, ChargePrice, "");
            }
            // Clears the customer-facing second screen, then asks any print listener to run.
            ClearSecScreenData();
            _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);

            //保存成功后自动开钱箱
            MoneyBox.OpenMoneyBoxByUsb(ConfigManager.Instance.Config.PrinterName);

            //更新[等位界面]的更新状态
            if (!string.IsNullOrEmpty(strGdId))
            {
                // When the checkout came from the waiting list, its entry is removed with a
                // blocking GET on a worker task, so the UI thread does not wait for it.
                Task.Factory.StartNew(() =>
                {
                    var url = UrlPathInfo.Instance.KcDelete;
                    var param = string.Format("id={0}", strGdId);
                    HttpBaseHelper.Instance.GetRequestJObjectSync(url, param, 0);
                });
            }

            // Both sync calls run last, after printing, and use the server's order id.
            CommonServices.PhpOrderSync(orderKitchenCheckoutDto.OrderId);
            //本地服务操作日志发送到PHP
            CommonServices.PhpOperateLogSync(orderKitchenCheckoutDto.OrderId);

        }


        /// <summary>
        /// Writes one log row per saved line with the current OrderId. The type is "dc" for a new
        /// order and "jc" for added lines. Placeholder {5} puts 点菜 or 加菜 before the quantity, and
        /// the status is always 即起.
        /// </summary>
        private void WriteDiancaiOperationLog(List<OrderGoodDTO> orderList, bool isNewOrder)
        {
            orderList.ForEach(item =>
            {
                var operationlog = new OperationlogModel();
                operationlog.OperatorId = OperationLogService.GetLoginStuffId();
                // An empty OrderId is stored as 0. Any other value must be an integer string, or
                // int.Parse throws on the background thread.
                operationlog.OrderId = string.IsNullOrEmpty(OrderId) ? 0 : int.Parse(OrderId);
                operationlog.Type = isNewOrder ? "dc" : "jc";
                operationlog.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                operationlog.ComeFrom = "pc";

                // The line's Mark is used as the remark, or OperateRemark when Mark is empty.
                string strMark = string.IsNullOrEmpty(item.Mark) ? item.OperateRemark : item.Mark;
                operationlog.Content = string.Format("{0}，{5}数量：{1}{2}，菜品备注：{3}，出品状态：{4} ", item.GoodsName, item.Number, item.Unit, strMark, "即起", isNewOrder ? "点菜" : "加菜");
                operationlog.AuthorizerId = 0;
                OperationLogService.Add(operationlog);
            });
        }

        /// <summary>
        /// Writes one "jz" checkout log for the order, built from the server's discount breakdown.
        /// Nothing is written when there is no breakdown.
        /// </summary>
        private void WriteCheckoutOperationLog(RequestCheckOutSubmitDTO request)
        {
            var operationlog = new OperationlogModel();
            operationlog.OperatorId = OperationLogService.GetLoginStuffId();
            operationlog.OrderId = int.Parse(OrderId);
            operationlog.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
            operationlog.ComeFrom = "pc";
            operationlog.AuthorizerId = 0;
            operationlog.Type = "jz";
            var detail = CheckoutService.GetOrderDiscountDetail(operationlog.OrderId);
            if (detail == null) return;
            // The amount shown in the log is total_price minus fuck_price, formatted with group
            // separators, e.g. 1234.5 becomes "1,234.50" under a culture that uses those
            // separators.
            string strPrice = (detail.total_price - detail.fuck_price).ToString("N");

            // Each discount above zero adds a labelled part followed by a full-width comma. For
            // example, a member discount of 2 and a gift of 3 give "会员优惠：￥2，赠送：￥3" once TrimEnd
            // drops the last comma.
            var priceDetail = "";
            if (detail.member_discount > 0) priceDetail += string.Format("会员优惠：￥{0}，", detail.member_discount);
            if (detail.give_discount > 0) priceDetail += string.Format("赠送：￥{0}，", detail.give_discount);
            if (detail.recharge_discount > 0) priceDetail += string.Format("充值满减：￥{0}，", detail.recharge_discount);
            if (detail.point_discount > 0) priceDetail += string.Format("积分抵现：￥{0}，", detail.point_discount);
            if (detail.voucher_discount > 0) priceDetail += string.Format("优惠券：￥{0}，", detail.voucher_discount);
            if (detail.feature_discount > 0) priceDetail += string.Format("权限折扣：￥{0}，", detail.feature_discount);
            if (detail.other_discount > 0) priceDetail += string.Format("抹零：￥{0}，", detail.other_discount);
            if (detail.action_discount > 0) priceDetail += string.Format("活动：￥{0}，", detail.action_discount);
            if (detail.cash_coupon > 0) priceDetail += string.Format("代金券：￥{0}", detail.cash_coupon);
            priceDetail = priceDetail.TrimEnd('，');

            // The third placeholder is filled with an empty string, so the log shows "（）" after
            // the checkout amount.
            operationlog.Content = string.Format("结账方式：{0}，结账金额：￥{1}（{2}），优惠金额：￥{3}（{4}），发票金额：￥{5}", Util.GetCheckTypeName(request.CheckType), request.RealPrice, "", strPrice, priceDetail, request.Invoice);
            OperationLogService.Add(operationlog);
        }


        /// <summary>
        /// Text that does not parse counts as 0 on both sides. This returns false with a message
        /// only when the amount due is above the cash given.
        /// </summary>
        private bool ValidateMoney()
        {
            double money;
            double.TryParse(FinalPrice, out money);
            double result1;
            double.TryParse(RealPrice, out result1);
            if (money > result1)
            {
                HttpBaseHelper.Instance.ShowMessage("请重新输入现金金额，应收小于实收", "提示");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 转换点菜界面中点好的菜为订单菜
        /// </summary>
        /// <param name="item"></param>
        /// <param name="actionType"></param>
        /// <returns></returns>
        private OrderGoodDTO ConvertHistoryToOrderGoodDto(HistoryGoodDTOViewModel item, string actionType)
        {
            // Maps a screen item to an order line. Missing KindsId and Mark become "0" and "".
            // Gifts become "1". An Icon of "change" marks a changed price. Any action other than
            // "add" becomes "WEIGHT".
            OrderGoodDTO tmpGood = new OrderGoodDTO
            {
                CategoryId = item.CategoryId,
                CategoryName = item.CategoryName,
                KitchenSort = item.KitchenSort,
                GoodsId = item.GoodId,
                KindsId = item.KindId ?? "0",
                Number = item.Number,
                Price = item.Price,
                Mark = item.Mark ?? "",
                IsGive = item.IsGive ? "1" : "0",
                AlertPrice = item.Icon == "change" ? "1" : "0",
                RetailNumber = "0",
                Id = item.Id,
                Weight = item.Weight,
                Action = actionType == "add" ? "ADD" : "WEIGHT",
                OrderId = OrderId,
                GoodsName = item.Name,
                GoodsType = item.Goods_type,
                Reminder_Status = "ji_qi",
                Unit = item.Unit,
                IsNotHistory = item.IsNotHistory
            };

            // Copies each chosen detail into a new collection, so later edits to the screen item
            // do not change the line being sent.
            tmpGood.ChooseGoodsDetail = new System.Collections.ObjectModel.ObservableCollection<OrderGoodDetailInfoDTO>();
            foreach (var chooseItem in item.ChooseGoodsDetail)
            {
                tmpGood.ChooseGoodsDetail.Add(new OrderGoodDetailInfoDTO()
                {
                    CategoryID = chooseItem.CategoryID,
                    Count = chooseItem.Count,
                    Id = chooseItem.Id,
                    InitCount = chooseItem.InitCount,
                    Name = chooseItem.Name,
                    RetailTotal = chooseItem.RetailTotal,
                    Unit = chooseItem.Unit,
                    UnitID = chooseItem.UnitID
                });
            }
            // Set meals carry their choices in a dynamic ViewTag. Only non-fixed groups with a
            // count above zero are sent as Chooses. Items without a FoodSet entry leave Chooses
            // unset.
            DynamicViewModel dynamicItem = item.ViewTag as DynamicViewModel;
            if (dynamicItem != null && dynamicItem.propertyDictionary.ContainsKey("FoodSet"))
            {
                var foodSet = (ChooseableFoodSet)item.ViewTag.FoodSet;
                var foodItems = foodSet.Children.Where(p => p.IsFixed == false).SelectMany(p => p.Children.Where(c => c.Count > 0));
                tmpGood.Chooses = new System.Collections.ObjectModel.ObservableCollection<SetFoodChooseDto>(foodItems.Select(f => new SetFoodChooseDto()
                {
                    Id = f.Id,
                    Count = f.Count,
                    Name = f.Name,
                    DetailID = f.DetailID
                }));
            }
            return tmpGood;
        }


        /// <summary>
        /// Does nothing with one monitor. Otherwise it publishes FlushOrderList on a background
        /// scheduler, so the second screen's order list is cleared.
        /// </summary>
        private void ClearSecScreenData()
        {
            int num = Screen.AllScreens.Length;
            if (num < 2)
                return;
            Observable.Start(() =>
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("FlushOrderList")
                    {
                        MessageData = null
                    });
            });
        }

        /// <summary>
        /// An empty string counts as valid here. Any other text must parse as a double.
        /// </summary>
        private bool Trydouble(string str)
        {
            if (str == "")
            {
                return true;
            }
            double val;
            return double.TryParse(str, out val);
        }

        /// <summary>
        /// 选中现金支付时初始化数据
        /// </summary>
        public void InitPageData(List<HistoryGoodDTOViewModel> tmpGoods, Visibility showLsh,IndustryType industryType = IndustryType.Snack)
        {
            ShowTakeawayPrice = Visibility.Collapsed;
            _industryType = industryType;
            //订单所点商品
            CurrentGoods = tmpGoods;

            //单号
            IsShowSn = showLsh;

            // Change starts at "0". The Cash1 setter that ChangeCash triggers recomputes it
            // through RealPrice.
            ChargePrice = "0";
            //应收和现金
            FinalPrice = CalTotalMoney();
            if (_industryType == IndustryType.Takeout)
            {
                ShowTakeawayPrice = Visibility.Visible;
                var merchantInfo = MerchantsLogic.Instance.GetMerchantForCheckout();
                SystemValue.CurCheckoutMerchantInfo = merchantInfo;
                // The minimum-order and free-box checks use CommonServices' own total of
                // CurrentGoods, not FinalPrice.
                var totalMoney = CommonServices.CalTotalMoney(CurrentGoods.ToList());
                //外卖不足起送价的时候，除了一些临时加单的菜之外是不允许加单的
                if (totalMoney < (double)merchantInfo.Allow_takeaway_price)
                {
                    string msg = string.Format("外卖{0}元起送", merchantInfo.Allow_takeaway_price);
                    HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                    if (Evt_Refresh != null)
                    {
                        Evt_Refresh("", "", msg);
                    }
                    // Returns before fees, deposit and quick amounts are set, so FinalPrice stays
                    // the goods-only total and the previous cash values remain.
                    return;
                }
                DeliveryPrice = merchantInfo.Distribution_Price;
                // The box fee is waived at or above the free-box threshold. Otherwise fee type 0
                // charges a flat Takeaway_price, and any other type charges Lunchbox_Pre_Fee per
                // item. For example, 1 per item with quantities 2 and 3 gives 5.
                if (totalMoney >= (double)merchantInfo.Free_takeaway_price)
                    PackagePrice = 0;
                else
                {
                    PackagePrice = merchantInfo.Lunchbox_Fee_Type == 0 ? merchantInfo.Takeaway_price : merchantInfo.Lunchbox_Pre_Fee * CurrentGoods.Sum(it => decimal.Parse(it.Number));
                }
                // Adds both fees to the rounded goods total. For example, "23.50" plus a box fee
                // of 5 and delivery of 6 gives "34.50".
                FinalPrice = (decimal.Parse(FinalPrice) + PackagePrice + DeliveryPrice).ToString("0.00");
            }
            


            //订金
            //订单来自预定的情况
            if (IsNewOrder == false)
            {
                decimal earnest = new decimal();
                if (_industryType == IndustryType.Takeout)
                {
                    earnest = OrderService.GetTakeawayEarnest(int.Parse(OrderId));
                }
                else
                {
                    earnest = OrderService.GetSnackEarnest(OrderId);
                }
                decimal lastReceipt = new decimal();

                //快餐零售预览单存在订金退回
                if (earnest > 0)
                {
                    Earnest = earnest;
                    // The deposit pay type is read with the snack lookup for both industry types
                    // and later appears on the ticket's payment line.
                    earnestPaytype = OrderService.GetSnackEarnestPaytype(OrderId);
                    decimal final = decimal.Parse(FinalPrice);
                    // A deposit up to the amount due is deducted. For example, 34.50 due with 10
                    // paid leaves 24.50 to collect. A deposit of 50 refunds 15.50 and leaves 0,
                    // which sets all quick amounts and RealPrice to "0", as CanCheckout requires
                    // when refunding.
                    if (Earnest <= final)
                    {
                        RefundEarnest = 0;
                        ShowEarnest = Visibility.Visible;
                        ShowRefundEarnest = Visibility.Collapsed;
                        lastReceipt = final - Earnest;
                    }
                    else
                    {
                        RefundEarnest = Earnest - final;
                        ShowEarnest = Visibility.Collapsed;
                        ShowRefundEarnest = Visibility.Visible;
                        lastReceipt = 0;
                    }
                    // The quick amounts use what is left to pay after the deposit. An existing
                    // order with a deposit of 0 or less clears the Earnest and RefundEarnest values.
                    ChangeCash(lastReceipt.ToString());
                    return;
                }
                else
                {
                    ShowEarnest = Visibility.Collapsed;
                    ShowRefundEarnest = Visibility.Collapsed;
                    Earnest = 0;
                    RefundEarnest = 0;
                }
            }
            else
            {
                ShowEarnest = Visibility.Collapsed;
                ShowRefundEarnest = Visibility.Collapsed;
                Earnest = 0;
                RefundEarnest = 0;
            }
            // Without a deposit, the quick amounts are built from the full amount due.
            ChangeCash(FinalPrice);
        }

      
        /// <summary>
        /// Unrounded goods total as text. Written by CalTotalMoney and sent as the order total for
        /// new orders.
        /// </summary>
        private string _totalPrice = "0";
        private string CalTotalMoney()
        {
            // Adds up price × quantity for lines that are not gifts. Weighed goods use Weight,
            // with an empty weight counted as 0. For example, 2 × 12.5 plus 0.35 kg × 40 gives 39.
            // Price and quantity must be decimal text or Parse throws.
            var curr = CurrentGoods.Where(s => s.IsGive == false)
                   .Sum(item => decimal.Parse(item.Price) * decimal.Parse(item.Goods_type == "is_weight" ? string.IsNullOrEmpty(item.Weight) ? "0" : item.Weight : item.Number));

            _totalPrice = curr.ToString();

            // The returned amount due is the total after CommonServices' rounding rule, with two
            // decimals.
            return CommonServices.CalcRoundPrice(curr).ToString("F2");
        }

        /// <summary>
        /// Fills the three quick cash buttons from the amount due. Setting Cash1 also sets
        /// RealPrice, so the smallest amount becomes the default cash tendered.
        /// </summary>
        private void ChangeCash(string price)
        {
            if (!Trydouble(price)) return;
            var val = double.Parse(price);
            // Up to 1, all three buttons show the value rounded up, e.g. 0.5 gives "1". The button
            // visibility is left as it was.
            if (val <= 1)
            {
                Cash3 = Cash1 = Cash2 = Math.Ceiling(val).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                Cash1 = Math.Ceiling(val).ToString(CultureInfo.InvariantCulture);
                // Up to 5, the buttons are the rounded-up amount, 5 and 10. When the amount is
                // exactly 5, the last two move up by 5 to 10 and 15.
                if (val <= 5)
                {
                    Cash1 = Math.Ceiling(val).ToString(CultureInfo.InvariantCulture);
                    Cash2 = "5";
                    Cash3 = "10";
                    if (Cash1 == Cash2)
                    {
                        Cash2 = (int.Parse(Cash2) + 5).ToString();
                        Cash3 = (int.Parse(Cash3) + 5).ToString();
                    }
                    Cash2Show = Visibility.Visible;
                    Cash3Show = Visibility.Visible;
                }
                else
                {
                    // Above 5, the second button is the next multiple of 5 and the third the next
                    // multiple of 100. For example, 23.5 gives 24, 25 and 100, and 25 gives 25, 30
                    // (bumped from 25) and 100.
                    if (val % 100 > 0)
                    {
                        //10等份截取
                        string val1 = (val / 5).ToString(CultureInfo.InvariantCulture);
                        Cash2 = (5 * Math.Ceiling(double.Parse(val1)))
                            .ToString(CultureInfo.InvariantCulture);
                        if (Cash1 == Cash2)
                        {
                            Cash2 = (int.Parse(Cash2) + 5).ToString();
                        }
                        Cash2Show = Visibility.Visible;
                        //整百截取
                        string val2 = (val / 100).ToString(CultureInfo.InvariantCulture);
                        Cash3 = (100 * Math.Ceiling(double.Parse(val2)))
                            .ToString(CultureInfo.InvariantCulture);
                        // When the next hundred equals the first button, Cash3Show keeps its
                        // earlier value.
                        if (Cash1 != Cash3)
                        {
                            Cash3Show = Visibility.Visible;
                        }
                    }
                    else
                    {
                        // Exact multiples of 100 hide the second and third buttons and show only
                        // the exact amount.
                        Cash2Show = Visibility.Collapsed;
                        Cash3Show = Visibility.Collapsed;
                    }
                }
            }
        }

        private RespondCheckOutDTOViewModel _respondCheckOutDTOViewModel;


        /// <summary>
        /// Set once in the constructor to a new RespondCheckOutDTOViewModel.
        /// </summary>
        public RespondCheckOutDTOViewModel RespondCheckOutDTOViewModel
        {
            get { return _respondCheckOutDTOViewModel; }
            set
            {
                _respondCheckOutDTOViewModel = value;
                RaisePropertyChangedEvent("RespondCheckOutDTOViewModel");
            }
        }

        private Visibility isShowSn;
        /// <summary>
        /// Controls whether the serial number input is shown. When it is Visible, CanCheckout
        /// requires a serial other than "0".
        /// </summary>
        public Visibility IsShowSn
        {
            get { return isShowSn; }
            set
            {
                isShowSn = value;
                RaisePropertyChangedEvent("IsShowSn");
            }
        }

        private Visibility _backOpacityVisible = Visibility.Collapsed;
        /// <summary>
        /// The dim overlay behind the window. CashCheckoutNew collapses it as the first step.
        /// </summary>
        public Visibility BlackOpacityVisible
        {
            get { return _backOpacityVisible; }
            set
            {
                SetProperty<Visibility>(ref _backOpacityVisible, value, "BlackOpacityVisible");
            }
        }

        private string realPrice;
        /// <summary>
        /// Setting the cash tendered also recomputes ChargePrice. For example, FinalPrice "23.50"
        /// and cash "50" give "26.50". With a deposit of 10, the same cash gives 50 - (23.50 - 10)
        /// = "36.50". A deposit above the amount due gives "0".
        /// </summary>
        public string RealPrice
        {
            get { return realPrice; }
            set
            {
                string strValue = value;
                if (string.IsNullOrEmpty(strValue))
                {
                    // Empty input is treated as 0 for the checks below, but the original value,
                    // not "0", is what gets stored.
                    strValue = "0";
                }
                double val;
                if (!double.TryParse(strValue, out val))
                {
                    // Text that is not a number clears the stored value without raising a change
                    // notification, and CanCheckout then fails because it cannot parse RealPrice.
                    realPrice = string.Empty;
                    return;
                }
                // A value of "0" leaves ChargePrice as it was.
                if (strValue != "0")
                {
                    if (Earnest == 0)
                    {
                        if (!string.IsNullOrEmpty(FinalPrice))
                        {
                            ChargePrice = (val - double.Parse(FinalPrice)).ToString("0.00");
                        }
                    }
                    else
                    {
                        // FinalPrice must hold a decimal here, since a deposit case parses it
                        // without a check.
                        if (Earnest <= decimal.Parse(FinalPrice))
                        {
                            ChargePrice = (val - (double.Parse(FinalPrice) - (double)Earnest)).ToString("0.00");
                        }
                        else
                        {
                            ChargePrice = "0";
                        }
                    }
                }
                SetProperty<string>(ref realPrice, value, "RealPrice");
            }
        }

        private string lsh;
        public string Lsh
        {
            get { return lsh; }
            set
            {
                SetProperty<string>(ref lsh, value, "Lsh");
            }
        }

        private string _cash1;
        public string Cash1
        {
            get
            {
                return _cash1;
            }
            set
            {
                _cash1 = value;
                RaisePropertyChangedEvent("Cash1");
                // Only the first quick amount pushes itself into RealPrice; Cash2 and Cash3 just
                // notify the view.
                if (!string.IsNullOrEmpty(_cash1))
                {
                    RealPrice = Cash1;
                }
            }
        }

        private string _cash2;
        public string Cash2
        {
            get
            {
                return _cash2;
            }
            set
            {
                _cash2 = value;
                RaisePropertyChangedEvent("Cash2");
            }
        }

        private string _cash3;
        public string Cash3
        {
            get
            {
                return _cash3;
            }
            set
            {
                _cash3 = value;
                RaisePropertyChangedEvent("Cash3");
            }
        }

        private RequestCreateOrderDTOViewModel requestCreateOrderDTOViewModel;
        public RequestCreateOrderDTOViewModel RequestCreateOrderDTOViewModel
        {
            get { return requestCreateOrderDTOViewModel; }
            set
            {
                SetProperty<RequestCreateOrderDTOViewModel>(ref requestCreateOrderDTOViewModel, value, "RequestCreateOrderDTOViewModel");
            }
        }

        /// <summary>
        /// Runs CashCheckoutNew, gated by CanCheckout. CashWipeCommand also executes it directly.
        /// </summary>
        public ICommand EnsureCommand { get; set; }

        /// <summary>
        /// Takes a cash amount as its parameter and checks out with it as the cash tendered.
        /// </summary>
        public ICommand CashWipeCommand { get; set; }

        /// <summary>
        /// Only hides the cash window; nothing is saved.
        /// </summary>
        public ICommand CloseCommand { get; set; }

        private bool isShowCreatOrderWindow;
        /// <summary>
        /// Bound to the cash window's visibility. Closed at the start of CashCheckoutNew and by
        /// CloseCommand.
        /// </summary>
        public bool IsShowCreatOrderWindow
        {
            get { return isShowCreatOrderWindow; }
            set
            {
                SetProperty(ref isShowCreatOrderWindow, value, "IsShowCreatOrderWindow");
            }
        }

        private Uri windowUricreateorder;
        public Uri WindowUricreateorder
        {
            get
            {
                return windowUricreateorder;
            }
            set
            {
                SetProperty(ref windowUricreateorder, value, "WindowUricreateorder");
            }
        }

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderId = string.Empty;
        /// <summary>
        /// 是否新单结账
        /// </summary>
        public bool IsNewOrder = true;

        /// <summary>
        /// When not empty, the waiting-list entry with this id is removed after a successful
        /// checkout.
        /// </summary>
        public string strGdId = string.Empty;

        //订金
        private decimal _earnest;
        /// <summary>
        /// Deposit already paid on the order. When it is above 0, CanCheckout, the RealPrice setter
        /// and the ticket's payment line switch to deposit rules.
        /// </summary>
        public decimal Earnest
        {
            get
            {
                return _earnest;
            }
            set
            {
                _earnest = value;
                RaisePropertyChangedEvent("Earnest");
            }
        }

        //退款金额
        private decimal _refundEarnest;
        /// <summary>
        /// Part of the deposit returned because it exceeds the amount due. When it is above 0,
        /// CanCheckout requires RealPrice to be exactly 0.
        /// </summary>
        public decimal RefundEarnest
        {
            get
            {
                return _refundEarnest;
            }
            set
            {
                _refundEarnest = value;
                RaisePropertyChangedEvent("RefundEarnest");
            }
        }

        private Visibility _showEarnest;
        public Visibility ShowEarnest
        {
            get
            {
                return _showEarnest;
            }
            set
            {
                _showEarnest = value;
                RaisePropertyChangedEvent("ShowEarnest");
            }
        }

        private Visibility _showRefundEarnest;
        public Visibility ShowRefundEarnest
        {
            get
            {
                return _showRefundEarnest;
            }
            set
            {
                _showRefundEarnest = value;
                RaisePropertyChangedEvent("ShowRefundEarnest");
            }
        }

        /// <summary>
        /// Pay type label for the deposit, shown before the deposit amount on the printed payment
        /// line.
        /// </summary>
        private string earnestPaytype;

        //快餐外卖结账是需要重新计算金额
        private string _finalprice;
        /// <summary>
        /// Amount due as two-decimal text. Different members parse it as float, double or decimal,
        /// so it must stay plain numeric text.
        /// </summary>
        public string FinalPrice
        {
            get
            {
                return _finalprice;
            }
            set
            {
                _finalprice = value;
                RaisePropertyChangedEvent("FinalPrice");
            }
        }

        private string _chargeprice;
        /// <summary>
        /// Change due as text. Set while typing by the RealPrice setter and, after checkout,
        /// replaced by the server's ChangePrice before Evt_Refresh is raised.
        /// </summary>
        public string ChargePrice
        {
            get
            {
                return _chargeprice;
            }
            set
            {
                _chargeprice = value;
                RaisePropertyChangedEvent("ChargePrice");
            }
        }

        private Visibility _cash2Show;
        public Visibility Cash2Show
        {
            get
            {
                return _cash2Show;
            }
            set
            {
                _cash2Show = value;
                RaisePropertyChangedEvent("Cash2Show");
            }
        }

        private Visibility _cash3Show;
        public Visibility Cash3Show
        {
            get
            {
                return _cash3Show;
            }
            set
            {
                _cash3Show = value;
                RaisePropertyChangedEvent("Cash3Show");
            }
        }
        /// <summary>
        /// Called with the serial number, the change and a message. After checkout the message is
        /// empty. When a takeaway order is below the minimum, the first two are empty and the
        /// message holds the warning.
        /// </summary>
        public event Action<string, string, string> Evt_Refresh;

        /// <summary>
        /// 所点商品
        /// </summary>
        public List<HistoryGoodDTOViewModel> CurrentGoods;

        public UserLoginViewModel UserLoginViewModel
        {
            get
            {
                return userLoginViewModel;
            }
            set
            {
                SetProperty<UserLoginViewModel>(ref userLoginViewModel, value, "UserLoginViewModel");
            }
        }

        private UserLoginViewModel userLoginViewModel;

        #region 外卖结账新增
        
        private Visibility showTakeawayPrice;
        public Visibility ShowTakeawayPrice
        {
            get { return showTakeawayPrice; }
            set
            {
                showTakeawayPrice = value;
                RaisePropertyChangedEvent("ShowTakeawayPrice");
            }
        }
        private decimal packagePrice;
        /// <summary>
        /// Box fee worked out by InitPageData for takeaway, copied onto TakeAwayOrderInfo at
        /// checkout.
        /// </summary>
        public decimal PackagePrice
        {
            get { return packagePrice; }
            set
            {
                packagePrice = value;
                RaisePropertyChangedEvent("PackagePrice");
            }
        }
        private decimal deliveryPrice;
        /// <summary>
        /// Delivery fee from the merchant settings, added to FinalPrice in InitPageData and copied
        /// onto TakeAwayOrderInfo at checkout.
        /// </summary>
        public decimal DeliveryPrice
        {
            get { return deliveryPrice; }
            set
            {
                deliveryPrice = value;
                RaisePropertyChangedEvent("DeliveryPrice");
            }
        }
        /// <summary>
        /// Takeaway details that are saved and printed with the order. For existing orders the
        /// checkout writes OrderId onto it.
        /// </summary>
        public TakeAwayOrderDTO TakeAwayOrderInfo { get; set; }
        #endregion
    }
}
