/*
 * Drives a table-reservation form whose data lives in a RequestPredetermineDTOViewModel bound to
 * the view. Seat fields come from ReservationWinEvent or once from SystemValue.PredetermineData,
 * and phone and name come from incoming-call messages or a member lookup by phone. Submitting
 * validates the form, then inside Observable.Start checks the seat's existing reservations for a
 * clash and posts the request synchronously. Success either opens an order view or prints, then
 * resets the form through ClearPage. A "没有权限" reply stores the request in strSaveParam and
 * PredetermineDTO and opens a permission login whose Evt_Refresh replays it through RefreshDatas.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.PrintHelper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using WpfClient.Modules.CommonWindow.ViewModel;
using System.ComponentModel.Composition;

namespace WpfClient.Modules.ReservationModule.ViewModel
{
    /// <summary>
    /// 预订ViewModel
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PredetermineViewModel : ScViewModelBase
    {
        /// <summary>
        /// Used both to subscribe in the constructor and to publish navigation, print and order
        /// messages after submit and refresh.
        /// </summary>
        IEventAggregator eventAggregator;
        private RequestPredetermineDTOViewModel _requestPredetermineDTOViewModel;
        UserLoginViewModel userLoginViewModel;

        #region 属性
        /// <summary>
        /// 选择桌位ViewModel
        /// </summary>
        public SelectTableViewModel SelectTableViewModel
        { get; set; }

        /// <summary>
        /// JSON body of the last request the server refused with "没有权限". RefreshDatas posts it
        /// again unchanged after the permission login. ClearPage does not reset it; it is only
        /// overwritten by the next refused request.
        /// </summary>
        private string strSaveParam = string.Empty;
        /// <summary>
        /// Object form of the request held in strSaveParam, used by RefreshDatas only to fill the
        /// printed record. ClearPage sets it to null, so a refresh after a clear posts the saved
        /// JSON but prints nothing.
        /// </summary>
        private RequestPredetermineDTO PredetermineDTO = null;
        #endregion

        #region 构造函数
        [ImportingConstructor]
        public PredetermineViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;

            // 订阅接收选中的桌位
            this.eventAggregator.GetEvent<ReservationWinEvent>().Subscribe(A =>
            {
                // An event without a seat id is ignored, so it cannot wipe a seat that is already
                // chosen.
                if (string.IsNullOrEmpty(A.Item1)) return;

                // A null seat number becomes empty, so SubmitMethod's IsNullOrEmpty check is what
                // rejects a missing seat.
                RequestPredetermineDTOViewModel.SeatID = A.Item1;
                RequestPredetermineDTOViewModel.SeatNo = A.Item2 ?? string.Empty;
                RequestPredetermineDTOViewModel.Use = "普通";
            }, true);

            //  实例化RequestPredetermineDTO
            RequestPredetermineDTOViewModel = new RequestPredetermineDTOViewModel();
            // Earnest starts as "0"; ClearPage sets the same default again after every successful
            // booking.
            RequestPredetermineDTOViewModel.Earnest = "0";

            // 实例化按钮Command
            Submit = new RelayCommand(SubmitMethod);
            ClearCommand = new RelayCommand(ClearPage);
            SelectTableCommand = new RelayCommand(DoSelectTableCommand);

            //  获取桌位选择窗口内容
            SelectTableViewModel = new SelectTableViewModel(eventAggregator);
            SelectTableViewModel.WindowUri = new Uri("QUADETRA.Modules.ReservationModule;component/View/SelectTableWindow.xaml", UriKind.RelativeOrAbsolute);
            //赋值日期和时间
            RequestPredetermineDTOViewModel.OnTime = DateTime.Now.ToString("yyyy-MM-dd");
            // Hour above 12 picks the evening slot. At 13:05 Hour is 13, giving "19:00:00"; at
            // 12:40 Hour is 12, giving "12:00:00".
            RequestPredetermineDTOViewModel.DetailedTime = DateTime.Now.Hour > 12 ? "19:00:00" : "12:00:00";
            //订阅处理来电信息的事件
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("IncomingCallPreMessage", A =>
            {

                // Only Mobile and Name are set on this fresh DTO before it is mapped onto the
                // form.
                var UserData = new RequestPredetermineDTO();
                if (A.MessageData.Mobile != null)
                {
                    RequestPredetermineDTO DTO = UserData;
                    DTO.Mobile = A.MessageData.Mobile;
                    // Setting PhoneNumber also writes Mobile into the form and, for an
                    // 11-character number, starts a member lookup that can overwrite Name
                    // afterwards.
                    PhoneNumber = DTO.Mobile;
                }
                if (A.MessageData.Name != null)
                {
                    RequestPredetermineDTO DTO = UserData;
                    DTO.Name = A.MessageData.Name;
                }
                DtoAndViewModelMapper.MapDTOToViewModel(RequestPredetermineDTOViewModel, UserData);

            }, true);

            // One-time seeding from a seat chosen elsewhere. Setting IsPredetermineConstructed
            // true means only the first instance built while the flag is false takes the data;
            // later instances, each a new one under NonShared creation, skip it.
            if (!SystemValue.IsPredetermineConstructed && SystemValue.PredetermineData != null)
            {
                RequestPredetermineDTOViewModel.SeatID = SystemValue.PredetermineData.Item1;
                RequestPredetermineDTOViewModel.SeatNo = SystemValue.PredetermineData.Item2 ?? string.Empty;
                RequestPredetermineDTOViewModel.Use = "普通";
                SystemValue.IsPredetermineConstructed = true;
            }
        }
        #endregion

        // 提交命令
        public ICommand Submit
        { get; set; }

        /// <summary>
        /// 清空命令
        /// </summary>
        public ICommand ClearCommand
        { get; set; }

        /// <summary>
        /// 选择桌位命令
        /// </summary>
        public ICommand SelectTableCommand
        { get; set; }

        /// <summary>
        /// 打开选择桌位窗口
        /// </summary>
        private void DoSelectTableCommand()
        {
            // Null seat fields become empty strings so the published SeatId is never null.
            RequestPredetermineDTOViewModel.SeatID = RequestPredetermineDTOViewModel.SeatID ?? "";
            RequestPredetermineDTOViewModel.SeatNo = RequestPredetermineDTOViewModel.SeatNo ?? "";

            var eventAggregatorMessage = eventAggregator.GetEvent<WpfClientMessageEvent>();
            // Asks another view to show the hall for seat selection. The message carries the
            // current seat, type "Pre", an empty pre-order id and Num 0.
            WpfClientMessageEventArg eventArg = new WpfClientMessageEventArg("ShowPre2HallView");

            eventArg.MessageData.PreOrderId = "";
            eventArg.MessageData.SeatId = RequestPredetermineDTOViewModel.SeatID;
            eventArg.MessageData.Name = string.Empty;
            eventArg.MessageData.Type = "Pre";
            eventArg.MessageData.Num = 0;

            eventAggregatorMessage.Publish(eventArg);
        }

        /// <summary>
        /// 验证界面输入
        /// </summary>
        private RequestPredetermineDTO ValidateUIInput()
        {
            RequestPredetermineDTO resultDTO = null;
            DateTime time;
            // Only the time's format is checked here: "19:00:00" passes, while "19:00" or "7:00
            // pm" fail. A null time is replaced by "00:00:00", which parses, so null passes. The
            // parsed value is discarded.
            if (DateTime.TryParseExact(RequestPredetermineDTOViewModel.DetailedTime ?? "00:00:00", "HH:mm:ss", null, System.Globalization.DateTimeStyles.AssumeLocal, out time))
            {
                resultDTO = new RequestPredetermineDTO();
                DtoAndViewModelMapper.MapViewModelToDTO(RequestPredetermineDTOViewModel, resultDTO);
            }
            else
            {
                // On failure the message is shown here and null is returned; the caller then does
                // nothing more.
                HttpBaseHelper.Instance.ShowMessage("请输入具体时间,格式：HH:mm:ss", "");
            }
            return resultDTO;
        }

        /// <summary>
        /// 提交预订
        /// </summary>
        private void SubmitMethod()
        {
            // Works on a new DTO copied from the form, so the rewrite of OnTime below does not
            // touch what the view shows.
            RequestPredetermineDTO resultDTO = ValidateUIInput();
            //检查填写内容是否完整正确
            if (resultDTO != null)
            {
                #region  数据验证
                // The checks run in order and stop at the first failure, so only one message is
                // shown per click.
                if (string.IsNullOrEmpty(resultDTO.SeatNo))
                {
                    HttpBaseHelper.Instance.ShowMessage("亲，请先选择桌位", "错误提示");
                    return;
                }
                else if (string.IsNullOrEmpty(resultDTO.Number))
                {
                    HttpBaseHelper.Instance.ShowMessage("亲，请填写就餐人数", "温馨提示");
                    return;
                }
                else if (!int.TryParse(resultDTO.Number, out int number))
                {
                    // int.TryParse accepts "4" and also "-1" or " 4 ", but rejects "4.5" and
                    // "four".
                    HttpBaseHelper.Instance.ShowMessage("亲，就餐人数不能乱填哦", "温馨提示");
                    return;
                }
                else if (string.IsNullOrEmpty(resultDTO.Mobile))
                {
                    HttpBaseHelper.Instance.ShowMessage("亲，把手机号写上吧", "温馨提示");
                    return;
                }
                else if (!ValidationHelper.IsPhoneNumber(resultDTO.Mobile))
                {
                    HttpBaseHelper.Instance.ShowMessage("亲，手机号格式错误", "温馨提示");
                    return;
                }
                DateTime tempTime;
                // OnTime is overwritten with date plus time before parsing. For example
                // "2015-08-01" and "19:00:00" become "2015-08-01 19:00:00", and the rest of the
                // method uses the parsed tempTime.
                if (!DateTime.TryParse(resultDTO.OnTime = $"{ resultDTO.OnTime} {resultDTO.DetailedTime}", out tempTime))
                {
                    HttpBaseHelper.Instance.ShowMessage("预订时间错误", "温馨提示");
                    return;
                }
                // TimeSpan.Days truncates toward zero, so this fires only when the booking is at
                // least a full day in the past. A time 10 hours ago gives Days 0, passes here, and
                // is caught by the next check.
                if ((tempTime - DateTime.Now).Days < 0)
                {
                    HttpBaseHelper.Instance.ShowMessage("预订日期只能大于或者等于当前日期", "温馨提示");
                    return;
                }
                if (tempTime < DateTime.Now)
                {
                    HttpBaseHelper.Instance.ShowMessage("预订时间不能为过去时", "温馨提示");
                    return;
                } 
                #endregion

                // Cleared in OnNext or OnError after the background action finishes. Every return inside
                // the action still completes the observable.
                IsShowWaiting = true;
                //Rx处理异步任务(从线程池中获取线程执行异步任务,完成之后关闭等待提示)
                Observable
                    .Start(() =>
                    {
                        //执餐前判断是否已预订
                        var result = ReservationService.GetReserveList(resultDTO.SeatID);
                        // The clash window is 150 minutes each side with both ends excluded. For a
                        // 19:00 booking an existing one at 16:31 clashes, but one at exactly 16:30
                        // or 21:30 does not.
                        var clashStart = tempTime.AddMinutes(-150);
                        var clashEnd = tempTime.AddMinutes(150);
                        foreach (var item in result)
                        {
                            // Convert.ToDateTime throws on an unparseable Ontime, and there is no
                            // catch inside Observable.Start. The subscription below handles that
                            // error in its OnError handler, which logs it and clears
                            // IsShowWaiting.
                            var otherOnTime = Convert.ToDateTime(item.Ontime);
                            if (clashStart < otherOnTime && otherOnTime < clashEnd)
                            {
                                HttpBaseHelper.Instance.ShowMessage("该时间点前后已存在其它预订，请查看该桌预订记录", "温馨提示");
                                // Returning here completes the action normally, so OnNext clears
                                // the waiting indicator and nothing is posted.
                                return;
                            }
                        }

                        //这里需要把时间格式修改下   2015-08-01 13:44:29
                        resultDTO.OnTime = tempTime.ToString("yyyy-MM-dd HH:mm:ss");
                        // A blank earnest is sent as "0" instead of an empty string.
                        if (string.IsNullOrWhiteSpace(resultDTO.Earnest))
                        {
                            resultDTO.Earnest = "0";
                        }

                        // 将resultDTO对象转换成Json对象
                        string strParam = SingleJsonConvertHelper.Instance.ConvertToString(resultDTO);

                        // Runs synchronously on the Observable.Start worker, so the waiting
                        // indicator stays up until the reply has been handled.
                        JObject resultObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnPlanSeatClick, strParam, 0);

                        string msg;
                        // msg is filled by CheckJsonResult and used by both branches, including
                        // the "没有权限" comparison.
                        if (SingleJsonConvertHelper.Instance.CheckJsonResult(resultObject, out msg))
                        {
                            HttpBaseHelper.Instance.ShowMessage("预订成功", "消息提示");
                            // The pre-order-goods option opens the order view for the new
                            // reservation instead of printing.
                            if (IsPreOrderGoods)
                            {
                                try
                                {
                                    // Reads the key under the spelling the reply uses. If "data"
                                    // or the key is absent, the indexer chain throws, the catch
                                    // logs it, and the record view is still shown below.
                                    var reservaion_id = resultObject["data"]["reservaion_id"].ToString();
                                    var eventAggregatorMessage = eventAggregator.GetEvent<WpfClientMessageEvent>();
                                    WpfClientMessageEventArg eventArg = new WpfClientMessageEventArg("ShowOrderViewMessage");
                                    eventArg.MessageData.SeatModel = new SeatModel();
                                    eventArg.MessageData.PreOrderFood = true;
                                    eventArg.MessageData.Name = resultDTO.SeatNo + " 预订";
                                    eventArg.MessageData.ReservationId = reservaion_id;
                                    eventAggregatorMessage.Publish(eventArg);
                                }
                                catch (Exception ex)
                                {
                                    SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                                }

                                // Published whether or not the order-view message above went out.
                                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowPredetermineRecord"));
                            }
                            else
                            {
                                // Print path: the print event and record view are published first,
                                // then the slip is printed if the setting allows.
                                eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowPredetermineRecord"));
                                // The print setting is loaded only once, on first need. If it is
                                // still unset afterwards, reading .Value throws and the
                                // subscription's error handler logs it.
                                if (!SystemValue.PrintPreOrder.HasValue)
                                {
                                    SettingService.GetPrintPreOrder();
                                }
                                if (SystemValue.PrintPreOrder.Value)
                                {
                                    PrintManager.Instance.PrintPredetermineRecord(new List<CReservationByRespondPredetermineDTO>
                                    {
                                        new CReservationByRespondPredetermineDTO()
                                        {
                                            // Created is the client's current time, not a server
                                            // value. An earnest that does not parse as decimal is
                                            // printed as 0.
                                            Created = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                            SeatName = resultDTO.SeatNo,
                                            Mark = resultDTO.Mark,
                                            Mobile = resultDTO.Mobile,
                                            Name = resultDTO.Name,
                                            Number = resultDTO.Number,
                                            OnTime = resultDTO.OnTime,
                                            Use = resultDTO.Use ,
                                            Earnest =  Decimal.TryParse(resultDTO.Earnest, out decimal earnest) ? earnest : 0m
                                        }
                                    });
                                }
                            }

                            // Resets the form, including IsPreOrderGoods, so the next booking
                            // starts from defaults.
                            ClearPage();
                        }
                        else
                        {
                            //如果需要验证权限，则处理权限验证信息
                            if (msg == "没有权限")
                            {
                                // The permission reply's data is read as string pairs. A missing
                                // "alias" key throws KeyNotFoundException, which ends in the
                                // subscription's error handler.
                                Dictionary<string, string> jsoninfo = JsonConvert.DeserializeObject<Dictionary<string, string>>(resultObject["data"].ToString());
                                if (jsoninfo == null)
                                {
                                    HttpBaseHelper.Instance.ShowMessage("权限数据有误", "提示");
                                    return;
                                }
                                string alias = jsoninfo["alias"];

                                // A new login view model is created for each refusal, so
                                // Evt_Refresh handlers attached to earlier ones stay with those
                                // objects.
                                UserLoginViewModel = new UserLoginViewModel { EatingName = "开台验证权限", Alias = alias };
                                //赋值给strSaveParam,权限验证通过后刷新时使用
                                strSaveParam = strParam;
                                PredetermineDTO = resultDTO;
                                // After a successful login, RefreshDatas replays strSaveParam; the
                                // form is left untouched until then.
                                UserLoginViewModel.Evt_Refresh += RefreshDatas;

                                UserLoginViewModel.IsShowCreatOrderWindow = true;
                                return;
                            }
                            else
                            {
                                //预订失败提示：
                                string errorInfo = string.Format("预订失败：{0}", msg);
                                //提示错误
                                HttpBaseHelper.Instance.ShowMessage(errorInfo, "错误提示");
                            }
                        }
                    }).Subscribe(prop =>
                    {
                        // Observable.Start emits one value when the action finishes, including
                        // after any early return, so this clears the indicator for every
                        // non-throwing path.
                        IsShowWaiting = false;
                    }, ex =>
                    {
                        IsShowWaiting = false;
                        SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                    });
            }


        }

        private void RefreshDatas()
        {
            // Replays the exact JSON that was refused, with no new validation or clash check, so
            // form edits made meanwhile are not sent.
            JObject resultObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnPlanSeatClick, strSaveParam, 0);

            string msg;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(resultObject, out msg))
            {
                HttpBaseHelper.Instance.ShowMessage("预订成功", "消息提示");
                eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowPredetermineRecord"));
                // Unlike SubmitMethod, this path prints without consulting PrintPreOrder or
                // IsPreOrderGoods whenever a stored request exists.
                if (PredetermineDTO != null)
                {
                    PrintManager.Instance.PrintPredetermineRecord(new List<CReservationByRespondPredetermineDTO>
                                   {
                                       new CReservationByRespondPredetermineDTO()
                                       {
                                           Created = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                           SeatName = PredetermineDTO.SeatNo,
                                           Mark = PredetermineDTO.Mark,
                                           Mobile = PredetermineDTO.Mobile,
                                           Name = PredetermineDTO.Name,
                                           Number = PredetermineDTO.Number,
                                           OnTime = PredetermineDTO.OnTime,
                                           Use = PredetermineDTO.Use,
                                           Earnest =  Decimal.TryParse(PredetermineDTO.Earnest, out decimal earnest) ? earnest : 0m
                                       }
                                   });
                }
                // Clears PredetermineDTO too, so a second refresh would post again but not print.
                ClearPage();
            }
            else
            {
                //预订失败提示：
                string errorInfo = string.Format("预订失败：{0}", msg);
                //提示错误
                HttpBaseHelper.Instance.ShowMessage(errorInfo, "错误提示");
            }
        }

        /// <summary>
        /// Replaces the whole form object, which also drops the seat. PhoneNumber is set first, so
        /// its setter writes the empty mobile into the old form object just before it is replaced.
        /// </summary>
        private void ClearPage()
        {
            PredetermineDTO = null;
            PhoneNumber = string.Empty;
            RequestPredetermineDTOViewModel = new RequestPredetermineDTOViewModel();

            RequestPredetermineDTOViewModel.Earnest = "0";

            //赋值日期和时间
            RequestPredetermineDTOViewModel.OnTime = DateTime.Now.ToString("yyyy-MM-dd");
            // Same slot rule as the constructor: after 12:59 the default is 19:00, otherwise
            // 12:00.
            RequestPredetermineDTOViewModel.DetailedTime = DateTime.Now.Hour > 12 ? "19:00:00" : "12:00:00";
            IsPreOrderGoods = false;
        }
        //预定的数据
        public RequestPredetermineDTOViewModel RequestPredetermineDTOViewModel
        {
            get
            {
                return _requestPredetermineDTOViewModel;
            }
            set
            {
                // The replacement goes through SetProperty with the property name so bindings
                // follow the new instance after ClearPage.
                base.SetProperty(ref _requestPredetermineDTOViewModel, value, "RequestPredetermineDTOViewModel");
            }
        }

        /// <summary>  
        /// 权限验证登录ViewModel
        /// </summary>
        public UserLoginViewModel UserLoginViewModel
        {
            get
            {
                return userLoginViewModel;
            }
            set
            {
                base.SetProperty(ref userLoginViewModel, value, "UserLoginViewModel");
            }
        }
        private string _phoneNumber;
        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }
            set
            {
                // The setter always raises change notification and copies the value into the
                // form's Mobile, even when it is unchanged.
                _phoneNumber = value;
                this.RaisePropertyChangedEvent("PhoneNumber");

                //赋值给RequestPredetermineDTOViewModel
                RequestPredetermineDTOViewModel.Mobile = _phoneNumber;
                // Only a value of exactly 11 characters starts a lookup. The lookup runs in
                // Observable.Start without awaiting, so the name can arrive after later edits.
                if (_phoneNumber.Length == 11)
                {
                    Observable.Start(()=>
                    {
                        SearchMemberByNum(_phoneNumber);
                    });
                }
            }
        }

        private bool _IsPreOrderGoods;
        public bool IsPreOrderGoods
        {
            get
            {
                return _IsPreOrderGoods;
            }
            set
            {
                // Set from the view and read after a successful submit; ClearPage resets it to
                // false.
                _IsPreOrderGoods = value;
                this.RaisePropertyChangedEvent("IsPreOrderGoods");
            }
        }
        /// <summary>
        /// 用手机号查会员信息
        /// </summary>
        /// <param name="phoneNumber"></param>
        private void SearchMemberByNum(string phoneNumber)
        {
            // The phone number is sent as the sid parameter to the member search path under
            // UrlBasePath.
            string Param = string.Format("sid={0}", phoneNumber);
            var Path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenMember/searchBySid");

            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(Path, Param, 0);
            // A found member fills Name. Any other reply, or no reply, clears Name, so looking up
            // an unknown number erases a name typed earlier or supplied by an incoming call.
            if (result != null && (bool)result["result"] == true)
            {
                this.RequestPredetermineDTOViewModel.Name = (string)result["data"]["name"];

            }
            else
            {
                this.RequestPredetermineDTOViewModel.Name = string.Empty;
            }
        }
    }
}
