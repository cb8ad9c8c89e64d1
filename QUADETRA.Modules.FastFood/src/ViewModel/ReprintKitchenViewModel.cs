/*
 * Lets the user pick dishes from a list and request that their kitchen tickets be printed again.
 * The list, order id and seat arrive through the SendReprintKitchenWindowSource message subscribed
 * in the constructor. The selection commands toggle IsSelected on CurrentGoods items.
 * EnsureOkCommand collects the selected ids and sends a repeat-print request. On success it
 * publishes a print event and a close message, then adds one operation log entry per selected
 * dish. That message must arrive before any command runs, since every command reads CurrentGoods
 * and confirming also reads the stored order id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using DtoMapDtoModel;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.FastFood.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ReprintKitchenViewModel : ScViewModelBase
    {
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Empty until the source message arrives; the handler then sets the key that is published
        /// on a successful reprint to close the window.
        /// </summary>
        private string _subscrieFun = string.Empty;
        private SortableObservableCollection<HistoryGoodDTOViewModel> goods;
        private string _orderId = "";
        /// <summary>
        /// Starts non-null, so the dine-in URL is used by default; the message handler may replace
        /// it with null when the sent seat is not a SeatDTOViewModel, which switches the request to
        /// the takeaway URL with an empty SeatId.
        /// </summary>
        private SeatDTOViewModel _seatDTOViewModel = new SeatDTOViewModel();

        [ImportingConstructor]
        public ReprintKitchenViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            _eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            InitEventAggregator();
            InitCommand();
        }

       public ICommand SelectedChangedCommand { get; set; }
       public ICommand SelectedAllCommand { get; set; }
       public ICommand SelectedNoneCommand { get; set; }
       public ICommand EnsureOkCommand { get; set; }
       public ICommand PrePageCommand { get; set; }
       public ICommand NextPageCommand { get; set; }

        private void InitCommand()
        {
            SelectedChangedCommand = new RelayCommand(X =>
            {
                // The command parameter must be a HistoryGoodDTOViewModel; each invocation flips
                // that one item's selection.
                var item = X as HistoryGoodDTOViewModel;
                item.IsSelected = !item.IsSelected;
            });

            SelectedAllCommand = new RelayCommand(() =>
            {
                // ToList takes a copy so List.ForEach can be used on the observable collection.
                CurrentGoods.ToList().ForEach(X => X.IsSelected = true);
            });

            SelectedNoneCommand = new RelayCommand(() =>
            {
                CurrentGoods.ToList().ForEach(X => X.IsSelected = false);
            });

            EnsureOkCommand = new RelayCommand(() =>
            {
                var lst = new List<int>();
                CurrentGoods.ToList().ForEach(X =>
                {
                    if (X.IsSelected)
                    {
                        // Item Id strings must be numeric, since int.Parse throws on any other
                        // value; for example selected Ids "12" and "15" give the list [12, 15].
                        lst.Add(int.Parse(X.Id));
                    }
                });
                var ids = SingleJsonConvertHelper.Instance.ConvertToJobject(lst);

                // The JSON is built before this check, but nothing is sent when no dish is
                // selected; the user gets a prompt instead.
                if (lst.Count==0)
                {
                    HttpBaseHelper.Instance.ShowMessage("请选择要重打的菜品", "提示");
                    return;
                }

                var dto = new RequestRepeatKitchenPrintDTO()
                                {
                                    Ids = ids,
                                    SeatId = _seatDTOViewModel == null ? "" : _seatDTOViewModel.Id,
                                    OrderId = _orderId,
                                };

                // A null seat picks the takeaway endpoint, otherwise the dine-in order endpoint.
                var urlPath = _seatDTOViewModel == null ? UrlPathInfo.Instance.ScreenTakeawayOnRepeatKitchenPrintClick : UrlPathInfo.Instance.ScreenOrderOnRepeatKitchenPrintClick;
                string msg;
                // Excute reports success as its result and fills msg, which is shown to the user
                // on failure.
                if (dto.Excute(dto, out msg, urlPath))
                {
                    //打印
                    _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                    //关闭窗口
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg(_subscrieFun));

                    // Logging runs only after a successful request and walks the same selection
                    // again, so each selected dish gets its own entry; int.Parse here requires the
                    // stored order id to be numeric.
                    CurrentGoods.ToList().ForEach(x =>
                    {
                        if (x.IsSelected)
                        {
                            OperationLogService.Add(new OperationlogModel()
                            {
                                OperatorId = OperationLogService.GetLoginStuffId(),
                                OrderId = int.Parse(_orderId),
                                Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                ComeFrom = "pc",
                                Type = "cdhc",
                                Content = string.Format("{0} 重打后厨小票", x.Name),
                                AuthorizerId = 0,
                            });
                        }
                    });
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                }
            });

            PrePageCommand = new RelayCommand(() =>
            {
            });
            NextPageCommand = new RelayCommand(() =>
            {
            });
        }

        private void InitEventAggregator()
        {
            //初始化界面数据
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendReprintKitchenWindowSource", A =>
            {
                //传入打印的项目
                _subscrieFun = "CloseReKitchenWindow";

                // The order id, seat and list replace whatever an earlier message left, so the
                // window always reflects the latest sender.
                _orderId = A.MessageData.OrderId;
                _seatDTOViewModel = A.MessageData.SeatDTOViewModel as SeatDTOViewModel;
                // The as cast yields null when the sent collection has another type.
                CurrentGoods = A.MessageData.ItemSource as SortableObservableCollection<HistoryGoodDTOViewModel>;
            }, true);
        }

        public SortableObservableCollection<HistoryGoodDTOViewModel> CurrentGoods
        {
            get
            {
                return goods;
            }
            set
            {
                // The change notification is raised on every assignment, even when the same
                // collection is set again.
                goods = value;
                RaisePropertyChangedEvent("CurrentGoods");
            }
        }
    }
}
