/*
 * Represents one table tile in a floor view. Raw seat fields arrive as strings tagged with
 * DataField names; several setters normalize them on assignment, and getters derive display state.
 * CombineId drives ShowCombined and decides whether HasPaid returns a stored value or computes one
 * from Active, Earnest, TotalPrice and Discount, with TotalPrice in turn built from TotalMoney,
 * ServiceFee and GiveDiscount. Icon sizes and desk-code visibility are read from the shared
 * ConfigManager on each access, and only a few properties raise change notification.
 */
using System;
using System.Globalization;
using System.Windows;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using Microsoft.Practices.Prism.ViewModel;

namespace LorveZo.SqlServiceHelper.Model
{
    public class SeatModel : NotificationObject
    {
        public SeatModel()
        {
            // The field already defaults to false, so this assignment raises no notification.
            IsDeskChecked = false;
        }

        /// <summary>
        /// 在数据库中的ID
        /// </summary>
        [DataField("c_room_type_id")]
        public string RoomId { get; set; }

        /// <summary>
        /// 是否有商品
        /// </summary>
        [DataField("has_goods")]
        public bool IsHaveGoods { get; set; }

    
        [DataField("has_reservation")]
        public bool HasReservation { get; set; }
        /// <summary>
        /// Hidden keeps the badge's layout space, unlike Collapsed.
        /// </summary>
        public Visibility ShowReservation
        {
            get
            {
                return HasReservation ? Visibility.Visible : Visibility.Hidden;
            }
        }

        [DataField("id")]
        public string Id { get; set; }
        /// <summary>
        /// 桌台号
        /// </summary>
        [DataField("no")]
        public string No { get; set; }

        [DataField("active")]
        public string Active { get; set; }

        [DataField("code")]
        public int Code { get; set; }

        private string _combineId;
        [DataField("combine_id")]
        public string CombineId
        {
            get { return _combineId; }
            // ShowCombined becomes true for any value other than "0", including null.
            set
            {
                _combineId = value;
                _showVisibility = _combineId != "0";
            }

        }

        [DataField("pre_check_flg")]
        public bool PreCheckFlg { get; set; }

        [DataField("maximum")]
        public string Maximum { get; set; }

        [DataField("c_reservation_id")]
        public string CReservationId { get; set; }

        [DataField("mobile")]
        public string Mobile { get; set; }

        [DataField("name")]
        public string Name { get; set; }

        private string _onTime;
        [DataField("ontime")]
        public string OnTime
        {
            get
            {
                return _onTime;
            }
            set
            {
                // Only the time of day is kept, parsed with invariant rules. Null or empty becomes
                // an empty string, and unparseable text throws FormatException.
                _onTime = string.IsNullOrEmpty(value) ? "" : DateTime.Parse(value, DateTimeFormatInfo.InvariantInfo).ToString("HH:mm");
            }
        }

        private string _earnest;
        [DataField("earnest")]
        public string Earnest
        {
            get { return _earnest; }
            set
            {
                // Null or empty becomes "0", so HasPaid's empty-Earnest check can only hit while
                // Earnest has never been set.
                if (string.IsNullOrEmpty(value))
                    value = "0";
                _earnest = value;
                RaisePropertyChanged(() => Earnest);
            }
        }
        [DataField("discount")]
        public string Discount { get; set; }

        [DataField("order_id")]
        public string OrderId { get; set; }

        private string _hasPaid;
        public string HasPaid
        {
            get
            {
                // For combined seats the value assigned through the setter is returned as is; the
                // computed rules below apply only when CombineId is "0".
                if (_combineId != "0")
                {
                    return _hasPaid;
                }
                if (Active != "2")//2:饮食中  4:已下单  6.已付款
                {
                    return "";
                }

                if (string.IsNullOrEmpty(Earnest))
                {
                    return "";
                }

                // Failed parses yield 0: an unparseable earnest or total returns an empty string,
                // and an unparseable discount subtracts nothing.
                double earn;
                double.TryParse(Earnest, out earn);
                if (earn <= 0)
                {
                    return "";
                }

                var tp = 0.0;
                double.TryParse(TotalPrice, out tp);
                if (tp <= 0)
                {
                    return string.Empty;
                }

                double discount = 0.0;
                double.TryParse(Discount, out discount);

                // With TotalPrice "125", Discount "30" and Earnest "100", the remainder is 95,
                // which is not above 100, so the paid marker is returned; with Earnest "90" the
                // result is empty.
                return tp - discount > earn ? string.Empty : "已付";
            }

            set { _hasPaid = value; }
        }

