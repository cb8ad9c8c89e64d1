/*
 * Non-generic double form of IfElseConverter, usable as a plain XAML resource.
 */
namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    public class IfElseDoubleConverter : IfElseConverter<double>
    {
    }
}
