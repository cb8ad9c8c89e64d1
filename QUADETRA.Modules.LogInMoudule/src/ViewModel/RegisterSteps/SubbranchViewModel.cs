/*
 * Holds the form for the branch registration step of a wizard: the branch name, a province, city
 * and district cascade loaded from RegisterService, the address, the person in charge, the account
 * and the password. Choosing a province reloads Cities, and choosing a city reloads Districts.
 * Checks come from the Required attributes through the base class, plus the password rules here,
 * and the base class turns them into CanCommit. Commit checks the account with the server and
 * copies the fields into the shared SubbranchModel singleton. It then posts that model, together
 * with the AdministratorModel singleton, to the register endpoint and moves the wizard forward on
 * success.
 */
namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.RegisterSteps
{
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.ViewModel;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Linq.Expressions;
    using LorveZo.DataTransportObject.UrlPath;
    using LorveZo.Tool.Extension;
    using LorveZo.Tool.JsonConvertTool;
    using DtoMapDtoModel;
    using LorveZo.WpfClient.Transport.ClientService;
    using LorveZo.WpfClient.UI.CustomCotrols;
    using LorveZo.WpfClient.UI.CustomCotrols.Wizard;

    public class SubbranchViewModel : VerifiableViewModel<SubbranchViewModel>
    {
        /// <summary>
        /// These two fields cache the last account sent to the server and its answer, so that
        /// IsAccounteRegistered can skip the request when the same account is checked again.
        /// </summary>
        private string _lastValidateRegisterAccount;
        private bool _lastValidateResult;
        private string _subbranchName;
        private ProvinceData _province;
        private IEnumerable<ProvinceData> _provinces;
        private CityData _city;
        private IEnumerable<CityData> _cities;
        private DistrictData _district;
        private IEnumerable<DistrictData> _districts;
        private string _detailAddress;
        private string _principal;
        private string _account;
        private string _password;
        private string _confirmPassword;

        /// <summary>
        /// Validator.ValidateObject in the base class reads these Required attributes whenever
        /// CanCommit is recomputed.
        /// </summary>
        [Required(ErrorMessage = "")]
        public string SubbranchName
        {
            get { return _subbranchName; }
            set
            {
                if (!string.Equals(_subbranchName, value))
                {
                    _subbranchName = value;
                    RaisePropertyChanged(() => SubbranchName);
                }
            }
        }

        public ProvinceData Province
        {
            get { return _province; }
            set
            {
                // A new province reloads Cities but leaves City and District as they were. Setting
                // null skips the reload.
                if (_province != value)
                {
                    _province = value;
                    if (value != null)
                    {
                        // _province is assigned before this call because RefershCities reads
                        // Province.Id.
                        RefershCities();
                    }

                    RaisePropertyChanged(() => Province);
                }
            }
        }

        public IEnumerable<ProvinceData> Provinces
        {
            get { return _provinces; }
            set
            {
                if (_provinces != value)
                {
                    _provinces = value;
                    RaisePropertyChanged(() => Provinces);
                }
            }
        }

        public CityData City
        {
            get { return _city; }
            set
            {
                if (_city != value)
                {
                    _city = value;
                    // _city is assigned first because RefershDistricts reads City.Id. A null city
                    // skips the reload.
                    if (value != null)
                    {
                        RefershDistricts();
                    }

                    RaisePropertyChanged(() => City);
                }
            }
        }

        public IEnumerable<CityData> Cities
        {
            get { return _cities; }
            set
            {
                if (_cities != value)
                {
                    _cities = value;
                    RaisePropertyChanged(() => Cities);
                }
            }
        }

        public DistrictData District
        {
            get { return _district; }
            set
            {
                if (_district != value)
                {
                    _district = value;
                    RaisePropertyChanged(() => District);
                }
            }
        }

        public IEnumerable<DistrictData> Districts
        {
            get { return _districts; }
            set
            {
                if (_districts != value)
                {
                    _districts = value;
                    RaisePropertyChanged(() => Districts);
                }
            }
        }

        [Required(ErrorMessage = "")]
        public string DetailAddress
        {
            get { return _detailAddress; }
            set
            {
                if (!string.Equals(_detailAddress, value))
                {
                    _detailAddress = value;
                    RaisePropertyChanged(() => DetailAddress);
                }
            }
        }

        [Required(ErrorMessage = "")]
        public string Principal
        {
            get { return _principal; }
            set
            {
                if (!string.Equals(_principal, value))
                {
                    _principal = value;
                    RaisePropertyChanged(() => Principal);
                }
            }
        }

        [Required(ErrorMessage = "")]
        public string Account
        {
            get { return _account; }
            set
            {
                if (!string.Equals(_account, value))
                {
                    _account = value;
                    RaisePropertyChanged(() => Account);
                }
            }
        }

        [Required(ErrorMessage = "")]
        public string Password
        {
            get { return _password; }
            set
            {
                if (!string.Equals(_password, value))
                {
                    _password = value;
                    RaisePropertyChanged(() => Password);
                }
            }
        }

        /// <summary>
        /// ConfirmPassword has no Required attribute. Its only check is the equality test in
        /// ValidateProperty.
        /// </summary>
        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                if (!string.Equals(_confirmPassword, value))
                {
                    _confirmPassword = value;
                    RaisePropertyChanged(() => ConfirmPassword);
                }
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the service already exists when
        /// the constructor loads provinces.
        /// </summary>
        private readonly RegisterService _service = new RegisterService();

        public SubbranchViewModel()
        {
            CommitCommand = new DelegateCommand(Commit);
            // Provinces are fetched synchronously during construction. A null reply or null Data
            // leaves Provinces null.
            var model = _service.GetProvinces();
            if (model != null && model.Data != null)
            {
                Provinces = model.Data.ToList();
            }
        }

        protected override string ValidateProperty(string propertyName)
        {
            // The property names are taken from lambdas, so these checks follow a rename. The
            // comparison is ordinal string inequality, so a null confirmation against an empty
            // password still counts as a mismatch.
            if (propertyName == PropertyNameExtractor.Extract(() => ConfirmPassword))
            {
                if (ConfirmPassword != Password)
                {
                    return "密码不一致";
                }
                else
                {
                    return string.Empty;
                }
            }
            else if (propertyName == PropertyNameExtractor.Extract(() => Password))
            {
                // A null password passes this rule and is left to the Required attribute. For
                // example, "abc" gets the at-least-six-characters message.
                if (Password != null && Password.Length < 6)
                {
                    return "密码至少六位";
                }
                else
                {
                    return string.Empty;
                }
            }

            // Every other property falls through to the base class, which reports no error.
            return base.ValidateProperty(propertyName);
        }

        /// <summary>
        /// Stops quietly on an empty account or an account already taken. A missing province,
        /// city or district stops with a message to the user.
        /// </summary>
        protected override void Commit()
        {
            if (string.IsNullOrEmpty(Account))
            {
                return;
            }

            if (Province == null || City == null || District == null)
            {
                MessageBoxModule.Show("请选择省市区", "提示");
                return;
            }

            // A true result, meaning the server's flag was false, ends Commit with no message.
            if (IsAccounteRegistered(Account))
            {
                return;
            }
            // Ids are stored as strings, and Email receives the account, so the account is sent as
            // the login.
            Singleton<SubbranchModel>.Instance.MerchantName = SubbranchName; //分店名
            Singleton<SubbranchModel>.Instance.ProvinceId = Province.Id.ToString(); //省ID
            Singleton<SubbranchModel>.Instance.CityId = City.Id.ToString(); //市ID
            Singleton<SubbranchModel>.Instance.DistricId = District.Id.ToString(); //区
            Singleton<SubbranchModel>.Instance.Address = DetailAddress; //地址
            Singleton<SubbranchModel>.Instance.Email = Account; //登录帐号
            Singleton<SubbranchModel>.Instance.Password = Password; //登录密码
            Singleton<SubbranchModel>.Instance.CPassword = ConfirmPassword; //确认密码
            Singleton<SubbranchModel>.Instance.Name = Principal; //负责人
            var mechineInfo = SingleJsonConvertHelper.Instance.ConvertToString(Singleton<AdministratorModel>.Instance);

            // Only the branch JSON is percent-escaped. The query has the form <administrator
            // string>&merchant_data=<escaped JSON>&<Postfix>.
            var shopInfo = Uri.EscapeDataString(JsonConvert.SerializeObject(Singleton<SubbranchModel>.Instance));
            var mechineInfoAndShopDetail = string.Format("{0}&merchant_data={1}&{2}", mechineInfo, shopInfo, RegisterHelper.Postfix);

            // This is a blocking request. The reply is read as having a boolean "result" field,
            // plus "msg" when result is false.
            var ret = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.RegisterV2, mechineInfoAndShopDetail);
            bool result = ret["result"].ToObject<bool>();
            if (result)
            {
                // The account and the completion flag are stored on the completion step's
                // singleton before the wizard moves forward.
                Singleton<RegisteredCompleteViewModel>.Instance.FirstSubbranchAccount = Account;
                Singleton<RegisteredCompleteViewModel>.Instance.RegisterComplete = true;
                WizardCommands.Next.Execute(null, null);
            }
            else
            {
                // The server's message is shown unchanged.
                MessageBoxModule.Show(ret["msg"].ToString(), "提示");
            }
        }

        /// <summary>
        /// This is only called from the Province setter when the value is not null. A failed or
        /// empty reply leaves the previous Cities list in place.
        /// </summary>
        private void RefershCities()
        {
            var model = _service.GetCities(Province.Id);
            if (model != null && model.Data != null)
            {
                Cities = model.Data.ToList();
            }
        }

        /// <summary>
        /// This mirrors RefershCities for districts. A failed reply keeps the old Districts list.
        /// </summary>
        private void RefershDistricts()
        {
            var model = _service.GetDistricts(City.Id);
            if (model != null && model.Data != null)
            {
                Districts = model.Data.ToList();
            }
        }

        /// <summary>
        /// Returns the negation of the server's "result" flag, and Commit treats true as "already
        /// taken". The account is sent as the "mobile" parameter.
        /// </summary>
        public bool IsAccounteRegistered(string account)
        {
            // A request is made only when the account differs from the last one checked. Checking
            // a, a sends one request, while a, b, a sends three.
            if (_lastValidateRegisterAccount != account)
            {
                var mechineInfoAndShopDetail = string.Format("mobile={0}&{1}", account, RegisterHelper.Postfix);

                var ret = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.CheckRegisterPhone, mechineInfoAndShopDetail);
                _lastValidateResult = !ret["result"].ToObject<bool>();

                _lastValidateRegisterAccount = account;
            }

            return _lastValidateResult;
        }
    }
}
