/*
 * Handles a problem deal that still needs checking out. On a "PassDealNeedCheckout" message it
 * reloads the order's checkout data, rebuilds the privilege, coupon and member summaries and their
 * "T"/"F" flags, then submits a checkout with a payment type taken from the deal. Everything
 * CheckoutParameters reads is set during loading: the view model, the summary strings, the flags,
 * the stored seat and order ids and FinalPrice. For that reason the checkout runs only after
 * _loadSucc confirms the load finished. After a successful checkout the local pay record is marked
 * "success" and an operation log sync is triggered. "ErrorDealsListChanged" is published once the
 * deal has been handled, whatever the outcome.
 */
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using DtoMapDtoModel;

namespace WpfClient.Modules.HallModule.DataService
{
    /// <summary>
    /// 处理订单状态 可能订单已经失效的情况
    /// </summary>
    public class DealStatusReQuery
    {
        /// <summary>
        /// Used both to subscribe to the checkout request and to publish the list-changed notice
        /// afterwards.
        /// </summary>
        private IEventAggregator _eventAggregator;

        #region MyRegion

        List<string> _platformsTypeList = new List<string>() { 
            "client_scan_seat", 
            "client_scan_takeaway", 
            "client_scan_snack" 
        };

        /// <summary>
        /// "T" when a named voucher (Coupon) applies to the loaded order; CheckoutParameters copies
        /// it into IsUseVoucher.
        /// </summary>
        string strUserVoice = string.Empty;

        /// <summary>
        /// "T" when at least one named cash coupon applies; CheckoutParameters copies it into
        /// IsUseCashCoupon.
        /// </summary>
        string strUseCoupon = string.Empty;

        #endregion

        #region 结账信息

        /// <summary>
        /// "未使用" means not used, and CheckoutParameters tests for that exact text, so the
        /// placeholder must stay identical in both methods.
        /// </summary>
        public string PriviageInfo { get; set; }
        public string MemberInfo { get; set; }
        public string YouHuiQuanInfo { get; set; }

        public RespondCheckOutDTOViewModel RespondCheckOutDTOViewModel { get; set; }

        /// <summary>
        /// Parsed from Discount.FinalPrice in UpdatePrice; its text becomes RealPrice when the
        /// server sends none.
        /// </summary>
        public double FinalPrice { get; set; }

        /// <summary>
        /// String form of the last loaded seat id, set only at the end of a successful load; read
        /// by GetPrivilegeList and CheckoutParameters.
        /// </summary>
        string seatId;

        string orderId;

        /// <summary>
        /// Set to false at the start of every load and to true only at its end, so a failed load
        /// can never reuse an earlier success.
        /// </summary>
        bool _loadSucc;

        #endregion

        public RespondPrivilegeDTO RespondPrivilegeDTO { get; set; }

        private const int ELAPSE_TIME = 30 * 1000;

        public DealStatusReQuery(IEventAggregator eventAggregator)
        {
            this._eventAggregator = eventAggregator;
            RespondCheckOutDTOViewModel = new RespondCheckOutDTOViewModel();
            InitErrorOrderEvents();
        }

        private void InitErrorOrderEvents()
        {
            // The handler expects MessageData to carry dealObj, PageInitUrl, PrivilegeUrl and
            // CheckoutUrl.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("PassDealNeedCheckout", x =>
            {
                RespondProblemDealItem dealObj = x.MessageData.dealObj;
                if (dealObj == null) return;
                // The deal's PlatformId serves as the order id, both for this seat lookup and for
                // the load request.
                int seatId = OrderService.GetSeatIdByOrderId(dealObj.PlatformId);
                //加载订单信息
                LoadHistoryCheckoutData(seatId, dealObj.PlatformId, x.MessageData.PageInitUrl, x.MessageData.PrivilegeUrl);
                //推送结账结果
                bool checkoutSucc = false;
                // "yee_wx_micro" maps to "wxpay" and any other payment value maps to "alipay"; if
                // the load failed, nothing is submitted and checkoutSucc stays false.
                if (_loadSucc)
                    CheckoutSubmit(dealObj.Payment.Equals("yee_wx_micro") ? "wxpay" : "alipay", x.MessageData.CheckoutUrl, out checkoutSucc);
                if (checkoutSucc)//推送结账数据成功
                {
                    PayRecordsService.UpdatePayRecordStatus(dealObj.Platform, dealObj.PlatformId, "success");
                    CommonServices.PhpOperateLogSync(dealObj.PlatformId.ToString());
                }
                // Published whether or not the load or the checkout succeeded.
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ErrorDealsListChanged"));
            }, true);
        }

