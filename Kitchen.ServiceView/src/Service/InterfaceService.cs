/*
 * Wraps the kitchen terminal's HTTP calls to a server. Each method builds a URL from a server IP
 * and an endpoint name through PublicHande.LinkAddress, posts a form-encoded body, and parses the
 * JSON reply into a Root<T> envelope whose result flag decides the outcome. The sync methods
 * unwrap the reply's entries and write them into a local cache through the shared static
 * InsertTable. They return 0 when there is no reply or the server reports failure, -1 when the
 * cache write returns less than 1, and 1 otherwise. The remaining methods send edits or fetch
 * data, and return either a status number or the parsed reply for the caller to inspect.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Timers;

using Kitchen.Model.Table;
using Kitchen.Win.UIHande;
using Kitchen.ServiceView.InsertData;

namespace Kitchen.ServiceView.Service
{
    public class InterfaceService
    {
        /// <summary>
        /// Static, so every InterfaceService instance reads and writes the same local cache;
        /// ClearData on any instance empties it for all.
        /// </summary>
        public static InsertTable it = new InsertTable();

        /// <summary>
        /// 清空本地缓存
        /// </summary>
        public void ClearData()
        {
            it.ClearData();
        }


        #region 接口

        #region 同步
        /// <summary>
        /// 1.	终端注册
        /// </summary>
        /// <param name="_Device_sid">终端身份id</param>
        /// <returns>小于1,终端只保存信息，1则进入餐饮首页，3则进入生鲜首页,-1服务器没有设置行业信息</returns>
        public int Register(string _IP, string _Address, string _Device_sid)
        {
            // Stays empty if the host reports no IPv4 address, and is then posted as an empty ip
            // field.
            string _ip = string.Empty;
            //获取本机Ip
            System.Net.IPAddress[] addressList = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList;
            foreach (var ip in addressList)
            {
                // Matches IPv4 addresses only; the loop does not break, so when several exist the
                // last one in the list is the one sent.
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    _ip = ip.ToString();
                }
            }


            // The port is the one SocketServer listens on, and soft_type=2 is sent here and again by GetScanningData.
            var _postString = string.Format("device_sid={0}&ip={1}&port={2}&soft_type=2", _Device_sid, _ip, Kitchen.Sockets.SocketServer.Port);

            // A null reply is taken as no response and returns 0, the same value as a server-side
            // failure.
            string HttpRes = PublicHande.HttpPost(PublicHande.LinkAddress(_IP, _Address), _postString);
            if (HttpRes == null)//单据内容为空
                return 0;
            // The clock is set from the server time whenever data is present, before the result
            // flag is checked, so a rejected registration can still update the local time.
            Root<MReg> model = PublicHande.JsonDeserialize<Root<MReg>>(HttpRes);
            //更新本机时间
            if (model.data != null)
                UpdateSystemTime.SetLocalTimeByStr(PublicHande.StampToDateTime(model.data.time).ToString());
            if (model.result)
            {
                // Maps the server's industry id to a start screen. For example, "1" returns 1 and
                // "16" returns 3. Any other id, such as "5", returns -1.
                switch (model.data.industryId)
                {
                    case "1":
                        return 1;
                    case "16":
                        return 3;
                    default:
                        return -1;
                }
            }
            return 0;

        }


        /// <summary>
        /// 2.同步房间类型接口
        /// </summary>
        public int InitialTableType(string _IP, string _Address)
        {

            // The body is empty; the endpoint named by _Address alone decides what the server
            // returns.
            var _postString = string.Format("");

            string HttpRes = PublicHande.HttpPost(PublicHande.LinkAddress(_IP, _Address), _postString);

            if (HttpRes == null)//单据内容为空
                return 0;
            Root<List<Data<MTableType>>> model = PublicHande.JsonDeserialize<Root<List<Data<MTableType>>>>(HttpRes);

            if (!model.result)
                return 0;

            List<MTableType> tableTypeList = new List<MTableType>();

            // Each entry wraps its room record in CRoom; only that inner object is kept for the
            // cache.
            foreach (Data<MTableType> d in model.data)
            {
                tableTypeList.Add(d.CRoom);
            }

            // A count below 1 from the cache write, including for an empty list, is reported as
            // -1. This keeps it distinct from a network or server failure.
            if (it.SetTableType(tableTypeList) < 1)
                return -1;

            return 1;
        }

        /// <summary>
        /// 3.同步餐位接口(增量)
        /// </summary>
        public int InitialTable(string _IP, string _Address)
        {
            var _postString = string.Format("");

            string HttpRes = PublicHande.HttpPost(PublicHande.LinkAddress(_IP, _Address), _postString);
            if (HttpRes == null)//单据内容为空
                return 0;
            // Same flow as InitialTableType, except that each entry's seat record is read from
            // CSeat.
            Root<List<Data<MTable>>> model = PublicHande.JsonDeserialize<Root<List<Data<MTable>>>>(HttpRes);

            if (!model.result)
                return 0;

            List<MTable> tableList = new List<MTable>();

            foreach (Data<MTable> d in model.data)
            {
                tableList.Add(d.CSeat);
            }

            if (it.SetTable(tableList) < 1)
                return -1;

            return 1;

        }



        /// <summary>
        /// 4.同步菜肴类型接口
        /// </summary>
        public int InitialDishesType(string _IP, string _Address)
        {
            var _postString = string.Format("");

            string HttpRes = PublicHande.HttpPost(PublicHande.LinkAddress(_IP, _Address), _postString);
            if (HttpRes == null)//单据内容为空
                return 0;
            // Same flow again, with each category record read from CGoodsCategory.
            Root<List<Data<MDishesType>>> model = PublicHande.JsonDeserialize<Root<List<Data<MDishesType>>>>(HttpRes);

            if (!model.result)
                return 0;

            List<MDishesType> dishesTypeList = new List<MDishesType>();

            foreach (Data<MDishesType> d in model.data)
            {
                dishesTypeList.Add(d.CGoodsCategory);
            }

            if (it.SetDishesType(dishesTypeList) < 1)
                return -1;

            return 1;

        }

        /// <summary>
        /// 5.同步单据接口
        /// </summary>
        public int InitiaOrder(string _IP, string _Address)
        {
            var _postString = string.Format("");

            string HttpRes = PublicHande.HttpPost(PublicHande.LinkAddress(_IP, _Address), _postString);
            if (HttpRes == null)//单据内容为空
                return 0;
            // Orders arrive as a flat list with no Data wrapper, so model.data goes straight to
            // the cache.
            Root<List<MOrder>> model = PublicHande.JsonDeserialize<Root<List<MOrder>>>(HttpRes);

            if (!model.result)
                return 0;

            if (it.SetOrder(model.data) < 1)
                return -1;
            return 1;
        }

        /// <summary>
        /// 6.同步菜单接口
        /// </summary>
        public int InitiaOrderDishes(string _IP, string _Address)
        {
            var _postString = string.Format("");

            string HttpRes = PublicHande.HttpPost(PublicHande.LinkAddress(_IP, _Address), _postString);
            if (HttpRes == null)//单据内容为空
                return 0;
            // Order dishes are also a flat list and are passed to SetOrderDishes unchanged.
            Root<List<MOrderDishes>> model = PublicHande.JsonDeserialize<Root<List<MOrderDishes>>>(HttpRes);

            if (!model.result)
                return 0;

            if (it.SetOrderDishes(model.data) < 1)
                return -1;
            return 1;
        }


        /// <summary>
        /// 7.同步已传菜品(其他终端已传的菜品在本地标记为已传)
        /// </summary>
        public int UpdateHasCheckedDishes(string _IP)
        {
            // The endpoint name is fixed here instead of being passed in by the caller.
            string HttpRes = PublicHande.HttpPost(PublicHande.LinkAddress(_IP, "orderGoodsSearch"), "");
            if (HttpRes == null)//单据内容为空
                return 0;
            Root<List<MOrderDishes>> model = PublicHande.JsonDeserialize<Root<List<MOrderDishes>>>(HttpRes);

            if (!model.result)
                return 0;

            // Keeps only dishes whose COrderGood_is_chuancai is "1" and passes their ids to the
            // cache. Its return value is passed through as is, without the 1/-1 mapping that the
            // other sync methods use.
            return it.SetHasCheckedDishes(model.data.Where(s => s.COrderGood_is_chuancai == "1").Select(s => s.COrderGood_id).ToList());
        }
        #endregion

        #endregion

        /// <summary>
        /// 1-修改菜肴数量
        /// </summary>
        public int UpdateDishesMeasure(string _IP, string _Address, string _OD_ID, string _OD_DishesMeasure)
        {
            // The new amount is sent as the weight field, keyed by the order-dish id.
            var _postString = string.Format("c_order_goods_id={0}&weight={1}", _OD_ID, _OD_DishesMeasure);

            string HttpRes = PublicHande.HttpPost(PublicHande.LinkAddress(_IP, _Address), _postString);
            if (HttpRes == null)//单据内容为空
                return 0;
            // The reply is parsed and its result flag decides the return: 1 on success, 0 when
            // the server rejects the change.
            Root<object> model = PublicHande.JsonDeserialize<Root<object>>(HttpRes);
            return model.result ? 1 : 0;
        }

        /// <summary>
        /// 起菜-获取所有菜肴数据
        /// </summary>
        /// <param name="cancel">单位不起菜取消起菜状态</param>
        public Root<object> UpdateDishesSoldAll(string _IP, string _Address, string _OD_DishesID, string cancel)
        {
            // Returns the whole envelope so the caller can read result and data itself; null means
            // no reply was received.
            var _postString = string.Format("goods_id={0}&cancel={1}", _OD_DishesID, cancel);

            string HttpRes = PublicHande.HttpPost(PublicHande.LinkAddress(_IP, _Address), _postString);
            if (HttpRes == null)//单据内容为空
                return null;
            return PublicHande.JsonDeserialize<Root<object>>(HttpRes);
        }

        /// <summary>
        /// 估清菜单获取(动态数据)
        /// </summary>
        public ObservableCollection<MEstimateClear> GetAllDishesEC(string _IP, string _Address, string _Code_Name, string _DishesTypeID)
        {
            var _postString = string.Format("keyword={0}&categoryId={1}", _Code_Name, _DishesTypeID);

            string HttpRes = PublicHande.HttpPost(PublicHande.LinkAddress(_IP, _Address), _postString);
            if (HttpRes == null)//单据内容为空
                return null;
            // Returns the collection only when result is true. A missing reply and a rejected
            // request both yield null.
            Root<ObservableCollection<MEstimateClear>> model = PublicHande.JsonDeserialize<Root<ObservableCollection<MEstimateClear>>>(HttpRes);
            if (model.result)
            { return model.data; }
            return null;
        }


        /// <summary>
        /// 估清或描述
        /// </summary>
        public int UpdateDishesState(string _IP, string _Address, string _OD_ID, string _OD_DishesState, string _Type, string _OD_SpecsID, string _OD_DishesRemarks)
        {
            // The order-dish id goes out as word and the type as key; status, spec id and remark
            // follow.
            var _postString = string.Format("word={0}&key={1}&status={2}&kinds_id={3}&remark={4}", _OD_ID, _Type, _OD_DishesState, _OD_SpecsID, _OD_DishesRemarks);

            string HttpRes = PublicHande.HttpPost(PublicHande.LinkAddress(_IP, _Address), _postString);
            // Unlike UpdateDishesMeasure, no reply gives -1 here, separate from 0 for a server
            // rejection.
            if (HttpRes == null)//单据内容为空
                return -1;
            Root<object> model = PublicHande.JsonDeserialize<Root<object>>(HttpRes);

            if (model.result)
                return 1;

            return 0;
        }

        /// <summary>
        /// 4.1  获取餐饮扫描数据
        /// </summary>
        /// <param name="_device_sid">终端身份编码</param>
        /// <param name="_localhostIP">本机IP地址</param>
        public Root<List<string>> GetScanningData(string _IP, string _Address,string _device_sid,string _localhostIP)
        {

            try
            {
           

                // Unlike Register, no port is sent. The local IP comes from the caller instead of
                // being looked up.
                string _postString = string.Format("device_sid={0}&ip={1}&soft_type=2", _device_sid, _localhostIP);

                // Unlike the other calls, this one passes an extra false argument to HttpPost.
                string HttpRes = PublicHande.HttpPost(PublicHande.LinkAddress(_IP, _Address), _postString,false);
                if (HttpRes == null)//单据内容为空
                    return null;
                return PublicHande.JsonDeserialize<Root<List<string>>>(HttpRes);
               
            }
            catch (Exception ex)
            {
                // Any exception from posting or parsing is passed on to the caller.
                throw ex;
            }
        }


        /// <summary>
        /// 4.2  扫描点菜接口
        /// </summary>
        /// <param name="_cp_id">扫描点菜id</param>
        public Root<QRCodeReturn> GetQRCodeReturn(string _IP, string _Address, string _cp_id)
        {
            // The scan-order id is sent as CP_id. The parsed envelope is returned without checking
            // result, and null means no reply.
            var _postString = string.Format("CP_id={0}", _cp_id);

            string HttpRes = PublicHande.HttpPost(PublicHande.LinkAddress(_IP, _Address), _postString);
            if (HttpRes == null)//单据内容为空
                return null;

            return PublicHande.JsonDeserialize<Root<QRCodeReturn>>(HttpRes);
        }

    }
}
