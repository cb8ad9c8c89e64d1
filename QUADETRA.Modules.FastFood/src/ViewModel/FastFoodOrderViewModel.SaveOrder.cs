/*
 * Saves the new goods of the current fast-food order and records the result. SaveInfo turns each
 * not-yet-saved item in CurrentGoods into an OrderGoodDTO through ConvertHistoryToOrderGoodDto. It
 * then either places a kitchen order through CommonServices.OrderKitchenOnly and builds a print
 * Order, or sends the goods to one of the KcSave, KcChangeOrderGoods or KcSubmit URLs. The fields
 * _hangOrderId, _isChangeFee, _orderId and SNum are read here, set by GetLsh and reset by
 * ClearUIData. IsGoodsEnabled removes goods the server reports as disabled, and GetLsh stores a
 * serial before calling OrderSave.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Practices.Prism.Regions;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Threading;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.DataTransportObject.UrlPath;
using DtoMapDtoModel;
using WpfClient.Modules.HallModule.DataService;
using LorveZo.DataTransportObject.Print;
using Order = LorveZo.DataTransportObject.Print.Order;
using JsonConvertTool = LorveZo.Tool.JsonConvertTool;

namespace WpfClient.Modules.FastFood.ViewModel
{
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// 保存信息
        /// </summary>
        /// <returns>打厨结果</returns>
        private RespondCommonDTO SaveInfo(EnumSave em)
        {
            #region 初始化参数
            //临时订单ID
            int tmpOrderId = 0;

            // Only a change-fee order reuses the hang order id as the temporary order id; "123"
            // becomes 123, and a non-numeric id leaves 0.
            if (_isChangeFee)
            {
                if (!int.TryParse(_hangOrderId, out tmpOrderId))
                    tmpOrderId = 0;
            }

            //返回结果，默认是保存直接报错
            var respondCommon = new RespondCommonDTO();

            #endregion 初始化参数

            // 创建订单集合数据
            var orderList = CurrentGoods.Where(x => x.IsNotHistory)
                .Select(item => ConvertHistoryToOrderGoodDto(item, tmpOrderId.ToString())).ToList();

            // With no new goods, the default RespondCommonDTO is returned with Data unset, so
            // callers do not see "success".
            if (!orderList.Any() || !CurrentGoods.Any())
            {
                return respondCommon;
            }
            string url;
            JObject requestResult;
            string message;
            // URL choice: 挂单 uses KcSave. Otherwise a change-fee order uses KcChangeOrderGoods.
            // Cash, ScanQR, Card and Checkout return from the kitchen-only branch below, and any
            // other checkout type falls through to KcSubmit.
            if (em == EnumSave.挂单)
            {
                url = UrlPathInfo.Instance.KcSave;
            }
            else
            {
                if (_isChangeFee)
                {
                    url = UrlPathInfo.Instance.KcChangeOrderGoods;
                }
                else
                {
                    if (_checkOutType == CheckoutTypeEnum.Cash || _checkOutType == CheckoutTypeEnum.ScanQR ||
                        _checkOutType == CheckoutTypeEnum.Card || _checkOutType == CheckoutTypeEnum.Checkout)
                    {
                        // Non-gift total of all current goods, formatted with two decimals; for
                        // example 12.5 is sent as "12.50".
                        var discountPartTotalPrice = CommonServices.CalNonGiveTotalMoney(CurrentGoods.ToList()).ToString("F2");
                        // Filled through the ref argument by OrderKitchenOnly and later carried as
                        // the print order's Snack data.
                        SnacksDto snackResultDto = null;
                        var result = CommonServices.OrderKitchenOnly(
                            orderList, discountPartTotalPrice, CurrentGoods.ToList(), SNum, ref snackResultDto);

                        // Failure covers both an unsuccessful result and a missing Result. An
                        // empty server message falls back to "保存失败", and the checkout tip is
                        // cleared before the default response is returned.
                        if (!result.IsSuccess || result.Result == null)
                        {
                            var msg = result.Message;
                            if (string.IsNullOrEmpty(msg))
                            {
                                msg = "保存失败";
                            }
                            HttpBaseHelper.Instance.ShowMessage(msg);
                            CheckoutTipText = "";
                            return respondCommon;
                        }
                        else
                        {
                            // The hang order is deleted only after the kitchen order succeeds, so
                            // a failed call leaves it in place.
                            if (_hangOrderId != "")
                            {
                                //如果挂单id存在，保存错单上菜品要先删掉这个挂单id
                                DeleteGd();
                            }
                            var snackOrder = result.Result;
                            var orderGoods = CommonServices.GetPrintOrderGoods(orderList, snackOrder.OrderId);
                            // TotalPrice adds the gift discount back to the parsed order total;
                            // "30.00" with GiveDiscount 5 gives 35.00. decimal.Parse throws if
                            // TotalPrice is not numeric. PayType is Cash and FinalPrice is 0 for
                            // every checkout type in this branch.
                            var order = new Order
                            {
                                Action = PrintActionEnum.Order,
                                CreateTime = snackOrder.Created,
                                DeviceId = ConfigManager.Instance.Config.GUID,
                                FinalPrice = 0,
                                From = FromEnum.pc,
                                Goods = orderGoods,
                                OrderId = snackOrder.OrderId,
                                OrderType = OrderTypeEnum.Snack,
                                PayType = PayTypeEnum.Cash,
                                SN = snackOrder.SN,
                                Snack = snackResultDto,
                                StaffId = EmployeeService.GetStaffId(),
                                StaffName = SystemValue.RealName,
                                TotalPrice = decimal.Parse(snackOrder.TotalPrice) + snackOrder.GiveDiscount,
                                DiscountPrice = snackOrder.DiscountPrice,
                                DiscountDetail =snackOrder.DiscountDetail,
                                PrivilegeName =snackOrder.PrivilegeName,
                                IsPrintKitchen = true
                            };

                            // _orderId is set only when saving as 订单, and the operation log is
                            // written only for a non-change-fee order.
                            if (em == EnumSave.订单)
                            {
                                if (_isChangeFee)
                                {
                                    _orderId = tmpOrderId.ToString();
                                }
                                else
                                {
                                    _orderId = snackOrder.OrderId;
                                    WriteDiancaiOperationLog(orderList, true);
                                }
                            }
                            //异步远程同步订单
                            Task.Factory.StartNew(() =>
                            {
                                // The sync request runs on a background task whose result is
                                // neither awaited nor checked, so SaveInfo returns before it
                                // completes.
                                var syncOrderUrl = UrlPathInfo.Instance.OrderSync;
                                var parameter = string.Format("order_id={0}", snackOrder.OrderId);
                                HttpBaseHelper.Instance.GetRequestJObjectSync(syncOrderUrl, parameter);

                            });
                            // In this branch the caller gets the print data in PrintOrder and
                            // isPrint false. The URL path below sets isPrint true without a
                            // PrintOrder.
                            respondCommon.PrintOrder = order;
                            respondCommon.Data = "success";
                            respondCommon.Data2 = em;
                            respondCommon.isPrint = false;
                            return respondCommon;
                        }
                    }
                    // Reached only when the checkout type is none of the four handled above.
                    url = UrlPathInfo.Instance.KcSubmit;
                }
            }
            // On every URL path the hang order is deleted before the goods request is sent.
            if (_hangOrderId != "")
            {
                //如果挂单id存在，保存错单上菜品要先删掉这个挂单id
                DeleteGd();
            }
            // tmp_id is "0" when there is no hang order. The goods JSON is URL-encoded before it
            // is joined into the parameter string.
            requestResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url,
                "goods=" + System.Net.WebUtility.UrlEncode(JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJsonString(orderList)) + "&tmp_id=" + (_hangOrderId == "" ? "0" : _hangOrderId) + "&serial=" + SNum);
            // CheckJsonResult returns false with a message for a failed response; the message is
            // shown and the default response is returned.
            if (!JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(requestResult, out message))
            {
                HttpBaseHelper.Instance.ShowMessage(message);
                return respondCommon;
            }

            if (em == EnumSave.订单)
            {
                if (_isChangeFee)
                {
                    _orderId = tmpOrderId.ToString();
                }
                else
                {
                    // The new order id is read from data.order_id in the response.
                    _orderId = requestResult["data"]["order_id"].ToString();
                    WriteDiancaiOperationLog(orderList, true);
                }
            }

            // Data2 echoes the save kind, so the caller can tell 挂单 from 订单.
            respondCommon.Data = "success";
            respondCommon.Data2 = em;
            respondCommon.isPrint = true;
            return respondCommon;
        }
        /// <summary>
        /// 写点菜操作日志
        /// </summary>
        /// <param name="orderList">菜品列表</param>
        /// <param name="isNewOrder">是否新订单</param>
        /// <param name="isKitchen">是否落单打厨</param>
        private void WriteDiancaiOperationLog(List<OrderGoodDTO> orderList, bool isNewOrder, bool isKitchen = true)
        {
            // Writes one operation log entry per good.
            orderList.ForEach(item =>
            {
                OperationlogModel op = new OperationlogModel();
                op.OperatorId = OperationLogService.GetLoginStuffId();
                // An empty _orderId is logged as 0; a non-numeric value makes int.Parse throw.
                op.OrderId = string.IsNullOrEmpty(_orderId) ? 0 : int.Parse(_orderId);

                string kitchenStatus = "点菜" + (isKitchen ? " 落单打厨 " : " 落单不打厨 ");
                // For a new order each entry is type "dc", with flags appended in a fixed order: a
                // good that is both repriced and a gift gets "点菜 落单打厨 &临时改价&赠菜".
                if (isNewOrder)
                {
                    op.Type = "dc";
                    if (item.AlertPrice == "1")
                    {
                        kitchenStatus += "&临时改价";
                    }
                    if (item.IsGive == "1")
                    {
                        kitchenStatus += "&赠菜";
                    }
                }
                else
                {
                    // For an existing order one type is chosen in this order of precedence: gift
                    // "zc", then action "sub" "tc", then repricing "lsgj", otherwise "jc".
                    if (item.IsGive == "1")
                    {
                        op.Type = "zc";
                        kitchenStatus = "赠菜";
                    }
                    else if (item.Action.ToLower() == "sub")
                    {
                        op.Type = "tc";
                        kitchenStatus = "退菜";
                    }
                    else if (item.AlertPrice == "1")
                    {
                        op.Type = "lsgj";
                        kitchenStatus = "临时改价";
                    }
                    else
                    {
                        op.Type = "jc";
                        kitchenStatus = "加菜" + (isKitchen ? " 落单打厨 " : " 落单不打厨 ");
                    }
                }

                op.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                op.ComeFrom = "pc";
                // The good's Mark is preferred, and OperateRemark is used only when Mark is null
                // or empty.
                var remark = string.IsNullOrEmpty(item.Mark) ? item.OperateRemark : item.Mark;
                // Placeholder {5} puts the kitchen status before the quantity, and {4} is always
                // "即起".
                op.Content = string.Format("{0}，{5}数量：{1}{2}，菜品备注：{3}，出品状态：{4} ", item.GoodsName, item.Number, item.Unit, remark, "即起",
                    kitchenStatus);
                op.AuthorizerId = 0;
                OperationLogService.Add(op);
            });
        }

        /// <summary>
        /// 将HistoryGoodDTOViewModel转化成OrderGoodDTO
        /// </summary>
        /// <param name="item"></param>
        /// <param name="orderID"></param>
        /// <returns></returns>
        private OrderGoodDTO ConvertHistoryToOrderGoodDto(HistoryGoodDTOViewModel item, string orderID)
        {
            // Icon "give" sets IsGive to "1" and Icon "change" sets AlertPrice to "1". Null KindId
            // becomes "0", null Mark becomes "", and Action is always "ADD".
            var result = new OrderGoodDTO
            {
                GoodsId = item.GoodId,
                KindsId = item.KindId ?? "0",
                Number = item.Number,
                Price = item.Price,
                Mark = item.Mark ?? "",
                IsGive = item.Icon == "give" ? "1" : "0",
                AlertPrice = item.Icon == "change" ? "1" : "0",
                RetailNumber = "0",
                Id = item.Id,
                Weight = item.Weight,
                Action = "ADD",
                OrderId = orderID,
                GoodsName = item.Name,
                GoodsType = item.Goods_type,
                Reminder_Status = item.Reminder_Status,
                Unit = item.Unit,
                CategoryId = item.CategoryId,
                CategoryName = item.CategoryName,
                KitchenSort = item.KitchenSort,
                IsNotHistory = item.IsNotHistory,
                OperateUserId = item.OperateUserId,
                OperateRemark = item.OperateRemark,
                OperateFrom = item.OperateFrom,
                OperateStaffId = item.OperateStaffId
                ,
                ChooseGoodsDetail =
                    new ObservableCollection<OrderGoodDetailInfoDTO>()
            };

            //复制分类菜明细
            foreach (var f in item.ChooseGoodsDetail)
            {
                // Each detail is copied into a new OrderGoodDetailInfoDTO, so the result does not
                // share detail objects with the view model.
                result.ChooseGoodsDetail.Add(new OrderGoodDetailInfoDTO
                {
                    CategoryID = f.CategoryID,
                    Count = f.Count,
                    Id = f.Id,
                    InitCount = f.InitCount,
                    Name = f.Name,
                    RetailTotal = f.RetailTotal,
                    Unit = f.Unit,
                    UnitID = f.UnitID,
                    CategoryName = f.CategoryName,
                }
                );
            }

            // 保存套菜传到后台的数据

            var viewModel = item.ViewTag as DynamicViewModel;
            // A set meal is recognised by a DynamicViewModel ViewTag whose property dictionary
            // holds "FoodSet"; the member is then read through dynamic binding.
            if (viewModel != null && viewModel.propertyDictionary.ContainsKey("FoodSet"))
            {
                ChooseableFoodSet foodSet = item.ViewTag.FoodSet;
                // Collects only items from groups that are not fixed and only items with a
                // positive count, so fixed parts of the set are not sent as choices.
                IEnumerable<FoodBriefInfo> children =
                    from p in foodSet.Children
                    where !p.IsFixed
                    from c in p.Children
                    where c.Count > 0
                    select c;

                result.Chooses = new ObservableCollection<SetFoodChooseDto>(
                    children.Select(f => new SetFoodChooseDto
                    {
                        Id = f.Id,
                        Count = f.Count,
                        Name = f.Name,
                        DetailID = f.DetailID
                    }));

                // For a set meal the remark built from the food set replaces the Mark copied
                // above.
                result.Mark = SetChooserService.GetRemarks(foodSet);
            }

            return result;
        }

        /// <summary>
        /// 检测当前订单中的菜是否都是上菜状态
        /// 如果有不是上菜状态的，就以弹窗提示并返回false
        /// </summary>
        /// <returns></returns>
        private bool IsGoodsEnabled()
        {
            // Only new goods are checked, and an order with no new goods passes.
            var goods = CurrentGoods.Where(x => x.IsNotHistory).Select(item => item.GoodId).ToList();
            if (!goods.Any())
                return true;
            // The returned ids are treated as the disabled goods; an empty result means every good
            // passes.
            var disabledIds = GoodsDataService.GetGoodsEnabledByIds(goods);

            if (!disabledIds.Any())
                return true;
            // UI changes run synchronously on the dispatcher thread, and the method then returns
            // false.
            Dispatcher.Invoke(new Action(() =>
            {
                var names = new List<string>();
                // 找出失效的菜
                var item = CurrentGoods.Where(s => s.IsNotHistory && disabledIds.Contains(s.GoodId)).ToList();

                foreach (var g in item)
                {
                    names.Add(g.Name);
                    CurrentGoods.Remove(g);
                }

                // Totals and the second screen are refreshed after removal so they match the
                // remaining goods.
                UpdateSecondScreenOrder();
                CalOrderAmount();
                HttpBaseHelper.Instance.ShowMessage("菜品【" + string.Join("、", names) + "】\r\n已被沽清，请重新下单。", "");
                DishesViewVisible = Visibility.Collapsed;
            }));
            return false;
        }

        private void GetLsh(string strLsh, int intLx)
        {
            // An empty serial gives the plain tip text; "12" gives "流水号12打厨成功".
            CheckoutTipText = string.IsNullOrEmpty(strLsh) ? "打厨成功" : string.Format("流水号{0}打厨成功", strLsh);
            IsShowCheckoutTip = Visibility.Visible;
            SNum = strLsh;
            _operateType = intLx;
            // SNum and _operateType are set first so the save that follows uses this serial.
            OrderSave(EnumSave.订单);

        }

        /// <summary>
        /// 删掉该挂单生成的菜(打厨用)
        /// </summary>
        /// <parentmodule>1005</parentmodule>
        private void DeleteGd()
        {
            var delGdUrl = UrlPathInfo.Instance.KcDelete;
            // The hang order is identified by _hangOrderId, and the response is ignored.
            var parameter = string.Format("id={0}", _hangOrderId);
            HttpBaseHelper.Instance.GetRequestJObjectSync(delGdUrl, parameter);
        }

        #region 清除数据
        /// <summary>
        /// 删除后清楚数据
        /// </summary>
        private void ClearUIData()
        {
            // Runs on the dispatcher thread because bound collections and properties are changed.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                // _canClearUI guards only the order state reset; search box focus and button
                // visibility are updated either way.
                if (_canClearUI)
                {
                    if (CurrentGoods != null)
                        CurrentGoods.Clear();
                    OrderTotalPrice = "0";
                    TotalOrderCount = "0";
                    ButtonText = "提取挂单";
                    // With _hangOrderId empty, later saves skip DeleteGd and send tmp_id "0".
                    _hangOrderId = "";
                    _orderId = "0";
                    _isChangeFee = false;
                    if (MoneyCheckOut != null)
                    {
                        // Unsubscribes RefreshDatas so the checkout view no longer calls back into
                        // this order.
                        MoneyCheckOut.Evt_Refresh -= RefreshDatas;
                    }
                    UpdateGoodsNum();
                }
                if (OrderView != null)
                {
                    OrderView.SetSearchBoxFocus();
                }

                UpdateBtnsVisibility();
            }));
        }
        #endregion

    }
}
