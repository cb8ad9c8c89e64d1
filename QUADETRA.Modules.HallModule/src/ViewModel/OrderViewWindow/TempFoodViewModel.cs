/*
 * Backs a window for adding an ad-hoc specification, a name and a price, to a dish during
 * ordering. A message subscription set up in the constructor receives the dish and a source tag,
 * then clears both inputs. The confirm command checks the inputs, asks the remote goods service to
 * create the kind, stores the result locally, and publishes it to the hall, takeout or snack
 * screen named by the tag, followed by a close request. A separate asynchronous path loads a
 * dish's remarks from the local data service.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;

using JsonConvertTool = LorveZo.Tool.JsonConvertTool;
namespace WpfClient.Modules.HallModule.ViewModel.OrderViewWindow
{
    /// <summary>
    /// MEF creates a new instance for each import, so every window gets its own inputs and source
    /// tag.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TempFoodViewModel : ScViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        private UserLoginViewModel _authViewModel;
        private string _kindName;
        private string _kindPrice;
        private readonly GoodsDataService _service;

        public UserLoginViewModel AuthViewModel
        {
            get { return _authViewModel; }
            set { SetProperty(ref _authViewModel, value, "AuthViewModel"); }
        }

        public string KindName
        {
            get { return _kindName; }
            set
            {
                _kindName = value;
                RaisePropertyChangedEvent("KindName");
            }
        }

        public string KindPrice
        {
            get { return _kindPrice; }
            set
            {
                _kindPrice = value;
                RaisePropertyChangedEvent("KindPrice");
            }
        }

        private string strReturnFun = string.Empty;
        /// <summary>
        /// Lock object that makes overlapping runs of the confirm command execute one at a time.
        /// </summary>
        private object obj = new object();

        /// <summary>
        /// Source tag from the last window-source message. Its first character picks which screen
        /// receives the new kind, and an empty tag means nothing is published after a successful
        /// create.
        /// </summary>
        private string sourceFrom = "";
        [ImportingConstructor]
        public TempFoodViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            _eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            InitEventAggregator();
            InitCommand();
            _service = new GoodsDataService();
        }

        private void InitCommand()
        {
            EnsureCurrentGoodCommand = new RelayCommand(EnsureCurrentGood);
        }

        private void InitEventAggregator()
        {
            //获取值
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                    "SendTempFoodWindowSource",
                    A => Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                     {
                         // MessageData is read dynamically and must expose ItemSource, a
                         // GoodsModel, and Source, or the runtime binder throws. This local obj
                         // hides the lock field only inside the lambda.
                         dynamic obj = A.MessageData;
                         GoodDTOViewModel = obj.ItemSource;
                         // Clears the inputs so a reopened window does not show the previous
                         // entry.
                         KindName = "";
                         KindPrice = "";
                         sourceFrom = obj.Source;
                     }))
                , true);
        }

        public IObservable<RespondCommonDTO> AsyncInitData(RequestCommonDTO request)
        {
            // ToAsync is invoked at once, so InitData starts on a background scheduler when this
            // method is called, not on subscription. The observable yields one RespondCommonDTO or
            // an error.
            return Observable.ToAsync(() => InitData(request))();
        }

        private RespondCommonDTO InitData(RequestCommonDTO request)
        {
            // request.Data must be integer text such as "42". Other text makes int.Parse throw,
            // which reaches subscribers as OnError.
            int remarkid = int.Parse(request.Data);
            var remarks = _service.GetRemarkByGoodsId(remarkid);
            var remarkmodels = new ObservableCollection<RemarkDTOViewModel>();
            // A null lookup still yields an empty collection, so Data is never null.
            if (remarks != null)
            {
                foreach (var item in remarks)
                {
                    // Remarks start unselected.
                    remarkmodels.Add(new RemarkDTOViewModel()
                    {
                        Name = item.Name,
                        GroupName = item.GroupName,
                        IsSelected = false
                    });
                }
            }

            return new RespondCommonDTO() { Data = remarkmodels };
        }

        public ICommand EnsureCurrentGoodCommand { get; set; }

        GoodsModel goodDTOViewModel;
        public GoodsModel GoodDTOViewModel
        {
            get
            {
                return goodDTOViewModel;
            }
            set
            {
                goodDTOViewModel = value;
                RaisePropertyChangedEvent("GoodDTOViewModel");
            }
        }

        private void EnsureCurrentGood()
        {
            lock (obj)
            {
                // Trim(' ') removes only spaces, and the assignment updates the bound text. For
                // example, "  Large  " becomes "Large", while "   " becomes "" and is rejected
                // below.
                if (KindName != null)
                    KindName = KindName.Trim(' ');

                if (string.IsNullOrEmpty(KindName))
                {
                    HttpBaseHelper.Instance.ShowMessage("规格名称不能为空", "提示");
                    return;
                }
                decimal price;
                // For example, "12.5" and "0" pass, while "-1" and "abc" are rejected. TryParse
                // uses the current culture. The original string, not the parsed value, is what
                // gets sent.
                if (string.IsNullOrEmpty(KindPrice) || !Decimal.TryParse(KindPrice, out price) || price < 0)
                {
                    HttpBaseHelper.Instance.ShowMessage("请输入大于等于0的商品价格", "提示");
                    return;
                }
                var goods = GoodDTOViewModel;

                var request = new GoodKindPara()
                {
                    DeviceSid = ConfigManager.Instance.Config.GUID,
                    Token = SystemValue.Token,
                    Attr = KindName,
                    GoodsId = goods.Id.ToString(),
                    Price = KindPrice
                };
                var para = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString(request);
                GetTempGoodKindStatus status = GetTempGoodKindStatus.Unknown;
                string msg = "";
                // Status and message come back through out parameters. Only a non-null model
                // together with GetOk counts as success.
                TempGoodKindModel list = GoodsRemoteService.GetTempFoodKind(para, out status, out msg);
                if (list != null && status == GetTempGoodKindStatus.GetOk)
                {
                    // The new kind is preselected with a current count of one, matching AddNumber
                    // 1 in the callback.
                    var kind = new GoodsKindModel()
                    {
                        AttrName = list.attr_name,
                        CurrentNumber = "1",
                        GoodsId = list.goods_id,
                        Id = list.id,
                        IsSelected = true,
                        Number = "0",
                        Price = list.price,
                        SubCode = "0",
                        MemberPriceType = list.member_price_type,
                    };
                    // Stored locally before the callback is published, so listeners can already
                    // find the kind.
                    GoodsDataService.AddGoodKind(kind);
                    if (!string.IsNullOrEmpty(sourceFrom))
                    {
                        string sourceStr = "";
                        string sendStr = "";
                        // Prefix checks are case-sensitive: "H" is uppercase, "t" and "s" are
                        // lowercase. A tag starting with "H" produces HallViewKindCallBack and
                        // HallCloseTempFoodWindow.
                        if (sourceFrom.StartsWith("H"))
                        {
                            sourceStr = "HallViewKindCallBack";
                            sendStr = "Hall";
                        }
                        else if (sourceFrom.StartsWith("t"))
                        {
                            sourceStr = "GetTakeoutKindCallBack";
                            sendStr = "Takeout";
                        }
                        else if (sourceFrom.StartsWith("s"))
                        {
                            sourceStr = "GetFastFoodKindCallBack";
                            sendStr = "Snack";
                        }
                        var arg_GetOrderKindCallBack = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                        var args = new WpfClientMessageEventArg(sourceStr);
                        args.MessageData.KindList = new List<GoodsKindModel>() { kind };
                        args.MessageData.RemarkList = new List<GoodsRemarkModel>() { };
                        args.MessageData.GoodsId = goods.Id;
                        args.MessageData.AddNumber = 1;
                        args.MessageData.HasKind = true;
                        args.MessageData.HasRemark = false;
                        // The kind callback is published before the close request, so the screen
                        // receives the kind first.
                        arg_GetOrderKindCallBack.Publish(args);

                        // The close event name joins the screen prefix and a fixed suffix, for
                        // example "Takeout" plus "CloseTempFoodWindow".
                        args = new WpfClientMessageEventArg(sendStr + "CloseTempFoodWindow");
                        _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(args);
                    }
                }
                else
                {
                    // With an empty message, the command ends without feedback and the window
                    // keeps its inputs.
                    if (msg.Length > 0)
                    {
                        HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                        return;
                    }
                }
            }
        }
    }
}
