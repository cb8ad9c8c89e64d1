/*
 * A selectable food tile for WPF whose template lets the user pick how many of an item to give,
 * from zero up to a maximum. Counts travel as integer text in dependency properties: FoodMaxNumber
 * is the ceiling, FoodGiveNumber the chosen amount, and FoodAvilableNumber is set to maximum minus
 * amount by each handler that sets the amount. Clicking the back border toggles IsChecked, which
 * shows the counter and seeds the amount; the plus and minus borders and typed digits then adjust
 * it. The property callbacks do nothing until OnApplyTemplate has found the parts, so it replays
 * them once to bring the visuals in line with the current values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class NewFoodControl : System.Windows.Controls.Control
    {
        /// <summary>
        /// Named template parts, looked up in OnApplyTemplate; they stay null until then, and the
        /// callbacks test BORDERADD for null to tell whether the template is in place.
        /// </summary>
        Border BORDERADD;
        Border BORDERLESS;
        Border BORDERBACK;
        Border br;
        Border BORDERGIVE;
        Border BORDERALTERPRICE;
        TextBox TEXT;
        StackPanel sp;
        StackPanel SPP;
        /// <summary>
        /// Defaults to Add; a change recolours the back border through OnTypeChanged.
        /// </summary>
        public static readonly DependencyProperty NewFoodTypeProperty =
            DependencyProperty.Register("NewFoodType", typeof(NewFoodType), typeof(NewFoodControl),
            new PropertyMetadata(NewFoodType.Add, new PropertyChangedCallback(OnTypeChanged)));

        public static readonly DependencyProperty FoodNameProperty =
            DependencyProperty.Register("FoodName", typeof(string), typeof(NewFoodControl),
            new PropertyMetadata(""));

        public static readonly DependencyProperty MarkProperty =
            DependencyProperty.Register("Mark", typeof(string), typeof(NewFoodControl),
            new PropertyMetadata(""));

        /// <summary>
        /// Toggled by clicking BORDERBACK; OnCheckedChanged then shows or hides the counter and
        /// seeds the amount.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(NewFoodControl),
            new PropertyMetadata(false, new PropertyChangedCallback(OnCheckedChanged)));

        /// <summary>
        /// Read only when the tile becomes checked, to start the amount at the maximum instead of
        /// 1.
        /// </summary>
        public static readonly DependencyProperty IsMaxNumberProperty =
            DependencyProperty.Register("IsMaxNumber", typeof(bool), typeof(NewFoodControl),
            new PropertyMetadata(false));

        /// <summary>
        /// Derived by the handlers as FoodMaxNumber minus FoodGiveNumber; both count callbacks
        /// below reset it to the plain maximum.
        /// </summary>
        public static readonly DependencyProperty FoodAvilableNumberProperty =
            DependencyProperty.Register("FoodAvilableNumber", typeof(string), typeof(NewFoodControl),
            new PropertyMetadata("0"));

        public static readonly DependencyProperty FoodIDProperty =
            DependencyProperty.Register("FoodID", typeof(string), typeof(NewFoodControl),
            new PropertyMetadata("0"));

        public static readonly DependencyProperty FoodPriceProperty =
            DependencyProperty.Register("FoodPrice", typeof(string), typeof(NewFoodControl),
            new PropertyMetadata("0"));

        /// <summary>
        /// Chosen amount, kept between 0 and FoodMaxNumber by the plus, minus and typing handlers.
        /// </summary>
        public static readonly DependencyProperty FoodGiveNumberProperty =
            DependencyProperty.Register("FoodGiveNumber", typeof(string), typeof(NewFoodControl),
            new PropertyMetadata("0", new PropertyChangedCallback(OnCurrentChanged)));

        /// <summary>
        /// Integer text like the other counts; the handlers pass it to int.Parse, which throws on
        /// anything that is not a whole number.
        /// </summary>
        public static readonly DependencyProperty FoodMaxNumberProperty =
            DependencyProperty.Register("FoodMaxNumber", typeof(string), typeof(NewFoodControl),
            new PropertyMetadata("0", new PropertyChangedCallback(OnMaxNumberChanged)));

        /// <summary>
        /// The default NONE hides both the alter-price and the give icon.
        /// </summary>
        public static readonly DependencyProperty IconTypeProperty =
            DependencyProperty.Register("IconType", typeof(IconType), typeof(NewFoodControl),
            new PropertyMetadata(IconType.NONE, new PropertyChangedCallback(OnIcONcHANGED)));


        static NewFoodControl()
        {
            // Makes WPF look up the default style, and with it the template, keyed by this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NewFoodControl),
                new FrameworkPropertyMetadata(typeof(NewFoodControl)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            BORDERADD = GetTemplateChild("BORDERADD") as Border;
            BORDERLESS = GetTemplateChild("BORDERLESS") as Border;
            BORDERBACK = GetTemplateChild("BORDERBACK") as Border;
            TEXT = GetTemplateChild("TEXT") as TextBox;
            br = GetTemplateChild("br") as Border;
            sp = GetTemplateChild("sp") as StackPanel;
            SPP = GetTemplateChild("SPP") as StackPanel;
            BORDERGIVE = GetTemplateChild("BORDERGIVE") as Border;
            BORDERALTERPRICE = GetTemplateChild("BORDERALTERPRICE") as Border;
            // The template must supply every part with these names and types; a missing BORDERADD,
            // BORDERLESS, BORDERBACK or TEXT leaves a null here and the subscription throws.
            BORDERADD.MouseDown += BORDERADD_MouseDown;
            BORDERLESS.MouseDown += BORDERLESS_MouseDown;
            BORDERBACK.MouseDown += BORDERBACK_MouseDown;
            TEXT.KeyUp += TEXT_KeyUp;
            // Each callback was skipped while the parts were null, so it is replayed once with
            // empty event args; they read only the current property values, not the args.
            OnMaxNumberChanged(this, default(DependencyPropertyChangedEventArgs));
            // This resets FoodAvilableNumber to FoodMaxNumber, so it runs before OnCheckedChanged,
            // which leaves a tile that starts checked with maximum minus the given count.
            OnCurrentChanged(this, default(DependencyPropertyChangedEventArgs));
            OnCheckedChanged(this, default(DependencyPropertyChangedEventArgs));
            OnTypeChanged(this, default(DependencyPropertyChangedEventArgs));
            OnIcONcHANGED(this, default(DependencyPropertyChangedEventArgs));
        }

        /// <summary>
        /// Runs after each key release and rewrites the amount from the box. Example with maximum
        /// 5: typing 3 gives amount 3 and available 2; typing 7 is capped, so the box and the
        /// amount become 5 and available 0.
        /// </summary>
        void TEXT_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Any key outside the top-row and keypad digits, Backspace and Delete included,
                // puts "0" in the box; only the text changes in this branch, and the amount keeps
                // its value.
                if ((e.Key < Key.D0 || e.Key > Key.D9) && (e.Key < Key.NumPad0 || e.Key > Key.NumPad9))
                {

                    TEXT.Text = "0";
                }
                else
                {

                    int m = 0;
                    // Text that does not parse, such as a number too large for an int, takes the
                    // capping branch below, so FoodGiveNumber only ever gets a number that plus and
                    // minus can parse.
                    bool isNumber = int.TryParse(TEXT.Text, out m);
                    if (isNumber && m <= int.Parse(FoodMaxNumber))
                    {

                        FoodGiveNumber = TEXT.Text;
                        // The amount is set first because its callback resets available to the
                        // maximum; this line then overwrites that with the difference.
                        FoodAvilableNumber = (int.Parse(FoodMaxNumber) - int.Parse(FoodGiveNumber)).ToString();




                    }
                    else
                    {
                        // Capping the box to the maximum leaves an available count of zero.
                        TEXT.Text = FoodMaxNumber;
                        FoodGiveNumber = TEXT.Text;
                        FoodAvilableNumber = (int.Parse(FoodMaxNumber) - int.Parse(FoodGiveNumber)).ToString();
                    }


                }
            }
            catch (Exception)
            {
                // Reached when FoodMaxNumber is not integer text, since int.Parse throws; only the
                // box is reset to "0".
                TEXT.Text = "0";
            }
        }

        /// <summary>
        /// Toggling here is all the click does; visibility and the amount follow from
        /// OnCheckedChanged.
        /// </summary>
        void BORDERBACK_MouseDown(object sender, MouseButtonEventArgs e)
        {
            IsChecked = !IsChecked;

        }



        public NewFoodType NewFoodType
        {
            get { return (NewFoodType)GetValue(NewFoodTypeProperty); }
            set { SetValue(NewFoodTypeProperty, value); }
        }

        /// <summary>
        /// Add gives a light green back and History a pink one; None, and any other value, is pink
        /// and also collapses sp and SPP. Only that last branch touches the two panels, so a later
        /// switch to Add or History leaves them collapsed.
        /// </summary>
        private static void OnTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            NewFoodControl control = d as NewFoodControl;
            if (control.BORDERADD != null)
            {
                if (control.NewFoodType == NewFoodType.Add)
                {
                    control.BORDERBACK.Background = Brushes.LightGreen;
                }
                else if (control.NewFoodType == NewFoodType.History)
                {
                    control.BORDERBACK.Background = Brushes.Pink;
                }
                else
                {
                    control.BORDERBACK.Background = Brushes.Pink;
                    control.sp.Visibility = Visibility.Collapsed;
                    control.SPP.Visibility = Visibility.Collapsed;
                }
            }
        }
        void BORDERLESS_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Stops at zero. Example: maximum 5 and amount 2 give amount 1 and available 4.
            if (int.Parse(FoodGiveNumber) != 0)
            {
                FoodGiveNumber = (int.Parse(FoodGiveNumber) - 1).ToString();
                FoodAvilableNumber = (int.Parse(FoodMaxNumber) - int.Parse(FoodGiveNumber)).ToString();
            }
        }

        void BORDERADD_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Stops at the maximum: with maximum 3 and amount 3 a click does nothing, while amount
            // 2 becomes 3 with available 0.
            if (int.Parse(FoodGiveNumber) < int.Parse(FoodMaxNumber))
            {
                FoodGiveNumber = (int.Parse(FoodGiveNumber) + 1).ToString();
                FoodAvilableNumber = (int.Parse(FoodMaxNumber) - int.Parse(FoodGiveNumber)).ToString();
            }
        }
        public string FoodName
        {
            get { return (string)GetValue(FoodNameProperty); }
            set { SetValue(FoodNameProperty, value); }
        }

        public string Mark
        {
            get { return (string)GetValue(MarkProperty); }
            set { SetValue(MarkProperty, value); }
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }


        /// <summary>
        /// Checking shows the counter and border and seeds the amount: with maximum 4 and
        /// IsMaxNumber false the amount is 1 and available 3, with it true the amount is 4 and
        /// available 0. Unchecking hides them and sets available back to the maximum, leaving the
        /// amount as it was.
        /// </summary>
        private static void OnCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            NewFoodControl control = d as NewFoodControl;
            if (control.BORDERADD != null)
            {
                if (control.IsChecked)
                {
                    control.sp.Visibility = Visibility.Visible;
                    control.br.Visibility = Visibility.Visible;
                    // The amount is set before available for the same reason as in the key
                    // handler: its callback would otherwise overwrite the difference.
                    control.FoodGiveNumber = control.IsMaxNumber ? control.FoodMaxNumber : "1";
                    control.FoodAvilableNumber = (int.Parse(control.FoodMaxNumber) - int.Parse(control.FoodGiveNumber)).ToString();
                }
                else
                {
                    control.sp.Visibility = Visibility.Collapsed;
                    control.br.Visibility = Visibility.Collapsed;
                    control.FoodAvilableNumber = control.FoodMaxNumber;
                }
                // Applied after the checked branch, so None keeps the counter collapsed whatever
                // the checked state.
                if (control.NewFoodType == NewFoodType.None)
                {
                    control.sp.Visibility = Visibility.Collapsed;
                }
            }


        }

        public bool IsMaxNumber
        {
            get { return (bool)GetValue(IsMaxNumberProperty); }
            set { SetValue(IsMaxNumberProperty, value); }
        }

        public string FoodAvilableNumber
        {
            get { return (string)GetValue(FoodAvilableNumberProperty); }
            set { SetValue(FoodAvilableNumberProperty, value); }
        }

        public string FoodID
        {
            get { return (string)GetValue(FoodIDProperty); }
            set { SetValue(FoodIDProperty, value); }
        }


        public string FoodPrice
        {
            get { return (string)GetValue(FoodPriceProperty); }
            set { SetValue(FoodPriceProperty, value); }
        }

        public string FoodGiveNumber
        {
            get { return (string)GetValue(FoodGiveNumberProperty); }
            set { SetValue(FoodGiveNumberProperty, value); }
        }
        /// <summary>
        /// Any change to the amount, from a handler or from a binding, sets available to the
        /// maximum. The handlers overwrite this right after, but an amount set from outside them
        /// leaves available equal to the maximum.
        /// </summary>
        private static void OnCurrentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NewFoodControl control = d as NewFoodControl;
            if (control != null)
            {
                if (control.BORDERADD != null)
                {
                    control.FoodAvilableNumber = control.FoodMaxNumber;
                }
            }
        }
        public string FoodMaxNumber
        {
            get { return (string)GetValue(FoodMaxNumberProperty); }
            set { SetValue(FoodMaxNumberProperty, value); }
        }

        /// <summary>
        /// Resets available to the new maximum and leaves the amount unchanged, so available equals
        /// maximum minus amount again only after a handler recomputes it.
        /// </summary>
        private static void OnMaxNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NewFoodControl control = d as NewFoodControl;
            if (control != null)
            {
                if (control.BORDERADD != null)
                {
                    control.FoodAvilableNumber = control.FoodMaxNumber;
                }
            }
        }



        public IconType IconType
        {
            get { return (IconType)GetValue(IconTypeProperty); }
            set { SetValue(IconTypeProperty, value); }
        }

        /// <summary>
        /// NONE hides both icons, ALTERPRICE shows only the alter-price border and GIVE only the
        /// give border; any other value leaves them as they are.
        /// </summary>
        private static void OnIcONcHANGED(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NewFoodControl control = d as NewFoodControl;
            if (control.BORDERADD != null)
            {
                if (control.IconType == IconType.NONE)
                {
                    control.BORDERALTERPRICE.Visibility = Visibility.Collapsed;
                    control.BORDERGIVE.Visibility = Visibility.Collapsed;
                }
                else if (control.IconType == IconType.ALTERPRICE)
                {
                    control.BORDERALTERPRICE.Visibility = Visibility.Visible;
                    control.BORDERGIVE.Visibility = Visibility.Collapsed;

                }
                else if (control.IconType == IconType.GIVE)
                {
                    control.BORDERALTERPRICE.Visibility = Visibility.Collapsed;
                    control.BORDERGIVE.Visibility = Visibility.Visible;

                }
            }
        }
    }
}
