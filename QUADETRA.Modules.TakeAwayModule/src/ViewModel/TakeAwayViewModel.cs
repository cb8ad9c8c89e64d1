/*
 * Provides the bindable state and commands for the takeaway screen, raising a property change
 * notification on every set. KindChangedCommand builds a first-page food request for the chosen
 * category and the current keyword, then hands it to ChangeKind. ChangeKind calls the
 * ScreenOrderGoods endpoint through ExcuteExtenssion.Excute and stores the mapped response in
 * RespondGetFoodListDTOViewModel. ReturnHallViewCommand publishes a message that asks the main
 * window to switch back.
 */
using System;
using System.ComponentModel.Composition;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using Microsoft.Practices.Prism.Events;
using DtoMapDtoModel;
using System.Collections.ObjectModel;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.WpfClient.Transport.ClientService;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
namespace WpfClient.Modules.TakeAwayModule.ViewModel
{
    /// <summary>
    /// NonShared creation gives each import its own instance with its own keyword and results.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TakeAwayViewModel : ScViewModelBase
    {
        IEventAggregator eventAggregator;
        /// <summary>
        /// Sent as the Limit string, so each page request asks for "10" items.
        /// </summary>
        int perPageCount = 10;//每页显示的条数
        [ImportingConstructor]
        public TakeAwayViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            //注入事件聚合器


            InitData();
            // Both commands are created in the constructor, so they exist before any view binds to
            // them.
            InitCommand();
            InitAggreator();
        }


        void InitAggreator()
        {
        }
        void InitCommand()
        {
            ReturnHallViewCommand= new RelayCommand(() =>
                 {
                     eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowNormalGridWindow"));//发布通知，主window切换到指定ModuleView
                 });
            // The command parameter must be a CategoryDTOViewModel. The as-cast yields null for
            // anything else, and reading Id from it then throws.
            KindChangedCommand=new RelayCommand(new Action<object>(
                (X)=>
                {
                    var CategoryDTOViewModel =X as CategoryDTOViewModel;

                    // Page is fixed at "1", so every category change starts again at the first
                    // page. The keyword is read at click time, so the latest CurrentKeyWord value
                    // applies.
                    RequestGetFoodListDTO RequestGetFoodListDTO = new RequestGetFoodListDTO() { AllowtakeOut="1", CategoryId = CategoryDTOViewModel.Id, Keyword = CurrentKeyWord, Limit = perPageCount.ToString(), Page = "1" };
                    // Passing false means only the paged request is sent and totalFoodlist is left
                    // as it was.
                    ChangeKind(RequestGetFoodListDTO, false);
                }));
        }
        /// <summary>
        /// The setter raises its notification even when the value is unchanged.
        /// </summary>
        string currentKeyWord;
        public string CurrentKeyWord
        {
            get
            {
                return this.currentKeyWord;
            }
            set
            {
                currentKeyWord = value;
                RaisePropertyChangedEvent("CurrentKeyWord");
            }
        }
        /// <summary>
        /// Filled only when ChangeKind runs with isInit true, and it raises no change notification.
        /// </summary>
        ObservableCollection<FoodDTOViewModel> totalFoodlist;
        RespondGetFoodListDTOViewModel respondGetFoodListDTOViewModel;
        RespondGetOrderInfoDTOViewModel respondGetOrderInfoDTOViewmodel;
        string currentTime, currentTime2;
        void InitData()
        {
        }

        /// <summary>
        /// With isInit true, the same request is sent twice: first with the caller's Limit, for
        /// example "10", then with Limit "1000" to collect the full list.
        /// </summary>
        void ChangeKind(RequestGetFoodListDTO RequestGetFoodListDTO, bool isInit)
        {
            var RespondGetFoodListDTO = new RespondGetFoodListDTO();
            bool result = false;
            string msg = "";
            // The response is assigned before result is checked, so bound views are notified
            // whether or not the call succeeded.
            this.RespondGetFoodListDTOViewModel = ExcuteExtenssion.Excute<RequestGetFoodListDTO, RespondGetFoodListDTO, DtoMapDtoModel.RespondGetFoodListDTOViewModel>(RequestGetFoodListDTO, RequestGetFoodListDTO, RespondGetFoodListDTO, UrlPathInfo.Instance.ScreenOrderGoods, out result, out msg);
            if (!result)
            {
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
            }
            if (isInit)
            {
                // This changes the caller's request object, which keeps Limit "1000" after the
                // method returns.
                RequestGetFoodListDTO.Limit = "1000";
                var totalFoodListViewModel = ExcuteExtenssion.Excute<RequestGetFoodListDTO, RespondGetFoodListDTO, DtoMapDtoModel.RespondGetFoodListDTOViewModel>(RequestGetFoodListDTO, RequestGetFoodListDTO, RespondGetFoodListDTO, UrlPathInfo.Instance.ScreenOrderGoods, out result, out msg);
                // A new collection copied from FoodList replaces any earlier list.
                totalFoodlist = new ObservableCollection<FoodDTOViewModel>(totalFoodListViewModel.FoodList);
            }
        }
        public RespondGetFoodListDTOViewModel RespondGetFoodListDTOViewModel
        {
            get
            {
                return this.respondGetFoodListDTOViewModel;
            }
            set
            {
                respondGetFoodListDTOViewModel = value;
                RaisePropertyChangedEvent("RespondGetFoodListDTOViewModel");
            }
        }

        public RespondGetOrderInfoDTOViewModel RespondGetOrderInfoDTOViewmodel
        {
            get
            {
                return respondGetOrderInfoDTOViewmodel;
            }
            set
            {
                respondGetOrderInfoDTOViewmodel = value;
                RaisePropertyChangedEvent("RespondGetOrderInfoDTOViewmodel");
            }
        }
        public ICommand KindChangedCommand { get; set; }

        public ICommand ReturnHallViewCommand { get; set; }
        public string CurrentTime
        {
            get
            {
                return currentTime;
            }
            set
            {
                currentTime = value;
                RaisePropertyChangedEvent("CurrentTime");
            }
        }
        public string CurrentTime2
        {
            get
            {
                return currentTime2;
            }
            set
            {
                currentTime2 = value;
                RaisePropertyChangedEvent("CurrentTime2");
            }
        }

    }
}
