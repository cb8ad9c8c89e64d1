/*
 * Registration wizard window that binds its step list to RegisterWizard.Items and asks for
 * confirmation on close unless the shared completion flag says registration finished.
 */
using System.Windows;
using LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.RegisterSteps;
using LorveZo.WpfClient.UI.CustomCotrols;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.View
{
	public partial class NewRegisterWindow : Window
	{
		public NewRegisterWindow()
		{
			InitializeComponent();
			// The flag lives on a singleton shared with RegisterCompleteView; without this reset,
			// a completed earlier run would skip the close confirmation.
			Singleton<RegisteredCompleteViewModel>.Instance.RegisterComplete = false;
		}

		private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
		{
			var item = sender as System.Windows.Controls.ItemsControl;
			// The sender must be an ItemsControl; otherwise the cast yields null and this line
			// throws.
			item.ItemsSource = RegisterWizard.Items;
		}

		private void BtnClose_OnClick(object sender, RoutedEventArgs e)
		{
			var IsNotComplete = !Singleton<RegisteredCompleteViewModel>.Instance.RegisterComplete;

			var flag = true;
			if (IsNotComplete)
			{
				// Only a "No" answer cancels; "Yes" falls through to Close.
				if (MessageBoxResult.No == MessageBoxModule.Show("注册未完成,是否退出", "提示", MessageBoxButton.YesNo))
				{
					flag = false;
				}
			}
			if (!flag)
			{
				return;
			}
			Close();
		}
	}
}
