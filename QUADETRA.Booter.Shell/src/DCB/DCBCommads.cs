/*
 * Handles commands from ordering terminals. Each method turns the terminal's tokens into a query
 * string, sends a synchronous HTTP GET to a path under UrlPathInfo.Instance.UrlBasePath, and
 * writes the reply text into listR. Login fills the in-memory _dcbStaffs list, keyed by jqbh,
 * which is the second whitespace-separated token of listT[0]. OpenSeat, OrderGoods, ReturnedGoods,
 * ChangeSeat, combineSeat and checkout therefore need a prior Login from the same terminal;
 * without one they answer with a re-login message. Most of these also check a feature permission
 * through EmployeeWithFeature. On success, methods publish Prism events through the shared
 * _eventAggregator to refresh seats or trigger printing, and several write an operation log entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MiviDor.DCB;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.Config;
using LorveZo.Tool.Common;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.MefTool;
using System.Windows;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.JsonConvertTool;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using LorveZo.Tool.DataTool;
using MiviDor.Speech;
using Newtonsoft.Json;
namespace LorveZo.WpfClient.Booter.Shell.DCB
{

    //适用产品前台系统5.　点菜宝
    //文件位置：Booter.Shell/DCB/DCBCommads.cs
    //说明：
    //    实现点菜宝通信协议，点菜宝发送码调用对应函数，传递相关参数，本类方法函数返回信息发送到点菜宝。
    //    本类需要实现IDcbCommand接口，实现方法。
    public class DCBCommads : IDcbCommand
    {
        /// <summary>
        /// Resolved from the Prism service locator in the constructor. RefreshMainPage,
        /// InvokePrinter and ShutDownSystem publish through it.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Holds logged-in sessions, at most one per DcbSerial, because Login removes any entry for
        /// that jqbh before adding a new one. The list lives only in memory, so a new instance
        /// starts empty and every session check fails until the terminal logs in again.
        /// </summary>
        private List<DcbStaff> _dcbStaffs;

        /// <summary>
        /// ServiceLocator.Current must already be configured when this runs, because the aggregator
        /// is fetched here.
        /// </summary>
        public DCBCommads()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _dcbStaffs = new List<DcbStaff>();
        }

        /// <summary>
        /// strT2 holds the command tokens. A single token starting with BLLR logs the terminal out.
        /// Otherwise the first three tokens are the factory number, the worker number and the
        /// password. Successful replies start with 1, and most failure replies start with 0.
        /// </summary>
        public void Login(string[] strT2, List<string> listT, List<string> listR)
        {
            // Checked before the logout branch, so non-paying installations can neither log in nor
            // log out.
            if (!SystemValue.IsPayedUser) { listR.Add("0 免费用户禁用！"); return; }
            // A null separator array makes Split break on whitespace, so the header line must have
            // at least two tokens, and the second one is used as the terminal key.
            var jqbh = listT[0].Split((string[])null, StringSplitOptions.RemoveEmptyEntries)[1].Trim();

            // Logout needs exactly one token, so a token starting with BLLR that is followed by
            // others falls through to the login checks.
            if (strT2.Length == 1 && strT2[0].StartsWith("BLLR"))
            {
                // Looked up only to log who logged out. RemoveAll runs whether or not a session
                // existed, so logout always reports success.
                var dcbStaff = _dcbStaffs.FirstOrDefault(it => it.DcbSerial == jqbh);
                if (dcbStaff != null)
                {
                    WriteOperationLog(dcbStaff.StuffId, "zx", string.Format("员工 {0}，工号 {1}，机器编号{2} 注销登录.", dcbStaff.StuffName,
                       dcbStaff.WorkerNum, dcbStaff.DcbSerial));
                }

                _dcbStaffs.RemoveAll(it => it.DcbSerial == jqbh);

                listR.Add("1 注销成功!");

                return;
            }

            // Fewer than three tokens cannot hold the factory number, worker number and password.
            if (strT2.Length < 3)
            {
                listR.Add("0 登陆失败！\r\n请填写完整数据后，\r\n重新发送！");
                return;
            }

            //验证出厂号
            var dcbSerialId = strT2[0];
            // The factory number strT2[0] must be registered locally before the server is
            // contacted at all.
            var exist = DcbService.IsDcbFactoryNumberExist(dcbSerialId);
            if (!exist) { listR.Add("0 出厂号未录入!"); return; }

            // Percent signs are stripped from both values after trimming; for example, "%007%"
            // becomes "007".
            var model = new LoginRequestModel
            {
                WorkerNum = strT2[1].Trim().Replace("%", ""),
                Password = strT2[2].Trim().Replace("%", ""),
            };

            // Sends the credentials to the login URL and maps the reply to StaffInfo. A null
            // result, a missing Staff or a blank staff name all count as a failed login.
            var result = model.Excute<LoginRequestModel, StaffInfo>(model, UrlPathInfo.Instance.DcbLoginUrl);

           

            if (result != null && result.Staff != null && !string.IsNullOrWhiteSpace(result.Staff.Name)) { 

                // Replacing instead of appending keeps one session per jqbh, so a second login on
                // the same terminal switches the staff member bound to it.
                _dcbStaffs.RemoveAll(it => it.DcbSerial == jqbh);
                _dcbStaffs.Add(new DcbStaff { DcbSerial = jqbh, StuffId = result.Staff.Id, StuffName = result.Staff.Name, WorkerNum = result.Staff.WorkerNum });

                WriteOperationLog(result.Staff.Id, "dl", string.Format("员工 {0}，工号 {1}，机器编号 {2} 登录成功.", result.Staff.Name,
                    result.Staff.WorkerNum, jqbh));

                listR.Add("1 " + result.Staff.Name + "!");
            
            }
            else
            {
                listR.Add("登陆失败！\r\n用户名或密码错误！");
            }
        }

        /// <summary>
        /// Expects the seat code, the diner count and a worker number in strT2. The session check
        /// runs before the paid-user check here, which is the reverse of Login.
        /// </summary>
        public void OpenSeat(string[] strT2, List<string> listT, List<string> listR)
        {
            // Same header rule as Login: the terminal key is the second whitespace-separated token
            // of listT[0].
            var jqbh = listT[0].Split((string[])null, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
            var dcbStaff = _dcbStaffs.FirstOrDefault(it => it.DcbSerial == jqbh);
            if (dcbStaff == null)
            {
                listR.Add("管理员已重启了系统，\r\n请重新登录后操作");
                return;
            }

            if (!SystemValue.IsPayedUser) { listR.Add("0 免费用户禁用！"); return; }

            if (strT2.Length < 3)
            {
                listR.Add("开台失败！\r\n请填写完整数据后，\r\n重新发送！");
                return;
            }

            string errorInfo;
            // The permission is checked against the logged-in staff's worker number, while the
            // order request below sends the worker number typed in strT2[2].
            if (!EmployeeWithFeature("桌位开单", "zwkd", dcbStaff.WorkerNum, out errorInfo))
            {
                listR.Add(errorInfo);
                return;
            }

            // Leading zeros are dropped so that "007" and "7" address the same seat.
            var seatCode = strT2[0].TrimStart('0');
            var numberOfPeople = strT2[1].Trim();
            var workNum = strT2[2].Trim();

            // The diner count must parse as an integer, and only a positive value lets the seat be
            // opened.
            if (int.Parse(numberOfPeople) <= 0)
            {
                listR.Add("开台失败！\r\n就餐人数必须大于0");
                return;
            }

            var url = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/dcborder/createOrder");
            // mark is always sent empty when opening a seat.
            var param = string.Format("seat_code={0}&mark={1}&number={2}&worker_num={3}", seatCode, "", numberOfPeople, workNum);
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(url, param);
            // The reply's result field decides the outcome, and msg is echoed on failure. Both
            // outcomes are logged with type kd.
            if ((bool)result["result"] == true)
            {
                listR.Add("开台成功");
                RefreshMainPage();
                WriteOperationLog(dcbStaff.StuffId, "kd", string.Format("开台成功 员工 {0}，工号 {1}，机器编号 {2}.", dcbStaff.StuffName,
                    dcbStaff.WorkerNum, jqbh));
            }
            else
            {
                listR.Add(string.Format("开台失败：{0}", result["msg"]));
                WriteOperationLog(dcbStaff.StuffId, "kd", string.Format("开台失败 员工 {0}，工号 {1}，机器编号 {2}.", dcbStaff.StuffName,
                    dcbStaff.WorkerNum, jqbh));
            }
        }

        /// <summary>
        /// listT[0] is the header that holds jqbh, and item lines start at listT[2]. Each item line
        /// is split on whitespace: [1] is the goods id, [2] the quantity and [3] the remark code.
        /// Snack installations are routed to SanckOrderGoods, which is reached only when strT2 has
        /// at least seven tokens.
        /// </summary>
        public void OrderGoods(string[] strT2, List<string> listT, List<string> listR)
        {
            // Both the command tokens and the message lines must be present before the header is
            // read.
            if (strT2.Length == 0) { listR.Add("点餐异常\r\n输入点菜数据不完整！"); return; }
            if (listT.Count == 0) { listR.Add("点餐异常\r\n输入点菜数据不完整！"); return; }



            var jqbh = listT[0].Split((string[])null, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
            var dcbStaff = _dcbStaffs.FirstOrDefault(it => it.DcbSerial == jqbh);
            if (dcbStaff == null)
            {
                listR.Add("管理员已重启了系统，\r\n请重新登录后操作");
                return;
            }

            // The snack path returns here whether or not SanckOrderGoods ran, so the table-service
            // parsing below never sees snack input.
            if (SystemValue.IsSnackUser)
            {
                if (strT2.Length >= 7) { SanckOrderGoods(strT2, listT, listR); }
                else { listR.Add("数据输入不完整，请重新操作"); return; }
                return;
            }

            var seatCode = strT2[0].TrimStart('0');
            // Stays "0" unless a non-wpos line sets it. It is later parsed as the diner count, so
            // "0" leaves the count unchanged.
            var createTime = "0";
            // The index into this array comes from an item token. Values above 2, or tokens that
            // fail to parse (TryParse leaves 0), select ji_qi.
            var arySource = new string[] { "ji_qi", "jiao_qi", "yi_shang" };//来源
            var list = new List<Tuple<string, decimal, string, string>>();
            for (var i = 2; i < listT.Count; i++)
            {
                var aryData = listT[i].Split((string[])null, StringSplitOptions.RemoveEmptyEntries);
                // Lines with fewer than four tokens, or with a non-numeric quantity, are skipped
                // silently instead of failing the order.
                if (aryData.Length < 4) { continue; }
                decimal goodsCount;
                if (!decimal.TryParse(aryData[2].Trim(), out goodsCount)) { continue; }


              
                // A colon in the last token marks the wpos line layout. In that layout the source
                // code is the second-to-last token and no diner count is read.
                if (aryData[aryData.Length - 1].Contains(":"))//适配wpos(时间倒数第一个)
                {
                   
                        var remarkStr = string.Empty;
                        // A remark is read only when the line has at least six tokens in this
                        // layout (seven in the other one). Otherwise remarkStr stays empty and
                        // becomes [].
                        if (aryData.Length >= 2 + 4)
                        {
                            var temp = aryData[2 + 1].Trim();
                            // An all-digit remark whose length is a multiple of three is split
                            // into three-digit codes with leading zeros removed; for example,
                            // "001012" gives "1","12". Any other text is kept as a single quoted
                            // string; for example, "abc" gives "abc".
                            if (Regex.IsMatch(temp, "^\\d*$") && temp.Length >= 3 && temp.Length % 3 == 0)
                            {
                                for (var r = 0; r < temp.Length; r += 3)
                                    remarkStr += "\"" + temp.Substring(r, 3).TrimStart('0') + "\",";
                            }
                            else { remarkStr = string.Format("\"{0}\"", temp); }
                        }
                        int s;
                        int.TryParse(aryData[aryData.Length - 2], out s);
                        if (s > 2) { s = 0; }
                        var source = arySource[s];
                        // The trailing comma is removed and brackets are added, giving a JSON
                        // array such as ["1","12"] or [].
                        remarkStr = string.Format("[{0}]", remarkStr.TrimEnd(','));
                        list.Add(new Tuple<string, decimal, string, string>(aryData[1].Trim(), goodsCount, remarkStr, source));

                   
                }
                else
                {
                    var remarkStr = string.Empty;
                    // Same remark rule as the wpos branch, but this layout needs at least seven
                    // tokens.
                    if (aryData.Length >= 2 + 5)
                    {
                        var temp = aryData[2 + 1].Trim();
                        if (Regex.IsMatch(temp, "^\\d*$") && temp.Length >= 3 && temp.Length % 3 == 0)
                        {
                            for (var r = 0; r < temp.Length; r += 3)
                                remarkStr += "\"" + temp.Substring(r, 3).TrimStart('0') + "\",";
                        }
                        else { remarkStr = string.Format("\"{0}\"", temp); }
                    }

                    // The source token is counted from the end. With 8 tokens it is aryData[4];
                    // with 7 tokens 7-3 is also 4; with 6 tokens it is aryData[3].
                    var sourceIndex = (aryData.Length == 8) ? 4 : 3;
                    int s;
                    int.TryParse(aryData[aryData.Length - sourceIndex], out s);
                    if (s > 2) { s = 0; }
                    var source = arySource[s];
                    remarkStr = string.Format("[{0}]", remarkStr.TrimEnd(','));
                    list.Add(new Tuple<string, decimal, string, string>(aryData[1].Trim(), goodsCount, remarkStr, source));
                    // Overwritten for every line, so the final token of the last non-wpos line
                    // becomes the diner count.
                    createTime = aryData[aryData.Length - 1];
                }

               
            }

            // With no valid item lines the method returns without adding any reply to listR.
            if (list.Count == 0) { return; }
            //操作人.
            var operateInfo = EmployeeService.GetEmployeeId(dcbStaff.WorkerNum, SystemValue.UserName);
            // The literal braces are passed in as arguments {0} and {1}, so the format string
            // needs no brace escaping. Each item object ends with a comma, which is trimmed once
            // the loop is done.
            var standard =
                "{0}\"seat_code\":\"{2}\",\"dcb_goods_id\":\"{3}\",\"dcb_number\":\"{4}\",\"remark\":{5},\"reminder_status\":\"{6}\",\"operate_remark\":\"{7}\",\"operate_staff_id\":\"{8}\",\"operate_user_id\":\"{9}\",\"operate_from\":\"dcb\"{1},";
            var builder = new StringBuilder();
            foreach (var item in list)
            {
                builder.Append(string.Format(standard, "{", "}", seatCode, item.Item1, item.Item2, item.Item3, item.Item4, "", operateInfo.Item1, operateInfo.Item2));
            }

            var mark = string.Empty;
            // An order-level mark is read only when strT2 has exactly three tokens, using the same
            // three-digit split as the item remarks. In every other case mark becomes [].
            if (strT2.Length == 3)//mark 以前是不存在的...wpos
            {
                var temp = strT2[1];
                if (Regex.IsMatch(temp, "^\\d*$") && temp.Length >= 3 && temp.Length % 3 == 0)
                {
                    for (var r = 0; r < temp.Length; r += 3)
                        mark += "\"" + temp.Substring(r, 3).TrimStart('0') + "\",";
                }
                else { mark = string.Format("\"{0}\"", strT2[1]); }
            }

      
            int peopleQuantity = 0;
            int.TryParse(createTime, out peopleQuantity);
            // A positive count triggers a separate diner-count update before the goods are added.
            // If that call fails, only its log entry is skipped; the order itself continues.
            if (peopleQuantity > 0)
            {
                var peopleParams = string.Format("seat_code={0}&number={1}", seatCode, peopleQuantity);
                var peoplePath = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/DcbSeat/modificationNumber");
                var peopleResult = HttpBaseHelper.Instance.GetRequestJObjectSync(peoplePath, peopleParams);

                string errMsg;
                if (SingleJsonConvertHelper.Instance.CheckJsonResult(peopleResult, out errMsg))
                {
                    WriteOperationLog(dcbStaff.StuffId, "xgjcrs", string.Format("修改就餐人数 员工 {0}，工号 {1}，机器编号 {2}，详情：{3}", dcbStaff.StuffName,
                        dcbStaff.WorkerNum, jqbh, string.Format("桌位{0} 修改就餐人数为{1}", seatCode, peopleQuantity)));
                }
            }

            mark = string.Format("[{0}]", mark.TrimEnd(','));
            // goods carries the JSON objects built above inside brackets, and worker_num is the
            // session's worker number, not a typed one.
            var param = string.Format("mark={0}&goods=[{1}]&worker_num={2}", mark, builder.ToString().TrimEnd(','), dcbStaff.WorkerNum);
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/dcborder/addGoods");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);
            string errorInfo;
            // CheckJsonResult supplies the error text that is shown after the failure heading.
            if (!SingleJsonConvertHelper.Instance.CheckJsonResult(result, out errorInfo))
            {
                listR.Add("点菜失败：\r\n" + errorInfo);
            }
            else
            {
                listR.Add("点菜成功。");
                // Printing is triggered before the seat refresh. The log stores the raw item JSON
                // built above.
                InvokePrinter();
                RefreshMainPage();
                WriteOperationLog(dcbStaff.StuffId, "kd", string.Format("点菜成功 员工 {0}，工号 {1}，机器编号 {2}，详情：{3}", dcbStaff.StuffName,
                   dcbStaff.WorkerNum, jqbh, builder.ToString()));
            }
        }

        /// <summary>
        /// strT2[0] is the paid amount and strT2[1] the serial. Every listT line after the header
        /// needs seven tokens: [2] is the goods id, [3] the quantity and [5] the person count. A
        /// single bad line rejects the whole order before any request is sent.
        /// </summary>
        private void SanckOrderGoods(string[] strT2, List<string> listT, List<string> listR)
        {

            double amount;

            if (strT2.Length == 0 || !double.TryParse(strT2[0], out amount))
            {
                listR.Add("实付金额错误！");
                return;
            }


            var builder = new StringBuilder();

            // The default of 1 survives only when there are no item lines. Each line's TryParse
            // overwrites it and sets 0 when [5] is not numeric, so the last line decides the
            // value.
            var persons = 1;

            for (var i = 1; i < listT.Count; i++)
            {
                var aryData = listT[i].Split((string[])null, StringSplitOptions.RemoveEmptyEntries);
                if (aryData.Length < 7)
                {
                    listR.Add("菜品数据格式错误！");
                    return;
                }
                var id = aryData[2];
                decimal goodsCount;
                if (!decimal.TryParse(aryData[3].Trim(), out goodsCount))
                {
                    listR.Add("菜品数量错误！");
                    return;
                }

                int.TryParse(aryData[5], out persons);

                builder.Append(
                    string.Format("{0}\"dcb_goods_id\":\"{2}\",\"dcb_number\":\"{3}\"{1},", "{", "}", id, goodsCount));
            }

            // OrderGoods calls this only when strT2 has seven or more tokens, so strT2[1] is
            // present on that path.
            var serial = strT2[1];

            var param = string.Format("serial={0}&cash={1}&persons={2}&goods=[{3}]", serial, amount, persons, builder.ToString().TrimEnd(','));
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "/dcb/KC/kc");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);
            string errorInfo;
            if (!SingleJsonConvertHelper.Instance.CheckJsonResult(result, out errorInfo))
            {
                listR.Add("点菜失败：\r\n" + errorInfo);
            }
            else
            {
                listR.Add("点菜成功。");
                // Unlike table ordering, success here only triggers printing: there is no seat
                // refresh and no operation log.
                InvokePrinter();
            }

        }

        /// <summary>
        /// Needs no login session or permission. Each line after listT[0] must have at least three
        /// tokens; [1] (goods id) and [2] (quantity) are copied as given.
        /// </summary>
        public void AddGoods(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length < 1) { listR.Add("输入加菜数据不完整。"); return; }

            var builder = new StringBuilder();

            var seatCode = strT2[0].TrimStart('0');
            for (var i = 1; i < listT.Count; i++)
            {
                var aryData = listT[i].Split((string[])null, StringSplitOptions.RemoveEmptyEntries);
                builder.Append(string.Format("{3}\"seat_code\":\"{0}\",\"dcb_goods_id\":\"{1}\",\"dcb_number\":\"{2}\"{4},",
                    seatCode, aryData[1].Trim(), aryData[2].Trim(), "{", "}"));
            }
            var param = string.Format("goods=[{0}]", builder.ToString().TrimEnd(','));
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/dcborder/addGoods");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);
            string errorInfo;
            if (!SingleJsonConvertHelper.Instance.CheckJsonResult(result, out errorInfo))
            {
                listR.Add("加菜失败：\r\n" + errorInfo);
            }
            else
            {
                // The reply counts every line after the header as one added kind; for example,
                // four listT lines report 3.
                listR.Add(seatCode + "号桌加菜成功\r\n本次加菜：" + (listT.Count - 1).ToString() + "种");
                RefreshMainPage();
                InvokePrinter();
            }
        }

        /// <summary>
        /// strT2 carries the seat code, the goods id and the quantity. An optional reason id may
        /// follow as the last token when more than three tokens are sent.
        /// </summary>
        public void ReturnedGoods(string[] strT2, List<string> listT, List<string> listR)
        {
            var jqbh = listT[0].Split((string[])null, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
            var dcbStaff = _dcbStaffs.FirstOrDefault(it => it.DcbSerial == jqbh);
            if (dcbStaff == null)
            {
                listR.Add("管理员已重启了系统，\r\n请重新登录后操作！");
                return;
            }

            string errorInfo;
            // The permission check runs before the token count is checked, so a user without
            // permission gets the permission message even for incomplete input.
            if (!EmployeeWithFeature("退菜", "tc", dcbStaff.WorkerNum, out errorInfo))
            {
                listR.Add(errorInfo);
                return;
            }

            if (strT2.Length < 3)
            {
                listR.Add(string.Format("退菜失败{0}{1}", Environment.NewLine, "输入退菜数据不完整"));
                return;
            }

            // The quantity must be positive. It is sent as the original trimmed text, not as the
            // parsed decimal.
            var returnGoodsCount = decimal.Parse(strT2[2].Trim());
            if (returnGoodsCount <= 0)
            {
                listR.Add(returnGoodsCount + "  退菜失败\r\n" + " 请输入正确的退菜数量");
                return;
            }

            var operateInfo = EmployeeService.GetEmployeeId(dcbStaff.WorkerNum, SystemValue.UserName);

            var seatCode = strT2[0].TrimStart('0');
            var goodsReason = "";
            //获取最后一项是否存在，最后一项应该是退菜理由

            var lastSrt = strT2.Length == 3 ? string.Empty : strT2[strT2.Length - 1];
            // With exactly three tokens there is no reason. Otherwise the last token is tried as
            // an integer reason id, and non-numeric text is ignored.
            if (!string.IsNullOrEmpty(lastSrt))
            {
                var reasonId = 0;
                if (int.TryParse(lastSrt, out reasonId))
                {
                    // Reasons of type 1 are looked up by id, and only the first match's text is
                    // used. No match leaves the reason empty.
                    var reasons = GoodsDataService.GetReasonByTypeId(1, reasonId);

                    if (reasons != null && reasons.Any()) { goodsReason = reasons.FirstOrDefault().Reason; }
                }
            }


            // The reason text fills both remark and operate_remark, because argument {5} appears
            // twice. The request carries a one-element JSON array.
            var model =
         string.Format(
             "[{0}\"seat_code\":\"{2}\",\"dcb_goods_id\":\"{3}\",\"dcb_number\":\"{4}\",\"remark\":\"{5}\",\"operate_from\":\"dcb\",\"operate_remark\":\"{5}\",\"operate_staff_id\":\"{6}\",\"operate_user_id\":\"{7}\"{1}]", "{", "}",
             seatCode, strT2[1].Trim(), strT2[2].Trim(), goodsReason, operateInfo.Item1, operateInfo.Item2);
            var param = string.Format("goods={0}&worker_num={1}", model, dcbStaff.WorkerNum);
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/dcborder/cancelGoods");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);
            if (!SingleJsonConvertHelper.Instance.CheckJsonResult(result, out errorInfo))
            {
                listR.Add(string.Format("退菜失败：{0}", errorInfo));
            }
            else
            {
                listR.Add("退菜成功.");
                RefreshMainPage();
                InvokePrinter();
                WriteOperationLog(dcbStaff.StuffId, "tc", string.Format("退菜 员工 {0}，工号 {1}，机器编号 {2}，详情：{3}", dcbStaff.StuffName,
                    dcbStaff.WorkerNum, jqbh, model));
            }
        }


        /// <summary>
        /// strT2[0] is the source seat and strT2[1] the target seat. Both are stripped of leading
        /// zeros for the request and the log.
        /// </summary>
        public void ChangeSeat(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length < 2) { listR.Add("换台失败！\r\n请填写完整数据后，\r\n重新发送！"); return; }
            var jqbh = listT[0].Split((string[])null, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
            var dcbStaff = _dcbStaffs.FirstOrDefault(it => it.DcbSerial == jqbh);
            if (dcbStaff == null)
            {
                listR.Add("管理员已重启了系统，\r\n请重新登录后操作！");
                return;
            }

            string errorInfo;
            if (!EmployeeWithFeature("换桌", "hz", dcbStaff.WorkerNum, out errorInfo))
            {
                listR.Add(errorInfo);
                return;
            }

            var sourceSerial = strT2[0].TrimStart('0');
            // The operator is identified here by the session's StuffId, not by a worker number.
            var param = string.Format("from_seat_code={0}&to_seat_code={1}&staff_id={2}", sourceSerial, strT2[1].TrimStart('0'), dcbStaff.StuffId);
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/DcbSeat/switchSeat ");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);
            if ((bool)(result["result"]) == true)
            {
                // The reply shows the target as typed, trimmed but with its leading zeros kept;
                // for example, 3-005.
                listR.Add(sourceSerial + "-" + strT2[1].Trim() + "换桌成功。");
                RefreshMainPage();
                WriteOperationLog(dcbStaff.StuffId, "ht", string.Format("换桌成功 员工 {0}，工号 {1}，机器编号 {2}，详情：{3}", dcbStaff.StuffName,
                    dcbStaff.WorkerNum, jqbh, string.Format("从{0}换桌到{1}", sourceSerial, strT2[1].TrimStart('0'))));
            }
            else
            {
                listR.Add("换座失败：\r\n" + result["msg"]);
            }


        }

        /// <summary>
        /// Merges two or more seats listed in strT2 into one, after a session and a permission
        /// check.
        /// </summary>
        public void combineSeat(string[] strT2, List<string> listT, List<string> listR)
        {
            var jqbh = listT[0].Split((string[])null, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
            var dcbStaff = _dcbStaffs.FirstOrDefault(it => it.DcbSerial == jqbh);
            if (dcbStaff == null)
            {
                listR.Add("管理员已重启了系统，\r\n请重新登录后操作！");
                return;
            }

            string errorInfo;
            if (!EmployeeWithFeature("桌位并台", "zwbt", dcbStaff.WorkerNum, out errorInfo))
            {
                listR.Add(errorInfo);
                return;
            }

            // Duplicates are removed before counting, so sending the same seat twice fails the
            // two-seat minimum. Codes keep their leading zeros here.
            var seats = strT2.Distinct(s => s).ToList();
            if (seats.Count < 2) { listR.Add("并台失败！\r\n请填写正确桌号，\r\n重新发送！"); return; }
            // The seats are joined as a comma list; for example, 1,2,5.
            var param = string.Format("seats_code={0}", string.Join(",", seats).TrimEnd(','));
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/DcbSeat/combineSeat");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);
            if ((bool)result["result"] == true)
            {
                // The reply names only the first two tokens as sent, even when more seats were
                // merged.
                listR.Add(strT2[0] + "+" + strT2[1] + "并台成功！");
                RefreshMainPage();

                WriteOperationLog(dcbStaff.StuffId, "bt", string.Format("并台成功 员工 {0}，工号 {1}，机器编号 {2}，详情：{3}", dcbStaff.StuffName,
                    dcbStaff.WorkerNum, jqbh, string.Format("并台桌位有：{0}", string.Join(",", seats).TrimEnd(','))));
            }
            else
            {
                listR.Add("并台失败：\r\n" + result["msg"]);
            }
        }

        /// <summary>
        /// Makes no server call. With two or more tokens it echoes listT[0], then a 0 status and
        /// strT2[1].
        /// </summary>
        public void ChangePassword(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length < 2) { listR.Add(listT[0] + "\r\n0 修改密码失败！\r\n请填写完整数据后，\r\n重新发送！"); }
            else { listR.Add(listT[0] + "\r\n0 " + strT2[1]); }
        }

        /// <summary>
        /// Makes no server call, but strT2 must hold at least one token to form the reply.
        /// </summary>
        public void QueryReservation(string[] strT2, List<string> listT, List<string> listR)
        {
            listR.Add(listT[0] + "\r\n" + strT2[0] + "台预订情况，请到前台确认！");
        }

        /// <summary>
        /// No session or permission check. strT2[0] is the seat code (leading zeros kept), strT2[1]
        /// the number and strT2[2] the worker number.
        /// </summary>
        public void ModifyHeader(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length < 3) { listR.Add("参数错误，修改台头失败！"); return; }
            var param = string.Format("number={0}&seat_code={1}&worker_num={2}", strT2[1], strT2[0], strT2[2]);
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/DcbSeat/editOrder");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);
            if ((bool)(result["result"]) == true)
            {
                listR.Add(strT2[0] + "+" + strT2[1] + "改台头成功！");
                RefreshMainPage();
            }
            else
            {
                listR.Add("改台头失败：\r\n" + result["msg"]);
            }
        }

        public void GTMethod(string[] strT2, List<string> listT, List<string> listR)
        {
            listR.Add(listT[0] + "\r\n此功能暂未开放！");
        }

        /// <summary>
        /// On success, data.no from the reply names the seat in the spoken announcement.
        /// </summary>
        public void UrgeSeat(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length < 1) { listR.Add("输入整桌催菜数据不完整！"); return; }

            var param = string.Format("seat_code={0}", strT2[0].TrimStart('0'));
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/dcborder/hurryOrderDish");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);
            if ((bool)(result["result"]) == true)
            {
                listR.Add(strT2[0] + "催菜成功！\r\n已经通知厨房！");
                PlayVoice(result["data"]["no"] + "台请求整桌催菜！");
            }
            else
            {
                listR.Add("催菜失败：\r\n" + result["msg"]);
            }
        }

        public void UrgeGoodsByCategory(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length < 2) { listR.Add("输入菜类催菜数据不完整！"); return; }

            // The category id must parse as an integer. cate and no are read from the top level of
            // the reply here, unlike UrgeGoodsById, which reads them under data.
            var cateId = int.Parse(strT2[1].Trim());
            var param = string.Format("dcb_goods_category_id={0}&seat_code={1}", cateId, strT2[0].TrimStart('0'));
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/dcborder/hurryCateDish");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);
            if ((bool)(result["result"]) == true)
            {
                var cate = result["cate"];
                var no = result["no"];
                listR.Add(strT2[0] + "催菜成功！\r\n已经通知厨房！");
                PlayVoice(no + "台请求催菜，菜类名称" + cate + "！");
            }
            else
            {
                listR.Add("催菜失败：\r\n" + result["msg"]);
            }
        }

        public void UrgeGoodsById(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length < 2) { listR.Add("输入菜品催菜数据不完整！"); return; }

            // The goods id must parse as an integer. name and no come from data and appear in both
            // the reply and the voice text.
            var goodsId = int.Parse(strT2[1].Trim());
            var param = string.Format("seat_code={0}&dcb_goods_id={1}", strT2[0].TrimStart('0'), goodsId);
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/dcborder/hurryGoodDish");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);
            if ((bool)(result["result"]) == true)
            {
                var name = result["data"]["name"];
                var no = result["data"]["no"];
                listR.Add(strT2[0] + "桌的" + name + "催菜成功！\r\n已经通知厨房！");
                PlayVoice(no + "桌请求催菜，菜品名称" + name + "！");
            }
            else
            {
                listR.Add("催菜失败：\r\n" + result["msg"]);
            }
        }

        /// <summary>
        /// Builds a bill summary for one seat: item count, subtotal and one line per goods name.
        /// </summary>
        public void QueryBill(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length < 1) { listR.Add("输入桌号不正确！"); return; }
            var param = string.Format("seat_code={0}", strT2[0].TrimStart('0'));
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/dcborder/orderView");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);

            if ((bool)(result["result"]) == false)
            {
                listR.Add("查询账单失败：\r\n" + result["msg"]);
                return;
            }
            var builder = new StringBuilder();
            // data.goods is serialised and parsed again into a JArray. Each element contributes
            // its name on its own line.
            var goods = (JArray)JsonConvert.DeserializeObject(result["data"]["goods"].ToString());
            foreach (var item in goods)
            {
                builder.AppendLine(item["name"].Value<string>());
            }
            var totalCount = result["data"]["goods_total"];
            var totalPrice = result["data"]["total_price"];

            // total_price is cast to decimal and shown with two decimals; for example, 12.5
            // becomes 12.50. The goods names follow the totals.
            listR.Add(
                strT2[0] + "桌账单：\r\n" +
                "总计" + totalCount + "道菜 \r\n" +
                "小计：" + ((decimal)totalPrice).ToString("0.00") + "元\r\n" +
                builder);
        }

        /// <summary>
        /// Needs no tokens. Each element of data.seats is a plain value and is written on its own
        /// line.
        /// </summary>
        public void SummaryEmptySeats(string[] strT2, List<string> listT, List<string> listR)
        {
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/DcbSeat/getEmptySeat");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path);

            if ((bool)(result["result"]) == false)
            {
                listR.Add("查询失败：\r\n" + result["msg"]);
                return;
            }
            var builder = new StringBuilder();
            var seats = (JArray)JsonConvert.DeserializeObject(result["data"]["seats"].ToString());
            foreach (var item in seats)
            {
                builder.AppendLine(item.Value<string>());
            }

            listR.Add(builder.ToString());
        }

        /// <summary>
        /// strT2[0] must be an integer room id. The reply lists each seat's code, separated by
        /// spaces.
        /// </summary>
        public void QueryEmptySeatByType(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length == 0) { listR.Add("请输入房间号！"); return; }
            var type = int.Parse(strT2[0]);
            var param = string.Format("dcb_room_id={0}", type);
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/DcbSeat/getRoomEmptySeat");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);

            if ((bool)(result["result"]) == false)
            {
                listR.Add("查询失败：\r\n" + result["msg"]);
                return;
            }
            var builder = new StringBuilder();
            var seats = (JArray)JsonConvert.DeserializeObject(result["data"].ToString());
            foreach (var item in seats)
            {
                builder.Append(item["code"].Value<string>() + " ");
            }

            listR.Add(builder.ToString());
        }

        /// <summary>
        /// Reads data.active, data.no and data.maximum from the seat view and shows each on its own
        /// line.
        /// </summary>
        public void QuerySeatStatus(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length == 0) { listR.Add("请输入桌位号！"); return; }

            var seatCode = strT2[0].TrimStart('0');
            var result = GetSeatInfo(seatCode);

            if ((bool)(result["result"]) == false)
            {
                listR.Add("查询失败：\r\n" + result["msg"]);
                return;
            }

            var builder = new StringBuilder();

            builder.AppendLine(seatCode + "号餐台状态：" + result["data"]["active"]);
            builder.AppendLine("座位名称：" + result["data"]["no"]);
            builder.AppendLine("最大座人数：" + result["data"]["maximum"]);

            listR.Add(builder.ToString());
        }

        /// <summary>
        /// Returns the raw JObject without checking result, so the caller must inspect result
        /// itself, as QuerySeatStatus does.
        /// </summary>
        private JObject GetSeatInfo(string seatCode)
        {
            var param = string.Format("seat_code={0}", seatCode);
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/DcbSeat/getSeatView");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);

            return result;
        }

        public void ReservationSummary(string[] strT2, List<string> listT, List<string> listR)
        {
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/DcbSeat/getReservation");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path);

            if ((bool)(result["result"]) == false)
            {
                listR.Add("预订汇总查询失败：\r\n" + result["msg"]);
                return;
            }

            var seats = (JArray)JsonConvert.DeserializeObject(result["data"].ToString());
            // An empty array is detected by its serialised text "[]".
            if (seats.ToString() == "[]") { listR.Add("无预订信息"); return; }

            var builder = new StringBuilder();
            foreach (var item in seats)
            {
                // Each entry must carry CReservation.name and CSeat.no.
                builder.AppendLine(string.Format("{0} {1}号桌", item["CReservation"]["name"], item["CSeat"]["no"]));
            }

            listR.Add(builder.ToString());
        }

        public void GQLBMethod(string[] strT2, List<string> listT, List<string> listR)
        {
            listR.Add("此功能不可用！");
        }

        public void QueryReservationBySeatNum(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length == 0) { listR.Add("请输入正确的台号"); return; }

            var seatCode = strT2[0].TrimStart('0');
            var param = string.Format("seat_code={0}", seatCode);
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/DcbSeat/getSeatReservation");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);

            if ((bool)(result["result"]) == false)
            {
                listR.Add("查询失败：\r\n" + result["msg"]);
                return;
            }

            // An empty data array means the seat has no reservation. Otherwise data is expected to
            // hold a CReservation array, and each entry becomes a block of name, mobile and time.
            if (result["data"].ToString() == "[]") { listR.Add(strT2[0] + "号餐台没有被预订！"); return; }

            var rev = (JArray)JsonConvert.DeserializeObject(result["data"]["CReservation"].ToString());
            var builder = new StringBuilder();
            foreach (var item in rev)
            {
                builder.AppendLine(string.Format("预订人姓名{0}\r\n预订人号码{1}\r\n预订的时间{2}",
                    item["name"], item["mobile"], item["ontime"]));
            }

            listR.Add(strT2[0] + "餐台预订情况：\r\n" + builder);
        }

        public void ZSCPMethod(string[] strT2, List<string> listT, List<string> listR)
        {
            listR.Add("此功能不可用！");
        }

        /// <summary>
        /// The DCBCheckoutOrder setting chooses between two paths. One settles the bill on the
        /// server and needs a session and a permission. The other only prints a pre-checkout bill
        /// and has no session check.
        /// </summary>
        public void RequestCheckout(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length < 1) { listR.Add(listT[0] + "\r\n请输入正确的台号！"); return; }
            var seatCode = strT2[0].TrimStart('0');

            if (ConfigManager.Instance.Config.HardwarePort.DCBCheckoutOrder)
            {
                var jqbh = listT[0].Split((string[])null, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
                var dcbStaff = _dcbStaffs.FirstOrDefault(it => it.DcbSerial == jqbh);
                if (dcbStaff == null)
                {
                    listR.Add("管理员已在后台重启了点菜宝服务\r\n请重新登录后操作");
                    return;
                }

                string errorInfo;
                if (!EmployeeWithFeature("结账收银", "jzsy", dcbStaff.WorkerNum, out errorInfo))
                {
                    listR.Add(errorInfo);
                    return;
                }

                var param = string.Format("seat_code={0}", seatCode);
                var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/dcborder/checkout");
                var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);
                if ((bool)(result["result"]) == false)
                {
                    listR.Add("结账失败：\r\n" + result["msg"]);
                    return;
                }

                // Four reply lines are added. finalPrice, earnest and changePrice are shown as the
                // server sends them.
                listR.Add(seatCode + "号桌结账成功.\r\n");
                listR.Add("应收：" + result["data"]["finalPrice"] + "\r\n");
                listR.Add("订金：" + result["data"]["earnest"] + "\r\n");
                listR.Add("找零：" + result["data"]["changePrice"] + "\r\n");
                RefreshMainPage();
                InvokePrinter();

                // The log joins every line currently in listR, so it records the whole checkout
                // reply.
                WriteOperationLog(dcbStaff.StuffId, "jz", string.Format("结账成功 员工 {0}，工号 {1}，机器编号 {2}，详情：{3}", dcbStaff.StuffName,
                    dcbStaff.WorkerNum, jqbh, string.Format("结账详情：{0}", string.Join(",", listR).TrimEnd(','))));
            }
            else
            {
                // action=pre asks orderPrint for a pre-checkout bill. DXFDMethod uses
                // action=detailed on the same path.
                var param = string.Format("seat_code={0}&action=pre", seatCode);
                var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/dcborder/orderPrint");
                var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);
                if ((bool)(result["result"]) == false)
                {
                    listR.Add("打印失败：\r\n" + result["msg"]);
                    return;
                }
                InvokePrinter();
                listR.Add(seatCode + "桌消费单已打印到前台打印机！");
            }
        }

        /// <summary>
        /// Only checks that a seat code was sent. When one is present it adds no reply.
        /// </summary>
        public void PrintBill(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length < 1) { listR.Add(listT[0] + "\r\n请输入正确的台号！"); return; }

        }

        /// <summary>
        /// Prints a detailed bill through orderPrint with action=detailed. The missing-seat reply
        /// points users to the request-checkout command instead.
        /// </summary>
        public void DXFDMethod(string[] strT2, List<string> listT, List<string> listR)
        {
            if (strT2.Length < 1) { listR.Add(listT[0] + "\r\n此功能不正常，请使用请求结账功能打印！"); return; }

            var seatCode = strT2[0].TrimStart('0');
            var param = string.Format("seat_code={0}&action=detailed", seatCode);
            var path = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/dcborder/orderPrint");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(path, param);
            if ((bool)(result["result"]) == false)
            {
                listR.Add("打印失败：\r\n" + result["msg"]);
                return;
            }
            InvokePrinter();
            listR.Add(seatCode + "台消费单已打印到前台打印机！");
        }

        /// <summary>
        /// The only command that also receives strT1. It always answers that the function is
        /// unavailable.
        /// </summary>
        public void SendSMS(string[] strT1, string[] strT2, List<string> listT, List<string> listR)
        {
            listR.Add("此功能不可用！");
        }

        private void RefreshMainPage()
        {
            // Subscribers of RefreshSeatEvent receive true. Every command that changes seats or
            // orders calls this after success.
            _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);

        }

        private void InvokePrinter()
        {

            // Subscribers of InvokePrintEvent receive true. Printing itself happens in whatever
            // handles that event.
            _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
        }

        private static void PlayVoice(string voiceText)
        {

            // Speaks only when the OrderSuccess voice setting is on. All three urge commands
            // announce through this.
            if (ConfigManager.Instance.GetVoiceSetting(AutoVoiceEnum.OrderSuccess))
            {
                SpeechHandle.Speek(voiceText);
            }
        }



        public void ShutDownSystem()
        {
            // Publishes a CloseSystemEvent message whose data is shutdownnoconfirm.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                   new WpfClientMessageEventArg("CloseSystemEvent")
                   {
                       MessageData = "shutdownnoconfirm"
                   });
        }


        /// <summary>
        /// 检查权限
        /// </summary>
        private bool EmployeeWithFeature(string featureName, string featureAlias, string workerNum, out string errorInfo)
        {
            // Worker number 000 passes every feature without a lookup. Otherwise the service
            // status decides: Yes passes, No reports that the feature is not enabled, and any
            // other value reports that the query failed. An empty worker number always fails.
            if (!string.IsNullOrEmpty(workerNum))
            {
                if (workerNum == "000") { errorInfo = ""; return true; }

                var checkSttus = EmployeeService.GetEmployeeFeatureStatus(workerNum, featureAlias);
                if (checkSttus == (int)EmployeeFeatureStatusEnum.Yes) { errorInfo = ""; return true; }
                if (checkSttus == (int)EmployeeFeatureStatusEnum.No) { errorInfo = string.Format("{0} 权限未开启", featureName); return false; }
                errorInfo = string.Format("{0} 权限查询失败", featureName); return false;
            }
            errorInfo = "工号不能为空";
            return false;
        }


        private void WriteOperationLog(int operatorId, string operType, string content)
        {
            // Every entry has OrderId 0, AuthorizerId 0 and source dcb. operType is a short code:
            // dl, zx, kd, xgjcrs, tc, ht, bt or jz, as passed by the commands above.
            OperationLogService.Add(new OperationlogModel
            {
                OperatorId = operatorId,
                OrderId = 0,
                Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                ComeFrom = "dcb",
                Type = operType,
                Content = content,
                AuthorizerId = 0
            });
        }


    }

}
