/*
 * Drives the administrator step of the registration wizard: phone number, SMS code, password and
 * confirmation. Validating the phone number makes a synchronous server check, cached for the last
 * number checked, and then reads the record of per-phone send times to decide whether the get-code
 * button is enabled and whether the countdown runs. GetAuthCode asks the server to send a code,
 * keeps the code it returns for comparison, stores the send time and starts a one-second timer.
 * The timer's callback counts down 180 seconds and then enables the button again. Commit copies
 * the values into AdministratorModel and RegisteredCompleteViewModel, then advances the wizard.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Input;
using System.ComponentModel.DataAnnotations;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Extension;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.WpfClient.UI.CustomCotrols;
using LorveZo.WpfClient.UI.CustomCotrols.Wizard;
using System.Linq;
namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.RegisterSteps
{
    public class AdministratorViewModel : VerifiableViewModel<AdministratorViewModel>
    {
        /// <summary>
        /// The pattern accepts an 11-digit value that starts with 1.
        /// </summary>
        [Required(ErrorMessage = "")]
        [RegularExpression(@"^1\d{10}", ErrorMessage = "手机号错误")]
        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }
            set
            {
                if (_phoneNumber != value)
                {
                    _phoneNumber = value;
                    RaisePropertyChanged(()=>PhoneNumber);

                    // If the indexer returns any error text for the phone number, the get-code
                    // button is turned off; an empty result leaves the flag as it already was.
                    if (this[PropertyNameExtractor.Extract(() => PhoneNumber)] != string.Empty)
                    {
                        CanGetAuthCode = false;
                    }
                }

            }
        }

        [Required(ErrorMessage = "")]

        public string AuthCode
        {
            get
            {
                return _authCode;
            }
            set
            {
                if (_authCode != value)
                {
                    _authCode = value;
                    RaisePropertyChanged(() => AuthCode);
                }
            }
        }
        [Required(ErrorMessage = "")]

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    RaisePropertyChanged(() => Password);
                }
            }
        }
        [Required(ErrorMessage = "")]

        public string ConfirmPassword
        {
            get
            {
                return _confirmPassword;
            }
            set
            {
                if (_confirmPassword != value)
                {
                    _confirmPassword = value;
                    RaisePropertyChanged(() => ConfirmPassword);
                }
            }
        }
        public bool IsDeskMode
        {
            get
            {
                return _isDeskMode;
            }
            set
            {
                if (_isDeskMode != value)
                {
                    _isDeskMode = value;
                    RaisePropertyChanged(() => IsDeskMode);
                }
            }
        }
        public string AuthCodeTip
        {
            get
            {
                return _authCodeTip;
            }
            set
            {
                if (_authCodeTip != value)
                {
                    _authCodeTip = value;
                    RaisePropertyChanged(() => AuthCodeTip);
                }
            }
        }
        public bool CanGetAuthCode
        {
            get
            {
                return _canGetAuthCode;
            }
            set
            {
                if (_canGetAuthCode != value)
                {
                    _canGetAuthCode = value;
                    RaisePropertyChanged(() => CanGetAuthCode);
                }
            }
        }
        public ICommand GetAuthCodeCommand { get; protected set; }

        /// <summary>
        /// Maps each phone number to the time a code was last sent to it. Entries older than 180
        /// seconds are pruned during phone validation, and the timer removes the current number's
        /// entry when its countdown ends.
        /// </summary>
        private readonly Dictionary<string, DateTime> _sendedCodePhoneDuration = new Dictionary<string, DateTime>();
        /// <summary>
        /// Created stopped (due time Infinite). Its callbacks run on thread-pool threads and set
        /// bound properties from there.
        /// </summary>
        private readonly Timer _authCodeTimer;
        private readonly string DefaultGetAuthCodeContent = "获取验证码";
        /// <summary>
        /// Used both as the pruning age and as the length of the countdown.
        /// </summary>
        private readonly int RetrySendAuthCodeWaitSeconds = 180;
        /// <summary>
        /// The AuthCode check accepts this value as well as the code returned by the server.
        /// </summary>
        private readonly string UniversalAuthCode = "0000000";

        /// <summary>
        /// These two fields cache the last number sent to the server and its answer, so
        /// revalidating the same number makes no new request.
        /// </summary>
        private string _lastValidateRegisterPhone;
        private bool _lastValidateResult;
        /// <summary>
        /// Counts seconds since the send for the current number; UpdateAuthCodeTip increments it on
        /// each tick.
        /// </summary>
        private int _elapsedSeconds;
        /// <summary>
        /// Stays null until a send succeeds, so a null AuthCode also matches it and passes the code
        /// check.
        /// </summary>
        private string _rightAuthCode;
        private string _phoneNumber;
        private string _authCode;
        private string _password;
        private string _confirmPassword;
        private bool _isDeskMode;
        private string _authCodeTip;
        private bool _canGetAuthCode;

        public AdministratorViewModel()
        {
            CommitCommand = new DelegateCommand(Commit);
            GetAuthCodeCommand = new DelegateCommand(GetAuthCode);
            
            _authCodeTip = DefaultGetAuthCodeContent;
            _authCodeTimer = new Timer(UpdateAuthCodeTip, null, Timeout.Infinite, 1000);
        }
        /// <summary>
        /// Returns an error text, or an empty string when the value is valid. Each of the four
        /// specially handled properties returns early, so base.ValidateProperty runs only for the
        /// others.
        /// </summary>
        protected override string ValidateProperty(string propertyName)
        {
            string str;
            if (propertyName == PropertyNameExtractor.Extract(() => PhoneNumber))
            {
                // This makes a blocking HTTP request whenever the number differs from the one
                // checked last.
                var isPhoneRegistered = IsPhoneRegistered(PhoneNumber);
                if (isPhoneRegistered)
                {
                    str = "手机号已注册";
                }
                else
                {
                    // The keys are copied with ToList first; removing entries while enumerating
                    // Keys directly would throw InvalidOperationException.
                    foreach (var key in _sendedCodePhoneDuration.Keys.ToList())
                    {
                        if ((DateTime.Now - _sendedCodePhoneDuration[key]).TotalSeconds > RetrySendAuthCodeWaitSeconds)
                        {
                            _sendedCodePhoneDuration.Remove(key);
                        }
                    }
                    // Example: a code was sent to this number 50 seconds ago, so _elapsedSeconds
                    // becomes 50. The timer fires at once, and the first tick shows 129 seconds
                    // remaining.
                    if (_sendedCodePhoneDuration.ContainsKey(PhoneNumber))
                    {
                        CanGetAuthCode = false;
                        _elapsedSeconds = (int)(DateTime.Now - _sendedCodePhoneDuration[PhoneNumber]).TotalSeconds;
                        StartAuthCodeTimer();
                        
                    }
                    else
                    {
                        // No recent send for this number: the button is enabled, the tip is reset,
                        // and the countdown stops, which also zeroes _elapsedSeconds.
                        CanGetAuthCode = true;
                        AuthCodeTip = DefaultGetAuthCodeContent;
                        StopAuthCodeTimer();
                    }

                    str = string.Empty;
                }

                return str;
            }
            if (propertyName == PropertyNameExtractor.Extract(()=>AuthCode))
            {
                // Example: if the server returned "123456", then "123456" or the universal value
                // passes and anything else produces the error.
                if (AuthCode != _rightAuthCode && AuthCode != UniversalAuthCode)
                {
                    str = "验证码不正确";
                }
                else str = string.Empty;
                return str;
            }
            if (propertyName == PropertyNameExtractor.Extract(() => ConfirmPassword))
            {
                // Uses ordinal string equality, so two null values count as matching.
                if (ConfirmPassword != Password)
                {
                    str = "密码不一致";
                }
                else str = string.Empty;
                return str;
            }
            if (propertyName == PropertyNameExtractor.Extract(() => Password))
            {
                // Null passes this branch. "abcde" fails and "abcdef" passes.
                if (Password != null && Password.Length < 6)
                {
                    str = "密码至少六位";
                }
                else str = string.Empty;
                return str;
            }
            str = base.ValidateProperty(propertyName);
            return str;
        }

        protected override void Commit()
        {
            AdministratorModel.Instance.Mobile = PhoneNumber;
            AdministratorModel.Instance.Code = AuthCode;
            AdministratorModel.Instance.Password = Password;
            AdministratorModel.Instance.CPassword = ConfirmPassword;
            // IsDeskMode picks industry id "1"; otherwise "16" is stored.
            AdministratorModel.Instance.IndustryID = IsDeskMode ? "1" : "16";
            RegisteredCompleteViewModel.Instance.AdministratorAccount = PhoneNumber;
            // Runs after both shared models are filled, so the next step sees the committed
            // values.
            WizardCommands.Next.Execute(null, null);
        }

        /// <summary>
        /// Only the most recent number is cached, so checking A, then B, then A again makes three
        /// requests.
        /// </summary>
        private bool IsPhoneRegistered(string phone)
        {
            if (_lastValidateRegisterPhone != phone)
            {
                var arg = string.Format("mobile={0}&{1}", phone, RegisterHelper.Postfix);
                var jsonRootObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.CheckRegisterPhone, arg);

                // The server's result flag is inverted here: a false result counts as already
                // registered.
                _lastValidateResult = !jsonRootObject["result"].ToObject<bool>();
                _lastValidateRegisterPhone = phone;
            }

            return this._lastValidateResult;
        }

        /// <summary>
        /// Example: starting from 0, the first tick shows 179 seconds remaining. When the count
        /// reaches 180 the timer stops, the number's send record is dropped, and the button is
        /// enabled again.
        /// </summary>
        private void UpdateAuthCodeTip(object o)
        {
            _elapsedSeconds++;
            AuthCodeTip = string.Format("剩余{0}秒", (RetrySendAuthCodeWaitSeconds - _elapsedSeconds));
            if (_elapsedSeconds == RetrySendAuthCodeWaitSeconds)
            {
                StopAuthCodeTimer();

                // Uses whatever number is entered at the moment the countdown expires.
                if (_sendedCodePhoneDuration.ContainsKey(PhoneNumber))
                {
                    _sendedCodePhoneDuration.Remove(PhoneNumber);
                }

                AuthCodeTip = DefaultGetAuthCodeContent;
                CanGetAuthCode = true;
            }
        }

        private void StartAuthCodeTimer()
        {
            // A due time of 0 fires the first tick immediately, then every 1000 ms.
            _authCodeTimer.Change(0, 1000);
        }

        private void StopAuthCodeTimer()
        {
            // _elapsedSeconds is reset here, so a later start counts from zero unless validation
            // sets it first.
            _authCodeTimer.Change(Timeout.Infinite, 1000);
            _elapsedSeconds = 0;
        }

        /// <summary>
        /// Makes a blocking request. On success it stores data.code for the AuthCode check; on
        /// failure it shows the server's msg in a message box and changes no state.
        /// </summary>
        private void GetAuthCode()
        {
            var arg = string.Format("mobile={0}&{1}",PhoneNumber, RegisterHelper.Postfix);
            var jsonRootObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.SendPhoneAuthCode, arg);
            var result = jsonRootObject["result"].ToObject<bool>();

            if (result)
            {
                _rightAuthCode = jsonRootObject["data"]["code"].ToString();
                CanGetAuthCode = false;
                StartAuthCodeTimer();
                
                // Recording the time means revalidating this number within 180 seconds resumes the
                // countdown instead of enabling the button.
                _sendedCodePhoneDuration[PhoneNumber] = DateTime.Now;
            }
            else
            {
                MessageBoxModule.Show(jsonRootObject["msg"].ToString(), "提示");
            }
        }
    }
}
