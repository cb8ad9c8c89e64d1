/*
 * Backs the brief hand-over statistics view. The user picks a date and time range, the range is
 * checked, and a summary is fetched from the server and mapped onto
 * RespondHandOverTodayStatisticsInitDTOViewModel; from there the user can print or open the detail
 * view. A successful query stores its range in _localStartTime and _localEndTime, and both
 * printing and the detail request build their time parameters from those fields through
 * GetTimeParams. Before any query those fields are null, so GetTimeParams falls back to the
 * view-model dates, which the constructor sets to today from 00:00:00 to 23:59:59.
 */
using LorveZo.DataTransportObject.HandOver;
using DtoMapDtoModel;
using LorveZo.Tool.JsonConvertTool;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.WpfClient.Transport.ClientService;
using Json = Newtonsoft.Json;

namespace WpfClient.Modules.HandOver.ViewModule
{
    [Export]
    public class HandOverTodayStatisticsInitViewModel : ScViewModelBase
    {
        public bool EnableSave
        {
            get { return _EnableSave; }
            set { _EnableSave = value; RaisePropertyChangedEvent("EnableSave"); }
        }
        bool _EnableSave = false;
        /// <summary>
        /// Holds the range of the last query that passed TimeCheck; it stays null until then, which
        /// makes GetTimeParams use the view-model dates instead.
        /// </summary>
        private string _localStartTime;
        private string _localEndTime;
        private readonly IEventAggregator _eventAggregator;
        [ImportingConstructor]
        public HandOverTodayStatisticsInitViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            _eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
           
            // The default range covers the whole current day, so a request made before the user
            // changes anything asks for today.
            RequestHandOverTodayStatisticsPrintDTOViewModel = new RequestHandOverTodayStatisticsPrintDTOViewModel();
            RespondHandOverTodayStatisticsInitDTOViewModel = new RespondHandOverTodayStatisticsInitDTOViewModel();
            RespondHandOverTodayStatisticsInitDTOViewModel.StartDate = DateTime.Now.Date.ToString("yyyy-MM-dd");
            RespondHandOverTodayStatisticsInitDTOViewModel.StartTime = "00:00:00";
            RespondHandOverTodayStatisticsInitDTOViewModel.EndDate = DateTime.Now.Date.ToString("yyyy-MM-dd");
            RespondHandOverTodayStatisticsInitDTOViewModel.EndTime = "23:59:59";
            ShowInfoCommand = new RelayCommand(DoShowInfoCommand);
            PrintCommand = new RelayCommand(DoPrintCommand);
            QueryPeriodCommand = new RelayCommand(DoQueryPeriodCommand);
        }
        public RespondHandOverTodayStatisticsInitDTOViewModel RespondHandOverTodayStatisticsInitDTOViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// 打印时的请求模型
        /// </summary>
        public RequestHandOverTodayStatisticsPrintDTOViewModel RequestHandOverTodayStatisticsPrintDTOViewModel
        {
            get;
            set;
        }


        /// <summary>
        /// 显示详细页面
        /// </summary>
        public ICommand ShowInfoCommand { get; set; }
        /// <summary>
        /// 打印
        /// </summary>
        public ICommand PrintCommand { get; set; }

