/*
 * Drives a popup where the user confirms the weights of weighed goods in one order. InitData must
 * run first: it stores the order id, a takeout flag and the goods list, then shows the popup.
 * ConfirmCommand requires every item to have status "已称重". It then writes each weight and an
 * operation-log entry through the local services. After that it passes the weights on through the
 * takeout or snack endpoint, or for other orders through CheckoutService.UpdateGoodsWeight.
 * EventRefresh lets the caller reload after a successful confirm. CloseCommand hides the popup and
 * publishes ReturnMainViewEvent.
 */
namespace WpfClient.Modules.CommonWindow.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using Microsoft.Practices.Prism.Events;
    using Newtonsoft.Json.Linq;
    using LorveZo.DataTransportObject.Hall;
    using LorveZo.DataTransportObject.UrlPath;
    using LorveZo.SqlServiceHelper.Model;
    using LorveZo.SqlServiceHelper.Services;
    using LorveZo.Tool;
    using LorveZo.Tool.Common;
    using LorveZo.Tool.Config;
    using LorveZo.Tool.DataTool;
    using LorveZo.Tool.JsonConvertTool;
    using LorveZo.Tool.MefTool;

    using LorveZo.WpfClient.Transport.ClientService;

    public class WeightConfirmViewModel : PopWindowViewModelBase
    {
        /// <summary>
        /// In the code shown, only CloseCommand uses this, to publish ReturnMainViewEvent.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Set by InitData. ConfirmCommand parses it with int.Parse for every log entry, so a
        /// non-numeric id throws there. The catch logs the error, and the loop ends after the
        /// failing item's weight write.
        /// </summary>
        private string _orderId;
        private bool _isTakeout;
        private List<WeightModel> _weightGoods;
        private string _pageCount;
        public ICommand ConfirmCommand { get; set; }
        public event Action EventRefresh;

        public List<WeightModel> WeightGoods
        {
            get { return _weightGoods; }
            set
            {
                _weightGoods = value;
                // Raises the change notification unconditionally, so assigning the same list still
                // notifies.
                RaisePropertyChangedEvent("WeightGoods");
            }
        }

        public string PageCount
        {
            get { return _pageCount; }
            set
            {
                _pageCount = value;
                RaisePropertyChangedEvent("PageCount");
            }
        }

        public WeightConfirmViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            WeightGoods = new List<WeightModel>();            
            InitCommand();
        }

        private void InitCommand()
        {
            ConfirmCommand = new RelayCommand(() =>
                {
                    // Any item whose Status differs from "已称重" blocks the whole confirm. An empty
                    // list passes, because Any returns false.
                    if (WeightGoods.Any(s => s.Status != "已称重"))
                    {
                        HttpBaseHelper.Instance.ShowMessage("请填写完称重商品", "提示");
                        return;
                    }
                    // Exceptions from the local writes are only logged. The server update below
                    // still runs.
                    try
                    {
                        foreach (var weight in WeightGoods)
                        {
                            int tId;
                            // When parsing fails, TryParse leaves tId at 0, so 0 goes to both the
                            // order lookup and SetWeightValue.
                            var tIsParseId = int.TryParse(weight.Id, out tId);
                            string orderId = _orderId;
                            // A goods row can belong to another order. When the lookup returns a
                            // non-empty id that differs, the weight is written under that id. For
                            // example, _orderId "10" with lookup result "12" writes under "12",
                            // but the log entry still records 10.
                            string temOrderId = RelateWaiterService.GetOrderIdByCGoodId(tId);
                            if (!string.IsNullOrEmpty(temOrderId) && orderId != temOrderId)
                            {
                                orderId = temOrderId;
                            }
                            RelateWaiterService.SetWeightValue(tIsParseId ? tId : 0, weight.GoodsId, orderId, DateTime.Now, weight.GoodsWeight);
                            OperationLogService.Add(new OperationlogModel
                                {
                                    OperatorId = OperationLogService.GetLoginStuffId(),
                                    OrderId = int.Parse(_orderId),
                                    Type = "cz",
                                    Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                    ComeFrom = "pc",
                                    Content = string.Format("{0}，称重值：{1}", weight.Name, weight.GoodsWeight),
                                    AuthorizerId = 0
                                });
                        }
                    }
                    catch (Exception ex)
                    {
                        LorveZo.Tool.TraceManager.SysLogsManager.Instance.AddLogs(ex.Message);
                    }
                    // Takeout sends every item as a WEIGHT action with Number "1" and zero
                    // AlertPrice and RetailNumber, without a staff_id field.
                    if (_isTakeout)
                    {
                        var finalOrderList = new List<OrderGoodDTO>();
                        WeightGoods.ToList().ForEach(x => 
                        {
                            OrderGoodDTO dto = new OrderGoodDTO
                            {
                                GoodsId = x.GoodsId,
                                KindsId = x.KindsId,
                                Number = "1",
                                AlertPrice = "0",
                                RetailNumber = "0",
                                Id = x.Id,
                                Action = "WEIGHT",
                                OrderId = _orderId,
                                Weight = x.GoodsWeight,
                            };
                            finalOrderList.Add(dto);
                        });
                        JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenTakeawayOnChangeOrderGoods,
                                                                                            "goods=" + SingleJsonConvertHelper.Instance.ConvertToJsonString(finalOrderList));
                        string tMessage;
                        if (!SingleJsonConvertHelper.Instance.CheckJsonResult(jResult, out tMessage))
                        {
                            // On failure, the message with the endpoint URL appended is shown. The
                            // method returns, so the popup stays open and EventRefresh does not
                            // fire.
                            HttpBaseHelper.Instance.ShowMessage(tMessage + "," + UrlPathInfo.Instance.ScreenTakeawayOnChangeOrderGoods, "提示");
                            return;
                        }
                    }
                    else
                    {
                        var finalOrderList = new List<OrderGoodDTO>();
                        var url = UrlPathInfo.Instance.ScreenChangeOrderGoods;
                        // Snack users build the same WEIGHT list as takeout, but post it to
                        // KcChangeOrderGoods with staff_id appended.
                        if (SystemValue.IsSnackUser)
                        {
                            url = UrlPathInfo.Instance.KcChangeOrderGoods;

                            WeightGoods.ToList().ForEach(x =>
                            {
                                OrderGoodDTO dto = new OrderGoodDTO
                                {
                                    GoodsId = x.GoodsId,
                                    KindsId = x.KindsId,
                                    Number = "1",
                                    AlertPrice = "0",
                                    RetailNumber = "0",
                                    Id = x.Id,
                                    Action = "WEIGHT",
                                    OrderId = _orderId,
                                    Weight = x.GoodsWeight,
                                };
                                finalOrderList.Add(dto);
                            });
                        }
                        else
                        {
                            // Orders that are neither takeout nor snack skip the HTTP call. Here
                            // the popup hides before EventRefresh fires, the reverse of the shared
                            // ending below.
                            CheckoutService.UpdateGoodsWeight(_orderId, WeightGoods);
                            IsShowing = false;
                            if (EventRefresh != null)
                                EventRefresh();
                            return;
                        }
                        JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url,
                                                                                            "goods=" + SingleJsonConvertHelper.Instance.ConvertToJsonString(finalOrderList) + "&staff_id=" + EmployeeService.GetStaffId());
                        string tMessage;
                        if (!SingleJsonConvertHelper.Instance.CheckJsonResult(jResult, out tMessage))
                        {
                            // On a failed result only the message is shown. The popup stays open
                            // and no refresh fires.
                            HttpBaseHelper.Instance.ShowMessage(tMessage, "提示");
                            return;
                        }
                    }
                    // Reached only after a successful server update. Refresh runs before the popup
                    // hides.
                    if (EventRefresh != null)
                        EventRefresh();
                    IsShowing = false;
                });
            CloseCommand = new RelayCommand(() =>
                {
                    IsShowing = false;
                    // Publishes ReturnMainViewEvent with an empty string. No weights are written.
                    _eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
                });
        }

        public void InitData(string id, bool isTakeout,List<WeightModel> weightGoods)
        {
            // Hides before swapping the data and shows again afterwards, so IsShowing goes false
            // then true even if the popup was already showing.
            IsShowing = false;
            // Clear empties the list currently held, so passing that same list back in leaves it
            // empty.
            WeightGoods.Clear();
            _orderId = id;
            _isTakeout = isTakeout;
            // The caller's list is stored by reference, not copied. ConfirmCommand later reads and
            // sends its items.
            WeightGoods = weightGoods;                     
            IsShowing = true;
        }

        
    }
}
