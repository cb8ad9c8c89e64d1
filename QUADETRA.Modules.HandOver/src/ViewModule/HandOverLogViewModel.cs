/*
 * Pages through the hand-over record list, 20 records per page. Each paging command builds a
 * RequestPagingDTO from the paging state of the last response and passes it to LoadLogsDatas. That
 * method serialises the request, fetches it synchronously, sets the first and last button flags,
 * and maps the reply into RespondHandOverLogsDTOViewModel, which the view binds to. Choosing a
 * record publishes "ShowHandOverDetails" with its id. The print command only publishes
 * InvokePrintEvent, while PrintForSer maps the print view model into a DTO and posts it to the
 * server first. BlackOpacityVisible2 controls the overlay panel and starts collapsed.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using LorveZo.DataTransportObject.PagingModel;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.HandOver;

namespace WpfClient.Modules.HandOver.ViewModule
{
    [Export]
    public class HandOverLogViewModel : ScViewModelBase
    {
        /// <summary>
        /// Sent as Limit with every page request, so every page holds up to 20 records.
        /// </summary>
        private const int int_OnePageCount = 20;
        private IEventAggregator eventAggregator;
        [ImportingConstructor]
        public HandOverLogViewModel(IEventAggregator eventAggregator,IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;

            // Created empty; the next, previous and last commands read its Paging, so they need a
            // page to have been loaded first.
            RespondHandOverLogsDTOViewModel
                = new DtoMapDtoModel.RespondHandOverLogsDTOViewModel();

            //命令
            ShowInformationCommand = new RelayCommand(DoShowInformationCommand);
            FirstPageCommand = new RelayCommand(DoFirstPageCommand);
            LastPageCommand = new RelayCommand(DoLastPageCommand);
            UpPageCommand = new RelayCommand(DoUpPageCommand);
            NextPageCommand = new RelayCommand(DoNextPageCommand);
            PrintCommand = new RelayCommand(DoPrintCommand);
            CloseInfomationCommand = new RelayCommand(DoCloseInfomationCommand);

            RespondUIHandOverLogsInformationTempDTOViewModel
                = new RespondUIHandOverLogsInformationTempDTOViewModel();
            RequestHandOverLogsInformationPrintDTOViewModel
                = new RequestHandOverLogsInformationPrintDTOViewModel();
            // The overlay starts hidden; only the close command changes it in this class.
            BlackOpacityVisible2 = Visibility.Collapsed;
        }

        #region 数据绑定属性
        private Visibility vis;
        /// <summary>
        /// 半透明面板显隐 2016-12-25 18:20:14
        /// </summary>
        public Visibility BlackOpacityVisible2
        {
            get { return vis; }
            set { vis = value;
                // Notification is raised on every set, even when the value is unchanged.
                RaisePropertyChangedEvent("BlackOpacityVisible2");
            }
        }

        /// <summary>
        /// 交班小票ViewModel 2016-12-26 17:09:03
        /// </summary>
        public RespondUIHandOverLogsInformationTempDTOViewModel RespondUIHandOverLogsInformationTempDTOViewModel
        { get; set; }

        /// <summary>
        /// 交班小票打印ViewModel 2016-12-26 18:02:21
        /// </summary>
        public RequestHandOverLogsInformationPrintDTOViewModel RequestHandOverLogsInformationPrintDTOViewModel
        { get; set; }


        public ICommand ShowInformationCommand
        { get; set; }
        public ICommand FirstPageCommand
        { get; set; }
        public ICommand LastPageCommand
        { get; set; }
        public ICommand UpPageCommand
        { get; set; }
        public ICommand NextPageCommand
        { get; set; }
        public ICommand CloseInfomationCommand
        { get; set; }
        public ICommand PrintCommand
        { get; set; }
        public RespondHandOverLogsDTOViewModel RespondHandOverLogsDTOViewModel
        { get; set; }
        #endregion

        #region 执行命令
        /// <summary>
        /// 页面打印请求 2016-12-26 21:55:02
        /// </summary>
        private void DoPrintCommand()
        {
            // Publishes the print event without contacting the server.
            eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
        }
        /// <summary>
        /// 关闭小票界面 2016-12-25 18:22:22
        /// </summary>
        private void DoCloseInfomationCommand()
        {
            // Hides the overlay panel; nothing is reset besides visibility.
            BlackOpacityVisible2 = Visibility.Collapsed;
        }
        /// <summary>
        /// 点击下一页执行命令 2016-12-25 18:06:15
        /// </summary>
        private void DoNextPageCommand()
        {
            // The target is the current page plus one, e.g. page 3 requests page 4; the number is
            // sent without a range check here.
            RequestPagingDTO paging = new RequestPagingDTO()
            {
                Limit = int_OnePageCount,
                Page = RespondHandOverLogsDTOViewModel.Paging.Page+1 
            };
            LoadLogsDatas(paging);
        }
        /// <summary>
        /// 点击上一页执行命令 2016-12-25 18:06:15
        /// </summary>
        private void DoUpPageCommand()
        {
            // The target is the current page minus one, e.g. page 3 requests page 2.
            RequestPagingDTO paging = new RequestPagingDTO()
            {
                Limit = int_OnePageCount,
                Page = RespondHandOverLogsDTOViewModel.Paging.Page - 1
            };
            LoadLogsDatas(paging);
        }
        /// <summary>
        /// 点击尾页执行命令 2016-12-25 18:06:15
        /// </summary>
        private void DoLastPageCommand()
        {
            // The page count from the last response is used as the page number, so if the server
            // reported 3 pages, page 3 is requested.
            RequestPagingDTO paging = new RequestPagingDTO()
            {
                Limit = int_OnePageCount,
                Page = RespondHandOverLogsDTOViewModel.Paging.PageCount
            };
            LoadLogsDatas(paging);
        }
        /// <summary>
        /// 点击首页执行命令 2016-12-25 18:06:15
        /// </summary>
        private void DoFirstPageCommand()
        {
            // Always requests page 1, so it works even before any page has been loaded.
            RequestPagingDTO paging = new RequestPagingDTO()
            {
                Limit = int_OnePageCount,
                Page = 1
            };
            LoadLogsDatas(paging);
        }
        /// <summary>
        /// 显示记录详细信息执行命令 2016-12-25 17:57:42
        /// </summary>
        /// <param name="id">交班记录ID</param>
        private void DoShowInformationCommand(object id)
        {
            //弹出详情界面
            eventAggregator.GetEvent<WpfClientMessageEvent>()
                .Publish(new WpfClientMessageEventArg("ShowHandOverDetails")
                {
                    MessageData=id
                });

        }

        #endregion

        /// <summary>
        /// Copies the print view model into a request DTO, posts it, and on success publishes the
        /// print event and confirms to the user.
        /// </summary>
        private void PrintForSer()
        {
            //请求服务器调用打印
            LorveZo.DataTransportObject.HandOver.RequestHandOverLogsInformationPrintDTO dto
                = new LorveZo.DataTransportObject.HandOver.RequestHandOverLogsInformationPrintDTO();
            // The mapper fills the new DTO from the view model's current values.
            DtoMapDtoModel.DtoAndViewModelMapper.MapViewModelToDTO(RequestHandOverLogsInformationPrintDTOViewModel, dto);

            string str_param = SingleJsonConvertHelper.Instance.ConvertToString(dto);

            Newtonsoft.Json.Linq.JObject result_jo
                = HttpBaseHelper.Instance.GetRequestJObjectSync(
                    UrlPathInfo.Instance.ScreenHandOverOnHandOverPrintClick,
                str_param);


            string str_msg;
            // CheckJsonResult returns true on success; otherwise str_msg holds the server's
            // message, which is shown below.
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(result_jo, out str_msg))//操作成功
            {
                eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);//主进程打印
                messageBoxService.Show("打印成功", "消息提示");
            }
            else
            {
                str_msg = string.Format("打印请求失败：{0}", str_msg);
                messageBoxService.Show(str_msg, "错误提示");
            }
        }

        #region LoadDatas
        /// <summary>
        /// Public, so code outside this class can trigger a load, such as the first page.
        /// </summary>
        public void LoadLogsDatas(LorveZo.DataTransportObject.PagingModel.RequestPagingDTO paging)
        {
            string str_params
                    = SingleJsonConvertHelper.Instance.ConvertToString(paging);
            Newtonsoft.Json.Linq.JObject result
                = HttpBaseHelper.Instance.GetRequestJObjectSync(
                UrlPathInfo.Instance.ScreenHandOverOnHandOverListClick,
                str_params);
            RespondHandOverLogsDTO resultDto;
            // When the check fails, nothing is shown or logged and the view model keeps the
            // previous page.
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(result, out resultDto))
            {
                if (resultDto == null) return;
                // First is always enabled; Last is enabled only when Paging exists and PageCount
                // is above 0, so a PageCount of 0 or a null Paging disables it.
                resultDto.FirstPageEnabled = true;
                resultDto.LastPageEnabled = resultDto.Paging!=null?(resultDto.Paging.PageCount > 0):false;//有数据时才可用 2017-05-12 10:11:27
                // Values are mapped into the existing view model instance. The property itself is
                // never reassigned and raises no notification, so bindings keep pointing at the
                // same object.
                DtoMapDtoModel.DtoAndViewModelMapper.MapDTOToViewModel(
                    RespondHandOverLogsDTOViewModel, resultDto);
            }
        }
        #endregion
    }
}
