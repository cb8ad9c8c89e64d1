/*
 * Lets the user pick dishes from a list and hands the picked ids and counts on to another view
 * over the Prism event aggregator. The constructor subscribes to a "SendCopyGoodsWindowSource"
 * message, which supplies the goods list, the seat and the desk name. CopyGoodsCommand later reads
 * that stored state, turns the selected rows into a JSON array and publishes
 * "ShowCopyFood2HallView" with the same seat and desk name. If the source message has not arrived
 * yet, CurrentGoods is still null.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.HallModule.ViewModel.OrderViewWindow
{
    /// <summary>
    /// NonShared makes MEF create a new instance for each import, so each window gets its own
    /// subscription and state.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class CopyGoodsViewModel : ScViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        [ImportingConstructor]
        public CopyGoodsViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            //初始化事件订阅
            InitEventAggregator();
            //初始化命令
            InitCommand();
        }
        #region //命令
        /// <summary>
        /// Holds the JSON sent with the last publish, or "" while a copy is being built or when
        /// nothing was chosen.
        /// </summary>
        public string GoodIds { get; set; }
        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            CopyGoodsCommand = new RelayCommand(() =>
            {
                if (!CurrentGoods.Any())
                {
                    return;
                }
                var switchDesks = new List<SwitchDeskModel>();
                // Cleared first so that a run which finds no valid rows leaves no old JSON behind.
                GoodIds = "";
                CurrentGoods.ToList().ForEach((x) =>
                {
                    if (x.IsSelected)
                    {
                        int goodId;
                        var b = int.TryParse(x.Id, out goodId);
                        // A row is kept only when it is selected and both its id and its count
                        // parse as integers above zero. For example, Id "12" with count "3"
                        // becomes {Id=12, SwitchNumber=3}, while Id "0" or count "abc" is dropped.
                        if (b && goodId > 0)
                        {
                            int number;
                            b = int.TryParse(x.CurrentNumber, out number);
                            if (b && number > 0)
                            {
                                switchDesks.Add(new SwitchDeskModel()
                                {
                                    Id = goodId,
                                    SwitchNumber = number
                                });
                            }
                        }
                    }
                });
                // Selected rows that all failed to parse count the same as no selection.
                if (!switchDesks.Any())
                {
                    HttpBaseHelper.Instance.ShowMessage("请选择菜品！", "提示");
                    return;
                }
                // The array form gives a JSON list even when only one dish is copied.
                GoodIds = JsonConvert.SerializeObject(switchDesks.ToArray());
                var message = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                var messageArg = new WpfClientMessageEventArg("ShowCopyFood2HallView");
                messageArg.MessageData.GoodIds = GoodIds;
                messageArg.MessageData.SeatModel = SeatDTOViewModel;
                messageArg.MessageData.Name = DeskName;
                message.Publish(messageArg);
            });
            CheckAllCommand = new RelayCommand((p) =>
            {
                foreach (var historyGoodDtoViewModel in CurrentGoods)
                {
                    // The parameter "1" selects every row, and any other value clears them all.
                    historyGoodDtoViewModel.IsSelected = p.ToString() == "1";
                }
            });
        }
        public ICommand CopyGoodsCommand { get; private set; }
        public ICommand CheckAllCommand { get; private set; }
        #endregion
        #region //事件订阅
        /// <summary>
        /// 初始化事件订阅
        /// </summary>
        private void InitEventAggregator()
        {
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendCopyGoodsWindowSource", (A) =>
            {
                // A source of another collection type gives null here, because of the "as" cast.
                CurrentGoods = A.MessageData.ItemSource as SortableObservableCollection<HistoryGoodDTOViewModel>;
                SeatDTOViewModel = A.MessageData.SeatDTOViewModel as SeatModel;
                DeskName = A.MessageData.DeskName;
            }, true);
        }
        #endregion
        /// <summary>
        /// 设置当前菜品
        /// </summary>
        private SortableObservableCollection<HistoryGoodDTOViewModel> _currentGoods;

        /// <summary>
        /// 获取当前菜品
        /// </summary>
        public SortableObservableCollection<HistoryGoodDTOViewModel> CurrentGoods
        {
            get
            {
                return _currentGoods;
            }
            set
            {
                _currentGoods = value;
                RaisePropertyChangedEvent("CurrentGoods");
            }
        }
        /// <summary>
        /// Starts as an empty model so a copy that runs before the source message arrives still
        /// sends a non-null seat.
        /// </summary>
        private SeatModel SeatDTOViewModel = new SeatModel();
        private string DeskName = "";
    }
}
