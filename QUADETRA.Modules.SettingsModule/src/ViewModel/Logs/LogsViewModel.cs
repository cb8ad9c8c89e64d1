/*
 * Lets a user filter and page through operation logs. A fixed catalogue of log categories, each
 * holding its operation types, feeds the category and operation combo boxes, and the employee list
 * feeds the operator combo. The combos work through index properties, with index 0 in each list
 * meaning "all", and the change commands copy the chosen items into SelectLogType, SelectOperType
 * and SelectOperator. InitTypes must run after construction to load operators and reset the
 * selections. A search or page change turns the selection into a quoted alias list and an operator
 * id, fetches one page of 20 rows from OperationLogService, rewrites each row for display and maps
 * it into LogsDTOViewModel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using WpfClient.Modules.SettingsModule.Model;
using LorveZo.Tool.Common;
using LorveZo.Tool.DataTool;
using LorveZo.Service.Core.Dto;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Business;
using DtoMapDtoModel;
using LorveZo.DataTransportObject.LogsModel;

namespace WpfClient.Modules.SettingsModule.ViewModel.Logs
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class LogsViewModel : ScViewModelBase
    {
        private List<LogType> _allLogTypes;              //日志类型集合

        private List<string> _logTypes;                  //日志类型集合
        private List<LogOperType> _operTypes;            //操作类型集合
        private List<EmployeeDto> _operators;             //操作员集合
        /// <summary>
        /// A negative value means nothing is chosen; SearchPage refuses to search while any of
        /// these three indexes is negative.
        /// </summary>
        private int _selectedLogTypeIndex;                   //已选择的日志类型索引
        private int _selectOperTypeIndex;                    //已选择的操作类型索引
        private int _selectOperatorIndex;                    //已选择的操作员索引
        private LogOperType _selectOperType;                  //选中的操作类型
        private EmployeeDto _selectOperator;                   //已选择的操作员
        private string _startTime;                        //开始时间
        private string _keyword;                          //关键字搜索
        private string _endTime;                          //结束时间
        private LogType _selectLogType;                 //选中的日志类型

        private bool _IsLoading = false;                  //是否正在加载日志列表
        private int _recordsCount;                      //查询记录总数

        //打印
        private LocalPrintElementDTOViewModel _localPrintElementDTOViewModel;

        /// <summary>
        /// 关闭或者保存
        /// </summary>
        public ICommand CloseSettingsCommand { get; set; }


        private RespondLogsDTO _respondLogsDto;


        /// <summary>
        /// Rows per page sent to GetOperationLogs; the page number itself comes from SearchCommand
        /// (always 1) or PageChangedCommand.
        /// </summary>
        private int _pageSize = 20;
        public int SelectedLogTypeIndex
        {
            get
            {
                return _selectedLogTypeIndex;
            }
            set
            {
                _selectedLogTypeIndex = value;
                RaisePropertyChangedEvent("SelectedLogTypeIndex");

                // Switching category resets the operation combo to its catch-all entry, because
                // the old index may not exist in the new list: index 17 is valid in 商品类 (18
                // entries) but not in 支付类 (6 entries).
                SelectOperTypeIndex = 0;
            }
        }

        /// <summary>
        /// Changing this index does not update SelectOperType; DoSelectOperTypeChangeCommand reads
        /// it afterwards.
        /// </summary>
        public int SelectOperTypeIndex
        {
            get
            {
                return _selectOperTypeIndex;
            }
            set
            {
                _selectOperTypeIndex = value;
                RaisePropertyChangedEvent("SelectOperTypeIndex");
            }
        }

        /// <summary>
        /// 操作日志数据Viewmodel
        /// </summary>
        public RespondLogsDTOViewModel LogsDTOViewModel { get; set; }

        /// <summary>
        /// Holds the operation type picked by DoSelectOperTypeChangeCommand; it raises no change
        /// notification, and SearchPage reads it only when the operation index is above 0.
        /// </summary>
        public LogOperType SelectOperType
        {
            get { return _selectOperType; }
            set
            {
                _selectOperType = value;
            }
        }

        /// <summary>
        /// Set by DoSelectOperatorChangeCommand; SearchPage reads its Id only when the operator
        /// index is above 0.
        /// </summary>
        public EmployeeDto SelectOperator
        {
            get
            {
                return _selectOperator;
            }
            set
            {
                _selectOperator = value;
            }
        }

        /// <summary>
        /// Raises notification but does not update SelectOperator by itself; the operator change
        /// command does that.
        /// </summary>
        public int SelectOperatorIndex
        {
            get
            {
                return _selectOperatorIndex;
            }
            set
            {
                _selectOperatorIndex = value;
                RaisePropertyChangedEvent("SelectOperatorIndex");
            }
        }

        /// <summary>
        /// 日志类型集合
        /// </summary>
        public List<string> LogTypes
        {
            get { return _logTypes; }
            set
            {
                _logTypes = value;
                RaisePropertyChangedEvent("LogTypes");
            }
        }

        /// <summary>
        /// Sent to GetOperationLogs as the raw string; no parsing or range check happens here.
        /// </summary>
        public string StartTime
        {
            get { return _startTime; }
            set
            {
                _startTime = value;
                RaisePropertyChangedEvent("StartTime");
            }
        }

        /// <summary>
        /// Raises no change notification, so it only carries input from the view; it is passed
        /// unchanged to GetOperationLogs.
        /// </summary>
        public string Keyword
        {
            get { return _keyword; }
            set
            {
                _keyword = value;
            }
        }

        public string EndTime
        {
            get { return _endTime; }
            set
            {
                _endTime = value;
                RaisePropertyChangedEvent("EndTime");
            }
        }

        /// <summary>
        /// 操作员集合
        /// </summary>
        public List<EmployeeDto> Operators
        {
            get { return _operators; }
            set
            {
                _operators = value;
                RaisePropertyChangedEvent("Operators");
            }
        }

        /// <summary>
        /// 操作类型集合
        /// </summary>
        public List<LogOperType> OperTypes
        {
            get { return _operTypes; }
            set
            {
                _operTypes = value;
                RaisePropertyChangedEvent("OperTypes");
            }
        }

        /// <summary>
        /// 选中的日志类型
        /// </summary>
        public LogType SelectLogType
        {
            get { return _selectLogType; }
            set
            {
                _selectLogType = value;
                RaisePropertyChangedEvent("SelectLogType");
            }
        }

        /// <summary>
        /// 是否正在加载日志列表
        /// </summary>
        public bool IsLoading
        {
            get { return _IsLoading; }
            set
            {
                _IsLoading = value;
                RaisePropertyChangedEvent("IsLoading");
            }
        }

        /// <summary>
        /// 查询记录总数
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

        #region 命令
        
        public ICommand SelectLogTypeChangeCommand { get; set; }       //日志类型下拉框改变命令

        public ICommand SelectOperTypeChangeCommand { get; set; }      //操作类型下拉框改变命令

        public ICommand SelectOperatorChangeCommand { get; set; }      //操作员下拉框改变命令

        public ICommand SearchCommand { get; set; }                    //搜索操作日志命令

        public ICommand PageChangedCommand { get; set; }               //切换页码命令

        #endregion
        #region 打印相关

        public int BrandSelectedIndex
        {
            get { return _brandSelectedIndex; }
            set
            {
                _brandSelectedIndex = value;
                RaisePropertyChangedEvent("BrandSelectedIndex");
            }
        }
        public int PrinterSelectedIndex
        {
            get { return _printerSelectedIndex; }
            set
            {
                _printerSelectedIndex = value;
                RaisePropertyChangedEvent("PrinterSelectedIndex");
            }
        }
        
        private int _brandSelectedIndex = -1;
        private int _printerSelectedIndex = -1;


        /// <summary>
        /// 分单打印机和规则ViewModel
        /// </summary>
        public RespondPrintSettingsForTheStageDTOViewModel RespondPrintSettingsForTheStageDTOViewModel { get; set; }

        public LocalPrintElementDTOViewModel LocalPrintElementDTOViewModel
        {
            get { return _localPrintElementDTOViewModel; }
            set
            {
                _localPrintElementDTOViewModel = value;
                RaisePropertyChangedEvent("LocalPrintElementDTOViewModel");
            }
        }
        #endregion

        [ImportingConstructor]
        public LogsViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            // Must run first: the change commands and SearchPage index into AllLogTypes.
            initComboItems();

            SelectLogTypeChangeCommand = new RelayCommand(DoSelectLogTypeChangeCommand);
            SelectOperTypeChangeCommand = new RelayCommand(DoSelectOperTypeChangeCommand);
            SelectOperatorChangeCommand = new RelayCommand(DoSelectOperatorChangeCommand);
            SearchCommand = new RelayCommand(DoSearchCommand);
            PageChangedCommand = new RelayCommand(ChangePage);
            IsLoading = false;

            // The event aggregator is captured by this closure rather than kept in a field; the
            // command saves the configuration before publishing ShowSettingsView.
            CloseSettingsCommand = new ActionCommand(() =>
            {
                ConfigManager.Instance.SaveConfig();
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowSettingsView"));
            });

            // Created once and reused; every search maps into this same instance, so views bound
            // to it keep the same object across searches.
            LogsDTOViewModel = new RespondLogsDTOViewModel ();
        }
        //初始化集合
        private void initComboItems()
        {
            // Entry 0 is a placeholder meaning every category, and the first operation of every
            // category has alias all and stands for all of its operations; SearchPage relies on
            // both positions.
            AllLogTypes = new List<LogType>();
            AllLogTypes.Add(new LogType
            {
                LogTypeName = "日志类型",
                LogOperTypes = new List<LogOperType>() { new LogOperType { Alias = "all", TypeName = "操作类型"} }
            });
            AllLogTypes.Add(new LogType
            {
                LogTypeName = "桌位类",
                LogOperTypes = new List<LogOperType>() 
				{
					new LogOperType{Alias = "all", TypeName = "所有桌位类"}, 
					new LogOperType{Alias = "kd", TypeName = "开单"}, 
					new LogOperType{Alias = "xgctxx", TypeName = "修改餐台信息"}, 
					new LogOperType{Alias = "ht", TypeName = "换台"}, 
					new LogOperType{Alias = "bt", TypeName = "并台"}, 
					new LogOperType{Alias = "qxbt", TypeName = "取消并台"}, 
					new LogOperType{Alias = "qxdd", TypeName = "取消订单／撤单"}, 
					new LogOperType{Alias = "qt", TypeName = "清台"}
				}
            });
            AllLogTypes.Add(new LogType
            {
                LogTypeName = "商品类",
                LogOperTypes = new List<LogOperType>() 
				{
					new LogOperType{Alias = "all", TypeName = "所有商品类"}, 
					new LogOperType{Alias = "dc", TypeName = "点菜"}, 
					new LogOperType{Alias = "jc", TypeName = "加菜"}, 
					new LogOperType{Alias = "shdd", TypeName = "审核订单"}, 
					new LogOperType{Alias = "cz", TypeName = "称重"}, 
					new LogOperType{Alias = "xgcz", TypeName = "修改称重"}, 
					new LogOperType{Alias = "tc", TypeName = "退菜"}, 
					new LogOperType{Alias = "zs", TypeName = "赠送"}, 
					new LogOperType{Alias = "qxzs", TypeName = "取消赠送"}, 
					new LogOperType{Alias = "zdbz", TypeName = "整单备注"}, 
					new LogOperType{Alias = "xgzdbz", TypeName = "修改整单备注"}, 
					new LogOperType{Alias = "lsgj", TypeName = "临时改价"}, 
					new LogOperType{Alias = "cdhc", TypeName = "重打后厨"}, 
					new LogOperType{Alias = "qc", TypeName = "起菜"}, 
					new LogOperType{Alias = "cc", TypeName = "催菜"}, 
					new LogOperType{Alias = "cpzt", TypeName = "菜品转台"}, 
					new LogOperType{Alias = "hc", TypeName = "划菜/传菜"}, 
					new LogOperType{Alias = "qxhc", TypeName = "取消划菜/传菜"}
				}
            });
            AllLogTypes.Add(new LogType
            {
                LogTypeName = "支付类",
                LogOperTypes = new List<LogOperType>() 
				{
					new LogOperType{Alias = "all", TypeName = "所有支付类"}, 
					new LogOperType{Alias = "jz", TypeName = "结账"}, 
					new LogOperType{Alias = "fjz", TypeName = "反结账"}, 
					new LogOperType{Alias = "gz", TypeName = "挂账"}, 
					new LogOperType{Alias = "gzhk", TypeName = "挂账还款"}, 
					new LogOperType{Alias = "hz", TypeName = "坏账"}
				}
            });
            OperTypes = new List<LogOperType>();
        }

        /// <summary>
        /// 初始化选项
        /// </summary>
        public void InitTypes()
        {
            // Setting the category index also resets the operation index to 0 through its setter.
            SelectedLogTypeIndex = 0;

            // Index 0 is the catch-all operator with Id "0", which SearchPage turns into operator
            // id 0.
            var operators = new List<EmployeeDto> { new EmployeeDto {Id = "0", Name = "所有操作员"} };
            var employeesLogic = EmployeeLogic.Instance;
            var employees = employeesLogic.GetEmployees();
            // If GetEmployees returns null, Operators is left as it was, which on a first call is
            // null.
            if (employees != null)
            {
                operators.AddRange(employees);
                Operators = operators;
            }
            SelectOperatorIndex = 0;
            // Selects the placeholder category so SelectLogType is not null before the first
            // search.
            DoSelectLogTypeChangeCommand(0);
        }

        //搜索日志记录
        private void DoSearchCommand()
        {
            // A new search always starts at page 1.
            SearchPage(1);
        }

        //选择日志类型事件处理
        private void DoSelectLogTypeChangeCommand(object selectLogType)
        {
            // The parameter is whatever the view binds, such as a boxed int or a string; it goes
            // through ToString and int.Parse, so a non-numeric value throws FormatException and an
            // index outside 0 to 3 makes ElementAt throw.
            int selectIndex = int.Parse(selectLogType.ToString());
            SelectOperTypeIndex = 0;
            SelectLogType = AllLogTypes.ElementAt(selectIndex);
            SelectOperTypeIndex = 0;
        }

        //选择操作类型事件处理
        private void DoSelectOperTypeChangeCommand(object selectOperType)
        {
            // Reads the index property, not the command parameter, so SelectOperTypeIndex must
            // already hold the new value; it does nothing before a category is chosen or while the
            // combo has no selection.
            if (SelectLogType == null || SelectOperTypeIndex < 0) return;
            SelectOperType = SelectLogType.LogOperTypes[SelectOperTypeIndex];
        }

        //选择操作员事件处理
        private void DoSelectOperatorChangeCommand(object selectOperator)
        {
            // Also uses the bound index rather than the parameter, so SelectOperatorIndex must be
            // updated before this command fires.
            if (SelectOperatorIndex < 0) return;
            SelectOperator = Operators[SelectOperatorIndex];
        }

        //切换页码
        private void ChangePage(object pageIndex)
        {
            // Convert.ToInt32 turns a null parameter into 0 and a numeric string into its value;
            // pages are 1-based, as a fresh search asks for page 1.
            var _pageindex = Convert.ToInt32(pageIndex);
            SearchPage(_pageindex);
        }

        //搜索
        private void SearchPage(int pageIndex)
        {
            //判断筛选条件是否填写
            if (SelectedLogTypeIndex < 0)
            {
                // Each failed check shows a message and returns, leaving the previous results and
                // RecordsCount untouched.
                HttpBaseHelper.Instance.ShowMessage("请选择日志类型", "提示");
                return;
            }
            if (SelectOperTypeIndex < 0)
            {
                HttpBaseHelper.Instance.ShowMessage("请选择操作类型", "提示");
                return;
            }
            if (SelectOperatorIndex < 0)
            {
                HttpBaseHelper.Instance.ShowMessage("请选择操作员", "提示");
                return;
            }
            //筛选条件
            var operTypeAliases = "";
            // Category index 0 leaves operTypeAliases empty, so no operation filter is sent.
            if (SelectedLogTypeIndex != 0)  //查询所有类型
            {
                if (SelectOperTypeIndex == 0)  //查询日志类型下的所有操作类型
                {
                    // Builds a comma list of single-quoted aliases, including the category's own
                    // all entry; for 支付类 this gives 'all','jz','fjz','gz','gzhk','hz' once TrimEnd
                    // drops the trailing comma.
                    SelectLogType.LogOperTypes.ForEach(it => operTypeAliases += string.Format("'{0}',", it.Alias));
                    operTypeAliases = operTypeAliases.TrimEnd(',');
                }
                else
                {
                    // Relies on SelectOperType matching the current operation index, which only
                    // DoSelectOperTypeChangeCommand keeps in step.
                    operTypeAliases = string.Format("'{0}'", SelectOperType.Alias);
                }
            }
            // Operator index 0 sends 0 for all operators; otherwise the employee Id must be a
            // decimal string or int.Parse throws.
            var operatorId = SelectOperatorIndex > 0 ? int.Parse(SelectOperator.Id) : 0;

            // A null response skips the whole update, so the previous page stays on screen.
            var respondLogsDto = OperationLogService.GetOperationLogs(operTypeAliases, operatorId, StartTime, EndTime, Keyword, pageIndex, _pageSize);
            if (respondLogsDto != null)
            {
                // RecordsCount comes from the response's PagingData.Count, not from the number of
                // rows in Logs.
                RecordsCount = respondLogsDto.PagingData.Count;
                RespondLogsDto = respondLogsDto;
                // Rows are rewritten in place on the DTO before mapping, so RespondLogsDto holds
                // display names rather than alias codes.
                foreach (var log in respondLogsDto.Logs)
                {
                    // Categories are searched in catalogue order and the first matching alias
                    // wins: since every category has an all entry, a row with OperType all becomes
                    // the placeholder name 操作类型, and a row with an unknown alias keeps its code.
                    foreach (var logType in AllLogTypes)
                    {
                        var type = logType.LogOperTypes.FirstOrDefault(it => it.Alias == log.OperType);
                        if (type != null)
                        {
                            log.OperType = type.TypeName;
                            break;
                        }
                    }
                    // OperType is overwritten but Created stays the raw timestamp; only CreatedStr
                    // gets the formatted yyyy-MM-dd HH:mm:ss text.
                    log.CreatedStr = DatetimeHelper.TimestampToDateTime(log.Created).ToString("yyyy-MM-dd HH:mm:ss");
                }
                // Copies the edited DTO into the bound LogsDTOViewModel instance.
                DtoAndViewModelMapper.MapDTOToViewModel(LogsDTOViewModel, respondLogsDto);
            }
        }

        #region properties

        /// <summary>
        /// Plain property without change notification, filled once by initComboItems.
        /// </summary>
        public List<LogType> AllLogTypes
        {
            get { return _allLogTypes; }
            set { _allLogTypes = value; }
        }

        /// <summary>
        /// Last non-null search response, already rewritten with display names; raises no change
        /// notification.
        /// </summary>
        public RespondLogsDTO RespondLogsDto
        {
            get
            {
                return _respondLogsDto;
            }
            set
            {
                _respondLogsDto = value;
            }
        }

        #endregion
    }
}
