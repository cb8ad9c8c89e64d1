/*
 * Drives a view for moving ordered dishes from one table to another. A
 * "SendFoodChangeDeskWindowSource" message supplies the dish collection, seat model and desk name
 * and shows the dish view, while "SeatReturnCommand" shows it again. Each time GoodsVisible is
 * set, the switch-desk reasons are fetched again. ChangeDeskCommand turns the selected dishes into
 * SwitchDeskModel entries and publishes them as JSON in a "ShowChangeFood2HallView" message. The
 * commands act on CurrentGoods, so the source message has to arrive before they are used.
 */
namespace WpfClient.Modules.HallModule.ViewModel.OrderViewWindow
{
    using DtoMapDtoModel;
    using LorveZo.SqlServiceHelper.Model;
    using Microsoft.Practices.Prism.Events;
    using Newtonsoft.Json;
    using LorveZo.SqlServiceHelper.Services;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using LorveZo.Tool.DataTool;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.MefTool.EventDefine;
    using LorveZo.WpfClient.Transport.ClientService;

    /// <summary>
    /// 转台viewmodel
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class FoodChangeDeskViewModel : ScViewModelBase
    {

        /// <summary>
        /// The same aggregator is used to subscribe in the constructor and to publish from
        /// ChangeDeskCommand.
        /// </summary>
        IEventAggregator eventAggregator;
        //操作原因集合
        private List<OperateReason> operateReasons;
        /// <summary>
        /// Replaced by a fresh fetch whenever GoodsVisible is assigned, so a reason picked before
        /// that is held only in the old list.
        /// </summary>
        public List<OperateReason> OperateReasons
        {
            get { return operateReasons; }
            set
            {
                operateReasons = value;
                RaisePropertyChangedEvent("OperateReasons");
            }
        }


        public ICommand CheckAllCommand { get; private set; }
        /// <summary>
        /// Bound per reason item; its parameter is expected to be an OperateReason.
        /// </summary>
        public ICommand reasonSelectedChangedCommand { set; get; }

        /// <summary>
        /// Overwritten by each source message and sent back as the payload Name.
        /// </summary>
        string DeskName = "";

        /// <summary>
        /// Replaced by the source message's seat; the "as" cast leaves it null if the sender passes
        /// another type.
        /// </summary>
        SeatModel SeatDTOViewModel = new SeatModel();

        [ImportingConstructor]
        public FoodChangeDeskViewModel(IEventAggregator eventAggregator)
        {

            // Must be assigned before InitEventAggregator, which subscribes through it.
            this.eventAggregator = eventAggregator;


            //转台的消息订阅
            InitEventAggregator();

            //初始化命令
            InitCommand();
        }

        /// <summary>
        /// 转台命令
        /// </summary>
        public ICommand ChangeDeskCommand { get; private set; }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            ChangeDeskCommand = new RelayCommand(() =>
            {
                // With an empty dish list the command does nothing, not even the prompt below.
                if (CurrentGoods.Any())
                {

                    OperateReason reason = OperateReasons.FirstOrDefault(it => it.IsSelected);
                    // Uses the first selected reason, or an empty string when none is selected.
                    string switchDeskReason = reason!=null?reason.Reason:"";

                    List<SwitchDeskModel> switchDesks = new List<SwitchDeskModel>();

                    CurrentGoods.ToList().ForEach(x =>
                    {

                        // A dish is kept only if it is selected, its Id parses to a positive int
                        // and CurrentNumber parses to a positive int. For example, Id "12" with
                        // CurrentNumber "2" becomes Id 12, SwitchNumber 2, while CurrentNumber "0"
                        // or "abc" is dropped without notice.
                        if (x.IsSelected)
                        {
                            int index;

                            if (int.TryParse(x.Id, out index))
                            {
                                if (index > 0)
                                {
                                    int number;

                                    if (int.TryParse(x.CurrentNumber, out number))
                                    {
                                        if (number > 0)
                                        {
                                            switchDesks.Add(
                                                new SwitchDeskModel()
                                                {

                                                    Id = index,
                                                    SwitchNumber = number,
                                                    GoodId = x.GoodId,
                                                    SwitchReason = switchDeskReason,
                                                    GoodName = x.Name
                                                }
                                                );
                                        }
                                    }
                                }
                            }
                        }
                    });


                    // The prompt appears only when dishes exist but none passed the filter above.
                    if (switchDesks.Any())
                    {
                        // The array travels as a JSON string in the GoodIds field.
                        var args = JsonConvert.SerializeObject(switchDesks.ToArray());

                        var myevent = eventAggregator.GetEvent<WpfClientMessageEvent>();


                        // The message key tells receivers to open the hall view for choosing the
                        // target table.
                        var payload = new WpfClientMessageEventArg("ShowChangeFood2HallView");
                        payload.MessageData.GoodIds = args;
                        payload.MessageData.SeatModel = SeatDTOViewModel;
                        payload.MessageData.Name = DeskName;

                        myevent.Publish(payload);
                    }
                    else
                    {
                        HttpBaseHelper.Instance.ShowMessage("请选择要转台的菜品！", "提示");
                    }
                }
            });


            //全选

            CheckAllCommand = new RelayCommand(p =>
            {
                foreach (var item in CurrentGoods)
                {
                    // Parameter "1" selects every dish and any other value clears them. Either
                    // way, each dish's move quantity resets to its full ordered Number.
                    item.IsSelected = p.ToString() == "1";

                    item.CurrentNumber = item.Number;
                }
            });


            reasonSelectedChangedCommand = new RelayCommand(x =>
            {
                OperateReason current = x as OperateReason;
                if (current == null)
                {
                    return;
                }
                // Clicking an already selected reason clears it, leaving no reason selected.
                if (current.IsSelected)
                {
                    current.IsSelected = false;
                    return;
                }
                else
                {
                    // Clears all others first, so picking a reason replaces the previous choice.
                    OperateReasons.ForEach(it => it.IsSelected = false);
                    current.IsSelected = true;
                }
            });
        }


