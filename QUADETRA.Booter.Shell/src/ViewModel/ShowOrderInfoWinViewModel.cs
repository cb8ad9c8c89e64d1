/*
 * View model for a popup that sends edits to a seat's head count, staff number and remark.
 * InitEventAggregator must run after MessageObject is set. It reads the desk name, seat model and
 * seat id dynamically, copies the seat's current number into Persons, and fetches order info for
 * the seat to fill WorkerNum and Mark. EnsureCommand checks that Persons is an integer and posts
 * the four values. On success it writes Persons back to the seat model and publishes
 * "CloseBaseOrderInfo"; otherwise it shows the returned message.
 */
using System;
using Microsoft.Practices.Prism.Events;
using System.ComponentModel.Composition;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using Microsoft.Practices.ServiceLocation;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ShowOrderInfoWinViewModel : PopWindowViewModelBase
    {
        #region 属性
        private SeatModel _seatModel;

        private String eatingName;

        public String EatingName
        {
            get { return eatingName; }
            set { eatingName = value; RaisePropertyChangedEvent("EatingName"); }
        }

        private String persons;

        public String Persons
        {
            get { return persons; }
            set { persons = value; RaisePropertyChangedEvent("Persons"); }
        }

        private String workerNum;

        public String WorkerNum
        {
            get { return workerNum; }
            set { workerNum = value; RaisePropertyChangedEvent("WorkerNum"); }
        }

        private String mark;

        public String Mark
        {
            get { return mark; }
            set { mark = value; RaisePropertyChangedEvent("Mark"); }
        }

        private string _seatId;
        /// <summary>
        /// 确认修改
        /// </summary>
        public System.Windows.Input.ICommand EnsureCommand { get; set; }

        #endregion
        /// <summary>
        /// 选台消息对象
        /// </summary>
        public object MessageObject = null;

        [ImportingConstructor]
        public ShowOrderInfoWinViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            EnsureCommand = new RelayCommand(() =>
                {
                    int x;
                    // Only integer text passes, for example "4" or "-2"; "4.5", blank or null
                    // shows the prompt and nothing is sent. The original string is sent, not the
                    // parsed x.
                    if (!int.TryParse(Persons, out x))
                    {
                        HttpBaseHelper.Instance.ShowMessage("人数只能为整数！", "提示");
                        return;
                    }

                    var para = new RequestSeatInfoDTO();
                    para.Mark = this.Mark;
                    para.Persons = this.Persons;
                    para.SeatId = this._seatId;
                    para.WorkerNum = this.WorkerNum;
                    
                    string msg;

                    if (para.Excute(para, out msg, UrlPathInfo.Instance.EditOrderInfo))
                    {
                        // Relies on InitEventAggregator having set _seatModel; the local seat is
                        // updated only after the server accepts the edit.
                        _seatModel.CurrentNumber = this.Persons;
                        //发送消息通知订单界面关闭
                        eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("CloseBaseOrderInfo"));
                    }
                    else
                    {
                        HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                    }
                });
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void InitEventAggregator()
        {
            // Without MessageObject nothing loads and the fields stay null. The members below are
            // read through dynamic, so a missing DeskName, SeatDTOViewModel or SeatId throws a
            // RuntimeBinderException at run time.
            if (MessageObject == null)
            {
                return;
            }

            //就餐地点
            EatingName = ((dynamic)MessageObject).DeskName;
            //房台对象
            _seatModel = ((dynamic)MessageObject).SeatDTOViewModel;

            _seatId = ((dynamic)MessageObject).SeatId;

            this.Persons = _seatModel.CurrentNumber;

            string msg;
            bool isSuccess;
            var model = ExcuteExtenssion.Excute<OrderSeatInfoDTO>(UrlPathInfo.Instance.GetOrderInfo, "seat_id=" + this._seatId, out msg, out isSuccess);
            // A message is shown only when the call failed and returned text. A failure with an
            // empty message falls through and copies WorkerNum and Mark from model as if it had
            // succeeded.
            if (!isSuccess && !String.IsNullOrEmpty(msg))
            {
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
            }
            else
            {
                this.WorkerNum = model.WorkerNum;
                this.Mark = model.Mark;
            }
        }
    }
}
