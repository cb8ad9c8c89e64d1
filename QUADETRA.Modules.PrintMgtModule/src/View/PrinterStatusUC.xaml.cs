/*
 * Code-behind whose only work is loading the component described in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WpfClient.Modules.PrintMgtModule.View
{
	public partial class PrinterStatusUC
	{
		
		public PrinterStatusUC()
		{
			this.InitializeComponent();
		}
	}
}
