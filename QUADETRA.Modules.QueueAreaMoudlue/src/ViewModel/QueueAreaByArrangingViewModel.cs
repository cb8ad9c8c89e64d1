/*
 * Shared view model for the screen where a visitor takes a queue number, either directly or with a
 * phone number. Queue data arrives as RespondQueueAreaByArrangingDTO messages on the event
 * aggregator and is mapped into RespondQueueAreaByArrangingDTOViewModel. A direct take sends the
 * queue code at once. A phone take first stores the code and opens the on-screen keyboard, and the
 * keyboard's confirm command then sends the stored code with the typed number. After a successful
 * take, the matching queue's UnPass count is updated locally and the issued index is shown.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Windows.Input;
using LorveZo.DataTransportObject.QueueAreaModel;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using System.ComponentModel.Composition;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.WpfClient.UI.CustomCotrols;

using System.Windows;

namespace WpfClient.Moudlues.QueueAreaMoudlue.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class QueueAreaByArrangingViewModel : ScViewModelBase
    {
        #region 变量

        private IEventAggregator eventAggregator;

        private bool keyboardisopen;

        /// <summary>
        /// Holds the queue code from DoTakeNumByPhone until the keyboard is confirmed. It stays
        /// null until the first phone take.
        /// </summary>
        private string phoneVCode;

        private string keyboardNumber;

        #endregion

        #region  属性
        public RespondQueueAreaByArrangingDTOViewModel RespondQueueAreaByArrangingDTOViewModel { get; set; }
        public ICommand TakeNumByPhoneCommand { get; set; }
        public ICommand TakeNumCommand { get; set; }
        public ICommand NoKeyboardConfirmCommand { get; set; }
        #endregion

        #region 构造函数
        [ImportingConstructor]
        public QueueAreaByArrangingViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
         
            // LoadUI runs before the subscription, so SetDatas always has a mapping target when a
            // message arrives.
            LoadUI();
            //填充界面数据
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("QueueAreaByArrangingData",
                                                                             (WpfClientMessageEventArg A) =>
                                                                                 {
                                                                                     SetDatas(A.MessageData.DTO);
                                                                                 }, true);



            // Closes the keyboard without sending a request. The stored code and the typed number
            // remain until the next phone take clears the number.
            CloseBoardCommand = new RelayCommand(() => { KeyboardIsOpen=false; });
        }

        #endregion

        #region  初始化UI数据

        /// <summary>
        /// 重新初始化UI 数据
        /// </summary>
        /// <param name="dto"></param>
        public void SetDatas(RespondQueueAreaByArrangingDTO dto)
        {
            // A null payload leaves the current screen data unchanged.
            if (dto!=null)
            {
                DtoAndViewModelMapper.MapDTOToViewModel(RespondQueueAreaByArrangingDTOViewModel, dto);
            }
        }

        #endregion

        #region  函数
        private void LoadUI()
        {
            // This instance is created once. SetDatas maps into it rather than replacing it, so
            // the property keeps pointing at the same object.
            RespondQueueAreaByArrangingDTOViewModel = new RespondQueueAreaByArrangingDTOViewModel();

            TakeNumByPhoneCommand=new RelayCommand(DoTakeNumByPhone);
            TakeNumCommand=new RelayCommand(DoTakeNum);
            NoKeyboardConfirmCommand=new RelayCommand(DoNoKeyboardConfirmCommand);
        }

        //键盘点击完成时执行的命令
        private void DoNoKeyboardConfirmCommand()
        {
            // The keyboard is closed before the request is sent, whatever the outcome. The code
            // stored by the last phone take is sent together with the typed number.
            KeyboardIsOpen = false;
            TakeNum(phoneVCode, KeyboardNumber);
        }
        /// <summary>
        /// 电话取号TakeNumByPhoneCommand
        /// </summary>
        /// <param name="vcode"></param>
        private void DoTakeNumByPhone(object vcode)
        {
            // The command parameter carries the queue code; without one, nothing happens and the
            // keyboard stays closed.
            if (vcode==null)
            {
                return ;
            }

            phoneVCode = vcode.ToString();
            // Clears any number left from a previous entry before the keyboard opens.
            KeyboardNumber = string.Empty;
            KeyboardIsOpen = true;
        }

        /// <summary>
        /// 手动条件 邀请张取号使用TakeNumCommand
        /// </summary>
        /// <param name="vcode"></param>
        private void DoTakeNum(object vcode)
        {
            if (vcode == null)
            {
                return;
            }
            // A direct take passes no phone number, so the request carries only the queue code.
            TakeNum(vcode.ToString(), null);
        }

        /// <summary>
        /// 取号，电话取号时带上手机号
        /// </summary>
        private void TakeNum(string vcode, string tel)
        {
            // For phone takes, Tel is the typed number; for direct takes, it is null.
            RequestQueueAreaByArrangingDTO requestObj = new RequestQueueAreaByArrangingDTO()
            {
                QueueVCode = vcode,
                Tel = tel,
            };
            // The request DTO is serialized to JSON and sent to the ScreenQueueOnPushByClientClick
            // path. The response is used as a JObject immediately afterwards.
            Newtonsoft.Json.Linq.JObject takeNumResult = HttpBaseHelper.Instance.GetRequestJObjectSync(LorveZo.DataTransportObject.UrlPath.UrlPathInfo.Instance.ScreenQueueOnPushByClientClick, SingleJsonConvertHelper.Instance.ConvertToString(requestObj), 0);
            RespondQueueAreaByArrangingResultDTO takeNumResultDto;
            string errorText;
            // On success, the result DTO gives the queue (CQueue) and the issued item
            // (CQueueItem). On failure, errorText holds the reason shown to the user.
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(takeNumResult, out takeNumResultDto, out errorText))
            {
                // Only the UnPass count of the affected queue is refreshed locally; the other data
                // waits for the next message.
                UpdateUnpassNo(takeNumResultDto.CQueue.ID, takeNumResultDto.CQueue.UnPass);
                messageBoxService.Show(string.Format("取号成功，当前号码是：{0}", takeNumResultDto.CQueueItem.Index), "消息提示");
            }
            else
            {
                messageBoxService.Show(string.Format("取号失败：{0}", errorText), "错误信息");
            }
        }




        /// <summary>
        /// 更新过号数
        /// </summary>
        /// <param name="queueID"></param>
        /// <param name="unPassNo"></param>
        private void UpdateUnpassNo(int queueID,int unPassNo)
        {
            // Linear scan that updates only the first item with a matching ID. For example, with
            // items of ID 3 and 5 and queueID 5, the second item's UnPass becomes unPassNo. If no
            // ID matches, every item is left unchanged.
            foreach (RespondQueueAreaByArrangingElementDTOViewModel item in RespondQueueAreaByArrangingDTOViewModel.InitDatas)
            {
                if (item.ID==queueID)
                {
                    item.UnPass = unPassNo;
                    break;
                }
            }
        }


        #endregion
        /// <summary>
        /// 是否开启小键盘
        /// </summary>
        public bool KeyboardIsOpen
        {
            get { return keyboardisopen; }
            // The change notification lets the bound keyboard open or close whenever a command
            // sets this property.
            set
            {
                keyboardisopen = value;
                RaisePropertyChangedEvent("KeyboardIsOpen");
            }
        }

        public ICommand CloseBoardCommand { get; set; }

        /// <summary>
        /// 小键盘输入的手机号
        /// </summary>
        public string KeyboardNumber
        {
            get { return keyboardNumber; }
            set
            {
                keyboardNumber = value;
                RaisePropertyChangedEvent("KeyboardNumber");
            }
        }
    }
}
