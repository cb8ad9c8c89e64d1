/*
 * Turns order lines into request objects and sends dish changes (add, give, return, price, weight)
 * to the server's change-order-goods endpoint, then refreshes the table's order view from the
 * reply. ChangeOrderGoods posts a batch synchronously, adds audit states on audit tables, and
 * blocks on a signal until HandleServerResponse reaches a success, supervisor-login or error
 * callback. ModifyHistory builds give, return and price-change requests and keeps the URL and
 * parameters in _strGiveUrl and _strGiveParam, so RefreshDatas can resend them after a supervisor
 * login. IsGoodsEnabled removes unavailable new dishes before ordering, and CheckOutView hands the
 * order to the checkout view through the event aggregator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.HallModule.View;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Modules.HallModule.DataService;
using LorveZo.SqlServiceHelper.Model;
using DtoMapDtoModel;
using LorveZo.WpfClient.Business;
using WpfClientMessageEvent = LorveZo.Tool.MefTool.WpfClientMessageEvent;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool;
using LorveZo.Tool.Extension;


using JsonConvertTool = LorveZo.Tool.JsonConvertTool;
namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class HallOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// Builds an ADD line from a cart line, using the Icon value to set the flags: "change"
        /// sets AlertPrice to "1" and "give" sets IsGive to "1". Missing kind, staff and user
        /// values get defaults, and the current operator is used when OperateUserId is null. For a
        /// set meal, it adds the chosen items and may also fill in the remark.
        /// </summary>
        private  LorveZo.DataTransportObject.Hall.OrderGoodDTO ConvertHistoryToOrderGoodDto(HistoryGoodDTOViewModel item)
        {
            var orderGoodDto = new LorveZo.DataTransportObject.Hall.OrderGoodDTO
                {
                    Action = "ADD",
                    AlertPrice = (item.Icon == "change") ? "1" : "0",
                    GoodsId = item.GoodId,
                    GoodSn = item.GoodSn,
                    GoodsName = item.Name,
                    Id = item.Id,
                    IsGive = item.Icon == "give" ? "1" : "0",
                    JoinStore = item.JoinStore,
                    KindsId = item.KindId ?? "0",
                    Mark = item.Mark ?? "",
                    Number = item.Number,
                    OperateFrom = "window",
                    OperateRemark = item.OperateRemark ?? "",
                    OperateStaffId = item.OperateStaffId ?? "0",
                    OperateUserId = item.OperateUserId ?? SystemValue.OperatorUserId,
                    Price = item.Price,
                    Reminder_Status = item.Reminder_Status == "" ? "ji_qi" : item.Reminder_Status,
                    RetailNumber = "0",
                    SeatId = SeatDTOViewModel.Id,
                    Unit = item.Unit,
                    Weight = item.Weight
                };
            // ViewTag is dynamic. Checking the dictionary key first means FoodSet is read only on
            // tags that carry one.
            var d = item.ViewTag as DynamicViewModel;
            if (d != null && d.propertyDictionary.ContainsKey("FoodSet"))
            {
                ChooseableFoodSet set = item.ViewTag.FoodSet;
                if (set != null)
                {
                    // Fixed groups of the set are skipped, as are unchosen items. For example, a
                    // group with items of count 0 and 2 sends only the item with count 2.
                    var childs =
                        set.Children.Where(p => !p.IsFixed)
                           .SelectMany(p => p.Children.Where(c => c.Count > 0));
                    orderGoodDto.Chooses =
                        new ObservableCollection<SetFoodChooseDto>(
                            childs.Select(f => new SetFoodChooseDto() { Id = f.Id, Count = f.Count, Name = f.Name,DetailID=f.DetailID}));
                    // A remark that the user typed is kept. The remark built from the set's
                    // choices is used only when Mark is null or empty.
                    if (String.IsNullOrEmpty(orderGoodDto.Mark))
                    {
                        orderGoodDto.Mark = SetChooserService.GetRemarks(set);
                    }
                }
            }
            return orderGoodDto;
        }

        /// <summary>
        /// 根据已修改列表,拼接success中的参数
        /// </summary>
        private ChangeGoodsResponse ChangeOrderGoods(List<LorveZo.DataTransportObject.Hall.OrderGoodDTO> orderGoods)
        {
            Newtonsoft.Json.Linq.JObject jobject;
            // Set by exactly one of the callbacks below, so WaitOne at the end can return the
            // result they fill in.
            AutoResetEvent signal = new AutoResetEvent(false);
            var result = new ChangeGoodsResponse()
            {
                Success = false
            };
            // With the dish-to-waiter option on, every line is sent under the current waiter's
            // employee id. That id is "0" when GetOperateWaiterId finds no waiter relation.
            if (ConfigManager.Instance.Config.EnableDishWaiterRelation.Value)
            {
                var employeeId = GetOperateWaiterId().ToString();
                orderGoods.ForEach(it => it.OperateStaffId = employeeId);
            }
            // Store-linked dishes trigger a refresh of the goods list status before the change is
            // sent.
            if (orderGoods != null && orderGoods.Any(p => p.JoinStore))
            {
                RefreshGoodListStatus();
            }
            var screenChangeOrderGoods = string.Format("goods={0}&staff_id={1}",
                System.Net.WebUtility.UrlEncode(JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJsonString(orderGoods)),
                 LorveZo.SqlServiceHelper.Services.EmployeeService.GetStaffId());
            var rtnStr = "";
            // On audit tables the request also reports, for each audited cart line, whether it was
            // kept or dropped.
            if (_isAudit)
            {
                var auditStates = new List<AuditGoodState>();
                foreach (var finalOrderGoodDtO in CurrentGoods)
                {
                    if (string.IsNullOrEmpty(finalOrderGoodDtO.AuditId))
                    {
                        continue;
                    }
                    int auditId;
                    var success = Int32.TryParse(finalOrderGoodDtO.AuditId, out auditId);
                    // Only lines whose AuditId parses to a positive integer are reported. Empty or
                    // non-numeric ids are skipped.
                    if (success && auditId > 0)
                    {
                        var auditState = new AuditGoodState()
                        {
                            AuditGoodId = finalOrderGoodDtO.AuditId
                        };
                        var number = 0;
                        success = Int32.TryParse(finalOrderGoodDtO.Number, out number);
                        if (!success)
                        {
                            number = 0;
                        }
                        // A positive quantity marks the audit line "1" and anything else "2". For
                        // example, Number "0" or "abc" parses to 0 and gives "2".
                        auditState.AuditState = number > 0 ? "1" : "2";
                        auditStates.Add(auditState);
                    }
                }

                // Lines removed from the cart are not in CurrentGoods, so they are added here with
                // state "2".
                _removedAuditIds.ForEach(it=>auditStates.Add(new AuditGoodState()
                {
                    AuditGoodId = it,
                    AuditState = "2"
                }));
                // Kept until the server accepts the request, so a failed or cancelled request
                // sends these removals again on a later call.

                rtnStr = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJsonString(auditStates);
                if (!String.IsNullOrEmpty(rtnStr)) screenChangeOrderGoods += String.Format("&audit_goods={0}&staff_id={1}", rtnStr, LorveZo.SqlServiceHelper.Services.EmployeeService.GetStaffId());
            }
          // Sends the request synchronously. Its reply is then routed to one of the three
          // callbacks.
          jobject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenChangeOrderGoods, screenChangeOrderGoods, 0);
          HandleServerResponse(jobject,
              r =>
              {
                  result.Success = true;
                  // Removed audit ids are cleared only once the server accepts the request.
                  if (_isAudit) _removedAuditIds.Clear();
                  // batch_time is optional. A missing or malformed value leaves BatchTime unset
                  // and does not turn the success into a failure.
                  try
                  {
                      if (r != null && r["data"] != null && r["data"].HasValues && r["data"]["batch_time"] != null)
                      {
                          result.BatchTime = r["data"]["batch_time"].ToString();
                      }
                  }
                  catch (Exception)
                  {
                      // ignored
                  }
                  signal.Set();
              }, vm =>
              {
                  vm.EatingName = "赠菜验证权限";
                  vm.Evt_Refresh += () =>
                  {
                      // After a supervisor login, the whole request is sent again by a recursive
                      // call, and its result replaces the outer result. The recursive call sets
                      // OperateStaffId again, and on an audit table it sends audit states again,
                      // removed audit lines included, as this request was not accepted.
                      result = ChangeOrderGoods(orderGoods);
                      signal.Set();
                  };
                  // Closing the login window without logging in ends the wait with a failed
                  // result.
                  vm.ClosedEvent += () =>
                  {
                      result.Success = false;
                      signal.Set();
                  };
                  vm.IsShowCreatOrderWindow = true;
              },
            s =>
            {
                // On any other error, the command is marked completed, the server message is
                // shown, and the method returns the default failed result.
                _isCommandCompleted = true;
                HttpBaseHelper.Instance.ShowMessage(s, "提示");
                signal.Set();
            });
           
            // Blocks the calling thread until a success, an error, a login refresh or a login
            // close sets the signal.
            signal.WaitOne();
            return result;
        }
        /// <summary>
        /// 统一处理Http请求返回数据
        /// </summary>
        private void HandleServerResponse(JObject response, Action<JObject> successAction, Action<UserLoginViewModel> loginViewModelHandler,
            Action<string> otherErrorAction)
        {
            string resultInfo;
            // A good result goes to successAction. One specific refusal message opens a supervisor
            // login built from the "alias" in the response data. Any other message goes to
            // otherErrorAction. Each callback is wrapped with SafetyWrap before it is called.
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(response, out resultInfo))
            {
                successAction.SafetyWrap()(response);
            }
            else
            {
                if (resultInfo == "没有权限")
                {
                    var de = JsonConvert.DeserializeObject<Dictionary<string, string>>(response["data"].ToString());
                    if (de == null)
                    {
                        HttpBaseHelper.Instance.ShowMessage("权限数据有误", "提示");
                        return;
                    }
                    var alias = de["alias"];
                    // The new login view model is stored in the UserLoginViewModel property before
                    // the handler sets its title and events.
                    UserLoginViewModel = new UserLoginViewModel()
                    {
                        Alias = alias
                    };
                    loginViewModelHandler.SafetyWrap()(UserLoginViewModel);
                    return;
                }
                otherErrorAction.SafetyWrap()(resultInfo);
            }
        }
        /// <summary>
        /// Returns 0 when no waiter is linked to the current order or when the stored relation is
        /// not an OrderWaiterRelation. Otherwise it returns the employee id looked up from the
        /// waiter's worker number.
        /// </summary>
        private int GetOperateWaiterId()
        {
            if (SystemValue.CurOrderWaiterRelation == null)
            {
                return 0;
            }
            var waiter = SystemValue.CurOrderWaiterRelation as OrderWaiterRelation;
            if (waiter == null)
            {
                return 0;
            }
            return EmployeeService.GetEmployeeId(waiter.WorkerNum);
        }
        /// <summary>
        /// Returns true when the service returns no ids for the distinct goods ids. Otherwise it
        /// removes the matching dishes and returns false.
        /// </summary>
        private bool IsGoodsEnabled(List<LorveZo.DataTransportObject.Hall.OrderGoodDTO> finalOrderList)
        {
            var goodsIds = finalOrderList.Select(item => item.GoodsId).ToList().Distinct();
            var disabledIds = GoodsDataService.GetGoodsEnabledByIds(goodsIds);
            if (!disabledIds.Any())
                return true;

            // The cart and view state are changed through the Dispatcher because CurrentGoods and
            // the visibility are bound to the view.
            Dispatcher.Invoke(new Action(() =>
            {
                var names = new List<string>();
                // Only new lines (IsNotHistory) are removed. Dishes already saved on the order
                // stay in the cart even when their id is returned.
                var disabled = CurrentGoods.Where(s => s.IsNotHistory && disabledIds.Contains(s.GoodId)).ToList();
                foreach (var item in disabled)
                {
                    names.Add(item.Name);
                    CurrentGoods.Remove(item);
                }
                // The second screen and the order total are recalculated after the removals, so
                // both match the smaller cart.
                UpdateSecondScreenOrder();
                CalOrderAmount();
                HttpBaseHelper.Instance.ShowMessage($"菜品【{String.Join("、",names)}】\r\n已被沽清，请重新下单。", "");
                DishesViewVisible = Visibility.Collapsed;
            }));
            return false;
        }
        /// <summary>
        /// Switches to the full-screen checkout view, then publishes the order id, desk name and
        /// HallAddGoods source together with the seat id.
        /// </summary>
        private void CheckOutView()
        {
            _eventAggregator.GetEvent<WpfClientMessageEvent>()
                .Publish(new WpfClientMessageEventArg("ShowFullScreenCheckOutView"));
            // When no order id is held yet, it is looked up from the seat before publishing.
            if (String.IsNullOrEmpty(_orderid))
            {
                _orderid = HallService.GetOrderIdBySeatId(SeatDTOViewModel.Id);
            }
            var successParms = new List<string>() { _orderid, DeskName, CheckoutEnum.HallAddGoods.ToString() };
            _eventAggregator.GetEvent<HallCheckoutMessageEvent>().Publish(new Tuple<List<string>, string>(successParms, SeatDTOViewModel.Id));
        }
        /// <summary>
        /// 修改历史
        /// </summary>
        /// <param name="bolCheck">false:原菜  true:新菜</param>
        private void ModifyHistory(List<HistoryGoodDTOViewModel> models, string comeFrom, bool bolCheck = false, string status = "1")
        {
            // An empty selection just hides the dishes panel.
            if (!models.Any())
            {
                DishesViewVisible = Visibility.Collapsed;
                return;
            }
            //改价（桌台+菜单改价查看打印）动作为ALERTPRICE,退菜（菜单和桌台退菜）动作为SUB,赠菜（菜单和桌台赠菜）动作为GIVE,撤销赠菜(CANCELGIVE)
            var goods = new List<LorveZo.DataTransportObject.Hall.OrderGoodDTO>();
            // bolCheck chooses between saved lines (false) and new lines (true). Lines of the
            // other kind are ignored.
            var temps = models.Where(x => x.IsNotHistory == bolCheck).ToList();
            foreach (var item in temps)
            {
                // A line is sent when it has an Action or its Status is empty. A line with no
                // Action and Status "" is sent as ADD.
                if (string.IsNullOrEmpty(item.Action) && item.Status != "")
                {
                    continue;
                }
                var good = new LorveZo.DataTransportObject.Hall.OrderGoodDTO
                {
                    GoodsName = item.Name,
                    GoodsId = item.GoodId,
                    KindsId = item.KindId ?? "0",
                    Number = item.Action == "CANCELGIVE" ? item.CurrentCancelNumber : item.Number,
                    Price = item.Price,
                    Mark = item.OperateRemark,
                    IsGive = item.IsGive ? "1" : "0",
                    AlertPrice = item.Icon == "change" ? "1" : "0",
                    SeatId = SeatDTOViewModel == null ? "" : SeatDTOViewModel.Id,
                    RetailNumber = "0",
                    Id = item.Id,
                    Action = item.Action ?? "ADD",
                    OrderId = _orderid,
                    OperateStaffId = item.OperateStaffId,
                    OperateRemark = item.OperateRemark,
                    OperateFrom = item.OperateFrom,
                    OperateUserId = item.OperateUserId,
                    Chooses = item.Chooses != null
                        ? new ObservableCollection<SetFoodChooseDto>(item.Chooses.Select(f => new SetFoodChooseDto() { Id = f.DetailInfo.Id, Count = int.Parse(f.CountInfo.Count),
                            Name = f.DetailInfo.Name, DetailID ="" }))
                        : null
                };
                goods.Add(good);
            }
            // Nothing is sent when every line was filtered out.
            if (!goods.Any())
                return;
            //赠菜和退菜权限操作
            _strGiveUrl = UrlPathInfo.Instance.ScreenChangeOrderGoods;
            // The URL and parameters are stored in fields, not locals, because RefreshDatas
            // resends exactly this request after a supervisor login.
            _strGiveParam = string.Format("goods={0}&sub_kitch_print={1}&staff_id={2}", System.Net.WebUtility.UrlEncode(JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJsonString(goods)), status, LorveZo.SqlServiceHelper.Services.EmployeeService.GetStaffId());
            var response = HttpBaseHelper.Instance.GetRequestJObjectSync(_strGiveUrl, _strGiveParam, 0);
            string resultInfo;
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(response, out resultInfo))
            {
                if (models != null && models.Any(p => p.JoinStore))
                {
                    RefreshGoodListStatus();
                }
                LoadHistoryOrderInfo(SeatDTOViewModel, true);
                DishesViewVisible = Visibility.Collapsed;
                // Sources 1, 2 and 4 record a waiter relation for the lines. Source 3 is a price
                // change and updates only the first line's price, with a total from its number and
                // price.
                switch (_modifyHistoryFrom)
                {
                    case 1:
                    case 2:
                    case 4:
                        RelateWaiterService.CreateWaiterRelation(models, _orderid, "", "", false, (int)_modifyHistoryFrom);
                        break;
                    case 3:
                        if (goods.Any())
                        {
                            var heji = StringHelper.GetProduct(goods[0].Number, goods[0].Price);
                            RelateWaiterService.AlterDishPrice(goods[0].Id, goods[0].GoodsId,
                                goods[0].OrderId, goods[0].Price, heji, goods[0].OperateRemark);
                        }
                        break;
                }

                #region 日志记录

                foreach (var good in goods)
                {
                    var model = new OperationlogModel();
                    model.OperatorId = LorveZo.SqlServiceHelper.Services.OperationLogService.GetLoginStuffId();
                    // The log entry needs _orderid to parse as an integer.
                    model.OrderId = Int32.Parse(_orderid);
                    model.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                    model.ComeFrom = "pc";
                    // GIVE, SUB, ALERTPRICE and CANCELGIVE get a log type and text. An ADD line is
                    // still logged, with no type or content set.
                    switch (good.Action)
                    {
                        case "GIVE":
                            model.Type = "zc";
                            model.Content = string.Format("{0}，赠菜数量：{1}，赠菜原因：{2}", good.GoodsName,
                                good.Number, good.Mark);
                            break;
                        case "SUB":
                            model.Type = "tc";
                            model.Content = string.Format("{0}，退菜数量：{1}，退菜原因：{2}", good.GoodsName, good.Number,
                                good.Mark);
                            break;
                        case "ALERTPRICE":
                            model.Type = "lsgj";
                            // _oldPrice supplies the price before the change, since the line
                            // itself carries only the new price.
                            model.Content = string.Format("{0}，原价{1}更改为{2}，改价原因：{3}", good.GoodsName, _oldPrice,
                                good.Price, good.Mark);
                            break;
                        case "CANCELGIVE":
                            model.Type = "qxzs";
                            model.Content = string.Format("{0}，取消赠送数量{1}，取消赠送原因：无", good.GoodsName, good.Number);
                            break;
                    }
                    model.AuthorizerId = 0;
                    LorveZo.SqlServiceHelper.Services.OperationLogService.Add(model);
                }

                #endregion
            }
            else if (resultInfo == "没有权限")
            {
                var de = JsonConvert.DeserializeObject<Dictionary<string, string>>(response["data"].ToString());
                if (de == null)
                {
                    HttpBaseHelper.Instance.ShowMessage("权限数据有误", "提示");
                    return;
                }
                var alias = de["alias"];
                UserLoginViewModel = new UserLoginViewModel()
                {
                    EatingName = "赠菜验证权限",
                    Alias = alias
                };
                // After login, RefreshDatas resends the stored request. That path only reloads the
                // order and writes no waiter data or logs.
                UserLoginViewModel.Evt_Refresh += RefreshDatas;
                UserLoginViewModel.IsShowCreatOrderWindow = true;
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage(resultInfo, "提示");
            }
        }
        /// <summary>
        /// Resends the request stored by ModifyHistory. On success it reloads the order history and
        /// hides the dishes panel. On failure it shows the server message.
        /// </summary>
        private void RefreshDatas()
        {
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(_strGiveUrl, _strGiveParam, 0);
            string rtnInfo;
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(result, out rtnInfo))
            {
                LoadHistoryOrderInfo(SeatDTOViewModel,true);
                DishesViewVisible = Visibility.Collapsed;
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage(rtnInfo, "提示");
            }
        }
        /// <summary>
        /// Sends weight changes for saved lines only. Each line's staff id is taken from the
        /// current waiter relation, and AlertPrice is fixed at "0".
        /// </summary>
        private void ModifyWeightHistory(List<HistoryGoodDTOViewModel> models)
        {
            var staffId = GetOperateWaiterId().ToString();
            var goods = new List<LorveZo.DataTransportObject.Hall.OrderGoodDTO>();
            var temps = models.Where(X => X.IsNotHistory == false).ToList();
            foreach (var item in temps)
            {
                var good = new LorveZo.DataTransportObject.Hall.OrderGoodDTO
                {
                    GoodsId = item.GoodId,
                    KindsId = item.KindId ?? "0",
                    Number = item.Number,
                    Price = item.Price,
                    Mark = item.Mark ?? "",
                    IsGive = item.IsGive ? "1" : "0",
                    AlertPrice = "0",
                    SeatId = SeatDTOViewModel == null ? "" : SeatDTOViewModel.Id,
                    RetailNumber = "0",
                    Id = item.Id,
                    Action = item.Action,
                    OrderId = _orderid,
                    Weight = item.Weight,
                    OperateStaffId = staffId
                };
                goods.Add(good);
            }
            // Without any saved lines there is nothing to send, so no request is made.
            if (goods.Count == 0)
            {
                return;
            }
            var url = UrlPathInfo.Instance.ScreenChangeOrderGoods;
            JObject jobject = HttpBaseHelper.Instance.GetRequestJObjectSync(url, string.Format("goods={0}&staff_id={1}", System.Net.WebUtility.UrlEncode(JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJsonString(goods)), LorveZo.SqlServiceHelper.Services.EmployeeService.GetStaffId()), 0);

            string message = "";
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(jobject, out message))
            {
                // On success the order history is reloaded with false as its second argument,
                // where ModifyHistory and RefreshDatas pass true.
                LoadHistoryOrderInfo(SeatDTOViewModel,false);
                DishesViewVisible = Visibility.Collapsed;
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage(message, "提示");
            }
        }
    }
}
