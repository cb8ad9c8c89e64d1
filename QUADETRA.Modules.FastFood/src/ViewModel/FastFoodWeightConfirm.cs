/*
 * Drives a popup that lists ordered dishes still waiting for a weight, lets the user type the
 * weights, then saves them. InitData picks the lines for CurrentTempGoods, and each WeightGoods
 * row works out its own status and amount as its weight changes. ConfirmCommand stays disabled
 * until every row reads as weighed. On confirm, each weight is written through
 * RelateWaiterService, the window hides, and SetWeight passes the same list back to its
 * subscribers.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using DtoMapDtoModel;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.TraceManager;

#endregion


namespace WpfClient.Modules.FastFood.ViewModel
{
    /// <summary>
    /// 称重确认界面viewmodel
    /// </summary>
    public class FastFoodWeightConfirm : PopWindowViewModelBase
    {
        /// <summary>
        /// 需称重菜品集合
        /// </summary>
        private List<WeightGoods> goods2;

        /// <summary>
        /// 界面uri地址
        /// </summary>
        private Uri windowUricreateorder;

        /// <summary>
        /// 确认回传委托事件
        /// </summary>
        public event Action<List<WeightGoods>> SetWeight;

        /// <summary>
        /// Initializes a new instance of the FastFoodWeightConfirm class.
        /// </summary>
        [ImportingConstructor]
        public FastFoodWeightConfirm()
        {
            WindowUricreateorder = new Uri(
                "QUADETRA.Modules.FastFood;component/View/FastFoodWeightConfirmView.xaml", UriKind.RelativeOrAbsolute);
            InitCommand();
            CurrentTempGoods = new List<WeightGoods>();
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            // The saves run before IsShowing is cleared and SetWeight is raised. If any save
            // throws, the exception is only logged, the window stays open and subscribers are not
            // notified.
            ConfirmCommand = new RelayCommand(() =>
            {
                try
                {
                    foreach (var item in CurrentTempGoods)
                    {
                        var tryidstr = 0;
                        // An Id that is not numeric is sent as 0 instead of failing: Id "17" gives
                        // 17, and Id "a1" gives 0. The third argument is always an empty string,
                        // and the time is the local clock at the moment of confirming.
                        RelateWaiterService.SetWeightValue((int.TryParse(item.Id, out tryidstr) ? tryidstr : 0), item.GoodsId, string.Empty, DateTime.Now, item.Weight);
                    }

                    IsShowing = false;
                    if (SetWeight != null)
                    {
                        SetWeight(CurrentTempGoods);
                    }
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddLogs(ex.Message);
                }
            }, () =>
            {
                // Enabled only when no row has a status other than 已称重, so an empty list also
                // enables Confirm. The Weight setter sets the status, so typing a positive weight
                // into the last pending row is what enables the button.
                return !CurrentTempGoods.Any(s => s.Status != "已称重");
            });
            // Closing only hides the window: nothing is saved and SetWeight is not raised.
            CloseCommand = new RelayCommand(() =>
            {
                IsShowing = false;
            });
        }

        /// <summary>
        /// 初始化当前数据
        /// </summary>
        /// <param name="tmpGoods"></param>
        public void InitData(List<HistoryGoodDTOViewModel> tmpGoods)
        {
            // The list is cleared and refilled, then handed to the view as a new list so the
            // binding is notified and refreshes.
            IsShowing = false;
            CurrentTempGoods.Clear();
            // Price must parse as a number for every is_weight line, because the amount below
            // calls double.Parse on it. An empty weight counts as 0.
            tmpGoods.ForEach(x =>
            {
                if (x.Goods_type != "is_weight") return;
                // The initializer order matters, because the Weight setter multiplies by Price,
                // which is set first. With price 28 and an empty weight, the setter stores "0" and
                // then CurrentNumber is overwritten here with 28 × 0 = "0.00".
                var tmpa = new WeightGoods()
                {
                    Name = x.Name,
                    Price = x.Price,
                    Weight = x.Weight == "0" ? string.Empty : x.Weight,
                    Id = x.Id,
                    Sn = x.Sn,
                    Unit = x.Unit,
                    GoodsId = x.GoodId,
                    KindsId = x.KindId,
                    CurrentNumber = (Math.Round((double.Parse(x.Price) * double.Parse(string.IsNullOrEmpty(x.Weight) ? "0" : x.Weight)), 2)).ToString("F2"),
                };
                // Only lines with no weight yet are added, so lines already weighed never appear
                // in the window. The red reminder marks the rows still pending.
                if (string.IsNullOrEmpty(x.Weight) || x.Weight == "0")
                {
                    tmpa.Status = "未称重";
                    tmpa.Reminder_Status = "Red";
                    CurrentTempGoods.Add(tmpa);
                }
            });
            CurrentTempGoods = new List<WeightGoods>(CurrentTempGoods);
        }

        /// <summary>
        /// 需称重菜品列表
        /// </summary>
        public List<WeightGoods> CurrentTempGoods
        {
            get
            {
                return goods2;
            }
            set
            {
                goods2 = value;
                RaisePropertyChangedEvent("CurrentTempGoods");
            }
        }

        /// <summary>
        /// 确认视图地址
        /// </summary>
        public Uri WindowUricreateorder
        {
            get
            {
                return windowUricreateorder;
            }
            set
            {
                windowUricreateorder = value;
                RaisePropertyChangedEvent("WindowUricreateorder");
            }
        }

        /// <summary>
        /// 确认命令
        /// </summary>
        public ICommand ConfirmCommand { get; set; }
    }
}
