/*
 * Exposes the weight-confirmation object as a property assigned through SetProperty, and declares
 * two lock objects.
 */
using LorveZo.Tool.DataTool;
namespace WpfClient.Modules.FastFood.ViewModel
{
    public partial class FastFoodOrderViewModel:ScViewModelBase
    {
        public FastFoodWeightConfirm FastFoodWeightConfirm
        {
            get { return _fastFoodWeightConfirm; }
            set { SetProperty(ref _fastFoodWeightConfirm, value); }

        }

        /// <summary>
        /// Both lock objects are static, so every instance of the view model shares them.
        /// </summary>
        private static readonly object SyncObj = new object();
        private static readonly object _obj = new object();
    }
}
