/*
 * Drives the merchant registration dialog: it loads a cascading province, city and district
 * selection, checks the form, posts it, and then forwards the result to a second upload. Each list
 * is rebuilt inside a dispatcher action, with a placeholder of Id -1 as its first entry. Changing
 * a selected index reloads the next level, so a province change resets cities and a city change
 * resets districts. On success the dialog is closed through an event before SubmitRegisterToOMS
 * runs, and failures of that step are only logged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BackStageProcess;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel
{
    /// <summary>
    /// 注册ViewModel
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RegisterViewModel : ScViewModelBase
    {
        /// <summary>
        /// 事件聚合器
        /// </summary>
        private IEventAggregator eventAggregator;

        /// <summary>
        /// 注册服务
        /// </summary>
        private readonly RegisterService _service = new RegisterService();

        /// <summary>
        /// 注册实体
        /// </summary>
        private RegisterModel requestRegisterDTOViewModel;
        /// <summary>
        /// 是否大厅平台
        /// </summary>
        private bool checkHall;
        /// <summary>
        /// 是否单机版
        /// </summary>
        private bool checkFast;

        /// <summary> 省列表 </summary>
        private ObservableCollection<ProvinceData> _provinceDatas;
        /// <summary> 市列表 </summary>
        private ObservableCollection<CityData> _cityDatas;
        /// <summary> 区域列表 </summary>
        private ObservableCollection<DistrictData> _districtDatas;
        /// <summary> 区域索引 </summary>
        private int _districtSelectedIndex = 0;
        /// <summary> 省索引 </summary>
        private int _provinceSelectedIndex = -1;
        /// <summary> 市索引 </summary>
        private int _citySelectedIndex = -1;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventAggregator">事件聚合器</param>
        [ImportingConstructor]
        public RegisterViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            // CanRegister returns true, so every check of the form is left to Proving inside the
            // submit handler.
            this.SubmitRegisterCommand = new RelayCommand(this.SubmitRegisterOperation, () => this.CanRegister());
            this.CancelRegisterCommand = new RelayCommand(this.CancelRegisterAction);
            requestRegisterDTOViewModel = new RegisterModel();
            CheckHall = true;
            CheckFast = false;
            // Called last so the queued load sees the model and commands already set; BeginInvoke
            // only queues the work, so the lists are filled after the constructor returns.
            GetProvinces();
        }

        /// <summary> 获取省份列表 </summary>
        private void GetProvinces()
        {
            // Uses the dispatcher of the thread that runs the constructor, not base.Dispatcher as
            // the city and district loaders do. The whole block, including the server call, runs
            // inside that queued action.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                ProvinceDatas = new ObservableCollection<ProvinceData>();
                // Index 0 always holds a placeholder with Id -1, so real provinces start at index
                // 1 and Proving treats any index below 1 as no choice.
                ProvinceDatas.Insert(0, new ProvinceData() { Id = -1, Name = "--省--" });
                // Changing from the initial -1 to 0 fires the setter, which queues
                // GetCitiesByProvinceId, so the city list gets its placeholder before any province
                // is chosen.
                ProvinceSelectedIndex = 0;

                ProvinceModel result = _service.GetProvinces();
                // When the call returns nothing, the list keeps only the placeholder.
                if (result == null || result.Data == null || !result.Data.Any())
                    return;

                foreach (ProvinceData provinceData in result.Data)
                {
                    ProvinceDatas.Add(provinceData);

                }
            }));

        }
        /// <summary> 根据省获取市列表 </summary>
        private void GetCitiesByProvinceId()
        {

            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
             {
                 // A new collection replaces the old one, so a province change discards the
                 // previous cities instead of adding to them.
                 CityDatas = new ObservableCollection<CityData>();
                 CityDatas.Insert(0, new CityData() { Id = -1, Name = "--市--" });

                 // If the city index was not already 0, this setter queues the district reload,
                 // which resets the districts to their placeholder as well.
                 CitySelectedIndex = 0;
                 if (ProvinceSelectedIndex <= 0)
                     return;
                 // The index is read when the action runs, not when it was queued, so quick
                 // successive changes load cities for the latest selection.
                 ProvinceData provice = ProvinceDatas[ProvinceSelectedIndex];
                 if (provice == null || provice.Id == null)
                     return;
                 CityModel result = _service.GetCities(provice.Id.Value);
                 if(result==null||result.Data==null||!result.Data.Any())
                 {
                     return;
                 }
                 foreach (CityData cityData in result.Data)
                 {
                     CityDatas.Add(cityData);
                 }
             }));
        }
        /// <summary> 根据市ID获取该市下的区域列表 </summary>
        private void GetDistrictsByCityId()
        {
            base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
             {
                 // Same reset as for cities: a new collection with a placeholder of Id -1 at index
                 // 0.
                 DistrictDatas = new ObservableCollection<DistrictData>();
                 DistrictDatas.Insert(0, new DistrictData() { Id = -1, Name = "--区--" });

                 // DistrictSelectedIndex starts at 0, so on the first load this assignment raises
                 // no change notification.
                 DistrictSelectedIndex = 0;
                 if (CitySelectedIndex <= 0)
                     return;
                 CityData citydata = CityDatas[CitySelectedIndex];
                 if (citydata == null || citydata.Id == null)
                     return;
                 // Only a real city, at index 1 or above with a non-null Id, reaches the server
                 // call; otherwise the list stays at its placeholder.
                 DistrictModel result = _service.GetDistricts(citydata.Id.Value);
                 if (result == null || result.Data == null || !result.Data.Any())
                 {
                     return;
                 }
                 foreach (DistrictData cdata in result.Data)
                 {
                     DistrictDatas.Add(cdata);
                 }
             }));
        }
        /// <summary>
        /// 是否可以注册
        /// </summary>
        private bool CanRegister()
        {
            return true;
        }
        /// <summary>
        /// 取消注册操作
        /// </summary>
        private void CancelRegisterAction()
        {
            // Publishes a CloseRegister message on the shared event aggregator, and whatever
            // subscribes to it closes the dialog. SubmitRegisterOperation also calls this after a
            // successful submit.
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("CloseRegister"));
        }

        /// <summary>
        /// 验证数据
        /// </summary>
        private bool Proving()
        {
            // These checks compare the bound text with prompt strings and test the two passwords
            // for emptiness. The first failing group shows one message and stops the submit.
            if (this.RegisterModel.Email.Contains("请输入用户名")
                || string.IsNullOrEmpty(this.RegisterModel.Password)
                || string.IsNullOrEmpty(this.RegisterModel.CPassword)
                || this.RegisterModel.MerchantName.Contains("请输入您的商户名称")
                || this.RegisterModel.Tel.Contains("请输入您的手机号码") || this.RegisterModel.Name.Contains("请输入您的姓名"))
            {
                this.messageBoxService.ShowWin("请填写完整的注册信息", "提示");
                return false;
            }
            // The two passwords are compared exactly, including case and spaces.
            if (this.RegisterModel.Password != this.RegisterModel.CPassword)
            {
                this.messageBoxService.ShowWin("两次输入的密码不一致", "提示");
                return false;
            }
            // An index below 1 means the placeholder or no selection. For example, picking a
            // province and a city but leaving the district at --区-- fails here.
            if (this.ProvinceSelectedIndex < 1 || this.CitySelectedIndex < 1 || this.DistrictSelectedIndex < 1)
            {
                messageBoxService.ShowWin("请选择省市区", "错误提示");
                return false;
            }
            return true;
        }
        /// <summary>
        /// 注册操作
        /// </summary>
        private void SubmitRegisterOperation()
        {
            if (!this.Proving())
                return;

            // The ids come from the selected list entries; ToString on the Id gives its digits, so
            // 12 becomes "12".
            this.RegisterModel.ProvinceId = this.ProvinceDatas[ProvinceSelectedIndex].Id.ToString();
            RegisterModel.CityId = this.CityDatas[CitySelectedIndex].Id.ToString();
            RegisterModel.DistrictId = this.DistrictDatas[DistrictSelectedIndex].Id.ToString();

            // Domain is taken from the current system configuration, not from the form.
            RegisterModel.Domain = BackStageProcess.BackStageService.SystemConfig.CurrentConfig.DomainName;
            // The industry id depends only on CheckHall; CheckFast is not read here.
            this.RegisterModel.IndustryID = this.CheckHall ? "1" : "16";
            string requestData = SingleJsonConvertHelper.Instance.ConvertToString(this.RegisterModel);
            JObject result = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenRegisterOnSubmitClick,
                requestData, 0);
            RegisterModel outputResult = null;
            string messageString = null;

            // On success the helper also parses the reply into outputResult, and user_id is the
            // only value taken from it.
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RegisterModel>(result, out outputResult, out messageString))
            {
                this.messageBoxService.ShowWin("账号注册成功", "消息提示");
                // The dialog is closed before the upload below runs, so the user sees success even
                // if that later step fails.
                CancelRegisterAction();
                this.RegisterModel.user_id = outputResult.user_id;
                SubmitRegisterToOMS(this.RegisterModel);
            }
            else
            {
                // The helper's message is appended to the failure prefix; in this branch the
                // dialog stays open.
                messageString = $"账号注册失败：{messageString}";
                this.messageBoxService.ShowWin(messageString, "错误信息");
            }
        }

        /// <summary>
        /// 将注册信息提交给运营系统
        /// </summary>
        /// <param name="regModel">注册信息</param>
        private void SubmitRegisterToOMS(RegisterModel regModel)
        {
            try
            {
                // The upload renames fields: MerchantName is sent as name and the contact Name as
                // leader, while from marks the request as a client registration.
                SubmitRegisterModel submit = new SubmitRegisterModel()
                {
                    city_id = regModel.CityId,
                    distric_id = regModel.DistrictId,
                    email = regModel.Email,
                    from = "client_register",
                    name = regModel.MerchantName,
                    leader = regModel.Name,
                    province_id = regModel.ProvinceId,
                    mobile = regModel.Tel,
                    user_id = regModel.user_id
                };

                string jsonStr = JsonConvert.SerializeObject(submit);
                string token = "YOUR_OMS_SIGN_TOKEN";
                string connectStr = jsonStr + token;
                // The signature is the MD5 of the submit JSON followed by the token, upper-cased.
                // The same submit object is then embedded as post_data, so the signed text depends
                // on how JsonConvert writes these fields.
                string sign = Encryption.Md5Encrypt(connectStr).ToUpper();
                PostRegisterModel post = new PostRegisterModel()
                {
                    post_data = submit,
                    sign = sign
                };
                string data = JsonConvert.SerializeObject(post);
                string url = "http://oms.operator.example/OperateApi/uploadUserInfo";
                string retData = LorveZo.WpfClient.Transport.ClientService.HttpBaseHelper.Instance.GetHttpData(url, data, "post");
                NormalResult result = JsonConvert.DeserializeObject<NormalResult>(retData);
                // A reply whose Status is not "true", in any letter case, is logged as a failure;
                // the registration itself still counts as successful.
                if (result == null || !result.Status.Equals("true", StringComparison.OrdinalIgnoreCase))
                {
                    SysLogsManager.Instance.AddLogs("异常-将注册信息提交给运营系统失败:" + result.Msg);
                }
            }
            catch (Exception ex)
            {
                // Any exception from serializing, sending or parsing is caught here and only
                // logged, so this step never shows an error to the user.
                SysLogsManager.Instance.AddLogs("异常-将注册信息提交给运营系统：" + ex.Message);
            }
            
        }
        #region ICommand And Property

        /// <summary>
        /// 注册实体
        /// </summary>
        public RegisterModel RegisterModel
        {
            get
            {
                return this.requestRegisterDTOViewModel;
            }
            set
            {
                // Replacing the model does not touch the lists or the selected indexes.
                this.SetProperty<RegisterModel>(ref this.requestRegisterDTOViewModel, value, "RegisterModel");
            }
        }

        /// <summary>
        /// 是否平台
        /// </summary>
        public bool CheckHall
        {
            get
            {
                return this.checkHall;
            }
            set
            {
                this.SetProperty<bool>(ref this.checkHall, value, "CheckHall");
            }
        }

        /// <summary>
        /// 是否单机
        /// </summary>
        public bool CheckFast
        {
            get
            {
                return this.checkFast;
            }
            set
            {
                this.SetProperty<bool>(ref this.checkFast, value, "CheckFast");
            }
        }

        /// <summary> 省 </summary>
        public ObservableCollection<ProvinceData> ProvinceDatas
        {
            get
            {
                return _provinceDatas;
            }
            set
            {
                // The loaders always assign a new instance, so this check passes on every reload
                // and the view rebinds to the new list.
                if (_provinceDatas != value)
                {
                    _provinceDatas = value;
                    RaisePropertyChangedEvent("ProvinceDatas");
                }
            }
        }
        /// <summary> 市 </summary>
        public ObservableCollection<CityData> CityDatas
        {
            get
            {
                return _cityDatas;
            }
            set
            {
                if (_cityDatas != value)
                {
                    _cityDatas = value;
                    RaisePropertyChangedEvent("CityDatas");
                }
            }
        }
        /// <summary> 区域 </summary>
        public ObservableCollection<DistrictData> DistrictDatas
        {
            get
            {
                return _districtDatas;
            }
            set
            {
                if (_districtDatas != value)
                {
                    _districtDatas = value;
                    RaisePropertyChangedEvent("DistrictDatas");
                }
            }
        }

        /// <summary> 区域索引 </summary>
        public int DistrictSelectedIndex
        {
            get
            {
                return _districtSelectedIndex;
            }
            set
            {
                if (_districtSelectedIndex != value)
                {
                    _districtSelectedIndex = value;
                    RaisePropertyChangedEvent("DistrictSelectedIndex");
                }
            }
        }
        /// <summary> 省索引 </summary>
        public int ProvinceSelectedIndex
        {
            get
            {
                return _provinceSelectedIndex;
            }
            set
            {
                if (_provinceSelectedIndex != value)
                {
                    _provinceSelectedIndex = value;
                    RaisePropertyChangedEvent("ProvinceSelectedIndex");
                    // Called after the notification, so the city reload is queued on every real
                    // change of province, including the first change to 0 while the provinces
                    // load.
                    this.GetCitiesByProvinceId();
                }
            }
        }
        /// <summary> 市索引 </summary>
        public int CitySelectedIndex
        {
            get
            {
                return _citySelectedIndex;
            }
            set
            {
                if (_citySelectedIndex != value)
                {
                    _citySelectedIndex = value;
                    RaisePropertyChangedEvent("CitySelectedIndex");
                    // Any real change of city, including the reset to 0 inside the city loader,
                    // queues a district reload.
                    GetDistrictsByCityId();
                }
            }
        }

        /// <summary>
        /// 注册命令
        /// </summary>
        public ICommand SubmitRegisterCommand { get; set; }

        /// <summary>
        /// 取消注册命令
        /// </summary>
        public ICommand CancelRegisterCommand { get; set; }
        #endregion
    }
}
