using System;
using System.Collections.Generic;
using System.Linq;

using LorveZo.DataTransportObject;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.DataTool;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using WpfClient.Moudlues.OrderManagement.ViewModel;
using LorveZo.Tool.Config;
using System.Windows.Input;
using System.Windows;
using LorveZo.Tool;
using LorveZo.Tool.MefTool;
using WpfClient.Moudlues.OrderManagement.View;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.Hall;
using DtoMapDtoModel;
using JsonConvertTool = LorveZo.Tool.JsonConvertTool;
using TraceManager = LorveZo.Tool.TraceManager;
using EventDefine = LorveZo.Tool.MefTool.EventDefine;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    public class OrderInformationViewModel : PopWindowViewModelBase
    {
        public event Action Evt_Refresh;

        public readonly Dictionary<OpenOrderInformationType, string[]> dic_BtnName;

        private OpenOrderInformationType enum_CutWindowType;

        private List<TakeAwayOrdersDTO> _unCheckedElemeOrders = new List<TakeAwayOrdersDTO>();

        private int g_order_id;

        private string _disCount = string.Empty;

        public RespondOrderInformationByTakeAwayDTOViewModel RespondOrderInformationByTakeAwayDTOViewModel { get; set; }

        public string DisCount
        {
            get { return _disCount; }
            set
            {
                _disCount = value;
                RaisePropertyChangedEvent("DisCount");
            }
        }

        public HallOrderCancelReasonViewModel HallOrderCancelReasonViewModel { get; set; }

        public HallOrderCancelReasonHaveEarnestViewModel HallOrderCancelReasonHaveEarnestViewModel { get; set; }

        public BackSettleAccountsViewModel BackSettleAccountsViewModel { get; set; }

        [ImportingConstructor]
        public OrderInformationViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;

            dic_BtnName = new Dictionary<OpenOrderInformationType, string[]>();
            dic_BtnName.Add(OpenOrderInformationType.Model1, new string[] { "接受", "拒绝" });
            dic_BtnName.Add(OpenOrderInformationType.Model2, new string[] { "反结账", "打印清单" });
            dic_BtnName.Add(OpenOrderInformationType.Model3, new string[] { "关闭", "看退款" });

            BtnClickCommand = new RelayCommand(DoBtnClickCommand);
            RePrintInvoiceCommand = new RelayCommand(DoRePrintInvoiceCommand);

            PrintInvoiceViewModel = new WpfClient.Modules.CommonWindow.ViewModel.PrintInvoiceViewModel(eventAggregator) { WindowUri = new Uri("QUADETRA.CommonWindow;component/View/PrintInvoiceWin.xaml", UriKind.RelativeOrAbsolute) };

            HallOrderCancelReasonViewModel = new HallOrderCancelReasonViewModel(eventAggregator) { WindowUri = new Uri("QUADETRA.Modules.OrderManagement;component/View/HallOrderCancelReasonWin.xaml", UriKind.RelativeOrAbsolute) };

            HallOrderCancelReasonViewModel.Evt_Close += HallOrderCancelReasonViewModel_Evt_Close;

            HallOrderCancelReasonHaveEarnestViewModel = new HallOrderCancelReasonHaveEarnestViewModel(eventAggregator) { WindowUri = new Uri("QUADETRA.Modules.OrderManagement;component/View/HallOrderCancelReasonHaveEarnestWin.xaml", UriKind.RelativeOrAbsolute) };

            BackSettleAccountsViewModel = new BackSettleAccountsViewModel(eventAggregator) { WindowUri = new Uri("QUADETRA.Modules.OrderManagement;component/View/BackSettleAccountsWin.xaml", UriKind.RelativeOrAbsolute) };

            GoToTakeAwayViewCommand = new RelayCommand(() =>
            {
                IsShowing = false;
                ReturnMainViewEvent returnMainViewEvent = eventAggregator.GetEvent<ReturnMainViewEvent>();
                returnMainViewEvent.Publish("");
                WpfClientMessageEvent wpfClientMessageEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
                EventDefine.WpfClientMessageEventArg wpArg = new EventDefine.WpfClientMessageEventArg("ShowTakeAwayOrderViewMessage");
                dynamic x = wpArg.MessageData;
                x.OrderId = RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderID;
                wpfClientMessageEvent.Publish(wpArg);
            });
        }

        public ICommand GoToTakeAwayViewCommand { get; set; }

        private void HallOrderCancelReasonViewModel_Evt_Close()
        {
            CloseWindow();
        }

        private bool ElemeAcceptOrCancel(int index)
        {
            return true;
        }

        /// <summary>
        /// 取消其他第三方订单
        /// </summary>
        /// <param name="thirdPartType">0 其他，1百度，2美团，3饿了么</param>
        private void CancelOrderForThirdPart(int thirdPartType=0,long thirdPartOrderId=0)
        {
            if (string.IsNullOrEmpty(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderID))
            {
                messageBoxService.Show("没有单据ID", "错误信息");

                return;
            }

            if (string.IsNullOrEmpty(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.Earnest) || RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.Earnest == "0")
            {
                HallOrderCancelReasonViewModel.ShowWindow("", RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderID, true,false, thirdPartType, thirdPartOrderId);
            }
            else
            {
                double earnest = 0; if (double.TryParse(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.Earnest, out earnest))
                {
                    HallOrderCancelReasonHaveEarnestViewModel.ShowWindow("", !string.IsNullOrEmpty(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.MemberID), earnest, RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.MemberID, RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderID, true);

                }
            }
            if (Evt_Refresh != null)
            {
                Evt_Refresh();
                IsShowing = false;
            }
        }

        private void RefreshUnCheckedOrders()
        {
            string orderStatus = "0";
            int perCount = 20;
            int page = 1;
            RequestTakeAwayOrderDTO requestTakeOrderDTO = new RequestTakeAwayOrderDTO
            {
                Active = orderStatus,
                RequestPagingDTO = new LorveZo.DataTransportObject.PagingModel.RequestPagingDTO
                {
                    Limit = perCount,
                    Page = page
                },
            };
            string beginTime = string.Format("{0}-{1}-{2} {3}", DateTime.Now.Year.ToString(), DateTime.Now.Month.ToString(), DateTime.Now.Day.ToString(), "0:00:00");
            string endTime = string.Format("{0}-{1}-{2} {3}", DateTime.Now.Year.ToString(), DateTime.Now.Month.ToString(), DateTime.Now.Day.ToString(), "23:59:59");
            requestTakeOrderDTO.Keyword = "";
            requestTakeOrderDTO.From = "ele";
            string urlData = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToStringForObject(requestTakeOrderDTO);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleOnTakeawayOrderListClick, urlData, GetTackawayOrderCallback);
        }

        private void GetTackawayOrderCallback(JObject jObj)
        {
            RespondTakeAwayOrderDTO respondTakeAwayOrderDTO;
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jObj, out respondTakeAwayOrderDTO))
            {
                if (respondTakeAwayOrderDTO == null || respondTakeAwayOrderDTO.OrderDatas == null) return;
                var sortres = respondTakeAwayOrderDTO.OrderDatas.OrderByDescending(it => it.TakeAwayOrder.ID);
                respondTakeAwayOrderDTO.OrderDatas = new System.Collections.ObjectModel.ObservableCollection<TakeAwayOrdersDTO>(sortres);
                foreach (var item in respondTakeAwayOrderDTO.OrderDatas)
                {
                    var uo = _unCheckedElemeOrders.FirstOrDefault(it => it.TakeAwayOrder.ThirdpartId.Equals(item.TakeAwayOrder.ThirdpartId));
                    if (uo != null)
                    {
                        _unCheckedElemeOrders.Remove(uo);
                    }
                    _unCheckedElemeOrders.Add(item);
                }
            }
        }

        private bool MeidaAcceptOrCancel(int index,string meidaOrderId,out string errMsg)
        {
            var urlData = string.Format("token={0}&device_sid={1}&order_id={2}", SystemValue.Token, ConfigManager.Instance.Config.GUID, meidaOrderId);
            var urlPath = index == 0 ? UrlPathInfo.Instance.ConfirmMeituanOrder : UrlPathInfo.Instance.CancelMeituanOrder;
            var jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(urlPath, urlData);
            if (!JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(jobj, out errMsg))
            {
                TraceManager.SysLogsManager.Instance.AddLogs(string.Format("{0}：{1}", index == 0 ? "ConfirmMeituanOrder" : "CancelMeituanOrder", errMsg));
                return false;
            }
            else
            {
                errMsg = "";
                return true;
            }
        }

        private void SetPageStyle(OpenOrderInformationType openType)
        {
            switch (openType)
            {
                case OpenOrderInformationType.Model1:
                    RespondOrderInformationByTakeAwayDTOViewModel.Model1 = true;
                    RespondOrderInformationByTakeAwayDTOViewModel.Model2 = false;
                    RespondOrderInformationByTakeAwayDTOViewModel.Model3 = false;
                    break;
                case OpenOrderInformationType.Model2:
                    RespondOrderInformationByTakeAwayDTOViewModel.Model1 = false;
                    RespondOrderInformationByTakeAwayDTOViewModel.Model2 = true;
                    RespondOrderInformationByTakeAwayDTOViewModel.Model3 = false;
                    break;
                case OpenOrderInformationType.Model3:
                    RespondOrderInformationByTakeAwayDTOViewModel.Model1 = false;
                    RespondOrderInformationByTakeAwayDTOViewModel.Model2 = false;
                    RespondOrderInformationByTakeAwayDTOViewModel.Model3 = true;
                    break;
            }
        }

        private void RefreshDiscount()
        {
            if (RespondOrderInformationByTakeAwayDTOViewModel != null && RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo != null)
            {
                decimal totalPrice = 0, realPrice = 0;
                bool bRes = false;
                bRes = decimal.TryParse(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.TotalPrice, out totalPrice);
                if (!bRes)
                {
                    return;
                }
                bRes = decimal.TryParse(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.RealPrice, out realPrice);
                if (!bRes)
                {
                    return;
                }
                var dis = totalPrice - realPrice;
                if (dis >= 0)
                {
                    DisCount = dis.ToString();
                }
            }
        }

        private void CancelOrder()
        {
            if (string.IsNullOrEmpty(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderID))
            {
                messageBoxService.Show("此单据没有单据ID", "错误信息");

                return;
            }

            if (string.IsNullOrEmpty(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.Earnest) || RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.Earnest == "0")
            {
                HallOrderCancelReasonViewModel.ShowWindow("", RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderID, true,false);
            }
            else
            {
                double earnest = 0; if (double.TryParse(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.Earnest, out earnest))
                {
                    HallOrderCancelReasonHaveEarnestViewModel.ShowWindow("", !string.IsNullOrEmpty(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.MemberID), earnest, RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.MemberID, RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderID, true);

                }
            }
            if (Evt_Refresh != null)
            {
                Evt_Refresh();
                IsShowing = false;
            }
        }

        private void AcceptOrder(string orderID)
        {
            RequestOrderInformationDTO requestOrderInformation = new RequestOrderInformationDTO() 
            { 
                ActiveArr = "2",
                ID = orderID,
                IsPrint=1
            };
            string urlData = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString(requestOrderInformation); 

            var resultObj = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleOnChangeTakeawayActiveClick, urlData);
            string error;
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(resultObj, out error))
            {
                HttpBaseHelper.Instance.ShowMessage("接受订单成功", "提示信息");
                eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                CloseWindow();
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage("接受订单失败", "错误提示");
                TraceManager.SysLogsManager.Instance.AddLogs(error);
            }
        }

        private void DoOrderAcceptOrCancel_Eleme(int index)
        {
            COrderInfoDTOViewModel curOrder = RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo;
            if (index == 0)
            {
                if (!IsGoodsEnabled()) return;
                AcceptOrder(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderID);
            }
            else if (index == 1)
            {
                CancelOrder();
            }
            eventAggregator.GetEvent<PassOrderStatusChangedEvent>().Publish(true);
        }

        private void DoOrderAcceptOrCancel_Meida(int index)
        {
            COrderInfoDTOViewModel curOrder = RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo;
            if (index == 0)
            {
                if (!IsGoodsEnabled()) return;
            }
            string errMsg;
            var result=MeidaAcceptOrCancel(index, curOrder.OrderID, out errMsg);
            if (result)
            {
                if (index == 0)
                {
                    AcceptOrder(curOrder.OrderID);
                }
                else
                {
                    CancelStatusChangedTakeawayOrder(curOrder.OrderID, errMsg);
                }
            }
            else
            {
                messageBoxService.Show(string.IsNullOrEmpty(errMsg) ? "订单处理失败" : errMsg, "提示");
            }

            eventAggregator.GetEvent<PassOrderStatusChangedEvent>().Publish(true);
        }

        private void CancelStatusChangedTakeawayOrder(string orderId, string cancelReasonStr)
        {
            RequestTakeAwayOrderInfoCancelReasonDTO model = new RequestTakeAwayOrderInfoCancelReasonDTO();
            model.CancelReason = cancelReasonStr;
            model.OrderID = orderId;

            string urlData = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString<RequestTakeAwayOrderInfoCancelReasonDTO>(model);

            string url = string.Empty;
            bool isKcs = false;
#if SYRINIA
            isKcs = true;
#else
            isKcs = false;
#endif

            if (isKcs)
            {
                url = UrlPathInfo.Instance.KcSnackCancel;
            }
            else
            {
                url = UrlPathInfo.Instance.ScreenOrderConsoleOnCancelTakeawayOrderClick;
            }

            var jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, urlData);
        }

        private void DoOrderAcceptOrCancel(int index)
        {
            //百度 
            COrderInfoDTOViewModel curOrder = RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo;
            if (index == 0)
            {
                if (!IsGoodsEnabled()) return;
                AcceptOrder(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderID);
            }
            else if (index == 1)
            {
                CancelOrder();
            }
        }

        private bool IsGoodsEnabled()
        {
            var goodsids = RespondOrderInformationByTakeAwayDTOViewModel.COrderGoods.ToList().Select(item => item.CGoods.ID).ToList();
            if (!goodsids.Any()) return true;
            List<string> disabledIds = LorveZo.SqlServiceHelper.Services.GoodsDataService.GetGoodsEnabledByIds(goodsids);
            if (!disabledIds.Any()) return true;
            List<OrderGoodDTO> finalOrderList = new List<OrderGoodDTO>();
            base.Dispatcher.Invoke(new Action(() =>
            {
                List<string> goodsNameStr = new List<string>();
                var disitllist =
                RespondOrderInformationByTakeAwayDTOViewModel.COrderGoods.ToList().Where(s => disabledIds.Contains(s.CGoods.ID)).ToList();
                foreach (var dtoItem in disitllist)
                {
                    goodsNameStr.Add(dtoItem.CGoods.Name);
                    finalOrderList.Add(new OrderGoodDTO()
                    {
                        Id = dtoItem.COrderGoodsItems.ID,
                        OrderId = g_order_id.ToString(),
                        Action = "SUB",
                        GoodsId = dtoItem.COrderGoodsItems.GoodsID,
                        KindsId = dtoItem.COrderGoodsItems.KindsID,
                        Number = dtoItem.COrderGoodsItems.GoodsNum,
                        RetailNumber = dtoItem.COrderGoodsItems.RetailNumber,
                        Weight = "0",
                        Price = dtoItem.COrderGoodsItems.Price,
                        Mark = "已估清，系统退菜",
                        IsGive = "0",
                        AlertPrice = "0"
                    });
                }
                ReturnDisabledGoods(finalOrderList);
                HttpBaseHelper.Instance.ShowMessage("菜品【" + string.Join("、", goodsNameStr) + "】\r\n已被沽清，请联系客户更换菜品，重新下单。", "");
            }));
            return false;

        }

        private void ReturnDisabledGoods(List<OrderGoodDTO> finalOrderList)
        {
            string url = UrlPathInfo.Instance.ScreenTakeawayOnChangeOrderGoods;
            string urlPostData = "goods=" +
                JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJsonString(finalOrderList) + "&sub_kitch_print=1";
            var res = HttpBaseHelper.Instance.GetRequestJObjectSync(url, urlPostData);
            string error;
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(res, out error))
            {
                LoadInformation(g_order_id);
            }
        }

        private void DoBtnClickCommandByModel2(int index)
        {
            if (index == 0)
            {
                BackSettleAccountsViewModel.ShowWindow(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderID, true);
                IsShowing = false;
                CloseWindow();
            }
            else if (index == 1)
            {
                RequestCPrintersManagerCallPrintDTO requestCPrintersManagerCallPrint = new RequestCPrintersManagerCallPrintDTO()
                {
                    Action = "detailed_order_check",
                    OrderId = g_order_id.ToString(),
                    SeatId = ""
                };

                string error;
                if (requestCPrintersManagerCallPrint.Excute(requestCPrintersManagerCallPrint, out error, UrlPathInfo.Instance.CPrintersManagerCallPrint))
                {
                    eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(error, "提示");
                }
            }
        }

        private void DoBtnClickCommandByModel3(int index)
        {
            if (index == 0)
            {
                CloseWindow();
            }
            else if (index == 1)
            {

            }
        }

        private void CloseWindow()
        {
            if (Evt_Refresh != null) Evt_Refresh();
            IsShowing = false;
            DisposeViewModel();
        }

        private void DoBtnClickCommand(object btnIndex)
        {
            int index;
            if (int.TryParse(btnIndex.ToString(), out index))
            {
                switch (enum_CutWindowType)
                {
                    case OpenOrderInformationType.Model1:
                        if (OrderManagementMainViewModel.ElemeChecked)//饿了么
                        {
                            DoOrderAcceptOrCancel_Eleme(index);
                        }

                        else if (OrderManagementMainViewModel.MeidaChecked)//美团
                        {
                            DoOrderAcceptOrCancel_Meida(index);
                        }
                        else//百度
                        {
                            DoOrderAcceptOrCancel(index);
                        }
                        break;
                    case OpenOrderInformationType.Model2:
                        DoBtnClickCommandByModel2(index);
                        break;
                    case OpenOrderInformationType.Model3:
                        DoBtnClickCommandByModel3(index);
                        break;
                }
            }
        }

        private void DoRePrintInvoiceCommand()
        {
            PrintInvoiceViewModel.ShowWindow(RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderID, RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.RealPrice, RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.SN);
            IsShowing = false;
        }

        private void LoadInformation(int orderID)
        {
            g_order_id = orderID;
            string urlData = string.Format("id={0}", orderID);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleOnTakeawayOrderViewClick, urlData, RequestCallback);
        }

        private void RequestCallback(JObject resultObj)
        {
            RespondOrderInformationByTakeAwayDTO respondOrderInformationByTakeawayDTO;
            if (JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(resultObj, out respondOrderInformationByTakeawayDTO))
            {
                if (respondOrderInformationByTakeawayDTO == null || respondOrderInformationByTakeawayDTO.COrderGoods == null) return;
                foreach (var odata in respondOrderInformationByTakeawayDTO.COrderGoods)
                {
                    odata.CGoods.SubTotal = (Convert.ToDouble(odata.COrderGoodsItems.GoodsNum) * Convert.ToDouble(odata.COrderGoodsItems.Price)).ToString("F2");
                }
                if (respondOrderInformationByTakeawayDTO.OrderInfo.ComeFrom.EndsWith("小程序") && respondOrderInformationByTakeawayDTO.OrderInfo.OrderStatus == "待审核")
                {
                    try
                    {
                        decimal totalMoney = LorveZo.SqlServiceHelper.Services.CommonServices.CalTotalMoney(respondOrderInformationByTakeawayDTO.COrderGoods.ToList());
                        decimal totalPrice = decimal.Parse(respondOrderInformationByTakeawayDTO.OrderInfo.TotalPrice);
                        if (totalPrice > 0)
                        {
                            respondOrderInformationByTakeawayDTO.OrderInfo.TotalPrice = (totalPrice + totalMoney).ToString("F2");
                        }
                        else
                        {
                            respondOrderInformationByTakeawayDTO.OrderInfo.TotalPrice = (totalPrice + totalMoney + decimal.Parse(respondOrderInformationByTakeawayDTO.OrderInfo.TakeAwayPrice) + decimal.Parse(respondOrderInformationByTakeawayDTO.OrderInfo.DeliverPrice)).ToString("F2");
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                DtoAndViewModelMapper.MapDTOToViewModel(RespondOrderInformationByTakeAwayDTOViewModel, respondOrderInformationByTakeawayDTO);
                RefreshDiscount();
                if (RespondOrderInformationByTakeAwayDTOViewModel == null) return;
                RespondOrderInformationByTakeAwayDTOViewModel.Btn1Content = dic_BtnName[enum_CutWindowType][0];

                if (RespondOrderInformationByTakeAwayDTOViewModel.Btn1Content == "反结账")
                {
                    RespondOrderInformationByTakeAwayDTOViewModel.Btn2Content = dic_BtnName[enum_CutWindowType][1];
                }
                if (enum_CutWindowType == OpenOrderInformationType.Model1 || RespondOrderInformationByTakeAwayDTOViewModel.Btn1Content == "反结账")
                {
                    RespondOrderInformationByTakeAwayDTOViewModel.Btn2Content = dic_BtnName[enum_CutWindowType][1];
                }
                else
                {
                    ShowBtn = Visibility.Collapsed;
                }
                if (RespondOrderInformationByTakeAwayDTOViewModel.Btn2Content != "打印清单" && ((RespondOrderInformationByTakeAwayDTOViewModel.Btn2Content == "看订单" || OrderManagementMainViewModel.MeidaChecked || OrderManagementMainViewModel.ElemeChecked) || OrderManagementMainViewModel.BaiduChecked))
                {
                    ShowBtn = Visibility.Collapsed;
                }
                ShowRePrintInvoice = RespondOrderInformationByTakeAwayDTOViewModel.OrderInfo.OrderStatus == "完成配送" ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void DisposeViewModel()
        {
        }

        public void ShowWindow(OpenOrderInformationType openType, int orderID)
        {
            enum_CutWindowType = openType;
            RespondOrderInformationByTakeAwayDTOViewModel = new RespondOrderInformationByTakeAwayDTOViewModel();
            SetPageStyle(openType);

            LoadInformation(orderID);
            ShowBtn = (OrderManagementMainViewModel.MeidaChecked || OrderManagementMainViewModel.ElemeChecked) ? Visibility.Collapsed : Visibility.Visible;
            IsShowing = true;
        }

        private Visibility showBtn;
        public Visibility ShowBtn
        {
            get { return showBtn; }
            set { SetProperty(ref showBtn, value, "ShowBtn"); }
        }

        public ICommand BtnClickCommand { get; set; }

        public ICommand RePrintInvoiceCommand { get; set; }

        public WpfClient.Modules.CommonWindow.ViewModel.PrintInvoiceViewModel PrintInvoiceViewModel { get; set; }
        private IEventAggregator eventAggregator;

        private Visibility _showRePrintInvoice;

        public Visibility ShowRePrintInvoice
        {
            get { return _showRePrintInvoice; }
            set
            {
                SetProperty(ref _showRePrintInvoice, value, "ShowRePrintInvoice");
            }
        }
    }
}
