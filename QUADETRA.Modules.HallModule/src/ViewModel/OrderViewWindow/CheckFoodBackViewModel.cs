/*
 * View model for a window that lists the dishes returned from an order. A message named
 * "SendCheckFoodBackWindowSource" supplies an order id and seat id. The view model then queries
 * the special-order-goods service asynchronously and binds the returned goods to
 * FoodBackGoodsArrayDTOList. Its OK command publishes "CloseCheckBackFood" to close the window.
 * The orderid field is shared between the message handler and InitData, so it must be set before
 * the query starts.
 */
namespace WpfClient.Modules.HallModule.ViewModel.OrderViewWindow
{
    using LorveZo.DataTransportObject.Hall.Order;
    using LorveZo.DataTransportObject.UrlPath;

    using DtoMapDtoModel;

    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.ServiceLocation;

    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;

    using System.Reactive.Linq;

    using LorveZo.Tool.DataTool;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.MefTool.EventDefine;

    using LorveZo.WpfClient.Transport.ClientService;

    using System.Windows.Input;
    /// <summary>
    /// 退菜
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class CheckFoodBackViewModel : ScViewModelBase
    {

        #region  字段
        /// <summary>
        /// The same aggregator is used to receive the window-source message and to publish the
        /// close message.
        /// </summary>
        IEventAggregator eventAggregator;
        /// <summary>
        /// 退菜信息
        /// </summary>
        ObservableCollection<SpceialGoodDTOViewModel> goods;
        /// <summary>
        /// Written by the message handler and read by InitData; an empty value or "0" means no
        /// order, and no query is made.
        /// </summary>
        string orderid = "";
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="serviceLocator"></param>
        [ImportingConstructor]
        public CheckFoodBackViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            InitAggregator();//事件注册


            // The command sends no data; it only announces that the window should close.
            EnsureOkCommand = new RelayCommand(() =>
            {
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("CloseCheckBackFood"));
            });

        }

        /// <summary>
        /// 事件聚合
        /// </summary>
        private void InitAggregator()
        {
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendCheckFoodBackWindowSource", A =>
            {
                // Stored before the query is started, because InitData reads this field rather
                // than taking the order id from the request.
                orderid = A.MessageData.OrderId;
                string seatId = "";
                // If reading SeatId throws, seatId stays "" and the query still runs with an empty
                // seat.
                try
                {
                    seatId = A.MessageData.SeatId;
                }
                catch (Exception)
                {


                }
                // Cleared before the early return, so an empty or "0" order id leaves the window
                // showing no dishes from the previous order.
                if (FoodBackGoodsArrayDTOList != null)
                {
                    FoodBackGoodsArrayDTOList.Clear();
                }
                if (string.IsNullOrEmpty(orderid) || orderid == "0")
                    return;//防止订单id为空时，加载订单为空导致整桌查询
                // Only the seat id travels in Data; the order id reaches InitData through the
                // orderid field.
                IObservable<RespondCommonDTO> asynOrder = AsyncInitData(new RequestCommonDTO() { Data = seatId });
                this.ExecuteRequest(asynOrder, P =>
                {
                    FoodBackGoodsArrayDTOList = P.Data;
                });
            }, true);
        }


        /// <summary>
        /// Observable.ToAsync wraps InitData, and invoking the result at once starts it on a
        /// scheduler, yielding an observable that emits its single response.
        /// </summary>
        public IObservable<RespondCommonDTO> AsyncInitData(RequestCommonDTO request)
        {
            return Observable.ToAsync(() => InitData(request))();
        }
        #endregion
        public ICommand EnsureOkCommand
        {
            get;
            set;
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        RespondCommonDTO InitData(RequestCommonDTO request)
        {
            RequestScreenOrderGetSpecialOrderGoodsDTO RequestDTO = new RequestScreenOrderGetSpecialOrderGoodsDTO() { Type = "SUB" };
            // A null Data leaves SeatId unset, while an empty string is still copied.
            if (request.Data != null)
            {
                RequestDTO.SeatId = request.Data;
            }
            RequestDTO.OrderId = orderid;
            RespondScreenOrderGetSpecialOrderGoodsDTO responseDTO = new RespondScreenOrderGetSpecialOrderGoodsDTO();
            RespondScreenOrderGetSpecialOrderGoodsDTOViewModel model = new RespondScreenOrderGetSpecialOrderGoodsDTOViewModel();

            bool result = false;
            string messageBoxText = "";
            model = RequestDTO.Excute<RequestScreenOrderGetSpecialOrderGoodsDTO, RespondScreenOrderGetSpecialOrderGoodsDTO, RespondScreenOrderGetSpecialOrderGoodsDTOViewModel>(RequestDTO, responseDTO, UrlPathInfo.Instance.ScreenOrderGetSpecialOrderGoods, out  result, out  messageBoxText);
            // On failure the service's message text is shown, and the method still returns
            // model.Goods.
            if (!result)
            {
                HttpBaseHelper.Instance.ShowMessage(messageBoxText, "提示");
            }
            return new RespondCommonDTO { Data = model.Goods };

        }
        /// <summary>
        /// 退菜信息
        /// </summary>
        public ObservableCollection<SpceialGoodDTOViewModel> FoodBackGoodsArrayDTOList
        {
            get { return goods; }
            set
            {
                goods = value;
                // Assigning a new collection replaces the reference, so the change notification is
                // needed for bindings to pick up the new list.
                base.RaisePropertyChangedEvent("FoodBackGoodsArrayDTOList");
            }
        }
    }
}