        private string _created;
        [DataField("created")]
        public string Created
        {
            get
            {
                return _created;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _created = "";
                    return;
                }
                bool t = false;
                // The displayed text is whatever GetTimeLag returns, and its out flag is copied to
                // IsCreatedExceeds3Days, so that flag changes only through this setter.
                _created = string.IsNullOrEmpty(value) ? "" : DatetimeHelper.GetTimeLag(DateTime.Parse(value, DateTimeFormatInfo.InvariantInfo), out t);
                IsCreatedExceeds3Days = t;
            }
        }

        public bool IsCreatedExceeds3Days { get; set; }

        private string _currentNumber;
        [DataField("current_number")]
        public string CurrentNumber
        {
            get
            {
                return _currentNumber;
            }
            set
            {
                _currentNumber = value;
                RaisePropertyChanged(() => CurrentNumber);
            }
        }

        [DataField("total_price")]
        public string TotalMoney { get; set; }

        /// <summary>
        /// 服务占用金额
        /// </summary>
        [DataField("service_Fee")]
        public string ServiceFee { get; set; }

        /// <summary>
        /// 抹去金额
        /// </summary>
        [DataField("give_discount")]
        public string GiveDiscount { get; set; }

        /// <summary>
        /// 账单总价 总金额+服务-抹去
        /// </summary>
        public string TotalPrice
        {
            get
            {
                // Each part falls back to 0 when its text does not parse.
                decimal total;
                decimal.TryParse(TotalMoney, out total);

                decimal service;
                decimal.TryParse(ServiceFee, out service);

                decimal waive;
                decimal.TryParse(GiveDiscount, out waive);

                var price = total + service - waive;
                // TotalMoney "120", ServiceFee "10" and GiveDiscount "5" give 125, formatted as
                // "125.00" and shown as "125". A price of 12.5 stays "12.50", because only an
                // exact ".00" is removed.
                return price.ToString("F2").Replace(".00", "");
            }
        }

        private bool _showVisibility;
        public bool ShowCombined
        {
            get
            {
                return _showVisibility;
            }
        }

        private bool _isDeskChecked;
        public bool IsDeskChecked
        {
            get { return _isDeskChecked; }
            set
            {
                // Notification fires only on an actual change.
                if (_isDeskChecked != value)
                {
                    _isDeskChecked = value;
                    RaisePropertyChanged(() => IsDeskChecked);
                }
            }
        }

        /// <summary>
        /// 页面索引（大厅|包间1|包间2。。。）
        /// </summary>
        public string PageIndex { get; set; }

        public int IconHeight
        {
            get
            {
                // These values are read from the shared config on every access and raise no change
                // notification, so a changed config reaches bound views only when the values are
                // read again.
                return ConfigManager.Instance.Config.DeskSize.IconHeight;
            }
        }

        public int IconWidth
        {
            get
            {
                return ConfigManager.Instance.Config.DeskSize.IconWidth;
            }
        }

        public int IconFontSize
        {
            get
            {
                return ConfigManager.Instance.Config.DeskSize.IconFontSize;
            }
        }

        public Visibility IsShowDeskCode
        {
            get
            {
                // Visible only when a DCB port is configured and DCBCount is above 0; otherwise
                // Collapsed, which frees the space.
                return (!string.IsNullOrEmpty(ConfigManager.Instance.Config.HardwarePort.DCBPort)
                    && ConfigManager.Instance.Config.HardwarePort.DCBCount > 0)
                    ? Visibility.Visible : Visibility.Collapsed;

            }
        }
    }
}