        /// <summary>
        /// 加载订单数据
        /// </summary>
        /// <param name="_seatId"></param>
        /// <param name="_orderid"></param>
        private void LoadHistoryCheckoutData(int _seatId, int _orderid, string _pageInitUrl, string _privilegeUrl)
        {
            _loadSucc = false;
            // Form-encoded body; for example, seat 12 and order 345 give
            // "seat_id=12&order_id=345".
            string postData = string.Format("seat_id={0}&order_id={1}", _seatId, _orderid);
            JObject post = HttpBaseHelper.Instance.GetRequestJObjectSync(_pageInitUrl, postData);
            RespondCheckOutDTO t;
            string errInfo;
            // When the response fails validation the load stops early, leaving the view model,
            // flags and seat/order ids from any previous order untouched, and the checkout that
            // follows is skipped.
            if (!SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondCheckOutDTO>(post, out t, out errInfo) || t == null) return;
            //转换数据
            DtoAndViewModelMapper.MapDTOToViewModel(RespondCheckOutDTOViewModel, t);
            if (RespondCheckOutDTOViewModel == null) return;
            //选项初始化
            MemberInfo = YouHuiQuanInfo = PriviageInfo = "未使用";
            strUserVoice = strUseCoupon = "F";
            //处理优惠券信息
            if (RespondCheckOutDTOViewModel.PrivilegeBeans != null && !string.IsNullOrEmpty(RespondCheckOutDTOViewModel.PrivilegeBeans.Desc))
            {
                // For example, Desc "会员日", Discount "8.5" and PrivilegePrice "10" give
                // "会员日(8.5折),优惠10".
                PriviageInfo = string.Format("{0}({1}折),优惠{2}", RespondCheckOutDTOViewModel.PrivilegeBeans.Desc,
                            RespondCheckOutDTOViewModel.PrivilegeBeans.Discount, RespondCheckOutDTOViewModel.Discount.PrivilegePrice);
            }
            // 处理优惠券
            string strUserVoiceTmp = string.Empty;
            if (RespondCheckOutDTOViewModel.Coupon != null && !string.IsNullOrEmpty(RespondCheckOutDTOViewModel.Coupon.Name))
            {
                strUserVoiceTmp = string.Format("{0},优惠{1}", RespondCheckOutDTOViewModel.Coupon.Name, RespondCheckOutDTOViewModel.Discount.VoucherDiscount);
                strUserVoice = "T";
            }
            // 代金券
            string strUseCouponTmp = string.Empty;
            // Each named cash coupon appends " name(N张)", so two coupons give " A(2张) B(1张)";
            // unnamed entries are skipped.
            foreach (var strUseCoupn in RespondCheckOutDTOViewModel.CashCoupons.Where(cashCoupon => !string.IsNullOrEmpty(cashCoupon.Name)))
            {
                strUseCouponTmp += string.Format(" {0}({1}张)", strUseCoupn.Name, strUseCoupn.Number);
                strUseCoupon = "T";
            }

            if (strUserVoice == "T" || strUseCoupon == "T")
            {
                // The voucher text comes first, followed by CRLF, then the cash coupon text; with
                // cash coupons only, the result starts with their leading space.
                YouHuiQuanInfo = string.Format("{0}{1}", strUserVoice == "T" ? strUserVoiceTmp + "\r\n" : string.Empty,
                            strUseCoupon == "T" ? strUseCouponTmp : string.Empty);
            }

            // 处理VIP
            if (RespondCheckOutDTOViewModel.Member != null && !string.IsNullOrEmpty(RespondCheckOutDTOViewModel.Member.Desc))
            {
                // Only the difference from "未使用" matters later, so a plain "T" is enough here.
                MemberInfo = "T";
            }
            // The ids are stored only after mapping succeeded, so both the privilege request and
            // the checkout use the ids of this order.
            seatId = _seatId.ToString();
            orderId = _orderid.ToString();

            // UpdatePrice runs before success is flagged; the privilege fetch it may start is not
            // waited for.
            UpdatePrice(_privilegeUrl);
            _loadSucc = true;
        }

