/*
 * A weighing-confirmation popup's view model. InitData takes the weighable rows from an order's
 * goods list and builds a WeightGoods row for each, with a status and an amount (price times
 * weight). Editing a row's Weight updates that row's amount and status. ConfirmCommand hands the
 * whole collection to the setFun callback and then sends each row's weight to RelateWaiterService.
 * InitData must run before each showing so the rows match the current order.
 */
using DtoMapDtoModel;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;
using System.Collections.ObjectModel;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.TraceManager;
using LorveZo.SqlServiceHelper.Services;

namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// NonShared gives each import its own instance, so its rows and setFun callback are not shared
    /// between imports.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class FastFoodWeightConfirm : PopWindowViewModelBase
    {
        /// <summary>
        /// Callback set by the opener. It receives the live CurrentTempGoods instance on confirm,
        /// and it is skipped if unset.
        /// </summary>
        public SetWeight setFun;

        public delegate void SetWeight(ObservableCollection<WeightGoods> weight);
       
        private ObservableCollection<WeightGoods> goods2;

        [ImportingConstructor]
        public FastFoodWeightConfirm()
        {
            // The collection is created here so that InitData can call Clear on it before the
            // first load.
            CurrentTempGoods = new ObservableCollection<WeightGoods>();
            InitCommand();
        }
        private void InitCommand()
        {
            ConfirmCommand = new RelayCommand(() =>
            {
                // The callback runs before any server call, so the caller gets the rows even if
                // the upload later fails.
                if (setFun != null)
                {
                    setFun(CurrentTempGoods);
                }
                //更新已称重商品到服务器
                try
                {
                    // One exception stops the loop. Rows after the failing one are not sent, and
                    // the error is only logged.
                    foreach (var weightGoodse in CurrentTempGoods)
                    {
                        int temp;
                        // An Id that does not parse as an integer is sent as 0, for example "A12"
                        // gives 0 and "15" gives 15.
                        RelateWaiterService.SetWeightValue(Int32.TryParse(weightGoodse.Id, out temp) ? temp : 0, weightGoodse.GoodsId, "", DateTime.Now, weightGoodse.Weight);
                    }

                }
                catch (Exception e)
                {
                     SysLogsManager.Instance.AddLogs(e.Message); 
                }
              
            });
        }


        public void InitData(SortableObservableCollection<HistoryGoodDTOViewModel> tmpGoods)
        {
            //每次打开前，先把上次的数据都清空
            IsShowing = false;
            CurrentTempGoods.Clear();
            // Only rows whose Goods_type is "is_weight" are copied, and all other rows are left
            // out.
            tmpGoods.ToList().ForEach(X =>
            {
                if (X.Goods_type == "is_weight")
                {
                    WeightGoods weightGoods = new WeightGoods();
                    // X.Weight must not be null, because the Equals call would then throw. Both
                    // "0" and "" count as not yet weighed.
                    if (X.Weight == "0" || X.Weight.Equals(""))
                    {
                        weightGoods.Status = "未称重";
                        weightGoods.Reminder_Status = "Red";
                    }
                    else
                    {
                        weightGoods.Status = "已称重";
                        weightGoods.Reminder_Status = "#000";
                    }
                    weightGoods.Name = X.Name;
                    // Price is set before Weight on purpose, because the Weight setter parses
                    // Price to compute CurrentNumber.
                    weightGoods.Price = X.Price;
                    // This setter also sets Status again from the parsed weight, so a value like
                    // "0.0" is shown as not weighed.
                    weightGoods.Weight = X.Weight;
                    weightGoods.Id = X.Sn;
                    weightGoods.Unit = X.Unit;
                    weightGoods.GoodsId = X.GoodId;
                    weightGoods.KindsId = X.KindId;
                    double weightValue;
                    double.TryParse(X.Weight, out weightValue);
                    // This replaces the setter's unrounded amount with a two-decimal one, for
                    // example price "9.99" and weight "0.333" give "3.33". A non-numeric price
                    // throws here.
                    weightGoods.CurrentNumber = Math.Round(double.Parse(X.Price) * weightValue, 2).ToString();
                    CurrentTempGoods.Add(weightGoods);

                }
            });
           IsShowing = true; 
        }

        public ObservableCollection<WeightGoods> CurrentTempGoods
        {
            get { return goods2; }
            set
            {
                goods2 = value;
                RaisePropertyChangedEvent("CurrentTempGoods");
            }
        }
        public ICommand ConfirmCommand { get; set; }
       
    }

    public class WeightGoods : INotifyPropertyChanged
    {
        public String Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChangedEvent("Name");
            }
        }

        public String Status
        {
            get { return _status; }
            set
            {
                _status = value;
                RaisePropertyChangedEvent("Status");
            }
        }

        public String Reminder_Status
        {
            get { return _reminder_Status; }
            set
            {
                _reminder_Status = value;
                RaisePropertyChangedEvent("Reminder_Status");
            }
        }

        public String Price
        {
            get { return _price; }
            set
            {
                _price = value;
                RaisePropertyChangedEvent("Price");
            }
        }

        public String Weight
        {
            get
            {
                return _weight;
            }
            set
            {
                _weight = value;
                RaisePropertyChangedEvent("Weight");
                double tempDouble = 0.0;
                double.TryParse(_weight, out tempDouble);
                // The amount is not rounded here. A weight that does not parse counts as 0. Price
                // must already hold a number, or double.Parse throws.
                CurrentNumber = (tempDouble * double.Parse(Price)).ToString();
                // Status is set from the parsed value, so zero, negative or unparsable weights are
                // all shown as not weighed. Reminder_Status is not changed here.
                if(tempDouble <= 0.0)
                {
                    Status = "未称重";
                }
                else
                {
                    Status = "已称重";
                }
            }
        }

        public String CurrentNumber
        {
            get { return _currentNumber; }
            set
            {
                _currentNumber = value;
                RaisePropertyChangedEvent("CurrentNumber");
            }
        }

        public String Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                RaisePropertyChangedEvent("Unit");
            }
        }

        public String KindsId { get; set; }

        public String GoodsId { get; set; }

        public String Id { get; set; }

        private string _name;

        private string _status;

        private string _reminder_Status;

        private string _price;

        private string _weight;

        private string _currentNumber;

        private string _unit;

        #region INo[ropertyChanged member
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
       
        protected virtual void RaisePropertyChangedEvent(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null call.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));

        }
        #endregion
    }
}
