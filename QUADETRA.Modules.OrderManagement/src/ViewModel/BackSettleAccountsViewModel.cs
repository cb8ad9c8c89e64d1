/*
 * The view model for a rollback popup. ShowWindow records the order id and takeaway flag, then
 * opens the window. ConfirmSubmitCommand picks one of three rollback endpoints and calls it
 * asynchronously; on success it closes the popup and writes an operation log entry. When the
 * server replies with a permission refusal, it opens a login prompt for an authorizing user, and
 * that prompt's Evt_Refresh runs RefreshDatas to repeat the request synchronously. ShowWindow must
 * run before the command so that _orderId is set.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using LorveZo.Tool.DataTool;
using Newtonsoft.Json;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.DataTransportObject.UrlPath;
using DtoMapDtoModel;
using LorveZo.Tool.Config;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    public class BackSettleAccountsViewModel : PopWindowViewModelBase
    {
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// 订单ID
        /// </summary>
        private string _orderId;

        /// <summary>
        /// 弹出窗口
        /// </summary>
        private UserLoginViewModel _userLoginViewModel;

        /// <summary>
        /// 反结账视图模型
        /// </summary>
        public RespondBackSettleAccountsDTOViewModel RespondBackSettleAccountsDTOViewModel { get; set; }

        /// <summary>
        /// 确定提交命令
        /// </summary>
        public ICommand ConfirmSubmitCommand { get; set; }

        /// <summary>
        /// 弹出窗口
        /// </summary>
        public UserLoginViewModel UserLoginViewModel
        {
            get
            {
                return _userLoginViewModel;
            }
            set
            {
                SetProperty(ref _userLoginViewModel, value, "UserLoginViewModel");
            }
        }

        /// <summary>
        /// Set by ShowWindow; together with SystemValue.IsSnackUser it selects the endpoint.
        /// </summary>
        private bool _isTakeaway = false;
        public BackSettleAccountsViewModel(IEventAggregator eventAggregator)
        {
            this._eventAggregator = eventAggregator;


            this.RespondBackSettleAccountsDTOViewModel = new RespondBackSettleAccountsDTOViewModel();
            this.ConfirmSubmitCommand = new RelayCommand(DoConfirmSubmitCommand);
        }

        /// <summary>
        /// Uses the same endpoint choice as the command but blocks on the request. It runs after
        /// the permission prompt raises Evt_Refresh and closes the popup on success, without
        /// writing an operation log.
        /// </summary>
        private void RefreshDatas()
        {
            string urlParam = string.Format("order_id={0}", _orderId);
            string urlPath = UrlPathInfo.Instance.ScreenTakeawayonClickRollback;
            if (SystemValue.IsSnackUser)
            {
                if (!_isTakeaway)
                {
                    urlPath = UrlPathInfo.Instance.KcClickRollback;
                }
            }
            else
            {
                if (!_isTakeaway)
                {
                    urlPath = UrlPathInfo.Instance.ScreenRollbackOnClickRollback;
                }
            }
            var jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(urlPath, urlParam);
            var result = jResult["result"].ToString();
            // The result field is compared as the text True, which is what a JSON boolean true
            // gives from ToString.
            if (result == "True")
            {
                messageBoxService.Show("反结账成功", "消息提示");
                this.IsShowing = false;
            }
           
        }
        private void DoConfirmSubmitCommand()
        {

            // Shows the busy indicator; both the success and the error callbacks clear it.
            this.IsShowWaiting = true;
            string urlParam = string.Format("order_id={0}", _orderId);
            // Takeaway orders keep the takeaway endpoint; otherwise snack users get the Kc
            // endpoint and all others the screen rollback endpoint. For example, IsSnackUser true
            // with takeaway false gives KcClickRollback.
            string urlPath = UrlPathInfo.Instance.ScreenTakeawayonClickRollback;
            if (SystemValue.IsSnackUser)
            {
                if (!_isTakeaway)
                {
                    urlPath = UrlPathInfo.Instance.KcClickRollback;
                }
            }
            else
            {
                if (!_isTakeaway)
                {
                    urlPath = UrlPathInfo.Instance.ScreenRollbackOnClickRollback;
                }
            }
            // The success work is marshalled through Dispatcher.BeginInvoke so that bound
            // properties and message boxes are touched on the UI thread.
            HttpBaseHelper.Instance.GetRequestJObjectAsync(urlPath, urlParam,
                (jResult) =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.IsShowWaiting = false;

                        var msg = jResult["msg"].ToString();
                        var result = jResult["result"].ToString();
                        if (result == "True")
                        {
                            messageBoxService.Show("反结账成功", "消息提示");
                            this.IsShowing = false;
                            //添加操作记录
                            var operationlog = new OperationlogModel();
                            operationlog.OperatorId = OperationLogService.GetLoginStuffId();
                            // _orderId must be an integer string here. The entry records who
                            // rolled back which order, with a fixed reason text.
                            operationlog.OrderId = int.Parse(_orderId);
                            operationlog.Type = "fjz";
                            operationlog.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                            operationlog.ComeFrom = "pc";
                            operationlog.Content = string.Format("反结账原因：{0}", "无");
                            operationlog.AuthorizerId = 0;
                            OperationLogService.Add(operationlog);
                        }
                        else
                        {
                            // Only this exact message triggers the authorization prompt; any other
                            // failure message is shown as it stands.
                            if (msg == "没有权限")
                            {
                                // The data payload must be a flat string dictionary holding an
                                // alias key that names the required permission.
                                Dictionary<string, string> rmdict = JsonConvert.DeserializeObject<Dictionary<string, string>>(jResult["data"].ToString());
                                if ( rmdict==null)
                                {
                                    HttpBaseHelper.Instance.ShowMessage("权限数据有误","提示");
                                    return;
                                }
                                var appMenuRight = rmdict["alias"];
                                this.UserLoginViewModel = new UserLoginViewModel() { EatingName = "反结账验证权限", Alias = appMenuRight };
                                // Subscribing RefreshDatas means a successful authorization
                                // retries the rollback; each permission failure creates a new
                                // prompt with its own subscription.
                                this.UserLoginViewModel.Evt_Refresh += RefreshDatas;
                                this.UserLoginViewModel.IsShowCreatOrderWindow = true;
                            }
                            else
                            {
                                HttpBaseHelper.Instance.ShowMessage(msg,"提示");
                            }
                        }
                    }));
                },
                (ex) =>
                {
                    // Clears the busy flag directly, without the dispatcher, and shows no message.
                    this.IsShowWaiting = false;
                });
        }

        #region 显示弹出窗体
        /// <summary>
        /// 显示弹出窗体
        /// </summary>
        public void ShowWindow(string orderID,bool takeaway = false)
        {
            // Stores the state the command reads later; takeaway defaults to false, which selects
            // a non-takeaway endpoint.
            this._isTakeaway = takeaway;
            this._orderId = orderID;
            this.IsShowing = true;
        }
        #endregion

    }
}