        /// <summary>
        /// 查询时间
        /// </summary>
        public ICommand QueryPeriodCommand { get; set; }
        /// <summary>
        /// 查询
        /// </summary>
        private void DoQueryPeriodCommand()
        {
            string startTime, endTime;
            // TimeCheck has already shown the user why the range is invalid, so the query stops
            // here and the stored range stays as it was.
            if (!TimeCheck(out startTime, out endTime))
                return;
            _localStartTime = startTime;
            _localEndTime = endTime;
            GetInitDatas(startTime, endTime);
        }
        /// <summary>
        /// Validates the range held in the view model and, on success, returns it as "date time"
        /// strings; each failure shows its own message and returns false with both outputs left
        /// empty.
        /// </summary>
        private bool TimeCheck(out string start_time, out string end_time)
        {
            start_time = "";
            end_time = "";
            if (RespondHandOverTodayStatisticsInitDTOViewModel == null || RespondHandOverTodayStatisticsInitDTOViewModel.StartDate == null || RespondHandOverTodayStatisticsInitDTOViewModel.EndDate == null)
            {
                return false;
            }
            // A date field can hold a date followed by a time. Only the part before the first
            // space is kept and written back, so the separate time fields supply the time; for
            // example, "<date> 0:00:00" is cut to "<date>".
            if (RespondHandOverTodayStatisticsInitDTOViewModel.StartDate.Contains(" "))
            {
                int index = RespondHandOverTodayStatisticsInitDTOViewModel.StartDate.IndexOf(" ");
                if (!(index < 0))
                    RespondHandOverTodayStatisticsInitDTOViewModel.StartDate = RespondHandOverTodayStatisticsInitDTOViewModel.StartDate.Substring(0, index);
            }
            if (RespondHandOverTodayStatisticsInitDTOViewModel.EndDate.Contains(" "))
            {
                int index = RespondHandOverTodayStatisticsInitDTOViewModel.EndDate.IndexOf(" ");
                if (!(index < 0))
                    RespondHandOverTodayStatisticsInitDTOViewModel.EndDate = RespondHandOverTodayStatisticsInitDTOViewModel.EndDate.Substring(0, index);
            }
            var startStr = RespondHandOverTodayStatisticsInitDTOViewModel.StartDate + " " + RespondHandOverTodayStatisticsInitDTOViewModel.StartTime;
            var endStr = RespondHandOverTodayStatisticsInitDTOViewModel.EndDate + " " + RespondHandOverTodayStatisticsInitDTOViewModel.EndTime;
            DateTime startTime;
            DateTime endTime;
            if (!DateTime.TryParse(startStr, out startTime))
            {
                HttpBaseHelper.Instance.ShowMessage("开始时间错误", "温馨提示");
                return false;
            }
            if (!DateTime.TryParse(endStr, out endTime))
            {
                HttpBaseHelper.Instance.ShowMessage("结束时间错误", "温馨提示");
                return false;
            }
            // TimeSpan.Days truncates toward zero, so only a time a full day or more after now is
            // refused. For example, at 10:00 an end of 23:59:59 today is 13 h 59 min ahead, Days
            // is 0, and the check passes, which lets the default whole-day range through.
            if ((startTime - DateTime.Now).Days > 0)
            {
                HttpBaseHelper.Instance.ShowMessage("开始日期只能小于等于当前日期", "温馨提示");
                return false;

            }
            if ((endTime - DateTime.Now).Days > 0)
            {
                HttpBaseHelper.Instance.ShowMessage("结束日期只能小于等于当前日期", "温馨提示");
                return false;
            }
            // Equal start and end times are refused, so the range must be non-empty.
            if (startTime >= endTime)
            {
                HttpBaseHelper.Instance.ShowMessage("开始时间只能小于结束时间", "温馨提示");
                return false;
            }
            // The returned strings are the joined inputs as entered; GetTimeParams normalizes them
            // later.
            start_time = startStr;
            end_time = endStr;
            return true;
        }
        /// <summary>
        /// 点击打印按钮onhandoverprintclick
        /// </summary>
        private void DoPrintCommand()
        {
            PrintForSer();
        }

