/*
 * A view model for a window that re-sends chosen dishes of an order to kitchen printing. It
 * listens for a "SendChangeOrderGoodsAgainWindowSource" message, which supplies the order id, the
 * seat and the goods list, and decides which close message to send later. The selection commands
 * flip IsSelected on those goods. The confirm command gathers the selected ids and publishes the
 * close message. It then posts a repeat-kitchen-print request in the background and, on success,
 * triggers printing and logs each dish. That message must therefore arrive before any command
 * runs.
 */
#region using

using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Xml.Linq;
using Microsoft.Practices.ServiceLocation;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using System.ComponentModel.Composition;
using System.Reflection;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.JsonConvertTool;


using LorveZo.SqlServiceHelper.Services;


using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Common;

using LorveZo.Tool;


using LorveZo.SqlServiceHelper.Model;

using LorveZo.DataTransportObject.Hall;


using DtoMapDtoModel;

#endregion


namespace WpfClient.Modules.HallModule.ViewModel.OrderViewWindow
{
    /// <summary>
    /// 点餐——重打后厨小票
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ChangeOrderGoodsAgainViewModel : ScViewModelBase
    {
        private IEventAggregator eventAggregator;

        private SortableObservableCollection<HistoryGoodDTOViewModel> goods;
        /// <summary>
        /// Name of the close message published on confirm; filled in by the subscription from the
        /// message's Source.
        /// </summary>
        private String strSubscrieFun = String.Empty;

        /// <summary>
        /// Kept as a string from the message; int.Parse is applied to it for each log entry, so it
        /// must be numeric when a reprint succeeds.
        /// </summary>
        String orderid = "";

        /// <summary>
        /// Starts as an empty instance but is replaced by the message value through an "as" cast,
        /// so it can become null; null selects the takeaway URL and sends an empty SeatId.
        /// </summary>
        SeatDTOViewModel SeatDTOViewModel = new SeatDTOViewModel();


        /// <summary>
        /// Subscribes to the source message before building commands; both only touch fields, so no
        /// message data is needed at construction.
        /// </summary>
        [ImportingConstructor]
        public ChangeOrderGoodsAgainViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            InitEventAggregator();
            InitCommand();
        }


        private void InitCommand()
        {
            this.SelectedChangedCommand = new RelayCommand(X =>
            {
                // The command parameter is expected to be a HistoryGoodDTOViewModel; each
                // invocation flips its selection.
                HistoryGoodDTOViewModel good = X as HistoryGoodDTOViewModel;
                good.IsSelected = !good.IsSelected;
            });

            this.SelectedAllCommand = new RelayCommand(() =>
                {
                    CurrentGoods.ToList().ForEach(X => X.IsSelected = true);
                });

            this.SelectedNoneCommand = new RelayCommand(() =>
                {
                    CurrentGoods.ToList().ForEach(X => X.IsSelected = false);
                });

            this.EnsureOkCommand = new RelayCommand(() =>
                {
                    List<int> Ids = new List<int>();
                    // Each selected good's string Id is parsed to int, so a non-numeric Id throws
                    // here.
                    CurrentGoods.ToList().ForEach(x =>
                        {
                            if (x.IsSelected == true)
                                Ids.Add(int.Parse(x.Id));
                        });
                    // Serialized before the empty check; the string is only used once at least one
                    // id exists.
                    String IdStr = SingleJsonConvertHelper.Instance.ConvertToJobject(Ids);
                    if (!Ids.Any())
                    {
                        HttpBaseHelper.Instance.ShowMessage("请选择要重打的菜品", "提示");
                    }
                    else
                    {
                        // The close message goes out before the request starts, so the window
                        // closes whatever the print result turns out to be.
                        eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg(strSubscrieFun));

                        //点单重打后厨小票


                        System.Reactive.Linq.Observable.Start(() =>
                             {
                                 // Observable.Start runs this block off the UI thread; the request
                                 // model carries the JSON id list, the seat id, the order id and
                                 // the current staff id.
                                 var model = new RequestRepeatKitchenPrintDTO()
                                 {
                                     Ids = IdStr,
                                     SeatId =SeatDTOViewModel == null?"":SeatDTOViewModel.Id,
                                     OrderId=orderid,
                                     StaffId = EmployeeService.GetStaffId()
                                 };
                                  // No seat means a takeaway order, e.g. a null seat sends the
                                  // request to the takeaway URL, any seat to the dine-in URL.
                                  String url = ( SeatDTOViewModel == null)? UrlPathInfo.Instance.ScreenTakeawayOnRepeatKitchenPrintClick:UrlPathInfo.Instance.ScreenOrderOnRepeatKitchenPrintClick;
                                 string strError;
                                 // Excute reports success as a bool and fills strError with the
                                 // reason on failure.
                                 var result = model.Excute(model, out strError,url);

                                 if (result)
                                 {

                                     eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                                     // Selection is read again when the request finishes, so a
                                     // dish toggled during the request changes which log entries
                                     // are written.
                                     CurrentGoods.ToList().ForEach(x =>
                                     {
                                         if (x.IsSelected == true)
                                         {
                                             // One operation-log row per reprinted dish, typed
                                             // "cdhc" and stamped with the current time converted
                                             // by DatetimeHelper.
                                             OperationLogService.Add(new OperationlogModel()
                                                 {
                                                     OperatorId = OperationLogService.GetLoginStuffId(),
                                                     OrderId = int.Parse(orderid),
                                                     Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                                     ComeFrom = "pc",
                                                     Type = "cdhc",
                                                     Content = String.Format("{0} 重打后厨小票", x.Name),
                                                     AuthorizerId = 0,
                                                 }); ;
                                         }
                                     });

                                 }
                                 else
                                 {
                                     HttpBaseHelper.Instance.ShowMessage(strError, "提示");
                                 }

                             });
                    }
                });

