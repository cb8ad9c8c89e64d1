/*
 * Sends red-bag coupons to one phone number on behalf of a chosen staff member, and keeps a
 * running count of created, sent and remaining coupons. InitData resets the form and starts two
 * asynchronous requests, whose callbacks fill the red-bag activity list and the staff list.
 * DoSaveCommand checks the staff choice and quantity, posts the send, and SaveSuccess adjusts the
 * local counts and publishes InvokePrintEvent. The bolComplete flag blocks a second send while one
 * is pending. Each early exit and each outcome handled in SaveSuccess clears it again.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows.Input;
using LorveZo.DataTransportObject.Coupon;
using LorveZo.DataTransportObject.Member;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.Coupon.ViewModel
{
    /// <summary>
    /// Shared creation means all importers get one instance, which is why InitData resets the
    /// counts, lists and quantity before each use.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SendRedViewModel : ScViewModelBase
    {
        /// <summary>
        /// True while a send request is pending, so repeated clicks do nothing.
        /// </summary>
        private bool bolComplete = false;
        [ImportingConstructor]
        public SendRedViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            SaveCommand = new RelayCommand(DoSaveCommand);
        }

        public void InitData()
        {
            // The quantity defaults to one coupon.
            SendNum = 1;
            // New collections are created before the requests start, so both callbacks find a
            // collection to clear.
            EmployList = new ObservableCollection<DtoMapDtoModel.StaffDTOViewModel>();
            RedBag = new ObservableCollection<RedBagActivite>();
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.RedBagInfo, "", LoadActivite);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.EmployeeList, "", LoadEmploy);
        }

        private void LoadActivite(JObject resultJobj)
        {
            if (resultJobj == null)
                return;
            RedBag.Clear();
            string strJSon = resultJobj["data"].ToString();
            try
            {
                // The data is an array of objects keyed "CRedBag", and only the first entry is
                // used.
                var redBagIters = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>[]>(strJSon);
                // An empty array leaves RedBag empty and the counts and tip texts unchanged.
                if (redBagIters.Length == 0)  return;
                // TryParse writes 0 when a field is not an integer, so a bad count reads as zero.
                int.TryParse(redBagIters[0]["CRedBag"]["total_bag_number"], out intTotal);
                int.TryParse(redBagIters[0]["CRedBag"]["bag_number"], out intOther);
                int.TryParse(redBagIters[0]["CRedBag"]["send_number"], out intSend);
                RedBag.Add(new RedBagActivite() { Id = redBagIters[0]["CRedBag"]["id"], Name = redBagIters[0]["CRedBag"]["name"] });
                // Assigns the field directly, so no SelectRedBag change notification is raised.
                // The SelectIndex assignment that follows does notify.
                selectRedBag = RedBag[0].Id;
                SelectIndex = 0;
                BuildString();
            }
            catch (Exception ex)
            {
                // Parse and key-lookup errors are logged and not rethrown, which leaves the list
                // partly filled.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }
        }

        private void BuildString()
        {
            // With 100 created, 10 sent and 90 left, the two texts report 100 created, 10 sent and
            // 90 remaining.
            ProTipPre = string.Format("您一共创建{0}张红包券，已发送{1}张", intTotal, intSend);
            ProTipHz = string.Format("还剩余{0}张", intOther);
        }

        private void LoadEmploy(JObject resultJobj)
        {
            if (resultJobj == null) return;
            string responeStr = resultJobj.ToString();
            EmployList.Clear();
            StaffResultDTO staffResult = SingleJsonConvertHelper.Instance.ConvertToJson<StaffResultDTO>(responeStr);
            if (staffResult == null) return;
            DtoMapDtoModel.StaffResultDTOViewModel staffResultViewModel = new DtoMapDtoModel.StaffResultDTOViewModel();
            DtoMapDtoModel.DtoAndViewModelMapper.MapDTOToViewModel<DtoMapDtoModel.StaffResultDTOViewModel, StaffResultDTO>(staffResultViewModel, staffResult);
            // Replaces the list with the mapped DataItem collection, so the Clear above affects
            // only the previous collection.
            EmployList = staffResultViewModel.DataItem;
        }

        private void DoSaveCommand()
        {
            // The flag is set before validation, so every validation exit below must reset it.
            if(bolComplete) return;
            bolComplete=true;
            var employId = selectEmployId;
            if (string.IsNullOrEmpty(employId))
            {
                bolComplete = false;
                HttpBaseHelper.Instance.ShowMessage("请选择服务员", "提示");
                return;
            }
            if (SendNum < 1)
            {
                bolComplete = false;
                HttpBaseHelper.Instance.ShowMessage("请填写发送数量", "提示");
                return;
            }
            // red_bag_id comes from selectRedBag, which is set by LoadActivite or the SelectRedBag
            // setter.
            string reqStrSend = string.Format("mobile={0}&number={1}&red_bag_id={2}&staff_id={3}", this.Phone, SendNum, selectRedBag, employId);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.SendRedUrl, reqStrSend, SaveSuccess);
        }

        private void SaveSuccess(JObject resultObj)
        {
            if (resultObj == null)
            {
                bolComplete = false;
                return;
            }
            if (!(bool)resultObj["result"])
            {
                bolComplete = false;
                HttpBaseHelper.Instance.ShowMessage(resultObj["msg"].ToString(), "错误提示");
                return;
            }
            // The counts are updated locally without a reload. Sending 5 from 10 sent and 90 left
            // gives 15 sent and 85 left.
            intSend += SendNum;
            intOther -= SendNum;
            BuildString();
            eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
            HttpBaseHelper.Instance.ShowMessage("发送成功", "提示");
            bolComplete = false;
        }

        public ICommand SaveCommand { get; set; }

        private ObservableCollection<RedBagActivite> redbag;
        public ObservableCollection<RedBagActivite> RedBag
        {
            get { return redbag; }
            set
            {
                redbag = value;
                RaisePropertyChangedEvent("RedBag");
            }
        }
        private string selectRedBag;
        public string SelectRedBag
        {
            get { return selectRedBag; }
            set
            {
                selectRedBag = value;
                RaisePropertyChangedEvent("SelectRedBag");
            }
        }


        private ObservableCollection<DtoMapDtoModel.StaffDTOViewModel> empList;
        public ObservableCollection<DtoMapDtoModel.StaffDTOViewModel> EmployList
        {
            get { return empList; }
            set
            {
                empList = value;
                RaisePropertyChangedEvent("EmployList");
            }
        }

        private string selectEmployId;
        public string SelectEmployId
        {
            get { return selectEmployId; }
            set
            {
                selectEmployId = value;
                RaisePropertyChangedEvent("SelectEmployId");
            }
        }
        /// <summary>
        /// Coupon counts loaded by LoadActivite and adjusted after each successful send.
        /// </summary>
        private int intTotal, intSend, intOther;
        private string proTipPre;
        public string ProTipPre
        {
            get { return proTipPre; }
            set
            {
                proTipPre = value;
                RaisePropertyChangedEvent("ProTipPre");
            }
        }
        private string proTipHz;
        public string ProTipHz
        {
            get { return proTipHz; }
            set
            {
                proTipHz = value;
                RaisePropertyChangedEvent("ProTipHz");
            }
        }
        /// <summary>
        /// Plain property with no change notification. It is read only when a send is built.
        /// </summary>
        public string Phone { get; set; }

        private int sendNum;
        public int SendNum
        {
            get { return sendNum; }
            set
            {
                sendNum = value;
                RaisePropertyChangedEvent("SendNum");
            }
        }
        private int selectIndex;
        public int SelectIndex
        {
            get { return selectIndex; }
            set
            {
                selectIndex = value;
                RaisePropertyChangedEvent("SelectIndex");
            }
        }

        private IEventAggregator eventAggregator;
    }

    /// <summary>
    /// Id and display name of one red-bag activity. The Id becomes red_bag_id in the send request.
    /// </summary>
    public class RedBagActivite
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
