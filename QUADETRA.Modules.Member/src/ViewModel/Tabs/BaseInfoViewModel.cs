using Microsoft.Practices.ServiceLocation;
using WpfClient.Modules.Member.Model;
using System.Windows.Input;
using LorveZo.Tool.DataTool;
using System.Windows;
using LorveZo.Tool.Common;
using WpfClient.Modules.Member.Events;
using WpfClient.Modules.Member.View;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Service.Core.Enums;
using LorveZo.Service.Core;
using System.Windows.Controls;

namespace WpfClient.Modules.Member.ViewModel.Tabs
{
    /// <summary>
    /// "Basic info" tab; opens the password window for the shown member.
    /// </summary>
    public class BaseInfoViewModel : TabItemBaseVM
    {
        EditPwdWinView editPwdWinView;
        /// <summary>
        /// 修改密码命令
        /// </summary>
        public ICommand EditPasswordCmd { get; set; }

        IServiceLocator _serviceLocator;


        MemberInfoDetailViewModel _MemberInfoDetailViewModelObj;

        public MemberInfoDetailViewModel MemberInfoDetailViewModelObj
        {
            get { return _MemberInfoDetailViewModelObj; }
            set
            {
                if (_MemberInfoDetailViewModelObj != value)
                {
                    _MemberInfoDetailViewModelObj = value;
                    RaisePropertyChangedEvent("MemberInfoDetailViewModelObj");
                }

            }
        }
        public BaseInfoViewModel(IServiceLocator serviceLocator=null)
        {
            Header = "基本资料";
            _serviceLocator = serviceLocator;
            // An EditMemberWinEvent closes any password window still open from this tab.
            EventAggregatorRepository.Instance.EventAggregator.GetEvent<EditMemberWinEvent>().Subscribe(b =>
            {
                if (editPwdWinView!=null)
                    editPwdWinView.Close();
            });
            EditPasswordCmd = new RelayCommand(() =>
            {
                try
                {
                    //判断当前登录用户是否有操作权限
                    bool isPermit = UserService.OperatePermitCheck(MemberFeatureType.xghymm);
                    if (!isPermit)
                    {
                        this.messageBoxService.Show("当前登录用户没有权限");
                        return;
                    }
                    if (_serviceLocator != null)
                    {

                        editPwdWinView = _serviceLocator.GetInstance<EditPwdWinView>();
                        if (editPwdWinView != null)
                        {
                            // The main window's Part_GRID overlay is shown while the modal dialog
                            // is open and hidden once ShowDialog returns.
                            object obj = Application.Current.MainWindow.Template.FindName("Part_GRID", Application.Current.MainWindow);
                            Grid grid = obj as Grid;
                            if (grid != null)
                            {
                                grid.Visibility = Visibility.Visible;
                            }
                            var dataSource = editPwdWinView.DataSource;
                            if (dataSource != null)
                            {
                                dataSource._EditPwdWinView = editPwdWinView;
                                dataSource.MemberInfoDetailViewModelObj = MemberInfoDetailViewModelObj;
                                editPwdWinView.ShowDialog();
                            }
                            if (grid != null)
                            {
                                grid.Visibility = Visibility.Collapsed;
                            }
                        }
                    }

                }
                catch (System.Exception ex)
                {
                    LorveZo.Service.Core.LogHelper.Instance.LogError("", ex);
                }
            });
        }
    }
}
