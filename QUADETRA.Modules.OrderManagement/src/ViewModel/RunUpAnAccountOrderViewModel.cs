/*
 * Manages debt (on-account) orders: it lists them page by page, filters them by state, shows one
 * order's details, and either sends an order to repayment or marks it as bad debt. RequesModel
 * holds the filter and the page. The commands change it and call LoadListOfServer, which queries
 * OrderMgtService in the background and replaces DebtListSource and RecordsCount.
 * DoOperationCommand fetches a detail over HTTP, fills RespondRunUpAnAccountOrderInfoDTOViewModel
 * and stores the order id in _curOrderID. The repayment and bad-debt commands read that id, so an
 * order's details must be opened before either command is used. The bad-debt request is wrapped in
 * a callback handed to the privilege check, and it writes an operation log entry when it succeeds.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using WpfClient.Modules.CommonWindow.ViewModel;
using DtoMapDtoModel;
using WpfClient.Moudlues.OrderManagement.Model;
using WpfClient.Moudlues.OrderManagement.Service;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    /// <summary>
    /// 挂账管理
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RunUpAnAccountOrderViewModel : ScViewModelBase
    {
        private IEventAggregator eventAggregator;

        /// <summary>
        /// Rows per page, sent as Limit in every list request through RequesModel.
        /// </summary>
        const int PageSize = 20;

        /// <summary>
        /// 挂账状态
        /// </summary>
        private string curentSelStatus = string.Empty;

        private Visibility vis_SelectMode;
        /// <summary>
        /// 挂账订单类型（进行中、已还账、坏账）
        /// </summary>
        public Visibility SelectModeIsProgress
        {
            get { return vis_SelectMode; }
            set
            {
                vis_SelectMode = value;
                RaisePropertyChangedEvent("SelectModeIsProgress");
            }
        }

        private Visibility isShowOrderInfo;
        /// <summary>
        /// 是否显示订单详情
        /// </summary>
        public Visibility IsShowOrderInfo
        {
            get { return isShowOrderInfo; }
            set
            {
                isShowOrderInfo = value;
                RaisePropertyChangedEvent("IsShowOrderInfo");
            }
        }

        private Visibility vis_Mode1Buttons;
        /// <summary>
        /// 显示针对“挂账订单”的操作按钮（“详情”...）
        /// </summary>
        public Visibility Mode1Buttons
        {
            get { return vis_Mode1Buttons; }
            set
            {
                vis_Mode1Buttons = value;
                RaisePropertyChangedEvent("Mode1Buttons");
            }
        }

        private int _recordsCount;
        /// <summary>
        /// 总数
        /// </summary>
        public int RecordsCount
        {
            get { return _recordsCount; }
            set
            {
                _recordsCount = value;
                RaisePropertyChangedEvent("RecordsCount");
            }
        }

        private List<RespondRunUpAnAccountOrderStatusArrayDTO> lst_UIBindingTemp;
        /// <summary>
        /// 挂账订单类型（进行中、已还账、坏账）绑定源
        /// </summary>
        public List<RespondRunUpAnAccountOrderStatusArrayDTO> UICommboxBindingTemp
        {
            get { return lst_UIBindingTemp; }
            set
            {
                lst_UIBindingTemp = value;
                RaisePropertyChangedEvent("UIBindingTemp");
            }
        }

        /// <summary>
        /// 操作命令
        /// </summary>
        public ICommand OperationCommand { get; set; }

        /// <summary>
        /// 分页命令
        /// </summary>
        public ICommand PageChangedCommand { get; set; }

        /// <summary>
        /// 查询命令
        /// </summary>
        public ICommand SearchCommand { get; set; }
        
        /// <summary>
        /// 查找状态命令
        /// </summary>
        public ICommand SelectedStateCommand { get; set; }

        /// <summary>
        /// 关闭详情命令
        /// </summary>
        public ICommand CloseInfoCommand { get; set; }

        /// <summary>
        /// 挂账还钱
        /// </summary>
        public ICommand RepaymentCommand { get; set; }

        /// <summary>
        /// 设置坏账
        /// </summary>
        public ICommand SetBatBillCommand { get; set; }

        /// <summary>
        /// 挂账订单列表
        /// </summary>
        public RespondRunUpAnAccountOrderDTOViewModel RespondRunUpAnAccountOrderDTOViewModel { get; set; }

        /// <summary>
        /// 请求模型
        /// </summary>
        public RequestRunUpAnAccountOrderDTO RequesModel { get; set; }

        /// <summary>
        /// 挂账订单详情列表
        /// </summary>
        public RespondRunUpAnAccountOrderInfoDTOViewModel RespondRunUpAnAccountOrderInfoDTOViewModel { get; set; }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventAggregator">消息代理</param> 
        /// <param name="serviceLocator">提供一些对象的获取方式</param>
        [ImportingConstructor]
        public RunUpAnAccountOrderViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            // The detail panel starts hidden and is shown only after an order's details load
            // successfully.
            this.IsShowOrderInfo = Visibility.Collapsed;
            this.serviceLocator = serviceLocator;

            // 挂账订单列表
            RespondRunUpAnAccountOrderDTOViewModel = new RespondRunUpAnAccountOrderDTOViewModel();

            //挂账订单详情DTO转换编辑视图层编辑列表
            RespondRunUpAnAccountOrderInfoDTOViewModel = new RespondRunUpAnAccountOrderInfoDTOViewModel();

            // The operation, page-change and state-selection handlers take the command parameter
            // as an object; the others take none.
            OperationCommand = new RelayCommand(DoOperationCommand);
            PageChangedCommand = new RelayCommand(ChangePage);
            SearchCommand = new RelayCommand(DoSearchCommand);

            SelectedStateCommand = new RelayCommand(DoSelectedStateCommand);
            CloseInfoCommand = new RelayCommand(DoCloseInfoCommand);
            RepaymentCommand = new RelayCommand(DoRepaymentCommand);

            SetBatBillCommand = new RelayCommand(DoSetBadBillCommand);//设为坏账命令
             
            // Called last, because LoadListOfServer reads RequesModel and the list view models it
            // fills.
            InitData();
        }

        /// <summary>
        /// 加载初始化用的数据
        /// </summary>
        private void InitData()
        {
            // Defaults: page 1, status "0" (not yet repaid), and an empty time range and keyword.
            RequesModel = new RequestRunUpAnAccountOrderDTO()
            {
                Limit = PageSize,
                Page = 1,
                Status = "0",
                StartTime = "",
                EndTime = "",
                KeyWord = ""
            };

            //加载初始化用的数据
            LoadListOfServer();
        }

        /// <summary>
        /// 设置坏账
        /// </summary>
        private void DoSetBadBillCommand()
        {
            // The bad-debt request is built as a callback and handed to the privilege check below,
            // instead of being sent directly.
            Action callBack = () =>
            {
                // Uses the order last opened in the detail panel and the logged-in user's id.
                string parms = string.Format("order_id={0}&user_id={1}", _curOrderID, SystemValue.UserId);

                JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.COrderDebtsNoPayback, parms);

                string strResultDesc;
                // On success the detail panel closes and the list restarts at page 1.
                if (SingleJsonConvertHelper.Instance.CheckJsonResult(jObject, out strResultDesc))
                {
                    IsShowOrderInfo = Visibility.Collapsed;
                    RequesModel.Page = 1;
                    // LoadListOfServer returns at once, so the operation log below is written
                    // while the list reload is still running.
                    LoadListOfServer();

                    OperationlogModel oper = new OperationlogModel();
                    oper.OperatorId = OperationLogService.GetLoginStuffId();
                    // _curOrderID must hold integer text here, because int.Parse throws on
                    // anything else.
                    oper.OrderId = int.Parse(_curOrderID);
                    // The log entry has type "hz", a creation time converted to an integer by
                    // DatetimeHelper, source "pc" and authorizer 0.
                    oper.Type = "hz";
                    oper.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                    oper.ComeFrom = "pc"; //来自pc
                    oper.Content = string.Format("设为了坏账");
                    oper.AuthorizerId = 0;
                    OperationLogService.Add(oper);
                }
                else
                {
                    strResultDesc = string.Format("设为坏账失败：{0}", strResultDesc);
                    SysLogsManager.Instance.AddError(strResultDesc, "");
                    HttpBaseHelper.Instance.ShowMessage(strResultDesc, "错误提示");
                }
            };

            // Checks the Bill group with privilege code "jzsy", then copies
            // UserPrivilege.AuthViewModel into AuthViewModel, whose setter raises a change
            // notification for the view.
            UserPrivilege.ValidateAuth(PrivilegeGroup.Bill, "jzsy", callBack);
            AuthViewModel = UserPrivilege.AuthViewModel;
        }

        /// <summary>
        /// 授权窗口视图模型
        /// </summary>
        public UserLoginViewModel AuthViewModel
        {
            get { return _authViewModel; }
            set { this.SetProperty(ref this._authViewModel, value, "AuthViewModel"); }
        }

            /// <summary>
            /// Backing field for DebtListSource; each load replaces the whole list, sorted by Id
            /// from highest to lowest.
            /// </summary>
            List<OrderDebtModel> _debtListSource;
        /// <summary>
        /// 挂账订单列表数据
        /// </summary>
        public List<OrderDebtModel> DebtListSource
        {
            get { return _debtListSource; }
            set { this.SetProperty(ref this._debtListSource, value, "DebtListSource"); }
        }

        #region "权限窗口"

        /// <summary>
        /// 权限窗口
        /// </summary>
        private UserLoginViewModel _authViewModel;

        #endregion "权限窗口"

        /// <summary>
        /// 跳转还账
        /// </summary>
        private void DoRepaymentCommand()
        {
            // The detail panel is hidden before switching to the checkout view.
            this.IsShowOrderInfo = Visibility.Collapsed;

            //跳转退款结账
            eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowRefundCheckOutView"));

            // Checkout data: the current order id, an empty second entry and the name of the
            // AccountPayment checkout mode.
            List<string> lst = new List<string>() { _curOrderID, "", CheckoutEnum.AccountPayment.ToString() };

            // The view-switch message is published first, then this checkout message with an empty
            // string as the tuple's second item.
            eventAggregator.GetEvent<HallCheckoutMessageEvent>().Publish(new Tuple<List<string>, string>(lst, ""));
        }
        /// <summary>
        /// 关闭详情
        /// </summary>
        private void DoCloseInfoCommand()
        {
            // Runs on the dispatcher at Background priority; the goods lines are cleared together
            // with hiding the panel, so the next detail starts from an empty list.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() =>
            {
                this.RespondRunUpAnAccountOrderInfoDTOViewModel.COrderGoods.Clear();
                this.IsShowOrderInfo = Visibility.Collapsed;
            }));
        }
        /// <summary>
        /// 查找状态
        /// </summary>
        /// <param name="value"></param>
        private void DoSelectedStateCommand(object value)
        {
            //按钮显示
            this.SelectModeIsProgress = value.ToString() == "0" ? Visibility.Collapsed : Visibility.Visible;

            // Mode1Buttons always mirrors SelectModeIsProgress: value "0" hides both, and any
            // other value shows both.
            this.Mode1Buttons =  (SelectModeIsProgress== Visibility.Collapsed)?Visibility.Collapsed: Visibility.Visible;

            //查询界面
            RequesModel.Page = 1;
            // Also stored in curentSelStatus, so every later load, including searches and page
            // changes, reapplies this status.
            curentSelStatus = RequesModel.Status = ConvertDebtStatus(value);
            LoadListOfServer();
        }

        /// <summary>
        /// 转换挂账状态[0未还账/1已还账/-1坏账]
        /// </summary>
        /// <param name="index">选择挂账状态索引[0进行中/1返回/2坏账]</param>
        private string ConvertDebtStatus(object index)
        {
            // Index 0 gives "0", 1 gives "1" and 2 gives "-1"; any other index falls back to "1".
            string strRes = "1";

            string strIndex = index.ToString();
            if (strIndex == "0")
            {
                strRes = "0";
            }
            else if (strIndex == "1")
            {
                strRes = "1";
            }
            else if (strIndex == "2")
            {
                strRes = "-1";
            }

            return strRes;
        }
        /// <summary>
        /// 检索挂账订单信息
        /// 
        /// 查找挂账订单
        /// </summary>
        private void DoSearchCommand()
        {
            // A search restarts at page 1 and uses whatever filter values RequesModel currently
            // holds.
            RequesModel.Page = 1;

            LoadListOfServer();
        }

        /// <summary>
        /// 列表页命令
        /// </summary>
        /// <param name="pageIndex">页码</param>
        private void ChangePage(object pageIndex)
        {
            // Convert.ToInt32 accepts a boxed number or numeric text from the pager; null gives
            // page 0, and non-numeric text throws.
            RequesModel.Page = Convert.ToInt32(pageIndex);

            LoadListOfServer();
        }

        /// <summary>
        /// 操作命令
        /// </summary>
        private void DoOperationCommand(object order)
        {
            // Any parameter that is not an OrderDebtModel, null included, is ignored.
            OrderDebtModel debtOrder = order as OrderDebtModel;
            if (debtOrder == null)
                return;

            string orderID = debtOrder.OrderId;
            // The work, including the synchronous detail request, is queued on the dispatcher at
            // Background priority, so it runs after this command returns.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() =>
            {
                // Gratuity and _curOrderID change before the request, so they are updated even if
                // fetching the details fails.
                Gratuity = debtOrder.ServiceCharge;
                _curOrderID = orderID;

                string parms = string.Format("order_id={0}", orderID);

                JObject resultObj = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.COrderDebtsDetail, parms);

                RespondRunUpAnAccountOrderInfoDTO resultDto = null;
                string strResultDesc;
                if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondRunUpAnAccountOrderInfoDTO>(resultObj, out resultDto, out strResultDesc))
                {
                    //折后价格 = 总价 - 挂账金额
                    if (resultDto.COrderInfo != null)
                    { 
                        double totalPrice;
                        // When parsing fails, TryParse leaves 0, so a missing total counts as 0.
                        double.TryParse(resultDto.COrderInfo.TotalPrice, out totalPrice) ;

                        double debtPrice;
                        double.TryParse(resultDto.COrderDebt.Price, out debtPrice);

                        // Example: a total of 100 with a debt of 30 gives "70", and a debt of 120
                        // gives "0"; invariant culture keeps a dot as the decimal separator.
                        resultDto.COrderInfo.DiscountPrice = ((totalPrice - debtPrice >= 0) ? totalPrice - debtPrice : 0).ToString(System.Globalization.CultureInfo.InvariantCulture); ;
                    } 

                    resultDto.COrderGoods.ToList().ForEach(item =>
                    {
                        //数量或单价无法解析时不计算小计
                        int int_skip;
                        double int_tui;
                        // The subtotal is only computed when the quantity parses as an integer and
                        // the price as a number, e.g. 3 × 12.5 gives 37.5.
                        if (int.TryParse(item.COrderGoodItems.RetailNumber, out int_skip) && double.TryParse(item.COrderGoodItems.RetailPrice, out int_tui))
                            item.CGood.SubTotal = int_skip * int_tui;
                    });

                    // DiscountPrice and SubTotal are computed before mapping so that the view
                    // model receives them.
                    DtoAndViewModelMapper.MapDTOToViewModel(RespondRunUpAnAccountOrderInfoDTOViewModel, resultDto);

                    // Staff and pay type come from the clicked list row and overwrite the mapped
                    // values; GetPayType translates the pay type into a display label.
                    this.RespondRunUpAnAccountOrderInfoDTOViewModel.COrderInfo.Staff = debtOrder.OperName;
                      
                    this.RespondRunUpAnAccountOrderInfoDTOViewModel.COrderDebt.PayType = GetPayType(debtOrder.PayType);
                    // The panel is shown only on success; on failure it keeps its previous
                    // visibility and an error is logged and shown.
                    IsShowOrderInfo = Visibility.Visible;
                }
                else
                {
                    strResultDesc = string.Format("获取挂账订单详情失败：{0}", strResultDesc);
                    SysLogsManager.Instance.AddError(strResultDesc, "");
                    HttpBaseHelper.Instance.ShowMessage(strResultDesc, "");
                }
            }));
        }

        /// <summary>
        /// Maps payment codes to Chinese display labels for cash, bank card, WeChat Pay and Alipay;
        /// any other code, null included, is returned unchanged.
        /// </summary>
        private string GetPayType(string payType)
        {
            string strRes;

            switch(payType)
            {
                case "cash":
                    strRes = "现金";
                    break;
                case "bank":
                    strRes = "银行卡";
                    break;
                case "wxpay":
                    strRes = "微支付";
                    break;
                case "alipay":
                    strRes = "支付宝";
                    break;
                default:
                    strRes = payType;
                    break;
            }

            return strRes;
        }

        /// <summary>
        /// 异步调取服务器列表信息
        /// </summary>
        private void LoadListOfServer()
        {
            Action callBack = () =>
            {
                //已选择过筛选状态时，按所选状态查询
                if (!string.IsNullOrEmpty(this.curentSelStatus))
                {
                    RequesModel.Status = this.curentSelStatus;
                }
                try
                {
                    OrderMgtService orderService = new OrderMgtService();

                    // Item1 carries the total record count as an object, and Item2 carries the
                    // rows of the requested page.
                    Tuple<object, List<OrderDebtModel>> countAndData = orderService.GetOrderDebtList(RequesModel);

                    // A new list sorted by Id from highest to lowest is assigned, so SetProperty
                    // notifies the view of the replacement.
                    DebtListSource = new List<OrderDebtModel>(countAndData.Item2.OrderByDescending(it => it.Id));

                    // RecordsCount is the total across all pages, not the number of rows in this
                    // page.
                    RecordsCount = Convert.ToInt32(countAndData.Item1);
                }
                catch (Exception ex)
                {
                    // Any exception from the query or the count conversion is logged and shown,
                    // and DebtListSource keeps its previous contents.
                    string strResultDesc = string.Format("获取挂账订单列表失败：{0}", ex.Message);
                    SysLogsManager.Instance.AddError(strResultDesc, "");
                    HttpBaseHelper.Instance.ShowMessage(strResultDesc, "错误提示");
                }
            };

            // Calling the function returned by Observable.ToAsync starts the callback
            // asynchronously at once; nothing waits on it, so callers return before the data
            // loads.
            Observable.ToAsync(callBack)();
        }

        string _gratuity;
        /// <summary>
        /// 服务费
        /// </summary>
        public string Gratuity
        {
            get { return _gratuity; }
            set
            {
                // A change notification is raised only when the value actually differs.
                if (_gratuity != value)
                {
                    _gratuity = value;
                    RaisePropertyChanged(() => Gratuity);
                }
            }
        }

        /// <summary>
        /// 获取当前正在使用的挂账订单Id
        /// </summary>
        private string _curOrderID;
    }
}
