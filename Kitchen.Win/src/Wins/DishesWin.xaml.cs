/*
 * Shows one dish in a topmost modal window and passes it to DishesStateCom.ClickEvents when the
 * user picks an action. Both OpenDishesWin overloads reuse the window held in the static
 * _DishesWin while it is set, and create a new one otherwise. The takeout overload first copies
 * the takeout dish's fields into a new MDishes, so one bound Dishes property serves both dine-in
 * and takeout dishes. Each button handler clears the static reference and closes the window, and
 * the Closed handler clears it as well.
 */
using Kitchen.Model.Dishes;
using Kitchen.Win.Command.Com;
using System;
using System.Windows;
using System.Windows.Input;

namespace Kitchen.Win.Wins
{
    //DishesWin.xaml 的交互逻辑
    public partial class DishesWin : Window, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the window the OpenDishesWin overloads reuse; null means the next call builds a
        /// new one.
        /// </summary>
        static DishesWin _DishesWin;

        public DishesWin()
        {
            InitializeComponent();
            // Binding to itself lets the XAML read Dishes, and the setter's notification refreshes
            // those bindings when a reused window gets a new dish.
            this.DataContext = this;
            this.Topmost = true;
            this.Deactivated += (s1, e1) =>
            {

            };
            // Clears the static field only if it still refers to this window, so a different
            // window stored there is left alone.
            this.Closed += (s2, e2) =>
            {
                if (_DishesWin == this)
                    _DishesWin = null;
            };
        }

        /// <summary>
        /// ShowDialog blocks until the window closes. The Closed handler clears _DishesWin on
        /// every close, so a closed window is not reused by the else branch.
        /// </summary>
        public static void OpenDishesWin(MDishes _Dishes)
        {
            if (_DishesWin == null)
            {
                DishesWin dw = new DishesWin();
                dw.Text_name.Text = "餐桌名称：";
                dw.Dishes = _Dishes;
                // Stored before ShowDialog, so the static field points at the window for as long
                // as the dialog is open.
                _DishesWin = dw;

                dw.ShowDialog();


            }
            else
            {
                _DishesWin.Text_name.Text = "餐桌名称：";
                // Only the label and the dish are updated; every other part of the window keeps
                // its current state.
                _DishesWin.Dishes = _Dishes;

                _DishesWin.ShowDialog();

            }


        }

        public static void OpenDishesWin(TakeOutOrderDishes _Dishes)
        {
            if (_DishesWin == null)
            {
                DishesWin dw = new DishesWin();
                dw.Text_name.Text = "外卖名称：";
                // Copies the takeout dish into an MDishes field by field. Any MDishes field not
                // listed here keeps its default value.
                dw.Dishes = new MDishes()
                {
                    OD_ID = _Dishes.OD_ID,
                    Order_ID = _Dishes.Order_ID,
                    OD_DishesID = _Dishes.OD_DishesID,
                    OD_DishesName = _Dishes.OD_DishesName,
                    OD_DishesRemarks = _Dishes.OD_DishesRemarks,
                    OD_DishesState = _Dishes.OD_DishesState,
                    OD_DishesServiceState = _Dishes.OD_DishesServiceState,

                    OD_DishesMeasure = _Dishes.OD_DishesMeasure,
                    OD_DishesMeasurement = _Dishes.OD_DishesMeasurement,

                    WaitingTime = _Dishes.WaitingTime,
                    AwaitedTime = _Dishes.AwaitedTime,
                    OD_IsMeasure = _Dishes.OD_IsMeasure,
                    OD_IsPackage = _Dishes.OD_IsPackage,
                    OD_SpecsID = _Dishes.OD_SpecsID,
                    OD_Specs = _Dishes.OD_Specs,

                    OD_IsPassDish = _Dishes.OD_IsPassDish
                };

                _DishesWin = dw;

                dw.ShowDialog();
                dw.Activate();

            }
            else
            {
                _DishesWin.Text_name.Text = "外卖名称：";
                // Builds a fresh MDishes with the same field copy as the branch that creates a new
                // window.
                _DishesWin.Dishes = new MDishes()
                {
                    OD_ID = _Dishes.OD_ID,
                    Order_ID = _Dishes.Order_ID,
                    OD_DishesID = _Dishes.OD_DishesID,
                    OD_DishesName = _Dishes.OD_DishesName,
                    OD_DishesRemarks = _Dishes.OD_DishesRemarks,
                    OD_DishesState = _Dishes.OD_DishesState,
                    OD_DishesServiceState = _Dishes.OD_DishesServiceState,

                    OD_DishesMeasure = _Dishes.OD_DishesMeasure,
                    OD_DishesMeasurement = _Dishes.OD_DishesMeasurement,

                    WaitingTime = _Dishes.WaitingTime,
                    AwaitedTime = _Dishes.AwaitedTime,
                    OD_IsMeasure = _Dishes.OD_IsMeasure,
                    OD_IsPackage = _Dishes.OD_IsPackage,
                    OD_SpecsID = _Dishes.OD_SpecsID,
                    OD_Specs = _Dishes.OD_Specs,

                    OD_IsPassDish = _Dishes.OD_IsPassDish
                };
                _DishesWin.ShowDialog();
                _DishesWin.Activate();
            }
        }

        private void Esc_Bor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Closes without calling ClickEvents, so the dish's state stays as it was.
            _DishesWin = null;
            this.Close();
        }

        private void Cooking(object sender, RoutedEventArgs e)
        {
            // Cooking, NoMake and GuQing all make this same call with the current Dishes and pass
            // nothing about which button was pressed, so the result depends only on ClickEvents
            // and the dish itself.
            DishesStateCom.ClickEvents(Dishes);
            _DishesWin = null;
            this.Close();
        }

        private void NoMake(object sender, RoutedEventArgs e)
        {
            DishesStateCom.ClickEvents(Dishes);
            _DishesWin = null;
            this.Close();
        }

        private void GuQing(object sender, RoutedEventArgs e)
        {
            DishesStateCom.ClickEvents(Dishes);
            _DishesWin = null;
            this.Close();
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        MDishes _Dishes;
        /// <summary>
        /// Set by the OpenDishesWin overloads before the window is shown, so the handlers below can
        /// rely on it having a value.
        /// </summary>
        public MDishes Dishes
        {
            get
            {
                return _Dishes;
            }
            set
            {
                _Dishes = value;
                NotifyPropertyChanged("Dishes");
            }

        }

    }
}
