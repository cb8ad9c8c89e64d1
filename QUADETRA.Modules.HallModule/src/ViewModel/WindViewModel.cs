/*
 * Backs a window for hurrying dishes. A WpfClientMessageEvent keyed "SendWindFoodViewWindowSource"
 * carries a seat or an order id, and its handler loads that seat's or order's goods into
 * CurrentGoods and a fresh TotalGoods. The page commands fetch 30 goods at a time into
 * CurrentGoods and append unseen items to TotalGoods, so TotalGoods grows across pages while
 * CurrentGoods shows one page. EnsureOkCommand sends the ids of every checked item in TotalGoods,
 * then asks for printing, publishes a close message and writes one operation log per checked item.
 * The open message must arrive before any page or submit command, because TotalGoods is only
 * created in its handler.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Dynamic;
using System.Linq;
using System.Windows.Input;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.Hall.TakeAway;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// Exported to MEF as non-shared, so each import gets its own instance, with its own
    /// subscriptions and its own selection state.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class WindViewModel : ScViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;

        [ImportingConstructor]
        public WindViewModel(IEventAggregator eventAggregator)
        {
            // Assigned before InitEventAggregator runs, because that method subscribes through
            // this aggregator.
            _eventAggregator = eventAggregator;
            InitEventAggregator();
            InitCommand();
        }

        /// <summary>
        /// Name of the close message published after a successful submit. The open message's Source
        /// picks it, and it stays empty until that message arrives.
        /// </summary>
        string strSubscrieFun = string.Empty;
        /// <summary>
        /// Starts as a non-null SeatModel, so the seat branches run until the open message replaces
        /// it. The handler may set it to null, which selects the takeaway branches.
        /// </summary>
        SeatModel SeatDTOViewModel = new SeatModel();

        private void InitCommand()
        {
            // The command parameter must be an ArrayDataDTOViewModel; any other value makes t
            // null, and the toggle then throws.
            SelectedChangedCommand = new RelayCommand(x =>
            {
                var t = x as ArrayDataDTOViewModel;
                t.IsChecked = !t.IsChecked;
            });
            SelectedAllCommand = new RelayCommand(() =>
            {
                // Touches only the current page. Items added to TotalGoods from a page are the
                // same objects, so EnsureOk sees these checks.
                CurrentGoods.ToList().ForEach(X => X.IsChecked = true);
            });

            SelectedNoneCommand = new RelayCommand(() =>
            {
                // Clears only the current page; items checked on other pages stay checked in
                // TotalGoods and are still submitted.
                CurrentGoods.ToList().ForEach(X => X.IsChecked = false);
            });

            EnsureOkCommand = new RelayCommand(() =>
            {
                var jobs = new List<int>();
                // Reads TotalGoods rather than CurrentGoods, so checked items from every loaded
                // page are sent. An empty selection returns without any request.
                TotalGoods.ToList().ForEach(X =>{if(X.IsChecked){jobs.Add(X.Id);}});
                if (!jobs.Any()) { return; }
                // The id list is serialized to JSON text and sent as COrderGoodsJson.
                string strUrgencyGoodIdJsons = SingleJsonConvertHelper.Instance.ConvertToJobject(jobs);
                RequestOnHurryDishesSubmitDTO requestOrderOnHurryDishesSubmitDTO = new RequestOnHurryDishesSubmitDTO()
                {
                    COrderGoodsJson = strUrgencyGoodIdJsons,
                    StaffId = EmployeeService.GetStaffId()
                };
                var url = string.Empty;
                string strSeatId = string.Empty;
                // Dine-in needs both a seat and an order id other than "" or "0". With a seat but
                // _orderid "0", the takeaway URL is used and OrderId carries "0". The page
                // commands choose their branch on the seat alone.
                if (SeatDTOViewModel != null && !string.IsNullOrEmpty(_orderid) && _orderid!="0")
                {
                    url = UrlPathInfo.Instance.ScreenOrderOnHurryDishesSubmitClick;
                    requestOrderOnHurryDishesSubmitDTO.SeatId = SeatDTOViewModel.Id;
                    strSeatId = SeatDTOViewModel.Id;
                }
                else
                { 
                    url=UrlPathInfo.Instance.ScreenTakeawayOnHurryDishesSubmitClick;
                    requestOrderOnHurryDishesSubmitDTO.OrderId= _orderid;
                    strSeatId = "";
                }
                string strInfo;
                // Excute reports failure through its return value and fills strInfo with the text
                // the else branch shows.
                if (requestOrderOnHurryDishesSubmitDTO.Excute(requestOrderOnHurryDishesSubmitDTO, out strInfo, url))
                {
                    // On success the print request goes out first, then the close message named by
                    // strSubscrieFun, then the logs.
                    PrintFood(_orderid, strSeatId);
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg(strSubscrieFun));
                    TotalGoods.ToList().ForEach(x =>
                    {
                        if (x.IsChecked)
                        {
                            OperationLogService.Add(new OperationlogModel()
                            {
                                OperatorId = OperationLogService.GetLoginStuffId(),
                                OrderId =int.Parse(_orderid),
                                Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                ComeFrom = "pc",
                                Type = "cc",
                                Content = string.Format("{0} 催菜了", x.Name),
                                AuthorizerId = 0
                            });
                        }
                    });
                    
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(strInfo, "提示");
                }
            });

            PrePageCommand = new RelayCommand(() =>
            {
                RespondHurryDishesGoodDTO respondHurryDishesGoodDTO = new RespondHurryDishesGoodDTO();
                // Same test as the open handler: a seat lists that seat's goods, otherwise the
                // order id lists takeaway goods.
                if (SeatDTOViewModel != null)
                {
                    // No bound is applied here, so with Page at 1 the request asks for "0". Limit
                    // is 30 here, against 1000 on the first load.
                    RequestHurryDishesGoodDTO requestHurryDishesGoodDTO = new RequestHurryDishesGoodDTO()
                    {
                        SeatId = SeatDTOViewModel.Id,
                        Page = (RespondHurryDishesGoodDTOViewModel.Paging.Page - 1).ToString(),
                        Limit ="30"
                    };
                    // The request asks for the page before the one held; with Page at 2 the
                    // request asks for "1". The response then replaces the whole view model,
                    // including its paging.
                    RespondHurryDishesGoodDTOViewModel = requestHurryDishesGoodDTO.Excute<RequestHurryDishesGoodDTO, RespondHurryDishesGoodDTO, RespondHurryDishesGoodDTOViewModel>(requestHurryDishesGoodDTO, respondHurryDishesGoodDTO, UrlPathInfo.Instance.ScreenOrderOnHurryDishesClick, out bool isSucess, out string strResultInfo);
                    // On failure the message is shown, but the returned view model is still
                    // assigned and is read after the branch.
                    if (!isSucess)
                    {
                        HttpBaseHelper.Instance.ShowMessage(strResultInfo, "提示");
                    }
                }
                else
                {
                    RequestTakeAwayHurryDishesGoodDTO requestHurryDishesGoodDTO = new RequestTakeAwayHurryDishesGoodDTO()
                    {
                        OrderId = _orderid,
                        Page = (RespondHurryDishesGoodDTOViewModel.Paging.Page - 1).ToString(),
                        Limit = "30"
                    };
                    RespondHurryDishesGoodDTOViewModel = requestHurryDishesGoodDTO.Excute<RequestTakeAwayHurryDishesGoodDTO, RespondHurryDishesGoodDTO, RespondHurryDishesGoodDTOViewModel>(requestHurryDishesGoodDTO, respondHurryDishesGoodDTO, UrlPathInfo.Instance.ScreenTakeawayOnHurryDishesClick, out bool isSucess, out string strResultInfo);
                    if (!isSucess)
                    {
                        HttpBaseHelper.Instance.ShowMessage(strResultInfo, "提示");
                    }
                }
                // CurrentGoods becomes the new page. Items that TotalGoods does not already
                // contain, judged by the item type's Equals, are appended, so checks made on
                // earlier pages are kept.
                CurrentGoods = RespondHurryDishesGoodDTOViewModel.ArrayData;
                CurrentGoods.ToList().ForEach(x => {
                    if (!TotalGoods.Contains(x) )
                    {
                        TotalGoods.Add(x);
                    }
                });
            });
            NextPageCommand = new RelayCommand(() =>
            {
                RespondHurryDishesGoodDTO respondHurryDishesGoodDTO = new RespondHurryDishesGoodDTO();
                if (SeatDTOViewModel != null)
                {
                    RequestHurryDishesGoodDTO requestHurryDishesGoodDTO = new RequestHurryDishesGoodDTO()
                    {
                        SeatId = SeatDTOViewModel.Id,
                        Page = (RespondHurryDishesGoodDTOViewModel.Paging.Page + 1).ToString(),
                        Limit = "30"
                    };
                    // Same as the previous-page branch but asking for the page after the one
                    // held: with Page at 2 the request asks for "3" before the response
                    // replaces it.
                    RespondHurryDishesGoodDTOViewModel = requestHurryDishesGoodDTO.Excute<RequestHurryDishesGoodDTO, RespondHurryDishesGoodDTO, RespondHurryDishesGoodDTOViewModel>(requestHurryDishesGoodDTO, respondHurryDishesGoodDTO, UrlPathInfo.Instance.ScreenOrderOnHurryDishesClick, out bool isSucess, out string strResultInfo);
                    if (!isSucess)
                    {
                        HttpBaseHelper.Instance.ShowMessage(strResultInfo, "提示");
                    }
                }
                else
                {
                    RequestTakeAwayHurryDishesGoodDTO requestHurryDishesGoodDTO = new RequestTakeAwayHurryDishesGoodDTO()
                    {
                        OrderId = _orderid,
                        Page = (RespondHurryDishesGoodDTOViewModel.Paging.Page + 1).ToString(),
                        Limit = "30"
                    };
                    RespondHurryDishesGoodDTOViewModel = requestHurryDishesGoodDTO.Excute<RequestTakeAwayHurryDishesGoodDTO, RespondHurryDishesGoodDTO, RespondHurryDishesGoodDTOViewModel>(requestHurryDishesGoodDTO, respondHurryDishesGoodDTO, UrlPathInfo.Instance.ScreenTakeawayOnHurryDishesClick, out bool isSucess, out string strResultInfo);
                    if (!isSucess)
                    {
                        HttpBaseHelper.Instance.ShowMessage(strResultInfo, "提示");
                    }
                }
                // Same merge as the previous-page command. TotalGoods only grows here, so moving
                // back and forth never drops a checked item.
                CurrentGoods = RespondHurryDishesGoodDTOViewModel.ArrayData;
                CurrentGoods.ToList().ForEach(x => {
                    if (!TotalGoods.Contains(x))
                    {
                        TotalGoods.Add(x);
                    }
                });
            });
        }

        /// <summary>
        /// Both parameters are ignored. Only an InvokePrintEvent carrying true is published, and
        /// the printing itself is left to its subscribers.
        /// </summary>
        private void PrintFood(string orderid, string strSeatId = "")
        {
            _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
        }

        /// <summary>
        /// Order id from the open message. It stays "" until that message arrives, and EnsureOk
        /// compares it with "" and "0" to choose the route.
        /// </summary>
        string _orderid = "";
        private void InitEventAggregator()
        {
            // Handles the open message. MessageData is cast to ExpandoObject only to test for a
            // Source key; SeatDTOViewModel and OrderId are read without a test, so the message
            // must carry both or the dynamic read throws.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendWindFoodViewWindowSource", (A) => 
            {
                dynamic odn = A.MessageData as ExpandoObject;
                if(((IDictionary<string,object>)odn).ContainsKey("Source"))
                {
                    // Only the hall order source gets the hall close name. Takeout, snack, any
                    // other source and a missing Source all get CloseOrderViewPopWindow.
                    if ((A.MessageData.Source) == "HallOrderViewModel")
                    {
                        strSubscrieFun = "CloseHallViewOrderViewPopWindow";
                    }
                    else if ((A.MessageData.Source) == "takeout" || A.MessageData.Source == "snack") 
                    {
                        strSubscrieFun = "CloseOrderViewPopWindow";
                    }
                    else
                    {
                        strSubscrieFun = "CloseOrderViewPopWindow";
                    }
                }
                else
                {
                    strSubscrieFun = "CloseOrderViewPopWindow";
                }
                // The as cast gives null for anything that is not a SeatModel, which sends later
                // requests down the takeaway branches.
                SeatDTOViewModel = A.MessageData.SeatDTOViewModel as SeatModel;
                _orderid = A.MessageData.OrderId;
                RespondHurryDishesGoodDTO respondHurryDishesGoodDTO = new RespondHurryDishesGoodDTO();
                if (SeatDTOViewModel == null)
                {
                    // The first load asks for page 1 with a limit of 1000, far larger than the 30
                    // the page commands use.
                    RequestTakeAwayHurryDishesGoodDTO requestHurryDishesGoodDTO = new RequestTakeAwayHurryDishesGoodDTO()
                    {
                        OrderId=_orderid,
                        Page = "1",
                        Limit = "1000"
                    };
                    RespondHurryDishesGoodDTOViewModel = requestHurryDishesGoodDTO.Excute<RequestTakeAwayHurryDishesGoodDTO, RespondHurryDishesGoodDTO, RespondHurryDishesGoodDTOViewModel>(requestHurryDishesGoodDTO, respondHurryDishesGoodDTO, UrlPathInfo.Instance.ScreenTakeawayOnHurryDishesClick, out bool isSucess, out string strResultInfo);
                    if (!isSucess)
                    {
                        HttpBaseHelper.Instance.ShowMessage(strResultInfo, "提示");
                    }
                }
                else
                {
                    RequestHurryDishesGoodDTO requestHurryDishesGoodDTO = new RequestHurryDishesGoodDTO()
                    {
                        SeatId = SeatDTOViewModel.Id,
                        Page = "1",
                        Limit = "1000"
                    };
                    RespondHurryDishesGoodDTOViewModel = requestHurryDishesGoodDTO.Excute<RequestHurryDishesGoodDTO, RespondHurryDishesGoodDTO, RespondHurryDishesGoodDTOViewModel>(requestHurryDishesGoodDTO, respondHurryDishesGoodDTO, UrlPathInfo.Instance.ScreenOrderOnHurryDishesClick, out bool isSucess, out string strResultInfo);
                    if (!isSucess)
                    {
                        HttpBaseHelper.Instance.ShowMessage(strResultInfo, "提示");
                    }
                }
                CurrentGoods = RespondHurryDishesGoodDTOViewModel.ArrayData;
                // TotalGoods is rebuilt here, so each open message drops the earlier selection;
                // the page commands only append to it.
                TotalGoods = new ObservableCollection<ArrayDataDTOViewModel>();
                CurrentGoods.ToList().ForEach(x => {
                    if (!TotalGoods.Contains(x))
                    {
                        TotalGoods.Add(x);
                    }
                });
                
            }, true);

            // Subscribed with an empty handler, so messages with this key have no effect in this
            // view model.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendOrderInfoWindowSource", (A) => 
            {
            }, true);
        }

        private ObservableCollection<ArrayDataDTOViewModel> goods;
        /// <summary>
        /// The page on screen. Each load replaces it as a whole and raises a change notification.
        /// </summary>
        public ObservableCollection<ArrayDataDTOViewModel> CurrentGoods
        {
            get { return goods; }
            set { goods = value; RaisePropertyChangedEvent("CurrentGoods"); }
        }
        private ObservableCollection<ArrayDataDTOViewModel> tgoods;
        /// <summary>
        /// Every item loaded since the last open message, and the set EnsureOk reads. It is null
        /// until the first open message.
        /// </summary>
        public ObservableCollection<ArrayDataDTOViewModel> TotalGoods
        {
            get { return tgoods; }
            set { tgoods = value; RaisePropertyChangedEvent("TotalGoods"); }
        }

        private RespondHurryDishesGoodDTOViewModel respondHurryDishesGoodDTOViewModel;
        /// <summary>
        /// Holds the last response. Its Paging.Page is the value the page commands add one to or
        /// subtract one from.
        /// </summary>
        public RespondHurryDishesGoodDTOViewModel RespondHurryDishesGoodDTOViewModel
        {
            get { return respondHurryDishesGoodDTOViewModel; }
            set { respondHurryDishesGoodDTOViewModel = value; RaisePropertyChangedEvent("RespondHurryDishesGoodDTOViewModel"); }
        }

        public ICommand SelectedChangedCommand { get; set; }
        public ICommand SelectedAllCommand { get; set; }
        public ICommand SelectedNoneCommand { get; set; }
        public ICommand EnsureOkCommand { get; set; }
        public ICommand PrePageCommand { get; set; }
        public ICommand NextPageCommand { get; set; }

    }
}