        /// <summary>
        /// 初始化消息订阅
        /// </summary>
        private void InitEventAggregator()
        {
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SeatReturnCommand", A =>
            {
                //返回餐台
                GoodsVisible = Visibility.Visible;
                // GoodsVisible is set first, which also reloads the reason list.
                SeatsVisible = Visibility.Collapsed;
            }, true);

            //发送店内堂食的桌台和菜品到转台界面
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendFoodChangeDeskWindowSource", (A) =>
            {

                // The collection is taken by reference, so selection and quantity edits change the
                // sender's items.
                CurrentGoods = A.MessageData.ItemSource as SortableObservableCollection<HistoryGoodDTOViewModel>;

                SeatDTOViewModel = A.MessageData.SeatDTOViewModel as SeatModel;

                GoodsVisible = Visibility.Visible;
                SeatsVisible = Visibility.Collapsed;

                DeskName = A.MessageData.DeskName;


            }, true);
        }


        Visibility seatsVisible;
        public Visibility SeatsVisible
        {
            get { return seatsVisible; }
            set
            {
                seatsVisible = value;
                RaisePropertyChangedEvent("SeatsVisible");
            }
        }

        Visibility goodsVisible;
        public Visibility GoodsVisible
        {
            get { return goodsVisible; }
            set
            {
                goodsVisible = value;
                RaisePropertyChangedEvent("GoodsVisible");
                // Reloads on every assignment, whatever the new visibility value.
                OperateReasons = OperateReasonsService.GetOperateReasons(OperateReasonTypes.SwitchDesk);

            }
        }


        SortableObservableCollection<HistoryGoodDTOViewModel> goods;
        /// <summary>
        /// The list the commands read; set only by the source message.
        /// </summary>
        public SortableObservableCollection<HistoryGoodDTOViewModel> CurrentGoods
        {
            get { return goods; }
            set
            {
                goods = value;
                RaisePropertyChangedEvent("CurrentGoods");
            }
        }








    }
}
