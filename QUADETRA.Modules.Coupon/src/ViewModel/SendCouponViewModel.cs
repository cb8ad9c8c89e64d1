/*
 * Drives a coupon-sending screen: it loads the voucher choices and member counts from the server,
 * collects target phone numbers through an on-screen keypad, and posts one send request built from
 * the form and the current tab. The constructor must create RespondSendCouponDTOViewModel before
 * setting PageIndex, because the PageIndex setter writes into that object and starts a
 * member-count query. The two count queries queue their work on the application dispatcher. The
 * send, level-count and init requests run synchronously on the calling thread. PageIndex also
 * decides which member filter goes into an "all members" send.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Threading;
using LorveZo.DataTransportObject.Coupon;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Service.Core;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Transport.ClientService;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Json = Newtonsoft.Json;

namespace WpfClient.Modules.Coupon.ViewModel
{
    /// <summary>
    /// NonShared creation gives each importer its own instance, so form state such as the typed
    /// numbers is not shared between views.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SendCouponViewModel : ScViewModelBase
    {
        /// <summary>
        /// Must be non-null before sending: DoSendCommand refuses to send without it, and
        /// GetPageValue reads its ID into the request.
        /// </summary>
        private DtoMapDtoModel.RespondSendCouponElementDTOViewModel _voucherSelected;
        public ICommand BtnCmd { get; set; }


        public DtoMapDtoModel.RespondSendCouponElementDTOViewModel VoucherSelected
        {
            get
            {
                return _voucherSelected;
            }
            set
            {
                // Notifies only on a real change, so re-selecting the same voucher raises nothing.
                if (_voucherSelected != value)
                {
                    _voucherSelected = value;
                    RaisePropertyChangedEvent("VoucherSelected");
                }
            }
        }



        [ImportingConstructor]
        public SendCouponViewModel()
        {
            // Created first because the PageIndex setter on the next line writes Model1 into this
            // object.
            RespondSendCouponDTOViewModel = new DtoMapDtoModel.RespondSendCouponDTOViewModel();
            // Setting 0 marks Model1 and queues an all-member count request.
            this.PageIndex = 0;
            this.SelectChanageCommand = new RelayCommand(this.DoSelectChanageCommand);
            this.SendCommand = new RelayCommand(this.DoSendCommand);
            this.ClickCommand = new RelayCommand(this.DoClickCommand);
            // Keypad handler whose parameter text is the pressed key's caption. The clear caption
            // empties the number text, and the backspace caption drops the last character. A comma
            // is added only when the text is non-empty and does not already end in one, so "138"
            // followed by two comma presses gives "138,". Any other caption is appended as typed.
            this.BtnCmd = new RelayCommand((obj) =>
            {
                var btnContent = obj.ToString();
                switch (btnContent)
                {
                    case "清空":
                        this.RespondSendCouponDTOViewModel.MobileNos = "";
                        break;
                    case "退格":
                        // The length check keeps Substring from being asked for a negative length
                        // on empty text.
                        if (RespondSendCouponDTOViewModel.MobileNos.Length > 0) RespondSendCouponDTOViewModel.MobileNos = RespondSendCouponDTOViewModel.MobileNos.Substring(0, RespondSendCouponDTOViewModel.MobileNos.Length - 1);
                        break;
                    case ",":
                        if (!string.IsNullOrEmpty(this.RespondSendCouponDTOViewModel.MobileNos) && !this.RespondSendCouponDTOViewModel.MobileNos.EndsWith(","))
                        {
                            this.RespondSendCouponDTOViewModel.MobileNos += ",";
                        }
                        break;
                    default:
                        this.RespondSendCouponDTOViewModel.MobileNos += btnContent;
                        break;
                }
            });
        }

        public void InitUI()
        {
            // Queued rather than run inline. LoadInitDatas clears the selection and maps the init
            // data before the all-member count is requested.
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                this.LoadInitDatas();
                GetMemberTj("0", "all");
            }));
        }
        private int int_PageIndex;
        public int PageIndex
        {
            get
            {
                return int_PageIndex;
            }
            set
            {
                this.int_PageIndex = value;
                // Values other than 0, 1 and 2 only store the index and notify.
                switch (value)
                {
                    case 0:
                        RespondSendCouponDTOViewModel.Model1 = true;
                        // Only tab 0 refreshes a count here. Tab 1's count comes from
                        // DoClickCommand, and tab 2's from VipLevelSearch.
                        GetMemberTj("0", "all");
                        break;
                    case 1:
                        RespondSendCouponDTOViewModel.Model2 = true;
                        break;
                    case 2:
                        RespondSendCouponDTOViewModel.Model3 = true;
                        break;
                }
                RaisePropertyChangedEvent("PageIndex");
            }
        }


        private string _allmember;
        public string Allmember
        {
            get
            {
                return _allmember;
            }
            set
            {
                _allmember = value;
                RaisePropertyChangedEvent("Allmember");
            }
        }



        private string _qsmember;
        public string Qsmember
        {
            get
            {
                return _qsmember;
            }
            set
            {
                _qsmember = value;
                RaisePropertyChangedEvent("Qsmember");
            }
        }



        private DtoMapDtoModel.RespondSendCouponDTOViewModel respondSendCouponDTOViewModel;
        public DtoMapDtoModel.RespondSendCouponDTOViewModel RespondSendCouponDTOViewModel
        {
            get
            {
                return respondSendCouponDTOViewModel;
            }
            set
            {
                this.respondSendCouponDTOViewModel = value;
                RaisePropertyChangedEvent("RespondSendCouponDTOViewModel");
            }
        }

        public ICommand SelectChanageCommand { get; set; }
        public ICommand SendCommand { get; set; }
        public ICommand ClickCommand { get; set; }

        private void DoSendCommand()
        {
            if (this.VoucherSelected == null)
            {
                messageBoxService.Show("请选择电子券类型", "消息提示");
                return;
            }
            // A number list is required only when SendType targets specific numbers.
            if (RespondSendCouponDTOViewModel.SendType && string.IsNullOrEmpty(RespondSendCouponDTOViewModel.MobileNos))
            {
                messageBoxService.Show("请输入至少一个号码", "消息提示");
                return;
            }
            var pageValue = GetPageValue();
            SendCoupon(pageValue);
        }

        private void DoClickCommand()
        {
            GetDivingMember(RespondSendCouponDTOViewModel.Offday);
        }

        private void DoSelectChanageCommand(object selectValue)
        {
            this.VipLevelSearch(selectValue.ToString());
        }

        /// <summary>
        /// 获取页面填写数值
        /// </summary>
        /// <returns></returns>
        private RequestSendCouponDTO GetPageValue()
        {
            RequestSendCouponDTO rsc = new RequestSendCouponDTO();
            rsc.VoucherID = this.VoucherSelected.ID;
            // SendType true sends to the typed numbers ("other"). Otherwise the request goes to
            // "all" members, filtered by the tab.
            if (this.RespondSendCouponDTOViewModel.SendType)
            {
                rsc.To = "other";
                // Trims spaces at both ends, turns CRLF line breaks into commas, then makes one
                // pass over doubled commas. For example, "138\r\n139,,140 " becomes "138,139,140",
                // while ",,," becomes ",,".
                rsc.Mobile = this.RespondSendCouponDTOViewModel.MobileNos.Trim(' ').Replace("\r\n", ",").Replace(",,", ",");
                rsc.ToMember = this.RespondSendCouponDTOViewModel.ToMember;
                rsc.MemberLevel = this.RespondSendCouponDTOViewModel.ToMemberLevel;
            }
            else
            {
                rsc.To = "all";
                // On tab 0 MemberType stays unset, so the request reaches all members without a
                // filter.
                if (int_PageIndex == 1)
                {
                    rsc.MemberType = "offday";
                    rsc.MemberTypeValue = this.RespondSendCouponDTOViewModel.Offday;
                }
                else if (int_PageIndex == 2)
                {
                    rsc.MemberType = "level";
                    rsc.MemberTypeValue = this.RespondSendCouponDTOViewModel.AllMemberLevel;
                }
            }

            return rsc;
        }

        /// <summary>
        /// 数据发送处理
        /// </summary>
        /// <param name="value"></param>
        private void SendCoupon(RequestSendCouponDTO value)
        {
            var requestJson = SingleJsonConvertHelper.Instance.ConvertToStringForObject(value);
            // Synchronous call, so the result dialog appears only after the server replies.
            var jsonBackResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenVoucherOnSendVoucherClick, requestJson);
            string strMsg;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(jsonBackResult, out strMsg))
            {
                messageBoxService.Show("电子券发送成功", "消息提示");
                // Numbers are cleared only on success, so a failed list stays in place to be sent
                // again.
                this.RespondSendCouponDTOViewModel.MobileNos = "";
            }
            else
            {
                strMsg = string.Format("电子券发送失败：{0}", strMsg);
                messageBoxService.Show(strMsg, "错误提示");
            }
        }

        /// <summary>
        /// 显示人数统计
        /// </summary>
        public void GetMemberTj(string id, string strType)
        {
            // The placeholders are swapped relative to the parameters, so GetMemberTj("0", "all")
            // yields "type=all&value=0".
            string request = string.Format("type={1}&value={0}", id, strType);
            // Queued at Loaded priority on the UI dispatcher, so the synchronous request inside
            // runs there after pending layout work.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(() =>
            {
                var jsonBackResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenVoucherCountNumber, request);
                // The result is compared as text with "True". Any other value leaves both counts
                // unchanged.
                if (jsonBackResult["result"].ToString() != "True") return;
                Dictionary<string, string> jr = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonBackResult["data"].ToString());
                if (jr == null) return;
                // The "all" type fills Allmember, and any other type fills Qsmember.
                if (strType == "all")
                {
                    this.Allmember = jr["number"].ToString();
                }
                else
                {
                    this.Qsmember = jr["number"].ToString();
                }
            }));
        }

        /// <summary>
        /// 获取签约人数
        /// </summary>
        public void GetDivingMember(string day)
        {
            string request = string.Format("diving_day={0}", day);
            // Background priority runs after Loaded and Render work already queued.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                var jsonBackResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenVoucherOnDivingDayChange, request);
                if (jsonBackResult["result"].ToString() != "True") return;
                Dictionary<string, string> jr = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonBackResult["data"].ToString());
                if (jr == null) return;
                // This reply carries the count under "member_count_num" rather than "number".
                this.Qsmember = jr["member_count_num"].ToString();
            }));
        }

        /// <summary>
        /// 会员等级联动显示会员数量
        /// </summary>
        private void VipLevelSearch(string id)
        {
            string request = string.Format("&level_id={0}", id);
            // Synchronous request. The selected level's value text becomes level_id.
            var jsonBackResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenVoucherOnMemberLevelChange, request);

            RespondMemberCountNumDTO respondMemberCountNumDTO;

            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondMemberCountNumDTO>(jsonBackResult, out respondMemberCountNumDTO))
            {
                // Only VipNum is updated, and only when the reply passes the result check.
                RespondSendCouponDTOViewModel.VipNum = respondMemberCountNumDTO.VipCount;
            }
        }

        /// <summary>
        /// 加载默认数据
        /// </summary>
        private void LoadInitDatas()
        {
            // Cleared before loading, so an earlier choice never carries into freshly loaded
            // voucher data.
            this.VoucherSelected = null;
            var jsonBackResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenVoucherInit, "");
            RespondSendCouponDTO respondSendCouponDTO;
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondSendCouponDTO>(jsonBackResult, out respondSendCouponDTO))
            {
                // Maps into the existing instance rather than replacing it, so bindings to
                // RespondSendCouponDTOViewModel keep the same object.
                DtoMapDtoModel.DtoAndViewModelMapper.MapDTOToViewModel<DtoMapDtoModel.RespondSendCouponDTOViewModel, RespondSendCouponDTO>(RespondSendCouponDTOViewModel, respondSendCouponDTO);
            }
        }
    }
}
