/*
 * Server settings window whose code-behind only loads its XAML; it is exported non-shared under
 * "ServerSettingsWindow", so each resolution by DefaultLoginModule yields a new window.
 */
using System.ComponentModel.Composition;
using System.Windows;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.View
{
	using System.ComponentModel.Composition;
	using System.Windows;
	using LorveZo.Tool.Config;
	using LorveZo.Tool.TraceManager;

	/// <summary>
	/// ServerSettingsWindow.xaml 的交互逻辑
	/// </summary>
	[Export("ServerSettingsWindow", typeof (Window))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public partial class ServerSettingsWindow : Window
	{
		public ServerSettingsWindow()
		{
			InitializeComponent();
		}
	}
}
