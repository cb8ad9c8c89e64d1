/*
 * Code-behind whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WpfClient.Modules.PrintMgtModule.View
{
	public partial class PrintedItemsUC
	{
		
		public PrintedItemsUC()
		{
			this.InitializeComponent();
		}
	}
}
