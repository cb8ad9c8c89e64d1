/*
 * Backs the hand-over summary view: it loads shift figures from the server, lets the user edit two
 * money amounts with an on-screen keypad, and submits the hand-over. The HandOverOutLineUCInit
 * message runs LoadInitDatas, which fills RespondHandOverOutLineDTOViewModel and seeds the
 * editable amounts in RequestHandOverOutLineDTOViewModel. TextBox1Command and TextBox2Command set
 * enum_InputType, and the keypad commands then edit SubmitMoney or RemainMoney. LoadPrintData
 * stores print flags on the request model, and DoPreparePrintCommand later sends them.
 * DoConfirmHandOverCommand posts the request model, and its callback marks this device as logged
 * out and asks for an application restart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.HandOver;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.Client;
using WpfClient.Modules.CommonWindow.View;

namespace WpfClient.Modules.HandOver.ViewModule
{
    [Export]
    public class HandOverOutLineViewModel : ScViewModelBase
    {
        [ImportingConstructor]
        public HandOverOutLineViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            // Both keypads start hidden, and keypad input goes to SubmitMoney until a text box
            // command changes the target.
            IsShowNumberKeyboard1 = false;
            IsShowNumberKeyboard2 = false;
            enum_InputType = EnumInputType.Type1;

            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            RespondHandOverOutLineDTOViewModel = new RespondHandOverOutLineDTOViewModel();
            RequestHandOverOutLineDTOViewModel = new RequestHandOverOutLineDTOViewModel();

            OpenInformationCommand = new RelayCommand(DoOpenInformationCommand);

            InputNumberCommand = new RelayCommand(DoInputNumberCommand);
            BackNumberCommand = new RelayCommand(DoBackNumberCommand);
            ClearNumberCommand = new RelayCommand(DoClearNumberCommand);

            UnFocusableChangedommand = new RelayCommand(DoUnFocusableChangedommand);

            ConfirmHandOverCommand = new RelayCommand(DoConfirmHandOverCommand);
            PreparePrintCommand = new RelayCommand(DoPreparePrintCommand);


            TextBox1Command = new RelayCommand(DoTextBox1Command);
            TextBox2Command = new RelayCommand(DoTextBox2Command);

            // Data loads when the HandOverOutLineUCInit message arrives, not when the object is
            // constructed.
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("HandOverOutLineUCInit", HandOverOutLineUCInit, true);
        }

        #region 字段属性

        public bool IsShowNumberKeyboard1
        {
            get { return isShowNumberKeyboard1; }
            set
            {
                isShowNumberKeyboard1 = value;
                RaisePropertyChangedEvent("IsShowNumberKeyboard1");
            }
        }

        public bool IsShowNumberKeyboard2
        {
            get { return isShowNumberKeyboard2; }
            set
            {
                isShowNumberKeyboard2 = value;
                RaisePropertyChangedEvent("IsShowNumberKeyboard2");
            }
        }

        public RespondHandOverOutLineDTOViewModel RespondHandOverOutLineDTOViewModel { get; set; }
        public RequestHandOverOutLineDTOViewModel RequestHandOverOutLineDTOViewModel { get; set; }
        public ICommand OpenInformationCommand { get; set; }
        public ICommand InputNumberCommand { get; set; }
        public ICommand BackNumberCommand { get; set; }
        public ICommand ClearNumberCommand { get; set; }
        public ICommand UnFocusableChangedommand { get; set; }
        public ICommand ConfirmHandOverCommand { get; set; }
        public ICommand PreparePrintCommand { get; set; }
        public ICommand TextBox1Command { get; set; }   
        public ICommand TextBox2Command { get; set; }


        private bool isShowNumberKeyboard1;
        private bool isShowNumberKeyboard2;

        private IEventAggregator eventAggregator;
        #endregion

        /// <summary>
        /// Picks which request field the keypad edits: Type1 is SubmitMoney and Type2 is
        /// RemainMoney.
        /// </summary>
        enum EnumInputType
        {
            Type1, Type2
        }

        private EnumInputType enum_InputType;

        /// <summary>
        /// Decimal copy of the submitted cash. It is set only in LoadInitDatas, from the server's
        /// cash value.
        /// </summary>
        public decimal CurrentSubmitCash { get; set; }

        private void DoTextBox2Command()
        {
            enum_InputType = EnumInputType.Type2;
        }

        private void DoTextBox1Command()
        {
            enum_InputType = EnumInputType.Type1;
        }

        private void HandOverOutLineUCInit(WpfClientMessageEventArg arg)
        {
            LoadInitDatas();
        }

        private void DoPreparePrintCommand()
        {
            // Copies only the print-flag fields of the request model. With a flag set to 1 the
            // section is printed, and with 0 it is not.
            RequestHandOverPreparePrintDTO model = new RequestHandOverPreparePrintDTO()
            {
                Confluence = RequestHandOverOutLineDTOViewModel.Confluence,
                Debt = RequestHandOverOutLineDTOViewModel.Debt,
                Deposit = RequestHandOverOutLineDTOViewModel.Deposit,
                FrontBusiness = RequestHandOverOutLineDTOViewModel.FrontBusiness,
                MemberRecharge = RequestHandOverOutLineDTOViewModel.MemberRecharge,
                Nonoperating = RequestHandOverOutLineDTOViewModel.Nonoperating,
                Refund = RequestHandOverOutLineDTOViewModel.Refund,
                Wrap = RequestHandOverOutLineDTOViewModel.Wrap,
                GoodsInduce = RequestHandOverOutLineDTOViewModel.GoodsInduce
            };
            string param = SingleJsonConvertHelper.Instance.ConvertToString(model);

            // Synchronous request, so the calling thread waits for the server reply before any
            // message box appears.
            JObject resultJobj = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenHandOverOnPrintViewClick, param);
            string msg;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(resultJobj, out msg))
            {
                // The print event is published only after the server accepts the pre-print. The
                // message box then reports the result.
                eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                this.ShowMessageBox("预打印成功", "消息提示");
            }
            else
            {
                msg = string.Format("预打印失败：{0}", msg);
                this.ShowMessageBox(msg, "错误提示");
            }
        }

        /// <summary>
        /// 确认交班
        /// </summary>
        private void DoConfirmHandOverCommand()
        {
            // Answering No cancels before any network or server work starts.
            if (messageBoxService.Show("交班后将重启系统，确认交班吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;

            //判断网络环境
            bool ConnectWorkManResult = WorkerManClient.Instance.ConnectToWorkMan();
            // A failed connection check does not stop the hand-over. The user gets a second Yes/No
            // prompt about the missing member-recharge figures.
            if (!ConnectWorkManResult)
            {
                if (messageBoxService.Show("当前网络异常，无法获取会员充值信息，若继续交班，仅会影响打印小票上的会员充值统计。继续交班吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }
            }
         
            #region 过滤并发操作

            // The waiting overlay blocks further input while the request runs. The 5-minute check
            // below uses it as its "still pending" flag.
            IsShowWaiting = true; Message = "正在交班中，交班成功后需要重新登陆...";

            #endregion


            // The body runs on a background scheduler so the UI thread is not blocked by the seat
            // reset and the request set-up.
            Observable.Start(() =>
            {
                /*在交班时清除所有的联台数据*/
                HandOver.Model.HandOverService.ResetCombineSeatsNum();

                // Maps the current view-model values, including the amounts typed on the keypad,
                // into the DTO that is sent.
                RequestHandOverOutLineDTO param = new RequestHandOverOutLineDTO();
                DtoAndViewModelMapper.MapViewModelToDTO(RequestHandOverOutLineDTOViewModel, param);
                string jsonParam = SingleJsonConvertHelper.Instance.ConvertToStringForObject(param);

                // Asynchronous post; the result comes back through ConfirmHandOverCallback.
                HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenHandOverOnHandOverSubmitClick, jsonParam, ConfirmHandOverCallback);

            })
            .Delay(TimeSpan.FromMinutes(5)).Subscribe(p =>
            {
                // Runs 5 minutes after the body finishes. If neither callback path has cleared
                // IsShowWaiting by then, the overlay is removed and the user is asked to submit
                // again.
                if (IsShowWaiting)
                {
                    IsShowWaiting = false; this.ShowMessageBox("交班失败：请再次提交。", "错误提示");
                }
            });
        }

        /// <summary>
        /// 交班回调
        /// </summary>
        /// <param name="resultJobj"></param>
        private void ConfirmHandOverCallback(JObject resultJobj)
        {
            // The reply's "result" field is cast straight to bool. A false value takes the failure
            // branch and shows the reply's "msg" text.
            if ((bool)resultJobj["result"])
            {
                // The print event, the status text and the database update run on a background
                // scheduler. The restart follows 10 seconds after they finish.
                Observable.Start(() =>
                {
                    eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                    Message = "交班成功，重启系统中...";

                    // Marks every user row bound to this device's configured GUID as logged out,
                    // so the user must log in again after the restart.
                    string sql = "update user set is_login=0 where device_sid=@device_sid;";
                    LorveZo.Tool.Common.MySqlHelper.ExecuteNonQuery(sql, new MySqlParameter[] { new MySqlParameter("@device_sid", ConfigManager.Instance.Config.GUID) });
                })
                .Delay(TimeSpan.FromSeconds(10)).Subscribe(p =>
                {
                    // Clears the overlay before the restart request, which also stops the 5-minute
                    // timeout from reporting a failure.
                    IsShowWaiting = false;
                    eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("RestartApplication"));
                });
            }
            else
            {
                // Clears the overlay on failure, so the user can retry and the 5-minute timeout
                // stays silent.
                IsShowWaiting = false;
                this.ShowMessageBox(string.Format("交班失败：{0}", resultJobj["msg"]), "错误提示");
            }
        }

        private void DoUnFocusableChangedommand(object obj)
        {
            // The command parameter tells which keypad lost focus: "1" hides keypad 1 and "2"
            // hides keypad 2. A null or any other value is ignored.
            if (obj != null)
            {
                string str = obj.ToString();
                if (str == "1")
                {
                    this.IsShowNumberKeyboard1 = false;
                }
                else if (str == "2")
                {
                    this.IsShowNumberKeyboard2 = false;
                }
            }
        }

        private void DoBackNumberCommand()
        {
            // Removes the last character of the active field; for example "123" becomes "12". A
            // null or empty field is left as it is.
            if (enum_InputType == EnumInputType.Type1)
            {
                if(!string.IsNullOrEmpty(RequestHandOverOutLineDTOViewModel.SubmitMoney))
                    RequestHandOverOutLineDTOViewModel.SubmitMoney = RequestHandOverOutLineDTOViewModel.SubmitMoney.Remove(RequestHandOverOutLineDTOViewModel.SubmitMoney.Length - 1, 1);
            }
            else if (enum_InputType == EnumInputType.Type2)
            {
                if (!string.IsNullOrEmpty(RequestHandOverOutLineDTOViewModel.RemainMoney))
                    RequestHandOverOutLineDTOViewModel.RemainMoney = RequestHandOverOutLineDTOViewModel.RemainMoney.Remove(RequestHandOverOutLineDTOViewModel.RemainMoney.Length - 1, 1);
            }

        }

        private void DoClearNumberCommand()
        {
            // Clears only the field chosen by enum_InputType; the other amount is kept.
            if (enum_InputType == EnumInputType.Type1)
            {
                RequestHandOverOutLineDTOViewModel.SubmitMoney = "";
            }
            else if (enum_InputType == EnumInputType.Type2)
            {
                RequestHandOverOutLineDTOViewModel.RemainMoney = "";
            }
        }

        private void DoInputNumberCommand(object number)
        {
            // Appends the key's text to the active field; for example SubmitMoney "12" plus key
            // "3" gives "123". A null parameter is ignored.
            if (number != null)
            {
                string str = number.ToString();
                if (enum_InputType == EnumInputType.Type1)
                {
                    RequestHandOverOutLineDTOViewModel.SubmitMoney += str;
                }
                else if (enum_InputType == EnumInputType.Type2)
                {
                    RequestHandOverOutLineDTOViewModel.RemainMoney += str;
                }
            }
        }

        private void DoOpenInformationCommand()
        {
            // Sends a snapshot of the current request values to the information view in a
            // ShowInfoUICallback message.
            RequestHandOverOutLineDTO requestHandOverOutLineDTO = new RequestHandOverOutLineDTO();
            DtoAndViewModelMapper.MapViewModelToDTO(RequestHandOverOutLineDTOViewModel, requestHandOverOutLineDTO);
            WpfClientMessageEventArg infoArg = new WpfClientMessageEventArg("ShowInfoUICallback");
            infoArg.MessageData.RequestHandOverOutLineDTOResult = requestHandOverOutLineDTO;
            eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(infoArg);
        }

        public void LoadInitDatas()
        {
            // The request is synchronous, so it is wrapped in a delegate and started with
            // BeginInvoke on a thread-pool thread. The callback then collects the result with
            // EndInvoke.
            Func<JObject> func = () =>
            {
                return HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenHandOverOnSurveyClick, "");
            };

            func.BeginInvoke(ar =>
            {
                var resultJobj = func.EndInvoke(ar);

                RespondHandOverOutLineDTO resultDTO; string msg;

                #region 判断数据

                // On failure the connection to WorkMan is tested first. When it is down, a
                // network-error dialog is shown and the method stops with no error log or message
                // box.
                if (!SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(resultJobj, out resultDTO, out msg))
                {
                    /*初始化时，外联网出现问题时，显示*/
                    bool ConnectWorkManResult = WorkerManClient.Instance.ConnectToWorkMan();
                    if (!ConnectWorkManResult)
                    {
                        // This dialog is shown on the UI thread through the dispatcher.
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            var window = serviceLocator.GetInstance<NetErrorAlert>();
                            window.Row2Info = "交班相关数据，更新延迟…";
                            var result = window.ShowDialog().Value;
                        }));
                        return;
                    }

                    // Reached when the connection test passes but the reply was still rejected.
                    // The raw reply is logged and a message is shown.
                    msg = string.Format("数据获取失败，请稍后再试 {0}{1}", Environment.NewLine, msg);
                    SysLogsManager.Instance.AddError(Convert.ToString(resultJobj), "交班初始化");
                    HttpBaseHelper.Instance.ShowMessage(msg, "错误提示"); return;
                }

                #endregion

                // The view models are bound to the UI, so the mapping and the follow-up steps run
                // on the dispatcher thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    DtoAndViewModelMapper.MapDTOToViewModel(RespondHandOverOutLineDTOViewModel, resultDTO);
                    double cash = 0;
                    if (RespondHandOverOutLineDTOViewModel != null)
                    {
                        // When ElementValue does not parse, cash stays 0 and the first branch is
                        // taken.
                        double.TryParse(RespondHandOverOutLineDTOViewModel.Body.Survey.Items.Cash.ElementValue, out cash);
                        // A non-negative cash figure is submitted in full with nothing remaining;
                        // for example "120.5" gives SubmitMoney "120.5" and RemainMoney "0".
                        if (cash >= 0)
                        {
                            RequestHandOverOutLineDTOViewModel.SubmitMoney = RespondHandOverOutLineDTOViewModel.Body.Survey.Items.Cash.ElementValue;
                            CurrentSubmitCash = decimal.Parse(RequestHandOverOutLineDTOViewModel.SubmitMoney);
                            RequestHandOverOutLineDTOViewModel.RemainMoney = "0";
                        }
                        else
                        {
                            // A negative figure is kept as SubmitMoney, and its absolute value
                            // goes to RemainMoney; for example "-50" gives SubmitMoney "-50",
                            // CurrentSubmitCash -50 and RemainMoney "50".
                            RequestHandOverOutLineDTOViewModel.SubmitMoney = RespondHandOverOutLineDTOViewModel.Body.Survey.Items.Cash.ElementValue;
                            CurrentSubmitCash = decimal.Parse(RequestHandOverOutLineDTOViewModel.SubmitMoney);
                            RequestHandOverOutLineDTOViewModel.RemainMoney = (cash * -1).ToString();
                        }
                    }
                    // Publishes the full response DTO in a SendInitValueByHandOverOutLine message,
                    // so other views get the same initial values.
                    WpfClientMessageEventArg initArg = new WpfClientMessageEventArg("SendInitValueByHandOverOutLine");
                    initArg.MessageData.SendInitValueByHandOverOutLine = resultDTO;
                    eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(initArg);
                }));
            }, null);
        }


        /// <summary>
        /// 获得预打印的数据
        /// </summary>
        public void LoadPrintData()
        {
            // Runs on a task so the synchronous request does not block the caller. The flags are
            // written to the request model from that background thread.
            Task.Factory.StartNew(TaskMethod);
        }

        private void TaskMethod()
        {
            JObject resultJobj = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenHandOverOnSurveyInit, "");
            // A null reply or an empty "data" field ends the method and leaves the flags
            // unchanged.
            if (resultJobj == null) { return; }

            try
            {
                if (resultJobj["data"].ToString() == "") { return; }
                // "data" holds a JSON object whose "print_setting" entry is itself parsed again as
                // a map from name to bool.
                var result1 = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>>(resultJobj["data"].ToString());

                if (result1["print_setting"] == null) { return; }
                if (result1["print_setting"].ToString() == "") { return; }
                var print_setting = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, bool>>(result1["print_setting"].ToString());
                // Creates the request model if it is missing, so the flags have an object to land
                // on.
                if (RequestHandOverOutLineDTOViewModel == null)
                {
                    RequestHandOverOutLineDTOViewModel = new RequestHandOverOutLineDTOViewModel();
                }
                // Each recognised key becomes 1 for true and 0 for false on the matching request
                // field. Keys not listed here, and fields with no key in the reply, keep their
                // current values.
                foreach (string key in print_setting.Keys)
                {
                    switch (key)
                    {
                        case "confluence":
                            RequestHandOverOutLineDTOViewModel.Confluence = print_setting[key] == true ? 1 : 0;
                            break;
                        case "debt":
                            RequestHandOverOutLineDTOViewModel.Debt = print_setting[key] == true ? 1 : 0;
                            break;
                        case "deposit":
                            RequestHandOverOutLineDTOViewModel.Deposit = print_setting[key] == true ? 1 : 0;
                            break;
                        case "front_business":
                            RequestHandOverOutLineDTOViewModel.FrontBusiness = print_setting[key] == true ? 1 : 0;
                            break;
                        case "member_recharge":
                            RequestHandOverOutLineDTOViewModel.MemberRecharge = print_setting[key] == true ? 1 : 0;
                            break;
                        case "nonoperating":
                            RequestHandOverOutLineDTOViewModel.Nonoperating = print_setting[key] == true ? 1 : 0;
                            break;
                        case "refund":
                            RequestHandOverOutLineDTOViewModel.Refund = print_setting[key] == true ? 1 : 0;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch
            {
            }
        }
    }
}
