/*
 * A shared view model for a queue-number screen: it loads the list of queues from the server,
 * pages through the entries of the selected queue, issues new numbers from an on-screen keypad,
 * and sends per-entry actions such as call, seat, print and skip. The constructor sizes a page
 * from the screen height, builds the commands and asks whether online queueing is on.
 * InitQueueData fetches the queues; SaveSuccessData appends a history entry with ID 0, selects the
 * first entry and calls SearchList, whose callback SearchSuccessData fills and stripes the page.
 * The fields _curentSelectId, _pageIndex and _pageCount are shared by paging and by the refresh
 * that follows most successful actions. After a queue-changing action, the main host publishes
 * QueueChangedEvent locally, and any other machine notifies the server through SubMachineSocket.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using LorveZo.Tool.MefTool;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.ViewTool;
using LorveZo.Tool.Config;
using DtoMapDtoModel;
using LorveZo.DataTransportObject.QueueAreaModel;
using System.Reactive.Linq;
using EventDefine = LorveZo.Tool.MefTool.EventDefine;

namespace WpfClient.Moudlues.QueueAreaMoudlue.ViewModel
{
    /// <summary>
    /// With the Shared creation policy, MEF hands the same instance to every importer, so the
    /// selection, paging and keypad state persist across every view that imports it.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class QueueAreaMainViewModel : ScViewModelBase
    {
        #region Fields
        /// <summary>
        /// Used to publish navigation, print and queue-changed events to other modules.
        /// </summary>
        private readonly IEventAggregator eventAggregator;
        /// <summary>
        /// ID of the queue whose entries are listed. 0 is the history pseudo-entry, which
        /// SearchList maps to the history URL. Most success callbacks reload this queue.
        /// </summary>
        private int _curentSelectId;
        /// <summary>
        /// Holds the queue list (InitDatas) that is shown as selectable entries. SaveSuccessData
        /// fills it.
        /// </summary>
        private RespondQueueAreaByArrangingDTOViewModel _respondQueueAreaByArrangingDTOViewModel;
        /// <summary>
        /// Holds the current page of queue entries (DataItems) and its pageInfo. SearchSuccessData
        /// refills it on each search.
        /// </summary>
        private RequestQueueAreaResultDTOViewModel _requestQueueAreaResultDTOViewModel;
        private string _pageText;
        private string _person;
        private string _phone;
        private System.Windows.Visibility startOnline; //是否开启网上排号
        private System.Windows.Visibility sttopOnline; //是否开启网上排号
        private System.Windows.Visibility showFoodTip;//是否显示订餐提示内容

        private Visibility _ShowHXEInfo; //显示好吃饿提示
        
        private Visibility _showQrcode;// 显示浩兔微信二维码
        #endregion

        #region Prop

        public RespondQueueAreaByArrangingDTOViewModel RespondQueueAreaByArrangingDTOViewModel
        {
            get { return _respondQueueAreaByArrangingDTOViewModel; }
            set
            {
                _respondQueueAreaByArrangingDTOViewModel = value;
                RaisePropertyChangedEvent("RespondQueueAreaByArrangingDTOViewModel");
            }
        }

        public RequestQueueAreaResultDTOViewModel RequestQueueAreaResultDTOViewModel
        {
            get { return _requestQueueAreaResultDTOViewModel; }
            set
            {
                _requestQueueAreaResultDTOViewModel = value;
                RaisePropertyChangedEvent("RequestQueueAreaResultDTOViewModel");
            }
        }

        public string PageText
        {
            get { return _pageText; }
            set
            {
                _pageText = value;
                RaisePropertyChangedEvent("PageText");
            }
        }
        
        public string Person
        {
            get { return _person; }
            set
            {
                _person = value;
                RaisePropertyChangedEvent("Person");
            }
        }

        public string Phone
        {
            get { return _phone; }
            set
            {
                _phone = value;
                RaisePropertyChangedEvent("Phone");
            }
        }

        /// <summary>
        /// Setting StartOnline also sets StopOnline: it becomes Collapsed only when StartOnline is
        /// Visible, and Visible otherwise. Changing StartOnline through this setter keeps the two
        /// bound states opposite.
        /// </summary>
        public System.Windows.Visibility StartOnline
        {
            get
            {
                return startOnline;
            }
            set
            {
                startOnline = value;
                RaisePropertyChangedEvent("StartOnline");

                if (startOnline == Visibility.Visible)
                {
                    StopOnline = Visibility.Collapsed;
                }
                else
                {
                    StopOnline = Visibility.Visible;
                }
            }
        }

        public Visibility StopOnline
        {
            get { return sttopOnline; }
            set
            {
                sttopOnline = value;
                RaisePropertyChangedEvent("StopOnline");
            }
        }
        #endregion
        #region Params
        /// <summary>
        /// Chooses which keypad field DoSetKeyNum edits. 0 ignores keys, 1 edits Person, and any
        /// other value edits Phone. It is set through SetFocus.
        /// </summary>
        private int _focusType = 1;
        /// <summary>
        /// One-based page number. It is reset to 1 when a different queue is searched or when a
        /// search response is empty.
        /// </summary>
        private int _pageIndex = 1;
        private int _pageCount = 1;
        /// <summary>
        /// The value 5 is only an initial value; the constructor replaces it with a count based on
        /// screen height.
        /// </summary>
        private int _pageRowRecord = 5;
        /// <summary>
        /// Remembers the entry passed to DoCallCommand, because SaveCallSuccess receives only the
        /// JSON and must find that entry again.
        /// </summary>
        private int intCallId = 0;
        #endregion
        [ImportingConstructor]
        public QueueAreaMainViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            Person = string.Empty;
            Phone = string.Empty;
            ShowFoodTip = SystemValue.IsShowTipPopup ? Visibility.Visible : Visibility.Collapsed;
            //通过屏幕大小计算一页显示的数量
            int intTemp = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 280 - 80;
            // Rows per page are the primary screen height minus 280 and 80, divided by 70 and
            // floored. Example: a 1080-pixel-high screen gives 720 / 70 = 10.28, so 10 rows. This
            // value becomes the limit parameter in SearchList.
            _pageRowRecord = (int)Math.Floor(intTemp / 70d);

            // InitCommand runs before anything else so the bindings find their commands. GetOnline
            // runs last; it only queues work on the dispatcher, and its callback sets StartOnline
            // later.
            InitCommand();
            // Both view models are created before any request can complete. SaveSuccessData,
            // SearchSuccessData and the command handlers use them without null checks.
            RespondQueueAreaByArrangingDTOViewModel = new RespondQueueAreaByArrangingDTOViewModel();
            RequestQueueAreaResultDTOViewModel = new RequestQueueAreaResultDTOViewModel();

            GetOnline();
        }

        #region Initlizer

        private void InitCommand()
        {
            // Publishes a "GoToTipSite" WpfClientMessageEvent with the command parameter's text as
            // Param. The parameter must be non-null because ToString is called on it.
            LinkToSiteCommand = new RelayCommand((x) =>
            {
                var linkToOrderViewEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
                var linkToOrderView = new EventDefine.WpfClientMessageEventArg("GoToTipSite");
                linkToOrderView.MessageData.Param = x.ToString();
                linkToOrderViewEvent.Publish(linkToOrderView);
            });
            // Only hides the tip popup; no request is sent.
            CloseSiteCommand = new RelayCommand((x) =>
            {
                ShowFoodTip = Visibility.Collapsed;
            });
            //搜索数据
            SearchData = new RelayCommand(DoSearchData);
            //网上排号设置
            SetOnLine = new RelayCommand(DoSetOnLine);
            // Handlers that take an object receive the command parameter, which is an entry or
            // queue ID for most of them and must be numeric text wherever it is passed to
            // int.Parse.
            SetKeyNum = new RelayCommand(DoSetKeyNum);
            DeleteCommand = new RelayCommand(DoDeleteCommand);
            GetNumCommand = new RelayCommand(DoGetNumCommand);
            TurnPageCommand = new RelayCommand(DoTurnPageCommand);
            ShowMoreCommand = new RelayCommand(DoShowMoreCommand);
            CallCommand = new RelayCommand(DoCallCommand);
            OrderCommand = new RelayCommand(DoOrderCommand);
            ExistOrderCommand = new RelayCommand(DoExistOrderCommand);
            PrintCommand = new RelayCommand(DoPrintCommand);
            GuoCommand = new RelayCommand(DoGuoCommand);
        }

        private void GetInitDatas(bool isCallNumberUI)
        {
        }
        #endregion


        /// <summary>
        /// Observable.Start runs ExectQueueData on Rx's default scheduler instead of the calling
        /// thread. SaveSuccessData therefore switches back to the UI dispatcher before touching
        /// bound data.
        /// </summary>
        public void InitQueueData()
        {
            Action action=new Action(ExectQueueData);
            Observable.Start(action);
            
        }
        #region
        private void ExectQueueData()
        {
            // Requests the queue list with no query parameters; SaveSuccessData handles the
            // response.
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenQueue, "", SaveSuccessData);
        }

        /// <summary>
        /// Returns silently on a null response, a missing "result" key, or a failed
        /// CheckAndReturnJsonResult check; in those cases no queue is selected and no list is
        /// loaded.
        /// </summary>
        private void SaveSuccessData(JObject jResult)
        {
            if (jResult == null)
            {
                return;
            }

            JToken resultJToken = jResult["result"];
            if (resultJToken == null)
            {
                return;
            }

            string resultMsg = string.Empty;
            RespondQueueAreaByArrangingDTO _outParam;
            if (!SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondQueueAreaByArrangingDTO>(jResult, out _outParam, out resultMsg))
            {
                return;
            }

            // The bound InitDatas collection is changed inside this BeginInvoke so that the
            // changes run on the UI thread.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                try
                {
                    // A mapping failure is only logged. Execution continues, so the history entry
                    // is still appended and a list is still requested.
                    DtoAndViewModelMapper.MapDTOToViewModel(RespondQueueAreaByArrangingDTOViewModel, _outParam);
                }
                catch (Exception ex)
                {
                    SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                }
                // Appends a pseudo-queue with ID 0. SearchList treats ID 0 as a request for
                // history, and SearchSuccessData marks its rows with isHistory.
                RespondQueueAreaByArrangingDTOViewModel.InitDatas.Add(new RespondQueueAreaByArrangingElementDTOViewModel()
                {
                    ID = 0,
                    Name = "历史记录",
                    NumberRange = "",
                    IsChecked = false
                });

                // Only real queues (ID > 0) are unchecked and have their range wrapped in
                // parentheses, so "1-4" becomes "(1-4)". The history entry keeps its empty range.
                RespondQueueAreaByArrangingDTOViewModel.InitDatas.Where(y => y.ID > 0).ToList().ForEach(x =>
                {
                    x.IsChecked = false;
                    x.NumberRange = "(" + x.NumberRange + ")";
                });
                // InitDatas has at least the entry appended above, so index 0 exists. The first
                // entry becomes checked and current, and its entries are loaded.
                RespondQueueAreaByArrangingDTOViewModel.InitDatas[0].IsChecked = true;
                _curentSelectId = RespondQueueAreaByArrangingDTOViewModel.InitDatas[0].ID;
                //第一个数据
                SearchList(_curentSelectId);
            }));
        }

        /// <summary>
        /// Queues the online-state request at Background priority so it runs after pending UI work.
        /// A null response, or one without "result", leaves StartOnline unchanged.
        /// </summary>
        private void GetOnline()
        {

            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenQueueGetOnline, "", (jResult) =>
                {
                    if (jResult == null)
                    {
                        return;
                    }

                    JToken resultJToken = jResult["result"];
                    if (resultJToken == null)
                    {
                        return;
                    }

                    GetOnlineSuccessData(jResult);
                });
            }));

        }

        /// <summary>
        /// Reads the flag from the raw text of "data": braces and CRLF are stripped, and the text
        /// is split on ':'. Example: {"k": true} gives the pieces "k" and " true", and
        /// Convert.ToBoolean accepts " true". Without a colon the value stays "false"; a second
        /// piece that is not boolean text makes Convert.ToBoolean throw.
        /// </summary>
        private void GetOnlineSuccessData(JObject resultObj)
        {


            string value = "false";
            string[] sArray = resultObj["data"].ToString().Replace("{", "").Replace("}", "").Replace("\r\n", "").Split(':');
            if (sArray.Length > 1)
            {
                value = sArray[1];
            }

            if (Convert.ToBoolean(value))
            {
                StartOnline = Visibility.Visible;
            }
            else
            {
                StartOnline = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// objId is the queue ID and must be integer text. Every other queue is unchecked, and
        /// paging restarts at 1 so the new queue opens on its first page.
        /// </summary>
        private void DoSearchData(object objId)
        {

            RespondQueueAreaByArrangingDTOViewModel.InitDatas.Where(y => y.ID != int.Parse(objId.ToString())).ToList().ForEach(x =>
            {
                x.IsChecked = false;

            });
            _pageIndex = 1;
            SearchList(int.Parse(objId.ToString()));


        }

        /// <summary>
        /// Records id as current before the request, so the paging and refresh paths reuse it. ID 0
        /// uses the history URL and every other ID uses the item URL.
        /// </summary>
        private void SearchList(int id)
        {
            _curentSelectId = id;
            string strUrl = UrlPathInfo.Instance.ScreenQueueItem;
            if (id == 0)
            {
                strUrl = UrlPathInfo.Instance.ScreenQueueHistory;
            }
            // Runs at Send priority. _pageRowRecord and _pageIndex are read when the lambda runs,
            // producing a query such as limit=10&page=2&queue_id=3. On failure the error is logged
            // and SetHaoXiaoErInfo updates the empty-list notice.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
            {
                string param = string.Format("limit={0}&page={1}&queue_id={2}", _pageRowRecord, _pageIndex, id);
                HttpBaseHelper.Instance.GetRequestJObjectAsync(strUrl, param, SearchSuccessData, (ex) =>
                {
                    LorveZo.Tool.TraceManager.SysLogsManager.Instance.AddError(ex, "获取排队信息失败", "");
                    SetHaoXiaoErInfo();
                });
            }));

        }

        /// <summary>
        /// Clears the list and shows "index/1" first, so a rejected or empty response leaves an
        /// empty page. A null response or missing "result" also resets the page index to 1; a
        /// failed check keeps it.
        /// </summary>
        private void SearchSuccessData(JObject resultObj)
        {
            _pageCount = 1;
            RequestQueueAreaResultDTOViewModel.DataItems.Clear();
            PageText = String.Format("{0}/{1}", _pageIndex, _pageCount);
            if (resultObj == null)
            {
                _pageIndex = 1;
                return;
            }

            JToken resultJToken = resultObj["result"];
            if (resultJToken == null)
            {
                _pageIndex = 1;
                return;
            }
            RequestQueueAreaResultDTO _outParam;
            string resultMsg = string.Empty;
            if (!SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RequestQueueAreaResultDTO>(resultObj, out _outParam, out resultMsg))
            {
                return;
            }

            try
            {
                // A mapping exception is logged and processing continues with whatever DataItems
                // now holds.
                DtoAndViewModelMapper.MapDTOToViewModel(RequestQueueAreaResultDTOViewModel, _outParam);
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }

            // The history view is any ID of 0 or less; each row carries this flag so the view can
            // tell history rows apart.
            bool isShowHistory = (_curentSelectId <= 0);
            int intTempRow = 0;
            // Called after mapping so the notice reflects whether the new page has entries.
            SetHaoXiaoErInfo();

            // Rows alternate IntRow 1, 0, 1, 0…, starting with 1 on the first row, and every
            // detail panel starts collapsed.
            RequestQueueAreaResultDTOViewModel.DataItems.ToList().ForEach(X =>
            {
                intTempRow++;
                if (intTempRow % 2 == 0)
                {
                    X.IntRow = 0;
                }
                else
                {
                    X.IntRow = 1;
                }
                X.isDetail = false;
                X.isHistory = isShowHistory;
            });


            // PageCount arrives as text. Unparsable text or 0 becomes 1, so PageText never ends in
            // "/0" and DoTurnPageCommand always has a last page. Example: "3" on page 2 shows
            // "2/3".
            if (!int.TryParse(RequestQueueAreaResultDTOViewModel.pageInfo.PageCount, out _pageCount))
            {
                //转换错误
                _pageCount = 1;
            }

            if (_pageCount == 0)
            {
                _pageCount = 1;
            }

            PageText = String.Format("{0}/{1}", _pageIndex, _pageCount);

        }

        /// <summary>
        /// Sends the set-online request without parameters; SaveSuccess then updates the local
        /// state.
        /// </summary>
        private void DoSetOnLine()
        {
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenQueueSetOnline, "", SaveSuccess);
        }

        /// <summary>
        /// "result" must be present and boolean for the cast. On success the local StartOnline is
        /// flipped rather than re-read from the server, so it relies on the local state matching
        /// the server's before the call.
        /// </summary>
        private void SaveSuccess(JObject resultObj)
        {
            if (!(bool)resultObj["result"])
            {
                HttpBaseHelper.Instance.ShowMessage(resultObj["msg"].ToString(), "错误提示");
                return;
            }
            string msg = string.Empty;
            if (StartOnline == Visibility.Visible)
            {
                StartOnline = Visibility.Collapsed;
                msg = "网上排号已关闭";
            }
            else
            {
                StartOnline = Visibility.Visible;
                msg = "网上排号已开启";
            }

            HttpBaseHelper.Instance.ShowMessage(msg, "提示");
        }

        /// <summary>
        /// Only a No answer aborts; otherwise the delete request is sent.
        /// </summary>
        private void DoDeleteCommand()
        {

            if (new MessageBoxService().Show("是否确定要清空队列？清空后不能恢复！", "提示", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenQueueDel, "", DeleteSuccess);
        }

        /// <summary>
        /// After the server confirms, the current queue is reloaded so the cleared entries
        /// disappear.
        /// </summary>
        private void DeleteSuccess(JObject resultObj)
        {
            if (!(bool)resultObj["result"])
            {
                HttpBaseHelper.Instance.ShowMessage(resultObj["msg"].ToString(), "错误提示");
                return;
            }
            HttpBaseHelper.Instance.ShowMessage("历史记录清空完成", "提示");
            SearchList(_curentSelectId);
        }

        /// <summary>
        /// 设置人数
        /// </summary>
        private void DoSetKeyNum(object param)
        {
            // Keys are applied on the dispatcher. Nothing happens while _focusType is 0 or when
            // the parameter is null.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_focusType == 0)
                {
                    return;
                }
                if (param == null)
                {
                    return;
                }

                string strKey = param.ToString();
                if (_focusType == 1)
                {
                    // Person holds at most 5 characters. At that length only "清除" (clear
                    // everything) and "clear" (remove the last character) still act; "12345"
                    // followed by "6" is ignored.
                    if (Person.Length >= 5 && strKey != "清除" && strKey != "clear")
                    {
                        return;
                    }

                    int intPerson = 0;
                    // Text that no longer parses as an int is discarded before the key is applied.
                    // An empty Person also fails to parse, which is harmless because it is already
                    // empty.
                    if (!int.TryParse(Person, out intPerson))
                    {
                        Person = "";
                    }

                    switch (strKey)
                    {
                        case "清除":
                            Person = "";
                            break;
                        case "clear":
                            if (Person.Length > 1)
                            {
                                Person = Person.Substring(0, Person.Length - 1);
                            }
                            else
                            {
                                Person = "";
                            }
                            break;
                        // A "0" key is ignored while the field is empty, so no leading zero can be
                        // typed: "" stays "", and "2" becomes "20".
                        case "0":
                            if (Person.Trim() != "")
                            {
                                Person += "0";
                            }
                            break;
                        default:
                            Person += strKey;
                            break;
                    }
                }
                else
                {
                    // The phone field follows the same rules with an 11-character cap and long
                    // parsing, so "0" is also never a leading digit.
                    if (Phone.Length >= 11 && strKey != "清除" && strKey != "clear")
                    {
                        return;
                    }
                    long lngPhone = 0;
                    if (!long.TryParse(Phone, out lngPhone))
                    {
                        Phone = "";
                    }

                    switch (strKey)
                    {
                        case "清除":
                            Phone = "";
                            break;
                        case "clear":
                            if (Phone.Length > 1)
                            {
                                Phone = Phone.Substring(0, Phone.Length - 1);
                            }
                            else
                            {
                                Phone = "";
                            }
                            break;
                        case "0":
                            if (Phone.Length <= 11)
                            {
                                if (Phone.Trim() != "")
                                {
                                    Phone += "0";
                                }
                            }
                            break;
                        default:
                            if (Phone.Length > 11) return;
                            Phone += strKey;
                            break;
                    }
                }
            }));

        }

        /// <summary>
        /// Rejects the request before sending it if the user has not paid, Person is empty, or
        /// Person does not parse as an int. An empty phone is sent as "tel=", as in
        /// person_number=4&amp;tel=.
        /// </summary>
        private void DoGetNumCommand()
        {

            if (!SystemValue.IsPayedUser)
            {
                HttpBaseHelper.Instance.ShowMessage("抱歉！排号功能，只对付费用户开放。\r\n如有疑问请联系我们！", "提示");
                return;
            }

            if (Person == "")
            {
                HttpBaseHelper.Instance.ShowMessage("请填写人数", "提示");
                return;
            }

            int intNum = 0;
            if (!int.TryParse(Person, out intNum))
            {
                HttpBaseHelper.Instance.ShowMessage("请填写人数，人数只能为正整数", "提示");
                return;
            }
            string param = string.Format("person_number={0}&tel={1}", intNum, Phone);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenQueueGetNum, param, SavePushItemSuccess);
        }

        //保存提交
        private void SavePushItemSuccess(JObject resultObj)
        {
            // Handles the get-number reply. InvokePrintEvent is published as soon as "result" is
            // true, before the payload is checked, so printing is triggered even if the later
            // check or mapping fails.
            if (!(bool)resultObj["result"])
            {
                HttpBaseHelper.Instance.ShowMessage(resultObj["msg"].ToString(), "错误提示");
                return;
            }
            eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
            //所有返回结果都有正确的情况下显示如下消息
            RespondQueueAreaGetNumResultDTO _outParam;
            string resultMsg = string.Empty;
            if (!SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondQueueAreaGetNumResultDTO>(resultObj, out _outParam, out resultMsg))
            {
                return;
            }

            RespondQueueAreaGetNumResultDTOViewModel info = new RespondQueueAreaGetNumResultDTOViewModel();
            try
            {
                // A mapping exception is logged and ends the handler, so no success message,
                // refresh or notification follows.
                DtoAndViewModelMapper.MapDTOToViewModel(info, _outParam);
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                return;
            }
            HttpBaseHelper.Instance.ShowMessage("取号成功，当前号码是：" + info.dataInfo.callInfo.Index, "提示");

            // When the new number belongs to a queue other than the one listed, the checkmark and
            // _curentSelectId move to that queue, so the refresh below shows the new number.
            if (_curentSelectId != info.queueInfo.queueInfo.ID)
            {
                RespondQueueAreaByArrangingDTOViewModel.InitDatas.Where(X => X.ID == _curentSelectId).ToList().ForEach(Y =>
                {
                    Y.IsChecked = false;
                });

                RespondQueueAreaByArrangingDTOViewModel.InitDatas.Where(X => X.ID == info.queueInfo.queueInfo.ID).ToList().ForEach(Y =>
                {
                    Y.IsChecked = true;
                });

                _curentSelectId = info.queueInfo.queueInfo.ID;
            }

            // Reloads the list and empties both keypad fields, ready for the next customer.
            SearchList(_curentSelectId);
            Person = "";
            Phone = "";

            // The main host raises QueueChangedEvent in-process; any other machine sends
            // "queue_change" to the server through SubMachineSocket. The call, seat and skip
            // handlers notify the same way.
            if (!SystemValue.IsMainHost)
            {
                MiviDor.Client.SubMachineSocket.Instance.NoticeServe("queue_change");
            }
            else
            {
                eventAggregator.GetEvent<QueueChangedEvent>().Publish(true);
            }
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="objParam"></param>
        private void DoTurnPageCommand(object objParam)
        {
            // A "+" parameter moves forward unless the page is the last one; any other parameter
            // moves back unless the page is 1. Example: at 2/3, "+" loads page 3, and another "+"
            // does nothing. _pageCount comes from the last SearchSuccessData.
            if (objParam.ToString() == "+")
            {
                if (_pageIndex == _pageCount)
                {
                    return;
                }
                _pageIndex = _pageIndex + 1;
            }
            else
            {
                if (_pageIndex == 1)
                {
                    return;
                }
                _pageIndex = _pageIndex - 1;
            }
            SearchList(_curentSelectId);
        }

        /// <summary>
        /// 查看更多
        /// </summary>
        /// <param name="objId"></param>
        private void DoShowMoreCommand(object objId)
        {
            // Only one entry stays expanded: all details are closed, then the entry whose ID
            // matches is opened.
            RequestQueueAreaResultDTOViewModel.DataItems.Where(X => X.isDetail).ToList().ForEach(X =>
            {
                X.isDetail = false;
            });

            RequestQueueAreaResultDTOViewModel.DataItems.Where(X => X.ID == int.Parse(objId.ToString())).ToList().ForEach(X =>
            {
                X.isDetail = true;
            });
            int intTemp = 0;
            SetHaoXiaoErInfo();
            // Stripes are recomputed with each expanded detail counted as an extra row. Example: A
            // expanded, then B and C gives A=1 (the counter then skips to 2), B=1, C=0.
            RequestQueueAreaResultDTOViewModel.DataItems.ToList().ForEach(X =>
            {
                intTemp++;
                if (intTemp % 2 == 0)
                {
                    X.IntRow = 0;
                }
                else
                {
                    X.IntRow = 1;
                }
                if (X.isDetail) intTemp++;
            });
        }

        /// <summary>
        /// 叫号
        /// </summary>
        /// <param name="objId"></param>
        private void DoCallCommand(object objId)
        {
            // objId must be integer text. Storing it lets SaveCallSuccess find the entry after the
            // asynchronous reply.
            intCallId = int.Parse(objId.ToString());
            string param = string.Format("item_id={0}", objId);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenQueueCall, param, SaveCallSuccess);
        }

        private void SaveCallSuccess(JObject resultObj)
        {
            // The whole handler runs inside try, so exceptions from the cast, mapping or speech
            // are logged instead of escaping the callback.
            try
            {
                if (!(bool)resultObj["result"])
                {
                    HttpBaseHelper.Instance.ShowMessage(resultObj["msg"].ToString(), "错误提示");
                    return;
                }

                //所有返回结果都有正确的情况下显示如下消息
                RespondQueueAreaCallResultDTO _outParam;
                string resultMsg = string.Empty;
                if (!SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondQueueAreaCallResultDTO>(resultObj, out _outParam, out resultMsg))
                {
                    return;
                }
                if (!SystemValue.IsMainHost)
                {
                    //主机叫号自动播放，所以从机上没有播放提示；只有当前做为从机的时候才进行主机播放
                    RequestQueueAreaInfoDTOViewModel curItem = RequestQueueAreaResultDTOViewModel.DataItems.FirstOrDefault(it => it.ID == intCallId);
                    if (curItem != null)
                    {
                        // The same announcement, built from the entry's Index, is queued three
                        // times in a row.
                        MiviDor.Speech.SpeechHandle.Speek(string.Format("请{0}到前台就餐", curItem.Index));
                        MiviDor.Speech.SpeechHandle.Speek(string.Format("请{0}到前台就餐", curItem.Index));
                        MiviDor.Speech.SpeechHandle.Speek(string.Format("请{0}到前台就餐", curItem.Index));
                    }
                }

                RespondQueueAreaCallResultDTOViewModel info = new RespondQueueAreaCallResultDTOViewModel();
                DtoAndViewModelMapper.MapDTOToViewModel(info, _outParam);
                HttpBaseHelper.Instance.ShowMessage("叫号成功", "提示");


                // The call count is incremented locally on the matching entry; the list is not
                // reloaded after a call.
                RequestQueueAreaResultDTOViewModel.DataItems.Where(X => X.ID == intCallId).ToList().ForEach(X =>
                {
                    X.CallNumber = X.CallNumber + 1;
                });


                if (!SystemValue.IsMainHost)
                {
                    MiviDor.Client.SubMachineSocket.Instance.NoticeServe("queue_change");
                }
                else
                {
                    eventAggregator.GetEvent<QueueChangedEvent>().Publish(true);
                }
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                return;
            }
        }

        /// <summary>
        /// 订
        /// </summary>
        /// <param name="objId"></param>
        private void DoOrderCommand(object objId)
        {
            // 4 is the fallback party size when no entry with that ID is on the current page;
            // otherwise the entry's PersonNumber is used.
            int intNum = 4;
            RequestQueueAreaResultDTOViewModel.DataItems.Where(X => X.ID == int.Parse(objId.ToString())).ToList().ForEach(X =>
            {
                intNum = X.PersonNumber;
            });
            var toPreOrderViewEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
            //打开预约到店用餐界面,Num：表示预约界面的菜品(现在传入的是人数因为这里没有关联到菜品所以只好传入人数了)
            var toPreOrderView = new EventDefine.WpfClientMessageEventArg("ShowPre2HallView");
            // The view is opened with SeatId "0", an empty name, type "queue" and the entry ID as
            // ItemId.
            toPreOrderView.MessageData.SeatId = "0";
            toPreOrderView.MessageData.Name = string.Empty;
            toPreOrderView.MessageData.Type = "queue";
            toPreOrderView.MessageData.Num = intNum;
            toPreOrderView.MessageData.ItemId = objId.ToString();
            toPreOrderViewEvent.Publish(toPreOrderView);
        }

        /// <summary>
        /// 已下
        /// </summary>
        /// <param name="objId"></param>
        private void DoExistOrderCommand(object objId)
        {
            // Sends the seated-entry request for the given entry; SaveOrderSuccess reloads the
            // list and notifies the other machines.
            string param = string.Format("item_id={0}", objId);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenQueueOrder, param, SaveOrderSuccess);
        }

        private void SaveOrderSuccess(JObject resultObj)
        {
            if (!(bool)resultObj["result"])
            {
                HttpBaseHelper.Instance.ShowMessage(resultObj["msg"].ToString(), "错误提示");
                return;
            }
            HttpBaseHelper.Instance.ShowMessage("已就餐成功", "提示");
            SearchList(_curentSelectId);
            if (!SystemValue.IsMainHost)
            {
                MiviDor.Client.SubMachineSocket.Instance.NoticeServe("queue_change");
            }
            else
            {
                eventAggregator.GetEvent<QueueChangedEvent>().Publish(true);
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        private void DoPrintCommand(object objId)
        {
            // The server is asked to print first; the local print event is raised only after it
            // accepts.
            string param = string.Format("item_id={0}", objId);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenQueuePrint, param, SavePrintSuccess);
        }

        private void SavePrintSuccess(JObject resultObj)
        {
            if (!(bool)resultObj["result"])
            {
                HttpBaseHelper.Instance.ShowMessage(resultObj["msg"].ToString(), "错误提示");
                return;
            }
            // InvokePrintEvent is published only when "result" is true.
            eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
            HttpBaseHelper.Instance.ShowMessage("打印成功", "提示");
        }

        /// <summary>
        /// 过号
        /// </summary>
        /// <param name="objId"></param>
        private void DoGuoCommand(object objId)
        {
            // A skipped number is sent to the cancel URL; SaveGuoSuccess then reloads the list and
            // notifies the other machines.
            string param = string.Format("item_id={0}", objId);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenQueueCancel, param, SaveGuoSuccess);
        }

        private void SaveGuoSuccess(JObject resultObj)
        {
            if (!(bool)resultObj["result"])
            {
                HttpBaseHelper.Instance.ShowMessage(resultObj["msg"].ToString(), "错误提示");
                return;
            }
            HttpBaseHelper.Instance.ShowMessage("过号成功", "提示");
            SearchList(_curentSelectId);
            if (!SystemValue.IsMainHost)
            {
                MiviDor.Client.SubMachineSocket.Instance.NoticeServe("queue_change");
            }
            else
            {
                eventAggregator.GetEvent<QueueChangedEvent>().Publish(true);
            }
        }

        #endregion

        /// <summary>
        /// 否显示提示popup
        /// </summary>
        public Visibility ShowFoodTip
        {
            get { return showFoodTip; }
            set
            {
                // Raises PropertyChanged only when the value actually changes, as do ShowHXEInfo
                // and ShowQrcode.
                if (showFoodTip != value)
                {
                    showFoodTip = value;
                    RaisePropertyChangedEvent("ShowFoodTip");
                }
            }
        }

        #region 信息提示

        #region 绑定 属性
        /// <summary>
        /// 好吃饿信息
        /// </summary>
        public Visibility ShowHXEInfo
        {
            get { return _ShowHXEInfo; }
            set
            {
                if (_ShowHXEInfo != value)
                {
                    _ShowHXEInfo = value;
                    RaisePropertyChangedEvent("ShowHXEInfo");
                }
            }
        }

        public Visibility ShowQrcode
        {
            get { return _showQrcode; }
            set
            {
                if (_showQrcode != value)
                {
                    _showQrcode = value;
                    RaisePropertyChangedEvent("ShowQrcode");
                }
            }
        }
        #endregion

        /// <summary>
        /// The notice is shown only when the list is null or empty. ShowQrcode is recomputed only
        /// in that case and otherwise keeps its last value.
        /// </summary>
        private void SetHaoXiaoErInfo()
        {
            if (RequestQueueAreaResultDTOViewModel != null && RequestQueueAreaResultDTOViewModel.DataItems != null
                && RequestQueueAreaResultDTOViewModel.DataItems.Any())
            {
                ShowHXEInfo = Visibility.Collapsed;
            }
            else
            {
                ShowHXEInfo = Visibility.Visible;
                //好吃饿商户，吧数据赋值上
                ShowQrcode = SystemValue.IsHaoWaMerchant ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #endregion


        /// <summary>
        /// Called from outside this class to route keypad input to DoSetKeyNum: 0 disables the
        /// keypad, 1 selects Person, and any other value selects Phone.
        /// </summary>
        public void SetFocus(int type)
        {
            _focusType = type;
        }

        #region Commands

        /// <summary>
        /// Settable command properties that InitCommand assigns once during construction.
        /// </summary>
        public ICommand SearchData { get; set; }
        public ICommand SetOnLine { get; set; }
        public ICommand DeleteCommand { get; set; }


        public ICommand SetKeyNum { get; set; }
        public ICommand GetNumCommand { get; set; }
        public ICommand TurnPageCommand { get; set; }

        public ICommand ShowMoreCommand { get; set; }
        public ICommand CallCommand { get; set; }
        public ICommand OrderCommand { get; set; }
        public ICommand ExistOrderCommand { get; set; }
        public ICommand PrintCommand { get; set; }
        public ICommand GuoCommand { get; set; }

        //去点菜去网站看优惠提示
        public ICommand LinkToSiteCommand { get; set; }
        public ICommand CloseSiteCommand { get; set; }
        #endregion
    }
}
