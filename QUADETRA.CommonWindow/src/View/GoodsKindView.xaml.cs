/*
 * Binds an injected GoodsKindViewModel as DataContext and gives that model a reference back to
 * this view, so the model can reach the view.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using LorveZo.SqlServiceHelper.Model;
using WpfClient.Modules.CommonWindow.ViewModel;

namespace WpfClient.Modules.CommonWindow.View
{
    /// <summary>
    /// 单品和套餐选规格视图（点菜界面以 "GoodsKindView" 载入弹出区域）
    /// </summary>
    [Export("GoodsKindView", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class GoodsKindView : UserControl, IFocusView
    {
        [Import]
        public GoodsKindViewModel DataSource
        {
            get { return DataContext as GoodsKindViewModel; }
            set
            {
                DataContext = value;
                // The back-reference is set on every assignment, so the model always points at the
                // view it is bound to.
                value.KindView = this;
            }
        }

        public GoodsKindView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 规格列表取得焦点，以便回车选中/确定
        /// </summary>
        public void SetViewFocus()
        {
            // Focus is queued on the dispatcher rather than set at once, so it is applied after
            // pending layout and loading work. It targets this control itself.
            Dispatcher.BeginInvoke(new Action(() => Keyboard.Focus(this)));
        }
    }
}
