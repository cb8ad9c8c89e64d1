/*
 * Handles takeaway orders. It sends newly chosen dishes to the server, triggers printing and
 * operation logging, and then opens the checkout view; it also sends changes to dishes already on
 * the order. TakeAwayCheckOutAndOrder converts unsent dishes with ConvertHistoryToOrderGoodDto and
 * posts them with the contact details and a delivery time. It stores the returned order id in
 * _orderId, which the print call, the logs and the checkout events then use. ModifyHistory posts
 * changed dishes, refreshes the lists, can recalculate the package fee and logs each change
 * through WriteDiancaiOperationLog. If permission is refused, it opens a login prompt instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.HallModule.DataService;
using WpfClient.Modules.HallModule.View;
using WpfClient.Modules.HallModule.ViewModel;
using DtoMapDtoModel;
using LorveZo.DataTransportObject.Hall.TakeAway;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Service.Core.Dto;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.Extension;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;
using System.Reactive.Linq;
using System.Linq;
using LorveZo.Tool.MefTool.EventDefine;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class OrderViewModel : ScViewModelBase
    {
        #region 外卖综合信息处理

        /// <summary>
        /// 保存当前结算的订单到数据库
        /// </summary>
        void TakeAwayCheckOutAndOrder()
        {

            // The flag stays false while the method runs, and every return below sets it back to
            // true before leaving.
            _isCommandCompleted = false;
            if (!CurrentGoods.Any())
            {
                //如果前台没选择进来菜，就什么都不做
                _isCommandCompleted = true;
                return;
            }

            //如果是菜被锁定点菜不操作
            if (!IsGoodsEnabled())
            {
                _isCommandCompleted = true;
                return;
            }


            #region 点菜
            // Only dishes with IsNotHistory are sent. If none qualify, the whole submission block
            // is skipped and the existing _orderId goes straight to the three-day check and the
            // checkout events.
            var orderListDTO = CurrentGoods.Where(s => s.IsNotHistory).Select(ConvertHistoryToOrderGoodDto).ToList();
            if (orderListDTO.Any())
            {
                //进行菜单保存到服务器


                string strMsg;
                #region 点菜的时间计算方式
                // When OnTimeDate equals Sendtime, dt keeps its default value, so OnTime is sent
                // as "0001-01-01 00:00:00".
                DateTime dt = default(DateTime);
                if (!OnTimeDate.Equals(Sendtime))
                {
                    // Date and time strings are joined with a space and parsed. A result that is
                    // now or earlier, or a string that fails to parse, is replaced by the current
                    // time plus 30 minutes.
                    if (DateTime.TryParse(string.Format("{0} {1}", OnTimeDate, OnTimeTime), out dt))
                    {
                        if (dt <= DateTime.Now)
                        {                            
                            //如果点菜的时候点菜时间 指定时间比当前时间小
                            dt = DateTime.Now.AddMinutes(30);
                        }
                    }
                    else
                    {
                        dt = DateTime.Now.AddMinutes(30);
                    }
                }
                #endregion

                var requestOrderStuff = new RequestTakeAwayInfoDTO()
                {
                    Goods = SingleJsonConvertHelper.Instance.ConvertToJsonString(orderListDTO),
                    Address = RequestSaveTakeAwayInfoDTOViewModel.Address,
                    ContactName = RequestSaveTakeAwayInfoDTOViewModel.ContactName,
                    ContactPhone = RequestSaveTakeAwayInfoDTOViewModel.ContactPhone,
                    Mark = RequestSaveTakeAwayInfoDTOViewModel.Mark,
                    OnTime = dt.ToString("yyyy-MM-dd HH:mm:ss"),
                    OrderId = _orderId
                };
                var response = new RespondTakeAwayInfoDTO();

                bool isResult;
                // Posts the dishes and contact data to the takeaway save URL. On failure the
                // message is shown and the method returns before _orderId is changed.
                var givedModel = requestOrderStuff.Excute<RequestTakeAwayInfoDTO, RespondTakeAwayInfoDTO, RespondTakeAwayInfoDTOViewModel>(requestOrderStuff, response, UrlPathInfo.Instance.ScreenTakeawayOnSaveOrderGoodsClick, out isResult, out strMsg);
                if (!isResult)
                {
                    //展示错误信息
                    _isCommandCompleted = true;
                    HttpBaseHelper.Instance.ShowMessage(strMsg, "提示");
                    return;
                }

                #region 保存会员数据

                // The member lookup is only attempted when a contact phone was entered, and it
                // runs without showing errors.
                if (!string.IsNullOrEmpty(requestOrderStuff.ContactPhone))
                {
                    GetMemberData(requestOrderStuff.ContactPhone, false);
                }

                #endregion
                
                // The order id returned by the server replaces _orderId, so the print call, the
                // log entries and the checkout events all refer to the saved order.
                _orderId = givedModel.OrderId;


                //联机打印
                if (
                    !UrlPathInfo.Instance.CPrintersManagerCallPrint.Excute(
                        string.Format("action=seat_order&order_id={0}", _orderId),
                        out strMsg))
                {
                    // If the printer manager call fails, the dishes are already saved and _orderId
                    // is updated, but the checkout view is not opened.
                    _isCommandCompleted = true;
                    HttpBaseHelper.Instance.ShowMessage(strMsg, "提示");
                    return;
                }

                //用于发布开启打印机的任务
                _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);

                #region 在点菜操作的时候将记录添加到服务器的日志表中
                // Writes one server log entry of type "dc" per submitted dish. A dish with
                // AlertPrice "1" and IsGive "1" gets the suffix "&改价&赠菜" in its content. int.Parse
                // requires _orderId to be numeric.
                orderListDTO.ForEach(item =>
                {
                    var log = new LorveZo.SqlServiceHelper.Model.OperationlogModel();
                    log.OperatorId = OperationLogService.GetLoginStuffId();
                    log.OrderId = int.Parse(_orderId);
                    log.Type = "dc";
                    log.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                    log.ComeFrom = "pc";
                    string giftOrChangePrice = item.AlertPrice == "1" ? "&改价" : "";
                    giftOrChangePrice += item.IsGive == "1" ? "&赠菜" : "";
                    log.Content = string.Format("{0}，外卖点菜{5} 数量：{1}{2}，菜品备注：{3}，出品状态：{4} ", item.GoodsName, item.Number, item.Unit, item.Mark, "即起", giftOrChangePrice);
                    log.AuthorizerId = 0;
                    OperationLogService.Add(log);
                });

                #endregion

            }
            
            #endregion

            //不能操作3天前的订单
            if (OrderService.IsOrderExceeds3DaysByOrderId(int.Parse(_orderId)))
            {
                // An order that OrderService reports as older than three days only gets this
                // message, and no checkout events are published.
                HttpBaseHelper.Instance.ShowMessage("超过3天的订单不能结账，请取消后重新下单", "提示");
            }
            else
            {
                // The first event switches to the full-screen checkout view. The second passes the
                // order id, an empty string, the Takeaway checkout kind and the contact phone as a
                // string array.
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowFullScreenCheckOutView"));
                string[] data = { _orderId, "", CheckoutEnum.Takeaway.ToString(), RequestSaveTakeAwayInfoDTOViewModel.ContactPhone };
                _eventAggregator.GetEvent<TakeoutCheckoutMessageEvent>().Publish(data);
            }


            _isCommandCompleted = true;
            // The goods list status is refreshed only when at least one current dish has JoinStore
            // set.
            if (CurrentGoods != null && CurrentGoods.Any(p => p.JoinStore))
            {
                RefreshGoodListStatus();
            }
            return;
        }

        #endregion

        /// <summary>
        /// Runs the same checkout tail as TakeAwayCheckOutAndOrder without sending any dishes. It
        /// relies on _orderId already being set and numeric, and it sets _isCommandCompleted to
        /// true at the end.
        /// </summary>
        void TakeAwayCheckOutAndOrder_New()
        {
            //不能操作3天前的订单
            if (OrderService.IsOrderExceeds3DaysByOrderId(int.Parse(_orderId)))
            {
                HttpBaseHelper.Instance.ShowMessage("超过3天的订单不能结账，请取消后重新下单", "提示");
            }
            else
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowFullScreenCheckOutView"));
                string[] data = { _orderId, "", CheckoutEnum.Takeaway.ToString(), RequestSaveTakeAwayInfoDTOViewModel.ContactPhone };
                _eventAggregator.GetEvent<TakeoutCheckoutMessageEvent>().Publish(data);
            }
            _isCommandCompleted = true;
            if (CurrentGoods != null && CurrentGoods.Any(p => p.JoinStore))
            {
                RefreshGoodListStatus();
            }
            return;
        }
      
        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="memberid"></param>
        /// <param name="showError"></param>
        void GetMemberData(string memberid, bool showError = true, bool directCheckout = true)
        {
            // The search runs through Observable.Start on a background scheduler, so the caller
            // continues without waiting. It looks the member up by keyword with the current order
            // id and an empty seat id, and it returns quietly on failure or when a mask-back
            // message comes back.
            Observable.Start(() =>
            {
                var request = new RequestSearchMemberDTO() { KeyWord = memberid, OrderId = _orderId, SeatId = "" };
                var respond = new RespondSearchMemberDTO();
                bool isResult;
                string strErrorMsg = string.Empty;
                string strMaskBackMsg;

                string url = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnSearchMemberClick;
                var memberDTOViewModel = request.Excute<RequestSearchMemberDTO, RespondSearchMemberDTO, RespondSearchMemberDTOViewModel>(request, respond, url, out isResult, out strMaskBackMsg, out strErrorMsg);
                if (!isResult || !string.IsNullOrEmpty(strMaskBackMsg))
                {
                    //查找会员出现错误
                    return;
                }
            });
        }

        #region 转换函数

        /// <summary>
        /// 把菜份数据转化到临时订单
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private OrderGoodDTO ConvertHistoryToOrderGoodDto(HistoryGoodDTOViewModel item)
        {
            // Icon "give" becomes IsGive "1" and Icon "change" becomes AlertPrice "1". A null
            // KindId becomes "0" and a null Mark becomes "". Every converted dish is marked "ADD"
            // and bound to the current _orderId.
            var order = new OrderGoodDTO()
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
                OrderId = _orderId,
                Action = "ADD",
                GoodsName = item.Name,
                GoodSn = item.GoodSn,
                GoodsType = item.Goods_type,
                CategoryId = item.CategoryId,
                CategoryName = item.CategoryName,
                KitchenSort = item.KitchenSort,
                Unit = item.Unit,
                IsNotHistory = item.IsNotHistory,
                IsPrintKitchen = item.IsPrintKitchen,
                Reminder_Status = item.Reminder_Status
            };

            // Detail entries are copied field by field into a new collection, so the DTO does not
            // share the view model's detail objects.
            order.ChooseGoodsDetail = new ObservableCollection<OrderGoodDetailInfoDTO>();
            item.ChooseGoodsDetail.ForEach(it =>
            {
                order.ChooseGoodsDetail.Add(new OrderGoodDetailInfoDTO()
                {
                    CategoryID = it.CategoryID,
                    CategoryName = it.CategoryName,
                    Count = it.Count,
                    Id = it.Id,
                    InitCount = it.InitCount,
                    IsSelect = it.IsSelect,
                    KindsId = it.KindsId,
                    Name = it.Name,
                    RetailTotal = it.RetailTotal,
                    Unit = it.Unit,
                    UnitID = it.UnitID
                });
            });

            // Set meals carry a DynamicViewModel tag holding a "FoodSet" entry. Only non-fixed
            // groups are flattened, and only children with Count > 0 are kept. For example, a
            // group whose children have counts 2 and 0 yields one choose entry. The set's remarks
            // then replace the Mark copied above.
            var viewTag = item.ViewTag as DynamicViewModel;
            if (viewTag != null && viewTag.propertyDictionary.ContainsKey("FoodSet"))
            {
                ChooseableFoodSet foodSet = item.ViewTag.FoodSet;
                var flat = foodSet.Children.Where(p => (!p.IsFixed)).SelectMany(p => p.Children.Where(c => (c.Count > 0)));
                order.Chooses = new ObservableCollection<SetFoodChooseDto>(flat.Select(f => new SetFoodChooseDto() { Id = f.Id, Count = f.Count, Name = f.Name, DetailID = f.DetailID }));
                order.Mark = SetChooserService.GetRemarks(foodSet);
            }
            return order;
        }

        #endregion

        /// <summary>
        /// 修改历史的菜的信息
        /// </summary>
        /// <param name="models">要修改的菜信息</param>
        /// <param name="bolCheck">检查前面菜的完成标志</param>
        /// <param name="printStatus">是否打印失败的菜 1打印 0不打印</param>
        /// <param name="isReturnDish">是否退菜，退菜的时候需要强制刷新界面 重新刷新外卖费用</param>
        void ModifyHistory(List<HistoryGoodDTOViewModel> models, bool bolCheck = false, string printStatus = "1", string strReason = "", bool isReturnDish = false)
        {
            // With the default bolCheck of false, only dishes already on the order are taken. A
            // dish is kept when it has an Action or an empty Status. For CANCELGIVE the number
            // sent is CurrentCancelNumber, and every dish carries strReason as its mark. Set-meal
            // counts are parsed as integers.
            var orderListDTOs = models.Where(x => x.IsNotHistory == bolCheck).Where(item => !string.IsNullOrEmpty(item.Action) || item.Status == "").Select(model => new OrderGoodDTO()
            {
                GoodsId = model.GoodId,
                KindsId = model.KindId ?? "0",
                Number = model.Action == "CANCELGIVE" ? model.CurrentCancelNumber : model.Number,
                Price = model.Price,
                Mark = strReason,
                IsGive = model.IsGive ? "1" : "0",
                AlertPrice = model.Icon == "change" ? "1" : "0",
                SeatId = SeatDTOViewModel == null ? "" : SeatDTOViewModel.Id,
                RetailNumber = "0",
                Id = model.Id,
                Action = model.Action ?? "ADD",
                OrderId = _orderId,
                Chooses = model.Chooses == null ? null : new ObservableCollection<SetFoodChooseDto>(model.Chooses.Select(f => new SetFoodChooseDto()
                {
                    Id = f.DetailInfo.Id,
                    Count = int.Parse(f.CountInfo.Count),
                    Name = f.DetailInfo.Name,
                    DetailID = ""
                })),
                GoodsName = model.Name,
                CategoryId = model.CategoryId,
                CategoryName = model.CategoryName,
                Unit = model.Unit,
            }).ToList();

            // Nothing changed, so no request is made and nothing is refreshed or logged.
            if (!orderListDTOs.Any()) return;
            _strGiveUrl = UrlPathInfo.Instance.ScreenTakeawayOnChangeOrderGoods;
            // The goods JSON is URL-encoded into the form body, and sub_kitch_print carries
            // printStatus ("1" to print, "0" not to). URL and parameters are kept in fields, so
            // they stay available after this call.
            _strGiveParam = "goods=" + System.Net.WebUtility.UrlEncode(SingleJsonConvertHelper.Instance.ConvertToJsonString(orderListDTOs)) + "&sub_kitch_print=" + printStatus;

            // The request is synchronous, so the UI waits for the server result before refreshing.
            var currestJarray = HttpBaseHelper.Instance.GetRequestJObjectSync(_strGiveUrl, _strGiveParam, 0);
            string strMsgString;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(currestJarray, out strMsgString))
            {
                #region 如果是退菜需要刷新菜单界面

                // The goods list is refreshed only when the batch returns a dish ("SUB") and some
                // dish in models has JoinStore.
                if (orderListDTOs.Any(p => p.Action == "SUB") && models.Any(p => p.JoinStore))
                {
                    RefreshGoodListStatus();
                }


                #endregion


                RefreshHistory(true);
            
                #region 强制刷新打包费

                //强制刷新打包费，生成最新值
                if (isReturnDish)
                {
                    // Merchant checkout info is cached in SystemValue and fetched only when
                    // nothing is cached yet.
                    if (SystemValue.CurCheckoutMerchantInfo == null)
                    {
                        SystemValue.CurCheckoutMerchantInfo = MerchantsLogic.Instance.GetMerchantForCheckout();//获取商家信息
                    }
                    var curMerchant = (MerchantForCheckout)SystemValue.CurCheckoutMerchantInfo;
                    var allMoney = CommonServices.CalTotalMoney(CurrentGoods.ToList());
                    decimal takeFee;
                    // At or above the free-takeaway threshold the fee is zero. Otherwise fee type
                    // 0 charges the flat Takeaway_price, and any other type charges
                    // Lunchbox_Pre_Fee per item. For example, a fee of 1.5 with Numbers "2" and
                    // "3" gives 7.5.
                    if (allMoney >= (double)curMerchant.Free_takeaway_price)
                    {
                        takeFee = 0;
                    }
                    else
                    {
                        takeFee = curMerchant.Lunchbox_Fee_Type == 0 ? curMerchant.Takeaway_price : curMerchant.Lunchbox_Pre_Fee * CurrentGoods.Sum(it=>decimal.Parse(it.Number));
                    }
                    OrderService.UpdateTakeawayPackageFee(_orderId, takeFee);
                }
                #endregion

                // The dish panel is hidden only after a successful change. On failure it stays
                // visible.
                DishesViewVisible = Visibility.Collapsed;
                //将点菜操作一条条记录到本地数据库
                WriteDiancaiOperationLog(orderListDTOs, false);
            }
            else
            {
                // On a permission refusal, the response's data object supplies the alias of the
                // required permission. That alias opens a login prompt, and RefreshDatas runs
                // through Evt_Refresh.
                if (strMsgString == "没有权限")
                {
                    Dictionary<string, string> obj = JsonConvert.DeserializeObject<Dictionary<string, string>>(currestJarray["data"].ToString());
                    if (obj == null)
                    {
                        // A data object that deserializes to null ends the method with this
                        // message and no login prompt.
                        HttpBaseHelper.Instance.ShowMessage("权限数据有误", "提示");
                        return;
                    }
                    string alias = obj["alias"];
                    
                    UserLoginViewModel = new UserLoginViewModel { 
                        EatingName = "赠菜验证权限",
                        Alias = alias
                    };
                    UserLoginViewModel.Evt_Refresh += RefreshDatas;
                    UserLoginViewModel.IsShowCreatOrderWindow = true;
                }
                else
                    HttpBaseHelper.Instance.ShowMessage(strMsgString, "提示");
            }
        }
        
        #region  将点菜操作日志写到本地对照的表中

        /// <summary>
        /// 将点菜操作日志写到本地对照的表中
        /// </summary>
        /// <param name="orderList"></param>
        /// <param name="isNewOrder"></param>
        void WriteDiancaiOperationLog(List<OrderGoodDTO> orderList, bool isNewOrder)
        {
            // The log type is chosen in a fixed order: gift first ("zc"), then a case-insensitive
            // "sub" action ("tc"), then a price change ("lsgj"), otherwise "jc". A gifted dish
            // that is also being returned is therefore logged as "zc".
            orderList.ForEach(item =>
            {
                var log = new LorveZo.SqlServiceHelper.Model.OperationlogModel();
                log.OperatorId = OperationLogService.GetLoginStuffId();
                // An empty _orderId is logged as order 0 rather than parsed.
                log.OrderId = string.IsNullOrEmpty(_orderId)?0:int.Parse(_orderId);
                string cont = "点菜";
                if (item.IsGive == "1")
                {
                    log.Type = "zc";
                    cont = "赠菜";
                }
                else if (item.Action.ToLower() == "sub")
                {
                    log.Type = "tc";
                    cont = "退菜";
                }
                else if (item.AlertPrice == "1")
                {
                    log.Type = "lsgj";
                    cont = "临时改价";
                }
                else
                {
                    log.Type = "jc";
                    cont = "加菜";
                }

                log.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                log.ComeFrom = "pc";

                //区分退菜和点菜
                var orderRemarks = string.IsNullOrEmpty(item.Mark) ? item.OperateRemark : item.Mark;
                // The remark shown is the dish's Mark, falling back to OperateRemark when Mark is
                // empty. The content also states the operation name and the fixed production state
                // "即起".
                log.Content = string.Format("{0}，{5}数量：{1}{2}，菜品备注：{3}，出品状态：{4} ", item.GoodsName, item.Number, item.Unit, orderRemarks, "即起", cont);
                log.AuthorizerId = 0;
                OperationLogService.Add(log);

            });
        }
        #endregion
    }
}
