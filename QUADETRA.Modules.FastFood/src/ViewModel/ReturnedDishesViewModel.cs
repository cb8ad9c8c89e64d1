/*
 * Shows the dishes returned from an order. When the SendReturnedDishesWindowSource message arrives
 * with a usable order id, the handler stores the id and runs InitData through AsyncInitData.
 * ExecuteRequest then assigns the response data to FoodBackGoodsArrayDTOList for binding. InitData
 * asks the server for the order's special goods of type SUB and wraps them in a RespondCommonDTO.
 * EnsureOkCommand only publishes CloseReturnedDishes so the window can be closed.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.Tool.DataTool;
using LorveZo.WpfClient.Transport.ClientService;
using Microsoft.Practices.ServiceLocation;
using DtoMapDtoModel;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.DataTransportObject.UrlPath;

namespace WpfClient.Modules.FastFood.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ReturnedDishesViewModel : ScViewModelBase
    {
        private IEventAggregator eventAggregator;
        private ObservableCollection<SpceialGoodDTOViewModel> goods;
        private string orderid = "";

        [ImportingConstructor]
        public ReturnedDishesViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            InitAggregator();
            EnsureOkCommand = new RelayCommand(() =>
            {
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("CloseReturnedDishes"));
            });
        }

        private void InitAggregator()
        {
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendReturnedDishesWindowSource", A =>
            {
                // The id is stored first because InitData reads this field rather than anything in
                // its request argument.
                orderid = A.MessageData.OrderId;
                // An empty or "0" order id skips the request, leaving the previously loaded list
                // unchanged.
                if(string.IsNullOrEmpty(orderid) || orderid == "0") return;
                var request = AsyncInitData(new RequestCommonDTO());
                this.ExecuteRequest<RespondCommonDTO>(request, P =>
                {
                    FoodBackGoodsArrayDTOList = P.Data;
                });
            }, true);
        }

        public IObservable<RespondCommonDTO> AsyncInitData(RequestCommonDTO request)
        {
            // Observable.ToAsync wraps InitData, and Invoke starts it immediately; the returned
            // observable yields its single result.
            return Observable.ToAsync(() => InitData(request)).Invoke();
        }

        public ICommand EnsureOkCommand { get; set; }

        #region private

        private RespondCommonDTO  InitData(RequestCommonDTO request)
        {
            // Type SUB selects which kind of special order goods the server returns.
            var dto = new RequestScreenOrderGetSpecialOrderGoodsDTO() { Type = "SUB"};
            dto.OrderId = orderid;
            var repondDto = new RespondScreenOrderGetSpecialOrderGoodsDTO();
            RespondScreenOrderGetSpecialOrderGoodsDTOViewModel goods = new RespondScreenOrderGetSpecialOrderGoodsDTOViewModel();
            bool bResult = false;
            string msg = "";

            goods = dto.Excute<RequestScreenOrderGetSpecialOrderGoodsDTO, RespondScreenOrderGetSpecialOrderGoodsDTO, RespondScreenOrderGetSpecialOrderGoodsDTOViewModel>(dto, repondDto, UrlPathInfo.Instance.ScreenOrderGetSpecialOrderGoods, out bResult, out msg);
            // On failure the message is shown, but the method still returns whatever Goods the
            // returned view model holds.
            if (!bResult)
            {
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
            }

            return new RespondCommonDTO() { Data = goods.Goods };
        }

        public ObservableCollection<SpceialGoodDTOViewModel> FoodBackGoodsArrayDTOList
        {
            get 
            {
                return goods;
            }
            set 
            { 
                // The change notification is raised on every assignment so the bound list
                // refreshes after each load.
                goods = value;
                RaisePropertyChangedEvent("FoodBackGoodsArrayDTOList");
            }
        }
        #endregion
    }
}
