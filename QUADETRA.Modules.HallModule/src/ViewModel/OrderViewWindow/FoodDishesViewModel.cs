/*
 * Loads a seat's goods when a "SendFoodDishesWindowSource" message arrives and lets the user
 * toggle single goods or select them all. On save, it sends the ids of the selected goods for that
 * seat. If the request succeeds, it publishes a print event and a close-window message, then
 * writes one operation-log entry per selected good. The subscription handler sets the seat, the
 * order id, the goods list and the close-message name that SaveCommand later reads, so a message
 * must arrive before saving.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Dynamic;
using System.Linq;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.Tool.Common;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.WpfClient.UI.CustomCotrols;
using LorveZo.WpfClient.Transport.ClientService;
using System.Windows.Input;
using LorveZo.SqlServiceHelper.Model;

namespace WpfClient.Modules.HallModule.ViewModel.OrderViewWindow
{
    /// <summary>
    /// NonShared creation policy makes MEF build a new instance for each import instead of sharing
    /// one.
    /// </summary>
    [Export]
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public class FoodDishesViewModel : ScViewModelBase
    {
        private IEventAggregator eventAggregator;

        /// <summary>
        /// Name of the message published after a successful save; it stays empty until the
        /// subscription handler picks it from the message's Source.
        /// </summary>
        private string strSubscrieFun = string.Empty;
        #region //属性变量
        private bool showQc;

        private bool showDesk;

        /// <summary>
        /// Filled from the incoming message and passed to int.Parse when logging, so it must hold
        /// an integer string by the time SaveCommand runs.
        /// </summary>
        private string _orderId = "";

        private string seatid;

        private ResponseOrderQiCaiDTOViewModel qiCaiDTO;

        private ObservableCollection<ResponseOrderGoodDTOViewModel> goodsList;
        #endregion

        [ImportingConstructor]
        public FoodDishesViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            InitEventAggregator();

            InitCommand();
        }

        #region //初始化命令

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            // Flips the selection of the clicked good; a parameter that is not a
            // ResponseOrderGoodDTOViewModel is ignored.
            SelectedChangedCommand = new RelayCommand((X) =>
            {
                var item = X as ResponseOrderGoodDTOViewModel;
                if (item != null)
                {
                    item.IsSelected = !item.IsSelected;
                }
            });

            // Marks every good as selected; it never clears a selection.
            DeskCommand = new RelayCommand(() =>
            {
                GoodsList.ToList().ForEach(X =>
                {
                    X.IsSelected = true;
                });
            });


            // 显示起菜
            QiCaiCommand = new RelayCommand(() =>
            {
            });

            // 起菜
            SaveCommand = new RelayCommand(() =>
            {
                // 起菜信息初始化

                string strGoodList = string.Empty;
                // Collects the ids of selected goods as a comma-terminated list, e.g. goods 3 and
                // 7 selected gives "3,7,".
                GoodsList.ToList().ForEach(X =>
                {
                    if (X.IsSelected)
                    {
                        strGoodList += X.Id + ",";
                    }
                });

                // An empty string means nothing was selected, so the user is warned and no request
                // is sent.
                if (strGoodList.Length == 0)
                {
                    HttpBaseHelper.Instance.ShowMessage("请选择要起菜的商品", "提示");
                    return;
                }

                // Turns the list into a JSON-style array, e.g. "3,7," becomes "[3,7]".
                strGoodList = "[" + strGoodList.TrimEnd(',') + "]";

                // The seat comes from the last received message and the staff id from the current
                // employee.
                var RequestDTO = new RequestQiCaiDTO
                {
                    Goods_Json = strGoodList,
                    Seat_Id = SeatId,
                    StaffId = EmployeeService.GetStaffId()
                };

                string outString;
                // Excute reports success as its return value; on failure, outString carries the
                // text shown to the user.
                if (ExcuteExtenssion.Excute<RequestQiCaiDTO>(RequestDTO, RequestDTO, out outString, UrlPathInfo.Instance.QiCaiClick))
                {
                    #region 打印
                    // Printing is requested before the close message is published.
                    eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                    #endregion

                    // 消息订阅
                    eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg(strSubscrieFun));

                    // Logs one "qc" entry per selected good, using the order id from the last
                    // message.
                    GoodsList.ToList().ForEach(x =>
                    {
                        if (x.IsSelected)
                        {
                            OperationLogService.Add(new OperationlogModel { OperatorId = OperationLogService.GetLoginStuffId(), OrderId = int.Parse(_orderId), Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now), ComeFrom = "pc", Type = "qc", Content = string.Format("{0} 起菜了", x.Name), AuthorizerId = 0 });
                        }
                    });
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(outString, "提示");
                }
            });
        }

        /// <summary>
        /// Setting this property raises change notification, but the subscription handler writes
        /// showQc directly.
        /// </summary>
        public bool ShowQc
        {
            get
            {
                return showQc;
            }

            set
            {
                showQc = value;
                RaisePropertyChangedEvent("ShowQc");
            }
        }

        public bool ShowDesk
        {
            get
            {
                return showDesk;
            }

            set
            {
                showDesk = value;
                RaisePropertyChangedEvent("ShowDesk");
            }
        }

        public string SeatId
        {
            get
            {
                return seatid;
            }

            set
            {
                seatid = value;
                RaisePropertyChangedEvent("SeatId");
            }
        }

        #endregion

        #region //事件订阅
        /// <summary>
        /// 注册界面需要订阅的事件对象
        /// </summary>
        void InitEventAggregator()
        {

            //订阅消息
            eventAggregator.GetEvent<WpfClientMessageEvent>().
                Subscribe("SendFoodDishesWindowSource", (A) =>
            {
                dynamic data = A.MessageData;

                // MessageData is treated as an ExpandoObject and checked through IDictionary,
                // because reading a missing member through dynamic would throw.
                if (((IDictionary<string, object>)(data as ExpandoObject)).ContainsKey("Source"))
                {
                    // Only the "HallOrderViewModel" source selects
                    // "CloseHallViewOrderViewPopWindow"; any other source, or no Source at all,
                    // selects "CloseOrderViewPopWindow".
                    if (data.Source == "HallOrderViewModel")
                    {
                        strSubscrieFun = "CloseHallViewOrderViewPopWindow";
                    }
                    else if (data.Source == "takeout" || data.Source == "snack")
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

                // SeatId and OrderId are read dynamically, so the message must carry both members.
                this.SeatId = A.MessageData.SeatId;
                this._orderId = A.MessageData.OrderId;

                // 获取起菜数据
                var RequestDTO = new RequestOrderQiCaiDTO();
                var responseDTO = new ResponseOrderQiCaiDTO();
                // Requests a single page of up to 1000 goods for the seat.
                RequestDTO.Limit = "1000";
                RequestDTO.Page = "1";
                RequestDTO.Seat_Id = A.MessageData.SeatId;

                string xinString = "";
                bool isSuccess = false;
                 // Sends the request and maps the response into the view model whose Goods become
                 // the list shown.
                 QiCaiDTO = ExcuteExtenssion.Excute<RequestOrderQiCaiDTO, ResponseOrderQiCaiDTO, ResponseOrderQiCaiDTOViewModel>
                        (RequestDTO, RequestDTO, responseDTO, UrlPathInfo.Instance.ScreenQiCaiList, out isSuccess, out xinString);

                GoodsList = QiCaiDTO.Goods;
                // Clears every selection on load, so nothing carries over from earlier data.
                GoodsList.ToList().ForEach(X =>
                {
                    X.IsSelected = false;
                });
                // Assigns the backing fields, so no property-changed notification is raised for
                // ShowQc or ShowDesk here.
                this.showQc = true;
                this.showDesk = false;
            }, true);
        }
        #endregion

        #region $ 属性

        /// <summary>
        /// 起菜信息
        /// </summary>
        public ResponseOrderQiCaiDTOViewModel QiCaiDTO
        {
            get { return qiCaiDTO; }
            set { qiCaiDTO = value; RaisePropertyChangedEvent("QiCaiDTO"); }
        }

        /// <summary>
        /// Replaced as a whole each time a message arrives; the save and select commands work on
        /// whatever list is current.
        /// </summary>
        public ObservableCollection<ResponseOrderGoodDTOViewModel> GoodsList
        {
            get { return goodsList; }
            set { goodsList = value; RaisePropertyChangedEvent("GoodsList"); }
        }

        #endregion

        #region $命令

        /// <summary>
        /// 全选
        /// </summary>
        public ICommand DeskCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 起菜模式下的起菜
        /// </summary>
        public ICommand QiCaiCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 保存
        /// </summary>
        public ICommand SaveCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 切换商品选中状态
        /// </summary>
        public ICommand SelectedChangedCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Go TO Page
        /// </summary>
        public ICommand GoToPageCommand
        {
            get;
            set;
        }

        #endregion
    }
}
