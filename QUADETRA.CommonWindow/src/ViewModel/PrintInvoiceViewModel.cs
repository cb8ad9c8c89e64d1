/*
 * Collects an invoice amount for one order, requests an invoice QR link from the invoice service
 * and prints it, or reprints an invoice already saved for that order. ShowWindow must run first.
 * It stores the order id and serial number, loads any saved invoice, and opens the window only
 * when that lookup returns a value. Confirming then either reprints the saved link or builds a
 * signed request from the order record, calls the service, prints the result and saves the link
 * with the amount.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using System;
using System.Windows.Controls;
using LorveZo.SqlServiceHelper.Model.InvoiceModel;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.PrintHelper;

namespace WpfClient.Modules.CommonWindow.ViewModel
{
    public class PrintInvoiceViewModel : PopWindowViewModelBase
    {
        IEventAggregator _eventAggregator = null;
        string _orderId = null;
        string _orderSn = null;
        string _invoiceAmount = null;

        public string InvoiceAmount
        {
            get { return _invoiceAmount; }
            set
            {
                _invoiceAmount = value;
                this.RaisePropertyChangedEvent("InvoiceAmount");
            }
        }

        /// <summary>
        /// Starts editable; ShowWindow turns it off once a saved invoice link is found, so a
        /// reprint keeps the stored amount.
        /// </summary>
        bool _enableModify = true;
        public bool EnableModify
        {
            get { return _enableModify; }
            set
            {
                _enableModify = value;
                this.RaisePropertyChangedEvent("EnableModify");
            }
        }

        /// <summary>
        /// Saved invoice link for the order; when it is set, confirming reprints instead of
        /// requesting a new invoice.
        /// </summary>
        string _invoice_url = null;

        public DtoMapDtoModel.RespondBackSettleAccountsDTOViewModel RespondBackSettleAccountsDTOViewModel { get; set; }
        public System.Windows.Input.ICommand ConfirmSubmitCommand { get; set; }

        public PrintInvoiceViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            RespondBackSettleAccountsDTOViewModel = new DtoMapDtoModel.RespondBackSettleAccountsDTOViewModel();
            this.ConfirmSubmitCommand = new RelayCommand(DoConfirmSubmitCommand);

        }

        void DoConfirmSubmitCommand()
        {
            this.IsShowWaiting = true;
            // A saved link skips validation and the service call, and the window closes after
            // printing.
            if (!String.IsNullOrEmpty(_invoice_url))
            {
                PrintInvoiceInfo(_invoice_url);
                this.IsShowWaiting = false;
                this.IsShowing = false;
                return;
            }

            // TryParse leaves zero on failure, so a non-numeric id and a non-positive id both stop
            // here with the busy flag cleared.
            int orderId = 0;
            Int32.TryParse(_orderId, out orderId);
            if (orderId <= 0)
            {
                this.IsShowWaiting = false;
                return;
            }

            decimal amount;
            if (!decimal.TryParse(InvoiceAmount, out amount))
            {
                this.IsShowWaiting = false;
                return;
            }

            var orderDto = OrderLogic.Instance.GetOrder(orderId);
            if (orderDto == null)
            {
                this.IsShowWaiting = false;
                return;
            }
            string vcode = orderDto.Vcode.ToString();

            // Keys are in alphabetical order, and rand is the last six characters of the order's
            // vcode; for example, vcode 12345678 gives rand=345678. The amount is the text as
            // entered, not the parsed decimal.
            string unSignData = string.Format("amount={0}&master_id={1}&order_time={2}&rand={3}&sn={4}&vcode={5}",
            InvoiceAmount,
            SystemValue.MasterId,
            orderDto.Check_time.ToString(),
            vcode.Substring(vcode.Length - 6, 6),
            orderDto.Sn.ToString(),
            orderDto.Vcode.ToString());

            // The helper's digest of the joined string is upper-cased before it is placed in the
            // request.
            string signData = LorveZo.Service.Core.Helpers.Util.Md5(unSignData).ToUpper();

            LorveZo.SqlServiceHelper.Model.InvoiceModel.InvoicePara invoicePara = new LorveZo.SqlServiceHelper.Model.InvoiceModel.InvoicePara
            {
                DeviceSid = LorveZo.Tool.Config.ConfigManager.Instance.Config.GUID,
                Token = LorveZo.Tool.Config.SystemValue.Token,
                Amount = InvoiceAmount,
                OrderTime = orderDto.Check_time.ToString(),
                Sign = signData,
                Vcode = vcode,
                Sn = orderDto.Sn.ToString(),
                order_amount = (float)orderDto.Final_price
            };

            string reqBackInfo = SingleJsonConvertHelper.Instance.ConvertToString(invoicePara);

            LorveZo.Tool.TraceManager.SysLogsManager.Instance.AddLogs(string.Format("签名原始数据：{0}", unSignData));
            GetInvoiceQrcodeStatus status = GetInvoiceQrcodeStatus.Unknown;
            string error = "";
            var invoiceInfo = InvoiceService.GetInvoiceQrcode(reqBackInfo, out status, out error);
            // Printing and saving happen only when the service returns a result and reports GetOk;
            // otherwise the window stays open and any non-empty error text is shown.
            if (invoiceInfo != null && status == GetInvoiceQrcodeStatus.GetOk)
            {
                PrintInvoiceInfo(invoiceInfo.url);
                // The amount was parsed before the service call, so saving cannot fail on its text.
                OrderService.SaveInfoiceInfo(invoiceInfo.url, amount, _orderId);
                this.IsShowing = false;
            }
            else
            {
                if (error.Length > 0)
                    HttpBaseHelper.Instance.ShowMessage(error, "提示");
            }
            this.IsShowWaiting = false;
        }

        void PrintInvoiceInfo(string invoice_url)
        {
            // Uses the stored serial number and the current amount text, so a reprint shows the
            // amount loaded from the saved invoice.
            string orderInfo = string.Format("店铺名称：{0}\n订单号：{1}\n开票金额：{2}\n二维码图片：", SystemValue.MerchantName, _orderSn, InvoiceAmount);
            PrintHelper.PrintInvoice(orderInfo, invoice_url, "电子发票");
            HttpBaseHelper.Instance.ShowMessage("开票成功", "提示");
        }

        public void ShowWindow(string orderID, string invoiceAmount, string orderSn)
        {
            _orderId = orderID;
            _orderSn = orderSn;
            this.InvoiceAmount = invoiceAmount.ToString();
            // The tuple holds the serial number, the invoice link and the saved amount; a null
            // link keeps the amount passed in and leaves editing on.
            Tuple<string, string, decimal> savedInvoice = OrderService.GetOrderInvoiceInfo(orderID);
            if (savedInvoice != null)
            {
                _orderSn = savedInvoice.Item1;
                if (savedInvoice.Item2 != null)
                {
                    _invoice_url = savedInvoice.Item2;
                    this.InvoiceAmount = savedInvoice.Item3.ToString();
                    this.EnableModify = false;
                }
                // The window is shown whenever the lookup returns a value, whether or not a link
                // was saved.
                this.IsShowing = true;
            }
        }
    }
}