        /// <summary>
        /// The parameter message goes out before the navigation message, so the detail view model's
        /// load handler receives the current range.
        /// </summary>
        private void DoShowInfoCommand()
        {
            string handOverParams = GetTimeParams(_localStartTime, _localEndTime);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("HandOverTodayDetailEvent") { MessageData = handOverParams });
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowHandOverTodayStatisticsInfoUI"));
        }

        /// <summary>
        /// 初始化UI加载请求数据
        /// onhandoveronshowprewquery
        /// </summary>
        public void GetInitDatas(string start_time = "", string end_time = "")
        {
            // Empty arguments, which are the defaults, make GetTimeParams build the range from the
            // view-model dates.
            string handOverParams = GetTimeParams(start_time, end_time);
            Func<Json.Linq.JObject> func = () => HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenHandOverTodayOnSurveyClick, handOverParams, 0);
            // BeginInvoke on the delegate runs the synchronous request on a pool thread, so the
            // caller returns at once and the callback below handles the reply off the UI thread.
            func.BeginInvoke(ar =>
            {
                var jResult = func.EndInvoke(ar);
                RespondHandOverTodayStatisticsInitDTO jdResult;
                string msg;
                if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondHandOverTodayStatisticsInitDTO>(jResult, out jdResult, out msg))
                {
                    // The range is copied out before mapping and written back after it, so
                    // whatever the reply maps onto these four fields, the user's query inputs
                    // remain.
                    var startTime = RespondHandOverTodayStatisticsInitDTOViewModel.StartDate;
                    var startSecond = RespondHandOverTodayStatisticsInitDTOViewModel.StartTime;
                    var endTime = RespondHandOverTodayStatisticsInitDTOViewModel.EndDate;
                    var endSecond = RespondHandOverTodayStatisticsInitDTOViewModel.EndTime;

                    // Mapping runs on the UI dispatcher, and Invoke blocks until it completes, so
                    // the restore below runs after it.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => DtoAndViewModelMapper.MapDTOToViewModel(RespondHandOverTodayStatisticsInitDTOViewModel, jdResult)));
                    RespondHandOverTodayStatisticsInitDTOViewModel.StartDate = startTime;
                    RespondHandOverTodayStatisticsInitDTOViewModel.StartTime = startSecond;
                    RespondHandOverTodayStatisticsInitDTOViewModel.EndDate = endTime;
                    RespondHandOverTodayStatisticsInitDTOViewModel.EndTime = endSecond;
                }
                else
                {
                    // The error text includes the parameter string, so the logged failure shows
                    // which range was requested.
                    var str = string.Format("获取今日统计概要信息失败：{0},param:{1}", msg, handOverParams);
                    SysLogsManager.Instance.AddError(str);
                    ShowMessageBox(str, "错误提示");

                }

            }, null);
        }
        /// <summary>
        /// Builds "start_time=…&amp;end_time=…" from the given strings. An empty value is filled
        /// from the view-model date and time; when those are empty too, it is filled from today's
        /// bounds, which are also written back to the view model.
        /// </summary>
        private string GetTimeParams(string start_time, string end_time)
        {
            string param;
            if (string.IsNullOrEmpty(start_time))
            {
                if (!string.IsNullOrEmpty(RespondHandOverTodayStatisticsInitDTOViewModel.StartDate)
                    && !string.IsNullOrEmpty(RespondHandOverTodayStatisticsInitDTOViewModel.StartTime))
                {
                    start_time = RespondHandOverTodayStatisticsInitDTOViewModel.StartDate + " " + RespondHandOverTodayStatisticsInitDTOViewModel.StartTime;
                }
                else
                {
                    start_time = DateTime.Now.Date.ToString("yyyy-MM-dd") + " " + "00:00:00";
                    RespondHandOverTodayStatisticsInitDTOViewModel.StartDate = DateTime.Now.Date.ToString("yyyy-MM-dd");
                    RespondHandOverTodayStatisticsInitDTOViewModel.StartTime = "00:00:00";
                }
            }
            if (string.IsNullOrEmpty(end_time))
            {
                if (!string.IsNullOrEmpty(RespondHandOverTodayStatisticsInitDTOViewModel.EndDate)
                    && !string.IsNullOrEmpty(RespondHandOverTodayStatisticsInitDTOViewModel.EndTime))
                {
                    end_time = RespondHandOverTodayStatisticsInitDTOViewModel.EndDate + " " + RespondHandOverTodayStatisticsInitDTOViewModel.EndTime;
                }
                else
                {
                    end_time = DateTime.Now.Date.ToString("yyyy-MM-dd") + " " + "23:59:59";
                    RespondHandOverTodayStatisticsInitDTOViewModel.EndDate = DateTime.Now.Date.ToString("yyyy-MM-dd");
                    RespondHandOverTodayStatisticsInitDTOViewModel.EndTime = "23:59:59";
                }
            }
            try
            {
                // Reformatting gives a fixed layout; for example, a time entered as "8:00" comes
                // out as "08:00:00". If a value does not parse, the error is logged and the
                // strings go out as they stand at that point, so the start may already be
                // reformatted while the end is not.
                start_time = DateTime.Parse(start_time).ToString("yyyy-MM-dd HH:mm:ss");
                end_time = DateTime.Parse(end_time).ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch (Exception e)
            {
                SystemValue.RecordAlertInfoLog(e.StackTrace, e.Message);
                SysLogsManager.Instance.AddLogs(string.Format("交接班获取时间失败：GetTimeParams()：start_time:{0},end_time:{1}", start_time, end_time));
            }
            param = string.Format("start_time={0}&end_time={1}", start_time, end_time);
            return param;
        }
        private void PrintForSer()
        {
            var requestTransferDto = new RequestHandOverTodayStatisticsPrintDTO();
            // Unlike the detail view's print, the section flags come from
            // RequestHandOverTodayStatisticsPrintDTOViewModel, so the view model's flag values
            // decide what is printed.
            DtoAndViewModelMapper.MapViewModelToDTO(RequestHandOverTodayStatisticsPrintDTOViewModel, requestTransferDto);
            var jsonString = SingleJsonConvertHelper.Instance.ConvertToString<RequestHandOverTodayStatisticsPrintDTO>(requestTransferDto);
            // Uses the last validated range, or the view-model dates when no query has run yet.
            jsonString += string.Format("&{0}", GetTimeParams(_localStartTime, _localEndTime));
            var jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenHandOverTodayOnPrintClick, jsonString, 0);
            string msg;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(jResult, out msg))
            {
                // On success, an InvokePrintEvent with true is published before the confirmation
                // message.
                _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                ShowMessageBox("打印成功", "消息提示");
            }
            else
            {
                var errorMsg = string.Format("打印请求失败：{0}", msg);
                ShowMessageBox(errorMsg, "错误提示");
            }
        }
    }
}
