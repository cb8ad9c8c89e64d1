/*
 * Loads the privileges available for the current seat and order, then marks as selected the one
 * the checkout already holds. It also relays digits typed on the on-screen keypad to the floating
 * UnionPay payment window when that window exists. A POS-consume function is supplied through MEF
 * by contract name.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using System.Reactive.Linq;
using System.Windows;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.DataTool;
using LorveZo.WpfClient.Transport;
using System.Windows.Threading;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {
        #region ==============Property
        /// <summary>
        /// Resolved by the contract name "EmvPosConsume"; Lazy defers creating the function until
        /// Value is first read.
        /// </summary>
        [Import("EmvPosConsume", typeof(Func<string, bool>))]
        public Lazy<Func<string, bool>> EmvPosConsume { get; set; }
        #endregion
        #region ==========Method
        /// <summary>
        /// 请求用户有无特权
        /// </summary>
        private void GetPrivilegeList()
        {
            bool success;
            string message;
            RequestPrivilegeDTO respoDTO = new RequestPrivilegeDTO
            {
                SeatId = this._seatId,
                OrderId = _orderid
            };
            RespondPrivilegeDTO respondDTO = new RespondPrivilegeDTO();
            // The result is stored in RespondPrivilegeDTO before success is checked, so on failure
            // the property still holds whatever Excute returned.
            this.RespondPrivilegeDTO = respoDTO.Excute<RequestPrivilegeDTO, RespondPrivilegeDTO, RespondPrivilegeDTO>(respoDTO, respondDTO, _privilegeUrl, out success,out message);
            if (!success)
            {
                // On failure only the message box is shown, and no privilege gets marked as
                // selected.
                HttpBaseHelper.Instance.ShowMessage(message, "提示");
                return;
            }
            //让特权显示选中
            if (this.RespondCheckOutDTOViewModel.PrivilegeBeans != null && this.RespondPrivilegeDTO.Privileges != null)
            {
                // Only the first privilege whose Id equals the checkout's privilege ID is marked;
                // when none matches, nothing is selected.
                var privilleDto =
                        this.RespondPrivilegeDTO.Privileges.FirstOrDefault(
                            s => s.Id == this.RespondCheckOutDTOViewModel.PrivilegeBeans.ID);
                if (privilleDto != null)
                    privilleDto.IsSelected = true;
            }
        }
        /// <summary>
        /// 单机银联支付，将数字输入框里的数字码传给黑色的漂浮的键盘
        /// </summary>
        private void SetUnitePayKeyboardNum(string num)
        {
            // Digits typed while no payment window is open are dropped.
            if (UnitePayWin == null) return;
            UnitePayWin.SetKeyboardNum(num);
        }
        #endregion
    }
}
