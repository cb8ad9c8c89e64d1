/*
 * Drives the hand-over host, where Content holds the sub-view to display and is swapped in
 * response to WpfClientMessageEvent messages. The constructor subscribes to three keys: one maps
 * an outline DTO into RespondHandOverOutLineDTOViewModel, and the other two resolve a view by
 * contract name into Content and publish a follow-up message. Messages sent before this object is
 * built are not received.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using LorveZo.DataTransportObject.HandOver;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using System.Windows;
using System.Windows.Controls;

namespace WpfClient.Modules.HandOver.ViewModule
{
    [Export]
    public class CurHandOverViewModel : ScViewModelBase
    {
        private IEventAggregator eventAggregator;
        private object content;

        [ImportingConstructor]
        public CurHandOverViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            // Created before any subscription so ReceiveSendInitDatas always has an existing
            // object to map into.
            RespondHandOverOutLineDTOViewModel = new RespondHandOverOutLineDTOViewModel();
            eventAggregator.GetEvent<WpfClientMessageEvent>()
                .Subscribe("SendInitValueByHandOverOutLine", ReceiveSendInitDatas, true);

            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowInfoUICallback", this.ShowInfoUICallback, true);
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowOutLineUICallback", this.ShowOutLineUICallback, true);
        }
        //查询交接班外交交班的数据
        public RespondHandOverOutLineDTOViewModel RespondHandOverOutLineDTOViewModel { get; set; }

        /// <summary>
        /// Raising the change notification lets whatever binds to Content replace the shown
        /// sub-view when a callback assigns a new control.
        /// </summary>
        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                RaisePropertyChangedEvent("Content");
            }
        }



        /// <summary>
        /// Copies the DTO carried in the SendInitValueByHandOverOutLine slot onto the existing view
        /// model object, so bindings to that object see the new values without the property being
        /// replaced.
        /// </summary>
        private void ReceiveSendInitDatas(WpfClientMessageEventArg obj)
        {
            RespondHandOverOutLineDTO dto = obj.MessageData.SendInitValueByHandOverOutLine as RespondHandOverOutLineDTO;
            DtoAndViewModelMapper.MapDTOToViewModel(RespondHandOverOutLineDTOViewModel, dto);
        }
      
        /// <summary>
        /// Shows the information view, then republishes the request result under
        /// "SendConfirmHandOverDatas". Resolving the view first means it and its imported view
        /// model exist before the message goes out.
        /// </summary>
        private void ShowInfoUICallback(WpfClientMessageEventArg obj)
        {
            Content = this.serviceLocator.GetInstance<object>("HandOverInformationUC");
            WpfClientMessageEvent messageEvent = this.eventAggregator.GetEvent<WpfClientMessageEvent>();
            WpfClientMessageEventArg arg = new WpfClientMessageEventArg("SendConfirmHandOverDatas");
            arg.MessageData.RequestHandOverOutLineDTOResult = obj.MessageData.RequestHandOverOutLineDTOResult;
            messageEvent.Publish(arg);
        }
        /// <summary>
        /// Same pattern for the outline view: resolve and show it, then publish
        /// "HandOverOutLineUCInit" with only its key set.
        /// </summary>
        private void ShowOutLineUICallback(WpfClientMessageEventArg obj)
        {
            Content = this.serviceLocator.GetInstance<object>("HandOverOutLineUC");
            this.eventAggregator.GetEvent<WpfClientMessageEvent>()
               .Publish(new WpfClientMessageEventArg("HandOverOutLineUCInit"));
        }
    }
}
