/*
 * Drives the main printer settings page: four tab flags, commands that switch views inside
 * "PrintSettingsRegion", and message handlers that pass printer IDs on to the kitchen printer edit
 * view. The flags are mutually exclusive, because setting one to true makes its setter set the
 * other three to false. Views are resolved from the service locator by name on first use, then
 * reused from the region. On a host that is not the main host, the kitchen and tag commands open
 * the stage settings instead. The constructor subscribes to three named WpfClientMessageEvent
 * messages, so publishers must use exactly those names.
 */
namespace WpfClient.Modules.SettingsModule.ViewModel.PrintSettings
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.Regions;
    using Microsoft.Practices.ServiceLocation;
    using LorveZo.Tool.Config;
    using LorveZo.Tool.DataTool;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.MefTool.EventDefine;
using System.Windows.Threading;
using System.Windows.Input;


    /*
   *打印机设置主界面的ViewModel
   */

    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class PrintSettingsMainViewModel : ScViewModelBase
    {
        private readonly IServiceLocator _serviceLocator;

        private IEventAggregator eventAggregator;

        [ImportingConstructor]
        public PrintSettingsMainViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator, IRegionManager regionManager)
        {
            this.eventAggregator = eventAggregator;
            _serviceLocator = serviceLocator;
            this.regionManager = regionManager;

            // The page starts on the kitchen tab; this setter also clears the other three flags.
            this.ShowCookRoom = true;
            this.ShowCookRoomSettingsListCommand = new RelayCommand(this.DoShowCookRoomSettingsListCommand);
            this.ShowTheStageSettingsCommand = new RelayCommand(this.DoShowTheStageSettingsCommand);
            this.ShowPrintTemplateCommand = new RelayCommand(this.DoShowPrintTemplateCommand);
            this.ShowTagSettingsListCommand = new RelayCommand(OnShowTagSettingsListCommand);

            LoadEvent();
        }

        /// <summary>
        /// Subscriptions are keyed by message name: a list refresh, and the add and modify requests
        /// that carry a printer ID in MessageData.
        /// </summary>
        private void LoadEvent()
        {
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowPrintSettingsList", ShowPrintSettingsListUC, true);
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("AddNewCookroomPrintSettingsForPrintID", AddNewCookroomPrintSettingsForPrintIDCallback, true);
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("NodifyCookroomPrintSettingsForPrintID", NodifyCookroomPrintSettingsForPrintIDCallback, true);
        }

        #region Properties

        /// <summary>
        /// Computed from SystemValue on every read, and no change notification is raised for it
        /// here.
        /// </summary>
        public Visibility IsMainhostVisible
        {
            get { return SystemValue.IsMainHost ? Visibility.Visible : Visibility.Collapsed; }
        }


        private bool _showPrintTemplate;
        public bool ShowPrintTemplate
        {
            get
            {
                return _showPrintTemplate;
            }
            set
            {
                _showPrintTemplate = value;
                this.RaisePropertyChangedEvent("ShowPrintTemplate");

                // The nested setters receive false, so they skip this block and the clearing stops
                // after one level. Change notification for this flag is raised before the others
                // are cleared.
                if (value)
                {
                    this.ShowTheStage = false;
                    this.ShowCookRoom = false;
                    this.ShowTagPrinter = false;
                }
            }
        }

        private bool _showTheStage;
        public bool ShowTheStage
        {
            get
            {
                return _showTheStage;
            }
            set
            {
                _showTheStage = value;
                this.RaisePropertyChangedEvent("ShowTheStage");

                if (value)
                {
                    this.ShowPrintTemplate = false;
                    this.ShowCookRoom = false;
                    this.ShowTagPrinter = false;
                }
            }
        }

        private bool _showCookRoom;
        public bool ShowCookRoom
        {
            get
            {
                return _showCookRoom;
            }
            set
            {
                _showCookRoom = value;
                this.RaisePropertyChangedEvent("ShowCookRoom");

                if (value)
                {
                    this.ShowPrintTemplate = false;
                    this.ShowTheStage = false;
                    this.ShowTagPrinter = false;
                }
            }
        }

        private bool _ShowTagPrinter;
        public bool ShowTagPrinter
        {
            get
            {
                return _ShowTagPrinter;
            }
            set
            {
                _ShowTagPrinter = value;
                this.RaisePropertyChangedEvent("ShowTagPrinter");

                if (value)
                {
                    this.ShowPrintTemplate = false;
                    this.ShowTheStage = false;
                    this.ShowCookRoom = false;
                }
            }
        }

        public System.Windows.Input.ICommand ShowCookRoomSettingsListCommand { get; set; }

        public System.Windows.Input.ICommand ShowTheStageSettingsCommand { get; set; }

        public System.Windows.Input.ICommand ShowPrintTemplateCommand { get; set; }

        public System.Windows.Input.ICommand ShowTagSettingsListCommand { get; set; }


        #endregion Properties

        /// <summary>
        /// The view switch and the republish are queued with Dispatcher.BeginInvoke at Normal
        /// priority, so they run asynchronously after this handler returns.
        /// </summary>
        private void NodifyCookroomPrintSettingsForPrintIDCallback(WpfClientMessageEventArg obj)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {

                // The edit view is activated before the ID is republished, so a view created by
                // this call is already in the region when "ModfySendPrintIDToCookrommSettings"
                // goes out.
                LoadRegionView("PrintSettingsByCookRoomUC");

                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ModfySendPrintIDToCookrommSettings")
                {
                    MessageData = obj.MessageData
                });
            }));
        }

        /// <summary>
        /// Looks the view up by name in the region. On first use it resolves the view from the
        /// service locator under the same key and adds it, then activates it, so repeated calls
        /// reuse one view instance.
        /// </summary>
        private void LoadRegionView(string viewName)
        {
            object loginView = regionManager.Regions["PrintSettingsRegion"].GetView(viewName);
            if (loginView == null)
            {
                loginView = _serviceLocator.GetInstance<object>(viewName);
                regionManager.Regions["PrintSettingsRegion"].Add(loginView, viewName);
            }
            regionManager.Regions["PrintSettingsRegion"].Activate(loginView);
        }

        /// <summary>
        /// Unlike the modify handler, this runs directly on the publishing thread; MessageData is
        /// passed on unchanged under "AddCookroomPrintSettingsForPrintID".
        /// </summary>
        private void AddNewCookroomPrintSettingsForPrintIDCallback(WpfClientMessageEventArg obj)
        {
            LoadRegionView("PrintSettingsByCookRoomUC");

            eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("AddCookroomPrintSettingsForPrintID")
            {
                MessageData = obj.MessageData
            });
        }

        /// <summary>
        /// The list shown depends on the current tab: TagPrintSettingsList on the tag tab, and the
        /// kitchen list in every other state.
        /// </summary>
        private void ShowPrintSettingsListUC(WpfClientMessageEventArg obj)
        {
            if (ShowTagPrinter)
            {
                LoadRegionView("TagPrintSettingsList");
            }
            else
            {
                LoadRegionView("PrintSettingsList");
            }
        }

        /// <summary>
        /// On a host that is not the main host, this becomes the stage command, so ShowTheStage is
        /// set to true and the stage view loads instead of the kitchen list.
        /// </summary>
        public void DoShowCookRoomSettingsListCommand()
        {
            if(SystemValue.IsMainHost)
            {
                ShowCookRoom = true;

                LoadRegionView("PrintSettingsList");
            }
            else
            {
                DoShowTheStageSettingsCommand();
            }
        }

        public void DoShowTheStageSettingsCommand()
        {
            ShowTheStage = true;

            LoadRegionView("PrintSettingsByTheStageUC");
        }

        /// <summary>
        /// Loads the template view without setting ShowPrintTemplate, so the tab flags keep their
        /// previous values.
        /// </summary>
        private void DoShowPrintTemplateCommand()
        {
            LoadRegionView("PrintSettingsByPrintTemplateUC");
        }

        /// <summary>
        /// Works like the kitchen command but for tag printers; hosts that are not the main host
        /// again get the stage settings.
        /// </summary>
        private void OnShowTagSettingsListCommand()
        {
            if (SystemValue.IsMainHost)
            {
                ShowTagPrinter = true;

                LoadRegionView("TagPrintSettingsList");
            }
            else
            {
                DoShowTheStageSettingsCommand();
            }
        }
    }
}
