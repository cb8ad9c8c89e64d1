using System;

using Microsoft.Practices.Prism.Events;

using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.Tool.DataTool;

namespace WpfClient.Modules.ReservationModule.ViewModel
{
    using Microsoft.Practices.Prism.ViewModel;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Input;
    using LorveZo.DataTransportObject;
    using LorveZo.DataTransportObject.UrlPath;
    using LorveZo.SqlServiceHelper;
    using LorveZo.Tool;
    using LorveZo.Tool.DataTool;
    using LorveZo.Tool.JsonConvertTool;
    using LorveZo.Tool.TraceManager;
    using LorveZo.WpfClient.Transport.ClientService;
    using DtoMapDtoModel;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.MefTool.EventDefine;
    using WpfClient.Modules.ReservationModule.ViewModel.PredetermineInfo;
    using Newtonsoft.Json.Linq;
    using WpfClient.Modules.CommonWindow.ViewModel;
    using Newtonsoft.Json;
    using LorveZo.SqlServiceHelper.Model;


    /// <summary>
    /// 预定信息ViewModel
    /// </summary>
    public class PredetermineInfoViewModel : PopWindowViewModelBase
    {
        public event Action Evt_Refresh;

        #region //构造函数

        IEventAggregator eventAggregator;

        private string _reservationId;

        [ImportingConstructor]
        public PredetermineInfoViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;

            //数据对象初始化
            this.PredetermineInfoUIDTOViewModel = new PredetermineInfoUIDTOViewModel();
            this.RespondReserveOrderInfoDTOViewModel = new RespondReserveOrderInfoDTOViewModel(); 
             
            //绑定Command
            this.Button0Command = new RelayCommand(DoButton0Command);
            this.Button1Command = new RelayCommand(DoButton1Command);
            this.Button2Command = new RelayCommand(DoButton2Command);
            this.Button3Command = new RelayCommand(DoButton3Command);
            this.Button4Command = new RelayCommand(DoButton4Command);
            this.Button5Command = new RelayCommand(DoButton5Command);
            this.Button6Command = new RelayCommand(DoButton6Command);
            this.Button7Command = new RelayCommand(DoButton7Command);
            this.Button8Command = new RelayCommand(DoButton8Command);
            this.Button9Command = new RelayCommand(DoButton9Command);
             
            this.SelectLogCommand = new RelayCommand(new Action<object>(DoSelectLogCommand));

            this.ConfirmCancelCommand = new RelayCommand(DoConfirmCancelCommand);
            this.CloseCancel1Command = new RelayCommand(DoCloseCancel1Command);

            this.CloseCancel2Command = new RelayCommand(DoCloseCancel2Command);
            this.ConfirmCancel2Command = new RelayCommand(DoConfirmCancel2Command);
            this.SelectLog2Command = new RelayCommand(new Action<object>(DoSelectLog2Command));
        }

        #endregion
         
         
        /// <summary>
        /// 取消操作类
        /// </summary>
        public CancelReservationOperation cancelReservationOperation { get; set; }
        /// <summary>
        /// 取消操作类  是否有定金
        /// </summary>
        public CancelReservationOperationHasEarnest cancelReservationOperationHasEarnest { get; set; }

        /// <summary>
        /// 前后端交互的视图模型对象
        /// </summary>
        public PredetermineInfoUIDTOViewModel PredetermineInfoUIDTOViewModel { get; set; }

        /// <summary>
        /// 前后端交互的视图模型对象
        /// </summary>
        public RespondReserveOrderInfoDTOViewModel RespondReserveOrderInfoDTOViewModel { get; set; }

        #region //绑定行为
        /// <summary>
        /// 确认按钮
        /// </summary>
        public ICommand Button0Command { get; set; }
        /// <summary>
        /// 签收按钮
        /// </summary>
        public ICommand Button1Command { get; set; }
        /// <summary>
        /// 退订按钮
        /// </summary>
        public ICommand Button2Command { get; set; }
        /// <summary>
        /// 挂账中
        /// </summary>
        public ICommand Button3Command { get; set; }
        /// <summary>
        /// 未找到订单
        /// </summary>
        public ICommand Button4Command { get; set; }
        /// <summary>
        /// 打印餐前报表
        /// </summary>
        public ICommand Button5Command { get; set; }
        /// <summary>
        /// 现在开台（创建订单）
        /// </summary>
        public ICommand Button6Command { get; set; }
        /// <summary>
        /// 已处理
        /// </summary>
        public ICommand Button7Command { get; set; }
        /// <summary>
        /// 继续配餐
        /// </summary>
        public ICommand Button8Command { get; set; }
        /// <summary>
        /// 配送完成
        /// </summary>
        public ICommand Button9Command { get; set; }
              
