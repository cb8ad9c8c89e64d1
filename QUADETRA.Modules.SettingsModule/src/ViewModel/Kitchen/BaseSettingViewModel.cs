/*
 * Declares the MEF-exported kitchen base-settings view model and stores its aggregator and
 * locator. Its time properties are declared in BaseSettingViewModel.property.cs, and GetDetail and
 * the save handlers in BaseSettingViewModel.function.cs.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.DataTool;
using LorveZo.WpfClient.Business;
using System.ComponentModel.Composition;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Newtonsoft.Json;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.DataTransportObject.Print;
using System.Reactive.Linq;

namespace WpfClient.Modules.SettingsModule.ViewModel.Kitchen
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class BaseSettingViewModel : ScViewModelBase
    {
        private IEventAggregator eventAggregator;

        #region 构造函数

        [ImportingConstructor]
        public BaseSettingViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            // SaveCommand runs DoSaveCommand, which posts the current time values; the constructor
            // loads nothing, so GetDetail must be called to fill them.
            SaveCommand = new RelayCommand(DoSaveCommand);
        }

        #endregion
    }
}