            // Paging commands are bound but have no action.
            this.PrePageCommand = new RelayCommand(() =>
                {

                });

            this.NextPageCommand = new RelayCommand(() =>
                {

                });
        }


        #region 选择

        public ICommand SelectedChangedCommand { get; set; }



        #endregion


        private void InitEventAggregator()
        {
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendChangeOrderGoodsAgainWindowSource",
                A =>
            {
                //判断 是在大厅还是在订单页面
                ExpandoObject dynamicObject = A.MessageData as ExpandoObject;
                // Reading a missing member of an ExpandoObject through dynamic throws, so the
                // Source key is checked first.
                if (((IDictionary<string, object>)dynamicObject).ContainsKey("Source"))
                {
                    // Only the hall order view gets its own close message; takeout, snack, any
                    // other source and a missing Source all use CloseOrderViewPopWindow.
                    if (A.MessageData.Source == "HallOrderViewModel")
                    {
                        strSubscrieFun = "CloseHallViewOrderViewPopWindow";
                    }
                    else
                        if (A.MessageData.Source == "takeout" || A.MessageData.Source == "snack")
                        {
                            //如果是外卖类型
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

                this.orderid = A.MessageData.OrderId;

               
                this.SeatDTOViewModel = A.MessageData.SeatDTOViewModel as SeatDTOViewModel;

                // The sender's collection reference is kept, not copied, so selection changes here
                // are seen on the same items the sender holds.
                CurrentGoods = A.MessageData.ItemSource as SortableObservableCollection<HistoryGoodDTOViewModel>;

            }, true);
        }

        public SortableObservableCollection<HistoryGoodDTOViewModel> CurrentGoods
        {
            get
            {
                return this.goods;
            }
            set
            {
                this.goods = value;
                // Notifies bindings that the whole list was replaced.
                RaisePropertyChangedEvent("CurrentGoods");
            }
        }


        //全选
        public ICommand SelectedAllCommand { get; set; }
        //无
        public ICommand SelectedNoneCommand { get; set; }
        //确定重打
        public ICommand EnsureOkCommand { get; set; }
        //上一页
        public ICommand PrePageCommand { get; set; }
        //下一页
        public ICommand NextPageCommand { get; set; }
    }
}
