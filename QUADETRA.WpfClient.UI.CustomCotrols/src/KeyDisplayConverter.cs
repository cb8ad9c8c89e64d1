/*
 * Multi-value converter that shows a key label in upper or lower case according to a boolean flag.
 */
using System;
using System.Windows.Data;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class KeyDisplayConverter : IMultiValueConverter
	{
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Expects exactly two values, a label and a bool: ("a", true) gives "A" and ("A",
			// false) gives "a". Any other count, a null label or a non-bool flag returns
			// Binding.DoNothing, so the target keeps its value.
			if (values.Length == 2)
			{
				if (values[0] == null || !(values[1] is bool))
					return Binding.DoNothing;
				string key = values[0].ToString();
				if ((bool)values[1])
					return key.ToUpper();
				else
					return key.ToLower();
			}
			else
				return Binding.DoNothing;
		}

        /// <summary>
        /// Returns an empty array, so the conversion only works one way.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			return new object[] { };
		}
	}
}
