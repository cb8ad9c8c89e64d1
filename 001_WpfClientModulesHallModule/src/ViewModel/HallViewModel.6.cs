using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Threading;
using Common.Command;
using LorveZo.Tool.DataTool;
using PrinterHelper;
using PropertyChanged;
using WpfClient.CustomControls;
using WpfClient.Events;
using WpfClient.Model;
using WpfClient.Modules.HallModule.Model;
using WpfClient.WindowParent;
using MiroVel.Interface.Business;
using LorveZo.DtoModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZoMapping.AutoMapper;
using System.Transactions;
using LorveZo.Tool.WarningMessageHelper;
using WpfClient.YNWindow;
using AliPay;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class HallViewModel : ScViewModelBase
    {
        #region 选座位种类

        /// <summary>
        /// 选座位种类
        /// </summary>
        private enum SelSeatEnum
        {
            /// <summary>
            /// 预定
            /// </summary>
            Pre = 0,
            /// <summary>
            /// 微信预定
            /// </summary>
            WeiXinPre = 1,
            /// <summary>
            /// 转台
            /// </summary>
            Change = 2,
            /// <summary>
            /// 正常开台
            /// </summary>
            Normal = 3,
            /// <summary>
            /// 下单
            /// </summary>
            Food = 4,
            /// <summary>
            /// 合并
            /// </summary>
            Combine = 5,
            /// <summary>
            /// 排队
            /// </summary>
            Queue = 6,
            /// <summary>
            /// 复制台位菜品
            /// </summary>
            CopyFoods
        }
        #endregion

    }
}
