/*
 * Asks for a waiter's work number before a hall order operation continues. When the number is
 * confirmed, it checks that number against the server and then hands off to the order view.
 * RefreshWndName picks the dialog title from the operation type. EnsureCommand runs the check off
 * the UI thread and publishes ShowOrderViewMessage for order-opening operations. It then stores
 * the work number in SystemValue and hides the dialog; any failed check leaves the dialog open.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using Microsoft.Practices.Prism.Events;
using System.Reactive.Linq;

namespace WpfClient.Modules.HallModule.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RelateWaiterViewModel : ScViewModelBase
    {
        /// <summary>
        /// Static, so every instance shares it, and each new instance overwrites it with its
        /// injected aggregator, although the creation policy gives each import its own view model.
        /// </summary>
        static IEventAggregator _eventAggregator;

        #region 实体属性

        private bool isShowRelateWaiterWindow;

        private Uri windowUriRelateWaiter = null;

        /// <summary>
        /// 菜品员工关联实体
        /// </summary>
        private OrderWaiterRelation _orderWaiterRelationModel;

        #region ICommand

        public ICommand EnsureCommand { get; set; }


        #endregion


        public bool IsShowRelateWaiterWindow
        {
            get
            {
                return this.isShowRelateWaiterWindow;
            }

            set
            {
                this.SetProperty(ref this.isShowRelateWaiterWindow, value, () => this.IsShowRelateWaiterWindow);
            }
        }

        public Uri WindowUriRelateWaiter
        {
            get
            {
                return this.windowUriRelateWaiter;
            }

            set
            {
                this.SetProperty(ref this.windowUriRelateWaiter, value, () => this.WindowUriRelateWaiter);
            }
        }

        public OrderWaiterRelation OrderWaiterRelationModel
        {
            get
            {
                return this._orderWaiterRelationModel;
            }

            set
            {
                this.SetProperty(ref this._orderWaiterRelationModel, value, () => this.OrderWaiterRelationModel);
            }
        }

        private SeatModel seatDTOViewModel;

        public SeatModel SeatDTOViewModel
        {
            get
            {
                return this.seatDTOViewModel;
            }

            set
            {
                this.SetProperty(ref this.seatDTOViewModel, value, () => this.SeatDTOViewModel);
            }
        }

        private string eatingName;

        public string EatingName
        {
            get
            {
                return this.eatingName;
            }

            set
            {
                this.SetProperty(ref this.eatingName, value, () => this.EatingName);
            }
        }

        private string wndName;

        public string WndName
        {
            get
            {
                return this.wndName;
            }

            set
            {
                this.SetProperty(ref this.wndName, value, () => this.WndName);
            }
        }

        #endregion

        /// <summary>
        /// Public field rather than a notifying property, so changes raise no notification; its
        /// value becomes the IsAudit flag of the published message.
        /// </summary>
        public bool IsAuditSig = false;
        [ImportingConstructor]
        public RelateWaiterViewModel(IEventAggregator eventAggregator)
        {
            WindowUriRelateWaiter = new Uri("QUADETRA.Modules.HallModule;component/View/RelateWaiterView.xaml", UriKind.RelativeOrAbsolute);

            _eventAggregator = eventAggregator;

            // Only an execute delegate is given, so all validation happens inside DoEnsureCommand.
            this.EnsureCommand = new RelayCommand(this.DoEnsureCommand);
        }

        /// <summary>
        /// 当 OrderWaiterRelationModel 改变的时候调用    
        /// </summary>
        public void RefreshWndName()
        {
            // An OperType value with no case here leaves WndName at its previous value, and a null
            // OrderWaiterRelationModel throws at this switch.
            switch (OrderWaiterRelationModel.OperType)
            {
                case 2:
                    WndName = "加菜";
                    break;
                case 4:
                    WndName = "取消订单";
                    break;
                case 3:
                    WndName = "更改消费";
                    break;
                case 1:
                    WndName = "开台";
                    break;
            }
        }

        private void DoEnsureCommand()
        {
            // Observable.Start runs the body on a scheduler thread so the server lookup does not
            // block the UI; any exception thrown in the body reaches the error handler in
            // Subscribe and is shown as a message.
            Observable.Start(() =>
            {
                //2016年11月10日 对服务员工号进行服务器同步验证
                if (!string.IsNullOrEmpty(OrderWaiterRelationModel.WorkerNum))
                {
                    // A non-empty work number must exist on the server; if not, return leaves the
                    // lambda before the window is hidden, so the dialog stays open for another
                    // try.
                    if (!EmployeeService.IsWorkerNumExist(OrderWaiterRelationModel.WorkerNum))
                    {
                        HttpBaseHelper.Instance.ShowMessage("工号不存在", "提示");
                        return;
                    }
                }
                else
                {
                    //否则当此值存在时 必须输入服务员工号
                    if (ConfigManager.Instance.Config.EnableDishWaiterRelation.Value)
                    {
                        // An empty work number is rejected only while the dish-waiter relation
                        // setting is enabled; with it disabled an empty number passes.
                        HttpBaseHelper.Instance.ShowMessage("请填写服务员工号", "提示");
                        return;
                    }
                }

                // Only add-dish, modify-price and open-table operations open the order view and
                // record the worker; every other type just hides the dialog.
                if (OrderWaiterRelationModel.OperType == (int)OrderOperTypeEnum.ORDER_ADDDISH || OrderWaiterRelationModel.OperType == (int)OrderOperTypeEnum.ORDERDISH_MODIFYPRICE || OrderWaiterRelationModel.OperType == (int)OrderOperTypeEnum.ORDERTABLE_OPEN)
                {
                    #region 请求订单和菜品信息

                    var eventAggre = _eventAggregator.GetEvent<WpfClientMessageEvent>();

                    // The nested initializer fills the MessageData object the new argument already
                    // holds instead of assigning a new one, carrying the seat, diner name and
                    // audit flag.
                    eventAggre.Publish(new WpfClientMessageEventArg("ShowOrderViewMessage") { MessageData = { SeatModel = SeatDTOViewModel, 
                        Name = EatingName,
                        IsAudit = IsAuditSig
                        
                    } });

                    // The number is stored globally first, then copied into the current relation
                    // only if that object is an OrderWaiterRelation; null or another type is
                    // skipped by the as-cast check.
                    SystemValue.WorkerNum = OrderWaiterRelationModel.WorkerNum;

                    var cart = SystemValue.CurOrderWaiterRelation as OrderWaiterRelation;

                    if (cart != null)
                    {
                        cart.WorkerNum = SystemValue.WorkerNum;
                    }
                    #endregion
                }

                 // Reached for every operation type once the work number check passes.
                 IsShowRelateWaiterWindow = false;
            }).Subscribe(_ => { }, ex => HttpBaseHelper.Instance.ShowMessage(ex.Message, "提示"));
        }
    }
}
