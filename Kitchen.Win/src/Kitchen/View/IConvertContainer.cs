/*
 * Supplies WPF value converters that turn kitchen data into display values for bindings: a weekday
 * name with a part-of-day label from a date, a quantity-over-unit text or a Visibility from a dish
 * line, a label or hex colour string from a dish state code, and a numeric quantity divided by
 * 1000 for some dishes. The dish converters accept either an MDishes or a TakeOutOrderDishes and
 * read the same OD_ fields from each, so both kinds of order line can share one binding. The
 * converter parameter string picks which output is produced. All four are one-way: ConvertBack
 * throws NotImplementedException.
 */
using System;
using System.Windows.Data;
using Kitchen.Model.Order;
using Kitchen.Model;
using Kitchen.Model.Dishes;
using System.Windows;

namespace Kitchen.View
{
    #region 星期转换类
    /// <summary>
    /// 星期转换类
    /// </summary>
    public class WeekSC : IValueConverter
    {
        /// <summary>
        /// Builds the result from the weekday name of the current culture, not the culture
        /// argument, plus a part-of-day label picked from the hour.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            // Every hour from 0 to 23 falls in one of the ranges below, so this label is always
            // replaced.
            string time = "";
            // Accepts a DateTime or a parseable string; a null value gives DateTime.MinValue.
            DateTime dt = System.Convert.ToDateTime(value);
            // Neighbouring ranges share their end hours, so the first matching test wins: hour 6
            // gets the first label and hour 9 gets the second, not the third.
            if (dt.Hour <= 6 && dt.Hour >= 0) time = "凌晨";
            else if (dt.Hour <= 9 && dt.Hour >= 6) time = "早上";
            else if (dt.Hour <= 11 && dt.Hour >= 9) time = "上午";
            else if (dt.Hour <= 12 && dt.Hour >= 11) time = "中午";
            else if (dt.Hour <= 18 && dt.Hour >= 12) time = "下午";
            else if (dt.Hour <= 23 && dt.Hour >= 18) time = "晚上";
            // Example: a Monday at 14:30 under an English culture gives "Monday " followed by the
            // label for hours 12 to 18.
            return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(dt.DayOfWeek) + " " + time;
        }
        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region 称重类型
    /// <summary>
    /// 称重合并类型
    /// </summary>
    public class DishesMeasureSC : IValueConverter
    {
        /// <summary>
        /// Any value that is not an MDishes is handled as a TakeOutOrderDishes; parameter "Text"
        /// yields a string, while "Input" and every other parameter yield a Visibility.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            if ((value as MDishes) != null)
            {
                MDishes d = (value as MDishes);
                if (parameter.ToString() == "Text")
                {
                    // Example: measure "500" with measurement "X" gives "500/X".
                    return string.Format("{0}/{1}", d.OD_DishesMeasure, d.OD_DishesMeasurement);
                }
                else if (parameter.ToString() == "Input")
                {
                    // "Input" shows its element only when no weight is recorded, meaning an empty
                    // string or "0"; a measure of "0" gives Visible here.
                    if (d.OD_DishesMeasure.ToString() == "" || d.OD_DishesMeasure == "0")
                        return Visibility.Visible;
                    else return Visibility.Collapsed;
                }
                else
                {
                    // Exact inverse of the "Input" case, so an element bound with "Input" and one
                    // bound with any other parameter are never visible together; "0" gives
                    // Collapsed here.
                    if (d.OD_DishesMeasure.ToString() == "" || d.OD_DishesMeasure == "0")
                        return Visibility.Collapsed;
                    else return Visibility.Visible;
                }
            }
            else
            {
                // Same three outputs as the MDishes branch, read from the takeout line instead.
                TakeOutOrderDishes by = (value as TakeOutOrderDishes);
                if (parameter.ToString() == "Text")
                {
                    return string.Format("{0}/{1}", by.OD_DishesMeasure, by.OD_DishesMeasurement);
                }
                else if (parameter.ToString() == "Input")
                {
                    if (by.OD_DishesMeasure.ToString() == "" || by.OD_DishesMeasure == "0")
                        return Visibility.Visible;
                    else return Visibility.Collapsed;
                }
                else
                {
                    if (by.OD_DishesMeasure.ToString() == "" || by.OD_DishesMeasure == "0")
                        return Visibility.Collapsed;
                    else return Visibility.Visible;
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region 菜品状态
    /// <summary>
    /// 菜品状态
    /// </summary>
    public class DishesStateTCSC : IValueConverter
    {
        /// <summary>
        /// Compares the state by its ToString text, so an int 1 and a string "1" select the same
        /// case. The parameter is tested in order and each matching block returns from every case,
        /// so only one block runs; an unknown parameter falls through to an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter.ToString() == "Text")
            {
                // States 4 and 5 share one label; any other code, such as 0, gets the default
                // label.
                switch (value.ToString())
                {
                    case "1":
                        return "开始烹饪";
                    case "2":
                        return "烹饪完成";
                    case "3":
                        return "已完成";
                    case "4":
                    case "5":
                        return "允许烹饪";
                    default:
                        return "错误";
                }
            }
            // Each colour parameter maps the same state codes to its own hex ARGB string, with a
            // fallback colour for unknown codes.
            if (parameter.ToString() == "Color1")
            {
                switch (value.ToString())
                {
                    case "1":
                        return "#FFFFFFFF";
                    case "2":
                        return "#FFd4e3f6";
                    case "3":
                        return "#FFdbe7f7";
                    case "4":
                        return "#FFfff6f6";
                    case "5":
                        return "#FFfffffe";
                    default:
                        return "#FFFFFFFF";
                }
            }
            if (parameter.ToString() == "Color2")
            {
                switch (value.ToString())
                {
                    case "1":
                        return "#FFf1f6fc";
                    case "2":
                        return "#FFd4e3f6";
                    case "3":
                        return "#FFb2cde7";
                    case "4":
                        return "#FFfbc9ca";
                    case "5":
                        return "#FFfbf2e6";
                    default:
                        return "#FFFFFFFF";
                }
            }
            // States 1 and 2 share a colour here, and states 4 and 5 share one under Color4.
            if (parameter.ToString() == "Color3")
            {
                switch (value.ToString())
                {
                    case "1":
                        return "#FFbac3cd";
                    case "2":
                        return "#FFbac3cd";
                    case "3":
                        return "#FF97a9bd";
                    case "4":
                        return "#FFbc9c9c";
                    case "5":
                        return "#FFad9276";
                    default:
                        return "#FFa07d7d";
                }
            }
            if (parameter.ToString() == "Color4")
            {
                switch (value.ToString())
                {
                    case "1":
                        return "#FF474747";
                    case "2":
                        return "#FFA4AC00";
                    case "3":
                        return "#FF007605";
                    case "4":
                        return "#FF890000";
                    case "5":
                        return "#FF890000";
                    default:
                        return "#FF474747";
                }
            }
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    #endregion

    #region 称重数量
    /// <summary>
    /// 称重数量（按克称重时换算为千克）
    /// </summary>
    public class DishesMeasure1000SC : IValueConverter
    {
        /// <summary>
        /// An OD_IsMeasure flag of exactly 1 selects division by 1000; any other flag returns the
        /// stored quantity unchanged, and the result is a double in both cases.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            // Reads the weighing flag from whichever of the two line types the value is.
            int one = 0;
            if (value is MDishes)
                one = (value as MDishes).OD_IsMeasure;
            else
                one = (value as TakeOutOrderDishes).OD_IsMeasure;
            if (one == 1)
                if (value is MDishes)
                    return System.Convert.ToDouble((value as MDishes).OD_DishesMeasure) / 1000;
                else
                    return System.Convert.ToDouble((value as TakeOutOrderDishes).OD_DishesMeasure) / 1000;
            else
                if (value is MDishes)
                    return System.Convert.ToDouble((value as MDishes).OD_DishesMeasure);
                else
                    return System.Convert.ToDouble((value as TakeOutOrderDishes).OD_DishesMeasure);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
