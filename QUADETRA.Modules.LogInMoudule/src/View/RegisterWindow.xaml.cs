/*
 * Merchant registration window, exported non-shared under "RegisterWindow", that imitates
 * placeholder text by hand. On load, four text boxes show hint text in a blue-grey brush. Focusing
 * a box that holds its hint clears it and switches the text to black, and leaving a box blank
 * restores the hint. The two password fields swap between a placeholder control and the real
 * PasswordBox in the same way.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media;
using LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.View
{
	using System.ComponentModel.Composition;
	using System.Windows;
	using System.Windows.Media;

	/// <summary>
	/// 商户注册窗口
	/// </summary>
	[Export("RegisterWindow", typeof(Window))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public partial class RegisterWindow : Window
	{

		public RegisterWindow()
		{
			InitializeComponent();
			Loaded += RegisterWindow_Loaded;
		}

		private void RegisterWindow_Loaded(object sender, RoutedEventArgs e)
		{
			UserName.Text = "请输入用户名";
			// RGB(110, 137, 193) is the hint color, repeated in every LostFocus handler that
			// restores a hint.
			Color c = Color.FromRgb(110, 137, 193);
			SolidColorBrush b = new SolidColorBrush(c);
			UserName.Foreground = b;
			MerchantName.Text = "请输入您的商户名称";
			MerchantName.Foreground = b;
			Lxr.Text = "请输入您的姓名";
			Lxr.Foreground = b;
			Tel.Text = "请输入您的手机号码";
			Tel.Foreground = b;
		}

		private void UserName_GotFocus(object sender, RoutedEventArgs e)
		{
			// Contains rather than equality, so any text that includes the hint phrase is cleared
			// too, e.g. "abc请输入用户名".
			if (UserName.Text.Contains("请输入用户名"))
			{
				UserName.Text = "";
				Color c = Color.FromRgb(0, 0, 0);
				SolidColorBrush b = new SolidColorBrush(c);
				UserName.Foreground = b;
			}
		}

		private void UserName_LostFocus(object sender, RoutedEventArgs e)
		{
			// Trim makes whitespace-only input count as empty, so it is replaced by the hint.
			if (UserName.Text.Trim() == "")
			{
				UserName.Text = "请输入用户名";
				Color c = Color.FromRgb(110, 137, 193);
				SolidColorBrush b = new SolidColorBrush(c);
				UserName.Foreground = b;
			}
		}

		private void Pwd_GotFocus(object sender, RoutedEventArgs e)
		{
			// Pwd is the placeholder; focusing it swaps in the PasswordBox and moves focus there
			// so typing lands in the real password field.
			PwdPassword.Visibility = Visibility.Visible;
			Pwd.Visibility = Visibility.Collapsed;
			PwdPassword.Focus();
		}

		private void PwdPassword_LostFocus(object sender, RoutedEventArgs e)
		{
			// The placeholder comes back only when the password is empty or whitespace.
			if (string.IsNullOrWhiteSpace(PwdPassword.Password))
			{
				PwdPassword.Visibility = Visibility.Collapsed;
				Pwd.Visibility = Visibility.Visible;
			}
		}

		private void PwdOk_GotFocus(object sender, RoutedEventArgs e)
		{
			// Same swap as for the first password, this time for the confirmation field.
			PwdPasswordOk.Visibility = Visibility.Visible;
			PwdOk.Visibility = Visibility.Collapsed;
			PwdPasswordOk.Focus();
		}

		private void PwdPasswordOk_LostFocus(object sender, RoutedEventArgs e)
		{
			if (string.IsNullOrWhiteSpace(PwdPasswordOk.Password))
			{
				PwdPasswordOk.Visibility = Visibility.Collapsed;
				PwdOk.Visibility = Visibility.Visible;
			}
		}

		private void MerchantName_LostFocus(object sender, RoutedEventArgs e)
		{
			if (MerchantName.Text.Trim() == "")
			{
				MerchantName.Text = "请输入您的商户名称";
				Color c = Color.FromRgb(110, 137, 193);
				SolidColorBrush b = new SolidColorBrush(c);
				MerchantName.Foreground = b;
			}

		}

		private void MerchantName_GotFocus(object sender, RoutedEventArgs e)
		{
			if (MerchantName.Text.Contains("请输入您的商户名称"))
			{
				MerchantName.Text = "";
				Color c = Color.FromRgb(0, 0, 0);
				SolidColorBrush b = new SolidColorBrush(c);
				MerchantName.Foreground = b;
			}
		}

		private void Lxr_GotFocus(object sender, RoutedEventArgs e)
		{
			if (Lxr.Text.Contains("请输入您的姓名"))
			{
				Lxr.Text = "";
				Color c = Color.FromRgb(0, 0, 0);
				SolidColorBrush b = new SolidColorBrush(c);
				Lxr.Foreground = b;
			}
		}

		private void Lxr_LostFocus(object sender, RoutedEventArgs e)
		{
			if (Lxr.Text.Trim() == "")
			{
				Lxr.Text = "请输入您的姓名";
				Color c = Color.FromRgb(110, 137, 193);
				SolidColorBrush b = new SolidColorBrush(c);
				Lxr.Foreground = b;
			}
		}

		private void Tel_LostFocus(object sender, RoutedEventArgs e)
		{
			if (Tel.Text.Trim() == "")
			{
				Tel.Text = "请输入您的手机号码";
				Color c = Color.FromRgb(110, 137, 193);
				SolidColorBrush b = new SolidColorBrush(c);
				Tel.Foreground = b;
			}
		}

		private void Tel_GotFocus(object sender, RoutedEventArgs e)
		{
			if (Tel.Text.Contains("请输入您的手机号码"))
			{
				Tel.Text = "";
				Color c = Color.FromRgb(0, 0, 0);
				SolidColorBrush b = new SolidColorBrush(c);
				Tel.Foreground = b;
			}
		}
	}
}
