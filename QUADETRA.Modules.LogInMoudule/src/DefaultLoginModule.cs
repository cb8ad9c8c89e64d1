/*
 * Prism module that, once initialized, listens on WpfClientMessageEvent for four message keys and
 * opens or closes modal windows in response. Its constructor only stores the injected event
 * aggregator and service locator, so nothing reacts until Initialize has run. A ShowRegister
 * message builds a new registration window and keeps it in RegisterWindow so a later CloseRegister
 * message can close it. DisplayServerSettingsWindow resolves both the settings window and its view
 * model from the service locator and stores the window so the cancel message can close it.
 */
using System.ComponentModel.Composition;
using Microsoft.Practices.ServiceLocation;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule
{

	/// <summary>
	///     默认登录模块
	/// </summary>
	[ModuleExport(typeof (DefaultLoginModule))]
	public class DefaultLoginModule : IModule
	{
		#region 成员字段

		private readonly IEventAggregator eventAggregator;
		private readonly IServiceLocator serviceLocator;

		#endregion

		#region 导入构造函数

		/// <summary>
		///     默认登录模块
		/// </summary>
		[ImportingConstructor]
		public DefaultLoginModule(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
		{
			this.eventAggregator = eventAggregator;
			this.serviceLocator = serviceLocator;
		}

		#endregion

		#region IModule 成员实现

		/// <summary>
		///     公开显示注册窗体
		/// </summary>
		public Window RegisterWindow { get; set; }

		/// <summary>
		///     服务器配置窗体
		/// </summary>
		public Window ServerSettingsWindow { get; set; }

		/// <summary>
		///     系统初始化
		/// </summary>
		public void Initialize()
		{
			eventAggregator.GetEvent<WpfClientMessageEvent>()
				.Subscribe("ShowRegister", ShowRegisterWindow, true);

			eventAggregator.GetEvent<WpfClientMessageEvent>()
				.Subscribe("CloseRegister", CloseRegisterWindow, true);

			eventAggregator.GetEvent<WpfClientMessageEvent>()
				.Subscribe("CancelServerSettingsWindow", Tmp =>
				                                                       {
				                                                       	// Relies on ServerSettingsWindow having been set by
				                                                       	// an earlier DisplayServerSettingsWindow call.
				                                                       	ServerSettingsWindow.Close();
				                                                       }, true);

			eventAggregator.GetEvent<WpfClientMessageEvent>()
				.Subscribe("DisplayServerSettingsWindow", DisplayServerSettingsWindow, true);
		}

		/// <summary>
		///     关闭注册窗体
		/// </summary>
		private void CloseRegisterWindow(WpfClientMessageEventArg obj)
		{
			// RegisterWindow stays null until the first ShowRegister message, so a close request
			// before then does nothing.
			if (RegisterWindow == null)
			{
				return;
			}
			RegisterWindow.Close();
		}

		/// <summary>
		///     显示注册窗体
		/// </summary>
		private void ShowRegisterWindow(WpfClientMessageEventArg obj)
		{
			// Every ShowRegister message builds a fresh registration wizard (administrator, first
			// branch, completion); each step sets its own view model.
			RegisterWindow = new View.NewRegisterWindow();
			// ShowDialog blocks until the window closes; a CloseRegister message arriving
			// meanwhile reaches the window through the stored reference.
			RegisterWindow.ShowDialog();
		}

		/// <summary>
		///     打开服务器配置页面
		/// </summary>
		/// <param name="request"></param>
		private void DisplayServerSettingsWindow(WpfClientMessageEventArg request)
		{
			// The view is exported under this name as a non-shared part, so each call gets a new
			// window.
			ServerSettingsWindow = serviceLocator.GetInstance<Window>("ServerSettingsWindow");
			// The DataContext is set before ShowDialog so the bindings already have their source
			// when the window appears.
			ServerSettingsWindow.DataContext = serviceLocator.GetInstance<ServerSettingsViewModel>();
			ServerSettingsWindow.ShowDialog();
		}

		#endregion
	}
}
