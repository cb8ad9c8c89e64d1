using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Threading;
using LorveZo.Tool.DataTool;
using WpfClient.Modules.HallModule.Model;
using LorveZo.SqlServiceHelper.Model;
using System.Transactions;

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