        /// <summary>
        /// 结账
        /// </summary>
        /// <param name="type"></param>
        private void CheckoutSubmit(string type,string _checkoutUrl,out bool checkoutSucc)
        {
            checkoutSucc = false;
            RequestCheckOutSubmitDTO checkOutDto;
            if (!CheckoutParameters(type, out checkOutDto)) return;
            string reqData = SingleJsonConvertHelper.Instance.ConvertToString<RequestCheckOutSubmitDTO>(checkOutDto);
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(_checkoutUrl, reqData);
            // A missing response, or one without a boolean "result" field, counts as failure.
            var resultToken = result == null ? null : result["result"];
            checkoutSucc = resultToken != null && resultToken.Type == JTokenType.Boolean && (bool)resultToken;
        }

        #region 计算价格

        private void UpdatePrice(string _privilegeUrl)
        {
            // Missing invoice and wipe amounts default to "0", so the checkout request carries
            // numbers instead of nulls.
            RespondCheckOutDTOViewModel.Discount.InvoicePrice = RespondCheckOutDTOViewModel.Discount.InvoicePrice ?? "0";
            RespondCheckOutDTOViewModel.Discount.WipePrice = RespondCheckOutDTOViewModel.Discount.WipePrice ?? "0";
            // For example, "58.5" gives 58.5, while a null or unparsable value gives 0.
            FinalPrice = ToDouble(RespondCheckOutDTOViewModel.Discount.FinalPrice ?? "0");
            if (RespondCheckOutDTOViewModel.PrivilegeBeans != null && !string.IsNullOrEmpty(RespondCheckOutDTOViewModel.PrivilegeBeans.Desc))
            {
                // Rx ToAsync starts GetPrivilegeList on a background scheduler at once; the
                // returned observable is never subscribed, so the load does not wait and errors
                // are not observed here.
                var getPrivilegeTask = new System.Action<string>(GetPrivilegeList).ToAsync();
                getPrivilegeTask(_privilegeUrl);
            }
        }

        /// <summary>
        /// double.TryParse uses the current culture; "12.50" gives 12.5, and empty, null or "abc"
        /// all give 0.
        /// </summary>
        private double ToDouble(string doubleStr)
        {
            if (string.IsNullOrEmpty(doubleStr)) return 0;
            double d;
            if (double.TryParse(doubleStr, out d))
            {
                return d;
            }
            else
                return 0;
        }

