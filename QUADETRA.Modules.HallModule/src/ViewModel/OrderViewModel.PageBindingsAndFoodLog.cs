/*
 * Extends OrderViewModel with data-bound properties and command slots for the ordering screen,
 * plus a helper that writes one operation-log entry for an ordered dish. Each property keeps its
 * value in a backing field and raises a change notification under its own name, so WPF bindings
 * refresh. Some setters notify on every assignment, while others notify only when the value
 * actually changes. The command properties are plain settable slots with no logic of their own.
 * AddOrderFoodLog reads the instance field _orderId, so it depends on that field holding a numeric
 * id.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using DtoMapDtoModel;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Member;
using LorveZo.Service.Business;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.DataTool;
using MiviDor.Printer;
using JsonConvert = Newtonsoft.Json.JsonConvert;


namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class OrderViewModel : ScViewModelBase
    {
        #region 字段

        /// <summary>
        /// Being static, each of these lock objects is shared by every OrderViewModel instance
        /// rather than held per instance.
        /// </summary>
        private static readonly object SyncObj = new object();
        private static readonly object PopLock = new object();

        /// <summary>
        /// This setter notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public string TakeAwayTotalCount { get { return _totalcount; } set { _totalcount = value; RaisePropertyChangedEvent("TakeAwayTotalCount"); } }

        /// <summary>
        /// 结账信息出现时，桌位添加菜品禁用
        /// </summary>
        public Visibility CheckOutInfoVisible
        {
            get { return _checkOutInfoVisible; }
            // There is no equality check here, so setting the same Visibility again still raises a
            // notification.
            set
            {
                _checkOutInfoVisible = value;
                RaisePropertyChangedEvent("CheckOutInfoVisible");
            }
        }

        /// <summary>
        /// Replacing the whole collection raises the notification. Adding or removing items goes
        /// through the ObservableCollection's own change events instead.
        /// </summary>
        public ObservableCollection<GoodsModel> CurrentPageGoods
        {
            get { return _currentPageGoods; }
            set
            {
                _currentPageGoods = value;
                RaisePropertyChangedEvent("CurrentPageGoods");
            }
        }

        public string OperTipText
        {
            get { return _operTipText; }
            set { _operTipText = value; RaisePropertyChangedEvent("OperTipText"); }
        }

        #endregion

        #region 命令

        /// <summary>
        /// 命令-显示结账信息
        /// </summary>
        public ICommand ShowCheckOutInfoCommand { get; set; }

        /// <summary>
        /// 命令-修改结账信息
        /// </summary>
        public ICommand EnsureModifyCheckOutInfoCommand { get; set; }

        /// <summary>
        /// 命令-显示会员地址列表
        /// </summary>
        public ICommand ShowAddAddressWinCommand { get; set; }

        /// <summary>
        /// 命令-保存会员地址
        /// </summary>
        public ICommand SaveMemberAddressCommand { get; set; }

        public ICommand CancelMemberAddressCommand { get; set; }

        /// <summary>
        /// 命令-关闭结账信息
        /// </summary>
        public ICommand CloseCheckOutInfoCommand { get; set; }

        /// <summary>
        /// 命令-菜品添加操作
        /// </summary>
        public ICommand ShowFoodAddOprationCommand { get; set; }

        /// <summary>
        /// 命令-菜品回退操作
        /// </summary>
        public ICommand ShowCheckFoodBackWindowCommand { get; set; }

        /// <summary>
        /// 命令-菜品更多操作
        /// </summary>
        public ICommand ShowMoreTakeAwayButtonCommand { get; set; }

        public ICommand ClearTakeAwayAddFoodsCommand { get; set; }

        #endregion

        public Visibility ShowFoodTip
        {
            get { return _showFoodTip; }
            set
            {
                // The equality guard skips the notification when the value is the same, so bound
                // controls are not refreshed needlessly.
                if (_showFoodTip != value)
                {
                    _showFoodTip = value;
                    RaisePropertyChangedEvent("ShowFoodTip");
                }
            }
        }

        public Visibility AddressListVisibility
        {
            get { return _addressListVisibility; }
            set
            {
                if (_addressListVisibility != value)
                {
                    _addressListVisibility = value;
                    RaisePropertyChangedEvent("AddressListVisibility");
                }
            }
        }
        public Visibility AddressTextboxVisibility
        {
            get { return _addressTextboxVisibility; }
            set
            {
                if (_addressTextboxVisibility != value)
                {
                    _addressTextboxVisibility = value;
                    RaisePropertyChangedEvent("AddressTextboxVisibility");
                }
            }
        }
        /// <summary>
        /// The property publishes the _perPageCount field under the binding name PageSize.
        /// Notifications must use "PageSize", not the field name.
        /// </summary>
        public int PageSize
        {
            get { return _perPageCount; }

            set
            {
                _perPageCount = value;
                RaisePropertyChangedEvent("PageSize");
            }
        }

        public int PageTotalCount
        {
            get { return _pageTotalCount; }
            set
            {
                _pageTotalCount = value;
                RaisePropertyChangedEvent("PageTotalCount");
            }
        }

        public Key HurryFoodKey
        {
            get { return _hurryFoodKey; }
            set { _hurryFoodKey = value; RaisePropertyChangedEvent("HurryFoodKey"); }
        }
        public Key OpenBoxKey
        {
            get { return _openBoxKey; }
            set { _openBoxKey = value; RaisePropertyChangedEvent("OpenBoxKey"); }
        }
        public bool OnTimeChecked
        {
            get { return _onTimeChecked; }
            set
            {
                // As with the other guarded setters, reassigning the current value raises nothing.
                if (_onTimeChecked != value)
                {
                    _onTimeChecked = value;
                    RaisePropertyChangedEvent("OnTimeChecked");
                }
            }
        }

        #region 点菜流水
        /// <summary>
        /// 点菜流水
        /// </summary>
        /// <param name="item"></param>
        private void AddOrderFoodLog(OrderGoodDTO item)
        {
            var member = new OperationlogModel();
            member.OperatorId = OperationLogService.GetLoginStuffId();
            // int.Parse throws if _orderId is null or not an integer string, so the order id must
            // be set before any dish is logged.
            member.OrderId = int.Parse(_orderId);
            member.Type = "dc";
            // The creation time comes from the local clock and is converted to an integer by
            // DatetimeHelper.
            member.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
            member.ComeFrom = "pc";

            //改价
            var AlertPrice = item.AlertPrice == "1" ? "&改价" : "";
            //赠菜
            var IsGive = item.IsGive == "1" ? "&赠菜" : "";
            // The combined tags go in slot {5}, which sits right after the fixed prefix. Slot {4}
            // is always the literal "即起", whatever the item holds. For example, Number 2 with Unit
            // 份 prints as "数量：2份".
            member.Content = string.Format("{0}，外卖点菜{5} 数量：{1}{2}，菜品备注：{3}，出品状态：{4} ", item.GoodsName, item.Number
                , item.Unit, item.Mark, "即起", AlertPrice + IsGive);
            // No authorizer is recorded; the id is fixed at 0 for every entry this method writes.
            member.AuthorizerId = 0;
            // Each call adds exactly one entry, so logging several dishes takes one call per dish.
            OperationLogService.Add(member);
        }
        #endregion
    }
}
