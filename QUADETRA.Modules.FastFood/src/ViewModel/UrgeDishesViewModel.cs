/*
 * Lets the cashier pick dishes of a fast-food order and send an urge request for them. The
 * constructor subscribes to the message that supplies the order id and the dish collection, and
 * the commands then toggle selection and submit. Submission parses each selected dish Id as an
 * integer and posts the list through the takeaway urge endpoint. On success it asks for printing,
 * closes the window and writes one operation-log row per selected dish.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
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
    /// <summary>
    /// 快餐催菜：每个窗口一个实例，菜品由 SendUrgeDishesWindowSource 消息传入
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class UrgeDishesViewModel : ScViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        private SortableObservableCollection<HistoryGoodDTOViewModel> goods;
        /// <summary>
        /// This stays empty until the SendUrgeDishesWindowSource message arrives, and int.Parse in
        /// the submit path needs it to hold a number by then.
        /// </summary>
        private string _orderId = "";

        [ImportingConstructor]
        public UrgeDishesViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // The subscription is made in the constructor, so this instance must exist before the
            // window-source message is published or it never receives the data.
            InitEventAggregator();
            InitCommand();
        }

        /// 选中/取消菜品
        public ICommand SelectedChangedCommand { get; set; }
        /// 全选
        public ICommand SelectedAllCommand { get; set; }
        /// 全不选
        public ICommand SelectedNoneCommand { get; set; }
        /// 确定催菜
        public ICommand EnsureOkCommand { get; set; }

        private void InitCommand()
        {
            SelectedChangedCommand = new RelayCommand(X =>
            {
                var item = X as HistoryGoodDTOViewModel;
                item.IsSelected = !item.IsSelected;
            });
            // ToList takes a snapshot before each item is set, and these commands need
            // CurrentGoods to have been set by the source message.
            SelectedAllCommand = new RelayCommand(() => CurrentGoods.ToList().ForEach(X => X.IsSelected = true));
            SelectedNoneCommand = new RelayCommand(() => CurrentGoods.ToList().ForEach(X => X.IsSelected = false));

            EnsureOkCommand = new RelayCommand(() =>
            {
                // Each selected dish Id is parsed as an int, so ids "12" and "15" become the JSON
                // array [12, 15].
                var lst = CurrentGoods.Where(X => X.IsSelected).Select(X => int.Parse(X.Id)).ToList();
                if (lst.Count == 0)
                {
                    HttpBaseHelper.Instance.ShowMessage("请选择要催的菜品", "提示");
                    return;
                }

                // 快餐没有桌台，按订单走外卖的催菜接口
                var dto = new RequestOnHurryDishesSubmitDTO()
                {
                    COrderGoodsJson = SingleJsonConvertHelper.Instance.ConvertToJobject(lst),
                    OrderId = _orderId,
                    SeatId = "",
                    StaffId = EmployeeService.GetStaffId()
                };
                string msg;
                // When this returns false, msg carries the text that the else branch shows to the
                // user.
                if (dto.Excute(dto, out msg, UrlPathInfo.Instance.ScreenTakeawayOnHurryDishesSubmitClick))
                {
                    //打印
                    _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                    //关闭窗口
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("CloseUrgeDishesWindow"));

                    // Logging runs after the close event but reads the same CurrentGoods
                    // selection; each selected dish yields one log row of type cc with the order
                    // id parsed as an int.
                    CurrentGoods.Where(x => x.IsSelected).ToList().ForEach(x => OperationLogService.Add(new OperationlogModel()
                    {
                        OperatorId = OperationLogService.GetLoginStuffId(),
                        OrderId = int.Parse(_orderId),
                        Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                        ComeFrom = "pc",
                        Type = "cc",
                        Content = string.Format("{0} 催菜了", x.Name),
                        AuthorizerId = 0
                    }));
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                }
            });
        }

        private void InitEventAggregator()
        {
            //初始化界面数据
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendUrgeDishesWindowSource", A =>
            {
                _orderId = A.MessageData.OrderId;
                // The message's ItemSource becomes the collection itself, so selection changes
                // made here show in any other view bound to the same object.
                CurrentGoods = A.MessageData.ItemSource as SortableObservableCollection<HistoryGoodDTOViewModel>;
            }, true);
        }

        /// 可催的菜品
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