        private void GetPrivilegeList(string privilegeUrl)
        {
            RequestPrivilegeDTO t = new RequestPrivilegeDTO
            {
                SeatId = seatId,
                OrderId = orderId
            };
            RespondPrivilegeDTO output = new RespondPrivilegeDTO();

            bool rv;
            string res;
            // The property is replaced by the response; rv reports whether the call succeeded, and
            // the checkout path does not read this result.
            RespondPrivilegeDTO = t.Excute<RequestPrivilegeDTO, RespondPrivilegeDTO, RespondPrivilegeDTO>(t, output, privilegeUrl, out rv, out res);

            //对应选中的一个
            if (!rv) return;
            if (RespondCheckOutDTOViewModel.PrivilegeBeans != null && RespondPrivilegeDTO.Privileges != null)
            {
                // Marks the privilege whose Id matches the one already applied to the order; if
                // none matches, nothing is selected.
                var item = RespondPrivilegeDTO.Privileges.FirstOrDefault(s => s.Id == RespondCheckOutDTOViewModel.PrivilegeBeans.ID);
                if (item != null)
                {
                    item.IsSelected = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// 结账参数
        /// </summary>
        /// <param name="requestCheckOutSubmitDTO"></param>
        /// <returns></returns>
        private bool CheckoutParameters(string type, out RequestCheckOutSubmitDTO requestCheckOutSubmitDTO)
        {
            #region 构造参数

            string qpinfo = string.Empty;
            // An ID of "0" means no privilege, and PrivilegeBeans is then sent as an empty string;
            // otherwise ID and Discount go out as a one-element JSON list.
            if (RespondCheckOutDTOViewModel.PrivilegeBeans != null && RespondCheckOutDTOViewModel.PrivilegeBeans.ID != "0")
            {
                var tar = new List<RquestIdAndDiscountDTO>()
                            {
                                new RquestIdAndDiscountDTO
                                {
                                    ID = RespondCheckOutDTOViewModel.PrivilegeBeans.ID,
                                    Discount = RespondCheckOutDTOViewModel.PrivilegeBeans.Discount
                                }
                            };
                qpinfo = SingleJsonConvertHelper.Instance.ConvertToJobject<List<RquestIdAndDiscountDTO>>(tar);
            }

            // RealPrice falls back to the FinalPrice text and OrderId to the stored id when the
            // server left them empty; CustomPayId and ClearSeat are fixed at "0" and OrderFrom at
            // "pc".
            requestCheckOutSubmitDTO = new RequestCheckOutSubmitDTO
            {
                CheckType = type,
                RealPrice = string.IsNullOrEmpty(RespondCheckOutDTOViewModel.Discount.RealPrice) ?
               FinalPrice.ToString() : RespondCheckOutDTOViewModel.Discount.RealPrice,
                CustomPayId = "0",
                Invoice = RespondCheckOutDTOViewModel.Discount.InvoicePrice,
                WipePrice = RespondCheckOutDTOViewModel.Discount.WipePrice,
                SeatId = seatId,
                OrderId = string.IsNullOrEmpty(RespondCheckOutDTOViewModel.OrderId) ?
                orderId : RespondCheckOutDTOViewModel.OrderId,
                PrivilegeBeans = qpinfo,
                ClearSeat = "0",
                OrderFrom = "pc"
            };

            // Each usage flag is taken from whether its summary still holds the "未使用" placeholder
            // written during loading.
            if (MemberInfo == null || MemberInfo == "未使用")
            {
                requestCheckOutSubmitDTO.IsUseMember = "F";
            }
            else
            {
                requestCheckOutSubmitDTO.IsUseMember = "T";
            }

            if (PriviageInfo == null || PriviageInfo == "未使用")
            {
                requestCheckOutSubmitDTO.IsUsePrivilegeBeans = "F";
            }
            else
            {
                requestCheckOutSubmitDTO.IsUsePrivilegeBeans = "T";
            }

            // With no coupon summary, both voucher flags are forced to "F"; otherwise they copy
            // the per-kind flags, so one can be "T" while the other stays "F".
            if (YouHuiQuanInfo == null || YouHuiQuanInfo == "未使用")
            {
                requestCheckOutSubmitDTO.IsUseVoucher = "F";
                requestCheckOutSubmitDTO.IsUseCashCoupon = "F";
            }
            else
            {
                requestCheckOutSubmitDTO.IsUseCashCoupon = strUseCoupon;
                requestCheckOutSubmitDTO.IsUseVoucher = strUserVoice;
            }

            requestCheckOutSubmitDTO.StaffId = EmployeeService.GetStaffId();

            #endregion

            // Every path returns true, so CheckoutSubmit always goes on to send the request.
            return true;
        }
    }
}