        #endregion

        #region //绑定第一个窗口
         
        /// <summary>
        /// 选择取消日志
        /// </summary>
        public ICommand SelectLogCommand { get; set; }
        /// <summary>
        /// 确认取消
        /// </summary>
        public ICommand ConfirmCancelCommand { get; set; }
        /// <summary>
        /// 关闭取消窗口
        /// </summary>
        public ICommand CloseCancel1Command { get; set; }
        #endregion

        #region //绑定第二个窗口

        /// <summary>
        /// 取消窗口
        /// </summary>
        public ICommand CloseCancel2Command { get; set; }
        /// <summary>
        /// 确认取消
        /// </summary>
        public ICommand ConfirmCancel2Command { get; set; }
        /// <summary>
        /// 选择日志
        /// </summary>
        public ICommand SelectLog2Command { get; set; }                  

        #endregion

        #region//刷新明细列表
        /// <summary>
        /// 确定按钮
        /// </summary>
        public System.Windows.Input.ICommand EnsureOkCommand { get; set; }

        #endregion

        /// <summary>
        /// 刷新数据
        /// </summary>
        private void RefreshMainUI()
        {
            // The main reservation list listens for this exact message string, so renaming it
            // breaks the refresh.
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("RefreshPredetermineMainUI"));
        }

        #region //方法

        /// <summary>
        /// 拒绝预定
        /// </summary>
        private void DoButton0Command()
        {
            // cancelReservationOperation is created in Load, so this command and every other
            // cancel command need Load to have run first, or they throw NullReferenceException.
            if (cancelReservationOperation.RefuseReservation(this._reservationId))
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// 签收
        /// </summary>
        private void DoButton1Command()
        {
            if (cancelReservationOperation.AcceptReservation(this._reservationId))
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// 取消预定信息
        /// </summary>
        private void DoButton2Command()
        {
            // Both branches open the second, earnest-aware cancel window, so whether an earnest
            // exists does not change the outcome here. A null CReservation throws before either
            // branch runs.
            if (string.IsNullOrEmpty(RespondReserveOrderInfoDTOViewModel.CReservation.Earnest))
            {
                SetWindow(false, true);
            }
            else
            {
                SetWindow(false, true);
            }
        }

        private void DoButton3Command()
        {
        }

        private void DoButton4Command()
        {
        }

        /// <summary>
        /// 预订点菜
        /// </summary>
        private void DoButton5Command()
        {
            // The pop-up is closed before the order view is requested, so Evt_Refresh subscribers
            // run first. The new SeatModel with PreOrderFood set marks this as a pre-order that is
            // not tied to a real seat.
            CloseWindow();
            var evt = eventAggregator.GetEvent<WpfClientMessageEvent>();
            WpfClientMessageEventArg msgArg = new WpfClientMessageEventArg("ShowOrderViewMessage");
            msgArg.MessageData.SeatModel = new SeatModel();
            msgArg.MessageData.PreOrderFood = true;
            // The caption is the seat name followed by " 预订", for example "A3 预订".
            msgArg.MessageData.Name = RespondReserveOrderInfoDTOViewModel.CReservation.SeatName + " 预订";
            msgArg.MessageData.ReservationId = _reservationId;
            evt.Publish(msgArg);
        }
        /// <summary>
        /// 现在开台（创建订单）
        /// </summary>
        private void DoButton6Command()
        {
            CloseWindow();
            // Reservations made at the cash register (收银机) open the table directly through
            // ReservationCreateOrderEvent and then refresh the list. Reservations from any other
            // source go to the hall view, which picks the table for this reservation id with the
            // booked party size.
            if (RespondReserveOrderInfoDTOViewModel.CReservation.From == "收银机")
            {
                // The second item of the tuple is always empty on this path.
                Tuple<string, string> tuple = new Tuple<string, string>(_reservationId, "");
                this.eventAggregator.GetEvent<ReservationCreateOrderEvent>().Publish(tuple);
                RefreshMainUI();
            }
            else
            {                                
                var evt2 = eventAggregator.GetEvent<WpfClientMessageEvent>();
                WpfClientMessageEventArg msgArg = new WpfClientMessageEventArg("ShowPre2HallView");
                // Seat id "0" and type "WeiXinPre" are passed together with PreOrderId so the hall
                // view takes the reservation path instead of opening a specific seat.
                msgArg.MessageData.SeatId = "0";
                msgArg.MessageData.Type = "WeiXinPre";
                msgArg.MessageData.Name = string.Empty;
                msgArg.MessageData.PreOrderId = this._reservationId;
                msgArg.MessageData.Num = RespondReserveOrderInfoDTOViewModel.CReservation.Number;
                evt2.Publish(msgArg);
            } 
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void DoButton7Command()
        {
            this.IsShowing = false;
        }

        /// <summary>
        /// 关闭对话框
        /// </summary>
        private void DoButton8Command()
        {
            this.IsShowing = false;

            // Only the pop-up is hidden here, without raising Evt_Refresh, and then the hall order
            // view is requested.
            eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
             new WpfClientMessageEventArg("ShowHallOrderInfoByReservation"));
        }

        private void DoButton9Command()
        {
        }

        /// <summary>
        /// 载入数据
        /// </summary>
        /// <param name="reservationId"></param>
        public void Load(PredetermineInfoViewModelStyle style, string reservationId)
        {
            // The id must be stored before the operation objects and the data load below use it.
            this._reservationId = reservationId;

            this.cancelReservationOperationHasEarnest = new CancelReservationOperationHasEarnest(this._reservationId);
            this.cancelReservationOperation = new CancelReservationOperation();
            // The previous cancel cause is cleared so a reused pop-up does not resend an old
            // reason.
            this.cancelReservationOperationHasEarnest.RespondCancelReservationOperationGetNearnestDTOViewModel.CancelCause = "";

            // Only the matching flag is set to true, and none is reset. If Load is called again on
            // the same instance with a different style, the earlier flag stays true alongside the
            // new one. An unlisted style sets nothing.
            switch (style)
            {
                case PredetermineInfoViewModelStyle.Style1:
                    PredetermineInfoUIDTOViewModel.Style1 = true;
                    break;

                case PredetermineInfoViewModelStyle.Style2:
                    PredetermineInfoUIDTOViewModel.Style2 = true;
                    break;


                case PredetermineInfoViewModelStyle.Style3:
                    PredetermineInfoUIDTOViewModel.Style3 = true;
                    break;

                case PredetermineInfoViewModelStyle.Style4:
                    PredetermineInfoUIDTOViewModel.Style4 = true;
                    break;
            }

            // This is a synchronous HTTP call, so the UI thread blocks until the server answers,
            // and the pop-up only appears after the data has loaded.
            this.LoadInitDatas(this._reservationId);

            this.IsShowing = true;
        }

        public string RoomType
        {
            get;
            set;
        }
        /// <summary>
        /// 设定窗口
        /// </summary>
        /// <param name="isWindow1">是否是第一个窗口</param>
        private void SetWindow(bool isWindow1, bool isDisplay)
        {
            // isDisplay false hides the mask and both windows, whatever isWindow1 says. isDisplay
            // true shows the mask and turns on one window without turning off the other.
            this.RespondReserveOrderInfoDTOViewModel.ShowMask = isDisplay;
            if (!isDisplay)
            {
                this.RespondReserveOrderInfoDTOViewModel.ShowCancelWindow1 = false;
                this.RespondReserveOrderInfoDTOViewModel.ShowCancelWindow2 = false;

                this.RespondReserveOrderInfoDTOViewModel.ShowMask = false;
            }
            else
            {
                if (isWindow1)
                    this.RespondReserveOrderInfoDTOViewModel.ShowCancelWindow1 = true;
                else
                    this.RespondReserveOrderInfoDTOViewModel.ShowCancelWindow2 = true;
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="reserveId"></param>
        private void LoadInitDatas(string reserveId)
        {
            RequestReserveOrderInfoDTO requestReserveOrderInfoDTO = new RequestReserveOrderInfoDTO()
            {
                ID = reserveId,
            };
            string strPostData = SingleJsonConvertHelper.Instance.ConvertToString<RequestReserveOrderInfoDTO>(requestReserveOrderInfoDTO);

            JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleOnReservationOrderViewClick, 
                                                                                       strPostData, TicketValidate.TicketValidationNeeded);


            RespondReserveOrderInfoDTO respondReserveOrderInfoDTO;
            string strReturnMsg;
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondReserveOrderInfoDTO>(jObject,
                                                                                                    out respondReserveOrderInfoDTO,
                                                                                                        out strReturnMsg))
            {
                // A response with a null product list returns early, before the DTO is mapped to
                // the view model. That leaves the previous data and RoomType on screen, and no
                // error is shown.
                if (respondReserveOrderInfoDTO.CReserveProducts == null)
                    return;

                respondReserveOrderInfoDTO.CReserveProducts.ForEach(Tmp =>
                    {
                        if (Tmp.CReserveProduct != null)
                            Tmp.CReserveProduct.Total = Tmp.CReserveProduct.Price * Tmp.CReserveProduct.Number;
                    }
                    );

                DtoAndViewModelMapper.MapDTOToViewModel(this.RespondReserveOrderInfoDTOViewModel, respondReserveOrderInfoDTO);
                // RoomType has the form "room/seat number", for example "Hall/12".
                RoomType = RespondReserveOrderInfoDTOViewModel.CReservation.Room
                    + "/" + RespondReserveOrderInfoDTOViewModel.CReservation.SeatNo;
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage("获取初始信息失败", "错误提示");
                // The user sees a generic failure message, and the server's message goes only to
                // the error log.
                SysLogsManager.Instance.AddError(strReturnMsg, "LoadInitDatas");
            }
        }

        //关闭第二个弹窗
        public void DoCloseCancel2Command()
        {
            this.SetWindow(false, false);
        }

        /// <summary>
        /// 确认取消(取消订金)
        /// </summary>
        public void DoConfirmCancel2Command()
        {
            // The cause and id are formatted into the query string as they are, with no URL
            // encoding, so a cause containing '&' or '=' changes the parameters that are sent. Any
            // reply is handled in SaveCancelSuccess.
            string strPara = string.Format("cancel_reason={0}&id={1}", cancelReservationOperationHasEarnest.RespondCancelReservationOperationGetNearnestDTOViewModel.CancelCause, _reservationId); 
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleOnCancelReservationOrderClick
                                                                        , strPara, SaveCancelSuccess, null);
        }

        /// <summary>
        /// 执行退预定信息
        /// </summary>
        /// <param name="resultObj"></param>
        private void SaveCancelSuccess(JObject resultObj)
        {
            // Both "msg" and "result" are read before any branch, so a response that lacks either
            // key throws here rather than showing a message.
            string strMsg = resultObj["msg"].ToString();
            if (!(bool)resultObj["result"])
            {

                // Only a failure whose message mentions rights (权限) leads to a manager login; any
                // other failure is dropped without feedback, and the cancel window stays open.
                if (strMsg.Contains("权限"))
                {
                    Dictionary<string, string> dict;
                    // On a rights failure "data" is expected to hold a flat string map with an
                    // "alias" entry. A null result is reported below, but a map without "alias"
                    // makes the indexer throw KeyNotFoundException.
                    dict = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, string>>(resultObj["data"].ToString());


                    if (dict == null)
                    {
                        HttpBaseHelper.Instance.ShowMessage("权限数据有误", "提示");
                        return;
                    }

                    string alias = dict["alias"];
                    this.PreOrderCancelUserLoginViewModel = new UserLoginViewModel()
                    {
                        EatingName = "取消预定验证权限",
                        Alias = alias
                    };
                    // After the manager logs in, the same cancel request is sent again with the
                    // cause and reservation id current at that time. A new UserLoginViewModel is
                    // built for each rights failure, so each one gets its own single subscription.
                    this.PreOrderCancelUserLoginViewModel.Evt_Refresh += DoConfirmCancel2Command;
                    this.PreOrderCancelUserLoginViewModel.IsShowCreatOrderWindow = true;
                }
            }
            else
            { 
                //还原
                HttpBaseHelper.Instance.ShowMessage("取消成功", "提示");
                // SetWindow with isDisplay false hides the mask and both cancel windows, so the
                // window flag passed here has no effect. CloseWindow then raises Evt_Refresh and
                // hides this pop-up.
                SetWindow(true, false);
                RefreshMainUI();
                CloseWindow();
            }

        }

        /// <summary>
        /// 选择取消日志
        /// </summary>
        /// <param name="selectText"></param>
        public void DoSelectLog2Command(object selectText)
        {
            // A null selection throws here. The chosen text becomes the cause that
            // DoConfirmCancel2Command sends.
            cancelReservationOperationHasEarnest.RespondCancelReservationOperationGetNearnestDTOViewModel.CancelCause = selectText.ToString();
        }


      

        #endregion

        #region//第一个窗口

        /// <summary>
        /// 关闭取消窗口
        /// </summary>
        private void DoCloseCancel1Command()
        {
            SetWindow(true, false);
        }

        /// <summary>
        /// This is the cancel path for the first cancel window. When rights are missing,
        /// ConfirmCancel returns false and sets alias to the user the server wants to verify.
        /// </summary>
        private void DoConfirmCancelCommand()
        {
            string alias = string.Empty;
            if (cancelReservationOperation.ConfirmCancel(_reservationId, out alias))
            {
                SetWindow(true, false);
                  
                RefreshMainUI();
            }
            else
            {
                // An empty alias means the failure was not about rights, so no login is offered
                // and the window stays open.
                if (alias != "")
                {
                    this.OrderUserLoginViewModel = new UserLoginViewModel()
                    {
                        EatingName = "取消订单验证权限",
                        Alias = alias
                    };
                    // Once the manager confirms, RefreshOrderDatas repeats ConfirmCancel. If that
                    // second attempt also fails, nothing else happens.
                    this.OrderUserLoginViewModel.Evt_Refresh += RefreshOrderDatas;
                    this.OrderUserLoginViewModel.IsShowCreatOrderWindow = true;
                }
            }
        }
        /// <summary>
        /// 刷新订单
        /// </summary>
        private void RefreshOrderDatas()
        {
            string alias = string.Empty;
            if (cancelReservationOperation.ConfirmCancel(_reservationId, out alias))
            {
                SetWindow(true, false);

                RefreshMainUI();
            }
        }
        private void DoSelectLogCommand(object selectText)
        {
            cancelReservationOperation.RespondCancelReservationOperationGetNearnestDTOViewModel.CancelCause = selectText.ToString();
        }

        private void CloseWindow()
        {
            // Listeners run before the pop-up is hidden. Pre-order and open-table both close first
            // and only then publish their events.
            if (Evt_Refresh != null)
            {
                Evt_Refresh();
            }
            this.IsShowing = false;
        }
        #endregion

        #region "绑定窗体属性"

        /// <summary>
        ///  管理员验证
        /// </summary>
        private UserLoginViewModel orderUserLoginViewModel;
        public UserLoginViewModel OrderUserLoginViewModel
        {
            get
            {
                return this.orderUserLoginViewModel;
            }
            set
            {
                this.SetProperty(ref this.orderUserLoginViewModel, value, "OrderUserLoginViewModel");
            }
        }
        private UserLoginViewModel userLoginViewModel;

        public UserLoginViewModel UserLoginViewModel
        {
            get
            {
                return this.userLoginViewModel;
            }
            set
            {
                this.SetProperty(ref this.userLoginViewModel, value, "UserLoginViewModel");
            }
        }
        private UserLoginViewModel preOrderCancelUserLoginViewModel;
        /// <summary>
        /// 执行取消预定登录界面
        /// </summary>
        public UserLoginViewModel PreOrderCancelUserLoginViewModel
        {
            get
            {
                return this.preOrderCancelUserLoginViewModel;
            }
            set
            {
                this.SetProperty(ref this.preOrderCancelUserLoginViewModel, value, "PreOrderCancelUserLoginViewModel");
            }
        }


        #endregion
    }
}
