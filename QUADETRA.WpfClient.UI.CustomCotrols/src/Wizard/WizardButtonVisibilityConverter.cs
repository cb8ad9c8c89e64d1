/*
 * A one-way multi-binding converter that picks a wizard button's Visibility from two inputs: a
 * coordinating Visibility first, then a page-level WizardButtonVisibility.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace LorveZo.WpfClient.UI.CustomCotrols.Wizard
{
    /// <summary>
    /// 向导按钮可见性多参数数据类型转换器
    /// </summary>
    public class WizardButtonVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Any input count other than exactly two returns Binding.DoNothing, so the target
            // keeps its current value.
            if (values == null || values.Length != 2)
            {
                return Binding.DoNothing;
            }
            // Null or UnsetValue falls back to Hidden for both inputs, so an unset page value
            // hides the button whatever the coordinator says.
            Visibility buttonCoordinatorVisibility = (values[0] != null) && (values[0] != DependencyProperty.UnsetValue) ? (Visibility)values[0] : Visibility.Hidden;
            WizardButtonVisibility wizardPageButtonVisibility = (values[1] != null) && (values[1] != DependencyProperty.UnsetValue) ? (WizardButtonVisibility)values[1] : WizardButtonVisibility.Hidden;
            // Visible survives only for an enum value outside the four cases, because the switch
            // has no default.
            Visibility wizardButtonVisibility = Visibility.Visible;
            switch (wizardPageButtonVisibility)
            {
                case WizardButtonVisibility.Inherit:
                    // Inherit passes the coordinator through: inputs {Collapsed, Inherit} give
                    // Collapsed, while {Collapsed, Visible} give Visible.
                    wizardButtonVisibility = buttonCoordinatorVisibility;
                    break;
                case WizardButtonVisibility.Collapsed:
                    wizardButtonVisibility = Visibility.Collapsed;
                    break;
                case WizardButtonVisibility.Hidden:
                    wizardButtonVisibility = Visibility.Hidden;
                    break;
                case WizardButtonVisibility.Visible:
                    wizardButtonVisibility = Visibility.Visible;
                    break;
            }
            return wizardButtonVisibility;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
