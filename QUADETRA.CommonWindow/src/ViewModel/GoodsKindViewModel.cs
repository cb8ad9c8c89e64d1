/*
 * Backs a dialog where the user picks kinds and remarks for one goods item, then sends the choice
 * back to whoever asked for it. A request arrives on WpfClientMessageEvent under
 * "SendGoodsKindViewSource". Its handler stores the reply name, goods id and add number, and loads
 * the kind and remark lists. The commands then change the selection and count of each kind and
 * toggle remarks. ClickOkCommand publishes the result under the stored reply name. The class is
 * exported as a shared part, so a single instance serves every request, and each reply uses the
 * fields from the latest request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using Microsoft.Practices.Prism.Events;
using System.Linq;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport;

namespace WpfClient.Modules.CommonWindow.ViewModel
{
    /// <summary>
    /// 单品和套餐 选规格
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class GoodsKindViewModel : ScViewModelBase
    {
        private readonly GoodsDataService _service;
        [ImportingConstructor]
        public GoodsKindViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            // The remark list starts empty so that its setter sets IsShowRemarkList to Collapsed
            // and the confirm command has a list to filter before any request arrives.
            GoodsRemarkList = new List<GoodsRemarkModel>();
            _service = new GoodsDataService();
            InitEventAggregator();
            // The reply is published under the name taken from the last request, so callers tell
            // replies apart by that name.
            ClickOkCommand = new RelayCommand(() =>
                {
                    var wpfEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
                    var eventArg = new WpfClientMessageEventArg(_strPublishName);
                    // Only selected kinds with a positive count are sent. A selected kind with
                    // non-numeric CurrentNumber text is skipped.
                    int count;
                    eventArg.MessageData.KindList = new List<GoodsKindModel>(CGoodsKindList.FindAll(x => x.IsSelected && int.TryParse(x.CurrentNumber, out count) && count > 0));
                    eventArg.MessageData.RemarkList = GoodsRemarkList.FindAll(x => x.IsSelected);
                    eventArg.MessageData.GoodsId = _goodsId;
                    eventArg.MessageData.AddNumber = _addNumber;
                    // HasKind and HasRemark report whether the lists had any entries, whether or
                    // not anything was selected.
                    eventArg.MessageData.HasKind = CGoodsKindList.Any();
                    eventArg.MessageData.HasRemark = GoodsRemarkList.Any();
                    wpfEvent.Publish(eventArg);
                },()=>
                    {
                        // The command is disabled only when kinds exist and no selected kind has
                        // integer count text. Example: one selected kind with text "abc" disables
                        // it. A selected kind with "0" enables it, but the > 0 filter above then
                        // sends an empty KindList.
                        int temp;
                        if (CGoodsKindList != null && CGoodsKindList.Any() && !CGoodsKindList.Any(s => s.IsSelected && int.TryParse(s.CurrentNumber, out temp)))
                        {
                            return false;
                        }
                       return true;
                    });
            AddNumberCommand = new RelayCommand((x) =>
            {
                // Incrementing a kind also selects it. Non-numeric text is first reset to "0", so
                // "x" becomes "1" and "4" becomes "5".
                var kindMode = x as GoodsKindModel;
                if (kindMode == null)
                    return;
                if (!kindMode.IsSelected)
                {
                    kindMode.IsSelected = true;
                }
                int temp;
                if (!int.TryParse(kindMode.CurrentNumber, out temp))
                {
                    kindMode.CurrentNumber = "0";
                }
                kindMode.CurrentNumber = (int.Parse(kindMode.CurrentNumber) + 1).ToString();
            });
            LessNumberCommand = new RelayCommand((x) =>
            {
                var kindMode = x as GoodsKindModel;
                if (kindMode == null)
                    return;
                // Decrementing stops at "0" and deselects the kind when it reaches zero. For
                // example, "2" becomes "1", "1" becomes "0" and deselected, and "0" stays
                // unchanged.
                int temp;
                if (!int.TryParse(kindMode.CurrentNumber, out temp))
                {
                    kindMode.CurrentNumber = "0";
                }
                if (kindMode.CurrentNumber == "0")
                    return;
                kindMode.CurrentNumber = (int.Parse(kindMode.CurrentNumber) - 1).ToString();
                if (kindMode.CurrentNumber == "0")
                {
                    kindMode.IsSelected = false;
                }
            });
            FoodSelectedChangedCommand = new RelayCommand((x) =>
           {
               var kindMode = x as GoodsKindModel;
               if (kindMode != null)
               {
                   // Toggling overwrites any earlier count. Selecting sets the count to "1" and
                   // deselecting sets it to "0", so AddNumberCommand and LessNumberCommand stay
                   // consistent with the selection.
                   kindMode.IsSelected = !kindMode.IsSelected;
                   kindMode.CurrentNumber = kindMode.IsSelected ? "1" : "0";
               }
           });
            RemarkChangedCommand = new RelayCommand((x) =>
            {
                var remarkMode = x as GoodsRemarkModel;
                if (remarkMode != null)
                {
                    // Remarks carry no count, so only the selection flag is flipped.
                    remarkMode.IsSelected = !remarkMode.IsSelected;
                }
            });
            EnterKeyCommand = new RelayCommand(() =>
            {
             // On a first Enter with kinds but no selection, the first kind is selected with count
             // 1 instead of confirming, and a second Enter confirms. With no kinds, Enter confirms
             // at once.
             if (CGoodsKindList.Any() && !CGoodsKindList.Any(s => s.IsSelected))
             {
                 CGoodsKindList.First().IsSelected = true;
                 CGoodsKindList.First().CurrentNumber = "1";
             }
             else
             {
                 ClickOkCommand.Execute(null);
             }
            });
        }
        /// <summary>
        /// 初始化事件聚合器
        /// </summary>
        private void InitEventAggregator()
        {
            // Each request first refocuses the kind view, then replaces all per-request state that
            // ClickOkCommand later sends back.
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendGoodsKindViewSource", s =>
            {
                if (KindView != null)
                {
                    KindView.SetViewFocus();
                }
                _strPublishName = s.MessageData.Source;
                _goodsId = s.MessageData.GoodsId;
                _addNumber = (int)s.MessageData.AddNumber;
                // The counts in the message decide whether the data services are queried. A count
                // of zero gives an empty list without a query, which collapses that section
                // through the property setters.
                CGoodsKindList = s.MessageData.KindsCount>0? GoodsDataService.GetKindsByGoodsId(_goodsId):new List<GoodsKindModel>();
                GoodsRemarkList = s.MessageData.RemarkCount > 0 ? _service.GetRemarkByGoodsId(_goodsId) : new List<GoodsRemarkModel>();
            }, true);
        }
        #region 双向绑定属性
        public ICommand LessNumberCommand { get; set; }
        public ICommand AddNumberCommand { get; set; }
        public ICommand FoodSelectedChangedCommand { get; set; }
        public ICommand RemarkChangedCommand { get; set; }
        public ICommand ClickOkCommand { get; set; }
        /// <summary>
        /// 输入回车
        /// </summary>
        public ICommand EnterKeyCommand { get; set; }
        /// <summary>
        /// 选规格绑定数据
        /// </summary>
        public List<GoodsKindModel> CGoodsKindList
        {
            get { return _cgoodskindlist; }
            set
            {
                _cgoodskindlist = value;
                // Visibility is derived from the new list, so the value must not be null.
                // IsShowKindList raises its own change notification before CGoodsKindList does.
                IsShowKindList = CGoodsKindList.Any() ? Visibility.Visible : Visibility.Collapsed;
                RaisePropertyChangedEvent("CGoodsKindList");
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public List<GoodsRemarkModel> GoodsRemarkList
        {
            get { return _goodsRemarkList; }
            set { _goodsRemarkList = value;
            // Same rule as the kind list: an empty remark list hides the remark section.
            IsShowRemarkList = GoodsRemarkList.Any() ? Visibility.Visible : Visibility.Collapsed;
            RaisePropertyChangedEvent("GoodsRemarkList");
            }
        }
        /// <summary>
        /// 是否显示规格列表
        /// </summary>
        public Visibility IsShowKindList
        {
            get { return _isShowKindList; }
            set { _isShowKindList = value; RaisePropertyChangedEvent("IsShowKindList"); }
        }
        /// <summary>
        /// 是否显示备注列表
        /// </summary>
        public Visibility IsShowRemarkList
        {
            get { return _isShowRemarkList; }
            set { _isShowRemarkList = value; RaisePropertyChangedEvent("IsShowRemarkList"); }
        }
        #endregion

        #region 私有变量
        private List<GoodsKindModel> _cgoodskindlist;
        private List<GoodsRemarkModel> _goodsRemarkList;
        /// <summary>
        /// Empty until the first request sets it. This is the event name the confirm command
        /// publishes under.
        /// </summary>
        private string _strPublishName = "";//消息发布名
        /// <summary>
        /// 商品ID，查询规格用到
        /// </summary>
        private int _goodsId;
        /// <summary>
        /// 购买数量
        /// </summary>
        private int _addNumber;
        /// <summary>
        /// 保存事件聚合器
        /// </summary>
        IEventAggregator eventAggregator;

        /// <summary>
        /// These fields hold the default Visibility value until the first list assignment sets
        /// them.
        /// </summary>
        private Visibility _isShowKindList;
        private Visibility _isShowRemarkList;
        /// <summary>
        /// 焦点，规格列表
        /// </summary>
        public IFocusView KindView { get; set; }
        #endregion
    }
}
