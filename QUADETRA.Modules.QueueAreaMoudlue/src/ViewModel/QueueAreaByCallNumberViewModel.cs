/*
 * Shared view model for the counter that calls queue numbers. Queue data published under
 * "QueueAreaByCallNumberUCData" is mapped into RespondQueueAreaByArrangingDTOViewModel, and each
 * queue's re-call button is enabled only when its Pass count is above zero. The call and re-call
 * commands send the queue code to separate endpoints. On success, each command updates that
 * queue's UnPass count, pushes a spoken notice with the called index through the socket server,
 * and shows a confirmation. Otherwise it shows the error text.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Moudlues.QueueAreaMoudlue.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class QueueAreaByCallNumberViewModel : ScViewModelBase
    {
        #region 变量

        private IEventAggregator eventAggregator;

        #endregion

        #region 属性
        public RespondQueueAreaByArrangingDTOViewModel RespondQueueAreaByArrangingDTOViewModel { get; set; }
        public ICommand ReCallCommand { get; set; }
        public ICommand CallCommand { get; set; }
        #endregion

        #region 构造函数

        [ImportingConstructor]
        public QueueAreaByCallNumberViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            // Created in the constructor, before the subscription, so both SetDatas and
            // UpdateUnPassNo always have a target to work on.
            RespondQueueAreaByArrangingDTOViewModel = new RespondQueueAreaByArrangingDTOViewModel();


            ReCallCommand = new RelayCommand(DoReCallCommand);
            CallCommand = new RelayCommand(DoCallCommand);

            // Every message under this key replaces the screen data and recomputes the re-call
            // flags.
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("QueueAreaByCallNumberUCData",
                                                                             (WpfClientMessageEventArg A) =>
                                                                                 {
                                                                                     SetDatas(A.MessageData.DTO);
                                                                                 }, true);
        }

        #endregion

        #region  函数

        public void SetDatas(LorveZo.DataTransportObject.QueueAreaModel.RespondQueueAreaByArrangingDTO dto)
        {
            // A null payload keeps the current data and flags.
            if (dto==null)
            {
                return;
            }
            DtoAndViewModelMapper.MapDTOToViewModel(RespondQueueAreaByArrangingDTOViewModel, dto);

            //这里要做一个判断，过号数必须大于0时才允许重新呼叫
            if (RespondQueueAreaByArrangingDTOViewModel==null)
            {
                return;
            }
            // The flags are recomputed on every message. For example, an item with Pass 2 gets
            // re-call enabled, and one with Pass 0 gets it disabled.
            foreach (RespondQueueAreaByArrangingElementDTOViewModel  item in RespondQueueAreaByArrangingDTOViewModel.InitDatas)
            {
                item.ReCallNumberEnabled= item.Pass>0;
            }
        }
        //点击重新呼叫按钮执行的命令
        private void DoReCallCommand(object  vCode)
        {
            // The command parameter carries the queue code; without one, no request is sent.
            if (vCode == null)
            {
                return;
            }
            LorveZo.DataTransportObject.QueueAreaModel.RequestQueueAreaByArrangingDTO requestObj = new LorveZo.DataTransportObject.QueueAreaModel.RequestQueueAreaByArrangingDTO()
            {
                QueueVCode = vCode.ToString(),
                Tel = null,
            };
            // Re-call posts to ScreenQueueOnRePopClick, while DoCallCommand posts the same kind of
            // request to ScreenQueueOnPopClick.
            Newtonsoft.Json.Linq.JObject reCallResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenQueueOnRePopClick, SingleJsonConvertHelper.Instance.ConvertToString(requestObj), 0);
            LorveZo.DataTransportObject.QueueAreaModel.RespondQueueAreaByArrangingResultDTO reCallResultDto;
            string errorText;
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(reCallResult, out reCallResultDto, out errorText))
            {
                // Refreshes the local UnPass count from the server's queue before announcing the
                // number.
                UpdateUnPassNo(reCallResultDto.CQueue.ID, reCallResultDto.CQueue.UnPass);
                //执行语音提示
                MiviDor.Client.SocketServer.Instance.NoticeClientMsg("notice_queue", string.Format("请【{0}】号到前台", reCallResultDto.CQueueItem.Index));
                messageBoxService.Show(string.Format("重新呼叫【{0}】号成功", reCallResultDto.CQueueItem.Index), "消息提示");
            }
            else
            {
                messageBoxService.Show(string.Format("重新呼叫失败：{0}", errorText), "错误信息");
            }
        }


        private void DoCallCommand(object vCode)
        {
            if (vCode == null)
            {
                return ;
            }
            LorveZo.DataTransportObject.QueueAreaModel.RequestQueueAreaByArrangingDTO requestObj = new LorveZo.DataTransportObject.QueueAreaModel.RequestQueueAreaByArrangingDTO()
            {
                QueueVCode = vCode.ToString(),
                Tel = null,
            };

            // The request serializes as the queue code with a null Tel.
            string resquestTemp = SingleJsonConvertHelper.Instance.ConvertToString(requestObj);
            Newtonsoft.Json.Linq.JObject callNumberResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenQueueOnPopClick, resquestTemp, 0);
            LorveZo.DataTransportObject.QueueAreaModel.RespondQueueAreaByArrangingResultDTO callNumberResultStr;
            string errorText;
            // On success, CQueue identifies the queue to update and CQueueItem.Index is the number
            // that was called.
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(callNumberResult, out callNumberResultStr, out errorText))
            {

                UpdateUnPassNo(callNumberResultStr.CQueue.ID,callNumberResultStr.CQueue.UnPass);
                // This text is used as the spoken prompt; the message box below builds its own
                // text.
                string ttsStr = string.Format("请【{0}】号到前台",callNumberResultStr.CQueueItem.Index);

                //执行语音提示
                MiviDor.Client.SocketServer.Instance.NoticeClientMsg("notice_queue", ttsStr);


                messageBoxService.Show(string.Format("呼叫【{0}】号成功", callNumberResultStr.CQueueItem.Index), "消息提示");


            }
            else
            {
                // An error whose text contains the end-of-queue phrase is shown as it is, with no
                // index.
                if (errorText.Contains("已经到达队尾"))
                {
                    messageBoxService.Show(string.Format("{0}", errorText), "错误信息");
                }
                else
                {
                    // Other failures show an index only when the result DTO and its CQueueItem
                    // came back; otherwise 0 is shown, as in "呼叫【0】失败：…".
                    int index = 0;
                    if (callNumberResultStr != null && callNumberResultStr.CQueueItem != null)
                    {
                        index = callNumberResultStr.CQueueItem.Index;
                    }
                    messageBoxService.Show(string.Format("呼叫【{0}】失败：{1}", index, errorText), "错误信息");
                }
            }
        }

        /// <summary>
        /// 更新过后数
        /// </summary>
        /// <param name="queueID"></param>
        /// <param name="unpassNo"></param>
        private void UpdateUnPassNo(int queueID,int unpassNo)
        {
            // Same lookup as in the arranging view model: only the first item whose ID equals
            // queueID gets the new UnPass value, and if none matches, nothing changes.
            foreach (RespondQueueAreaByArrangingElementDTOViewModel item in RespondQueueAreaByArrangingDTOViewModel.InitDatas)
            {
                if (item.ID == queueID)
                {
                    item.UnPass = unpassNo;
                    break;
                }
            }
        }
        #endregion
    }
}
