/*
 * Wraps the Meida HTTP endpoints this client uses: dish categories, dish lists, dish mapping and
 * properties, batch dish upload, images, stock, orders, shop open state and opening hours. Most
 * methods follow one path: fill a string dictionary with request values, pass it with an API path
 * to MeidaUrlCreator.GetFinalUrl for a signed URL, send it through MeidaHttphelper, then
 * deserialize the JSON reply with Json.NET into a result model. Write calls count as successful
 * only when the reply's Data reads "OK", ignoring case. Shop-scoped calls take the store id from
 * MeidaConfigHelper.EPOI_ID. The private constructor means callers reach the methods through the
 * instance returned by getSingletonInstance, and the class holds no other state.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using WpfClient.Modules.MeiDa.Models;
using LorveZo.Tool;
using TraceManager = LorveZo.Tool.TraceManager;

namespace WpfClient.Modules.MeiDa.MeidaInterfaces
{
    /// <summary>
    /// 美大相关业务接口
    /// </summary>
    public class MeidaFuncs
    {
        /// <summary>
        /// Stays null until the first getSingletonInstance call creates the instance; after that
        /// the same object is returned for the life of the process.
        /// </summary>
        private static MeidaFuncs singletonMeidaFuncs = null;
        /// <summary>
        /// Private and static, so getSingletonInstance is the only code that locks on it.
        /// </summary>
        private static object lockObj = new object();//避免线程并发，导致Instance赋值为多个

        #region 菜品类别码查询
        /// <summary>
        /// Sends no request parameters of its own, so the URL carries only the common parameters
        /// and the signature added by GetFinalUrl. Returns the Data array as a list, or null when
        /// the reply or its Data is missing.
        /// </summary>
        public List<FoodCategory> QueryCatList()
        { 
            Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表
            //生成请求菜品分类Url
            string url = MeidaUrlCreator.GetFinalUrl("/dish/queryCatList", requestDic);
            //发送Http请求,接收Http返回数据
            string returnStr = MeidaHttphelper.GetHttpData(url, "GET");

            #region 类别数据返回
            // There is no try block here, so an exception from the HTTP call or from deserializing
            // is not caught in this method and reaches the caller.
            FoodCategorys foodCatsResult = JsonConvert.DeserializeObject<FoodCategorys>(returnStr);
            if (foodCatsResult != null && foodCatsResult.Data != null)
            {
                return foodCatsResult.Data.ToList();
            }
            else
                return null;
            #endregion
        }
        #endregion

        #region 修改菜品类别码
        /// <summary>
        /// oldCatName is added only when it is non-empty, so a call without it sends just catName
        /// and sequence. Sequence goes out as its decimal string, e.g. 3 becomes "3". Returns true
        /// only when the reply's Data reads "OK".
        /// </summary>
        public bool UpdateCat(UpdateCategory cat)
        {
            Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表
            if (!string.IsNullOrEmpty(cat.OldCatName))
            {
                requestDic.Add("oldCatName", cat.OldCatName);
            }
            requestDic.Add("catName", cat.CatName);
            requestDic.Add("sequence", cat.Sequence.ToString());

            //生成修改菜品分类Url
            string url = MeidaUrlCreator.GetFinalUrl("/dish/updateCat", requestDic);
            //发送Http请求,接收Http返回数据
            string returnStr = MeidaHttphelper.GetHttpData(url, "POST");

            #region 类别数据返回
            NormalResult result = JsonConvert.DeserializeObject<NormalResult>(returnStr);
            if (result != null && result.Data != null)
            {
                // Data is turned into text first and then compared ignoring case, so "ok" and "Ok"
                // also count as success.
                return (result.Data.ToString().Equals("OK", StringComparison.OrdinalIgnoreCase));
            }
            else
                return false;
            #endregion
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        private MeidaFuncs()
        {
        }

        /// <summary>
        /// 获取唯一实例
        /// </summary>
        /// <returns>获取结果</returns>
        public static MeidaFuncs getSingletonInstance()
        {
            // The null check and the creation both run inside the lock, so two threads entering
            // together cannot each construct an instance; every call takes the lock, even after
            // creation.
            lock (MeidaFuncs.lockObj)
            {
                if (MeidaFuncs.singletonMeidaFuncs == null)
                {
                    MeidaFuncs.singletonMeidaFuncs = new MeidaFuncs();
                }
                return MeidaFuncs.singletonMeidaFuncs;
            }
        }
        #endregion

        #region 根据门店编码查询门店菜品基本信息（菜品名称、菜品url）
        /// <summary>
        /// 根据门店编码查询门店菜品基本信息（菜品名称、菜品url）
        /// 返回菜品信息，没有数据返回null
        /// </summary>
        /// <returns></returns>
        public List<FoodBasicDatum> QueryBaseListByEPoiId(out string errorDesc)
        {
            // errorDesc is set on every path that returns: empty on success, otherwise a message
            // for display. Example: a reply with no Data but an ErrorMessage of Code 4 and Message
            // "X" yields errorDesc "X, 请关闭并重启。" and a null list.
            Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表
            requestDic.Add("ePoiId", MeidaConfigHelper.EPOI_ID); //请求参数：门店编号

            //生成获取门店下菜品基本信息Url
            string url = MeidaUrlCreator.GetFinalUrl("/dish/queryBaseListByEPoiId", requestDic);
            //发送Http请求,接收Http返回数据
            string returnStr = MeidaHttphelper.GetHttpData(url, "GET");


            #region 门店菜品数据返回
            // A reply that parses but has null Data is treated the same as a failed call.
            ShopFoodBasic shopFoods = JsonConvert.DeserializeObject<ShopFoodBasic>(returnStr);
            if (shopFoods != null && shopFoods.Data != null)
            {
                errorDesc = "";
                return shopFoods.Data.ToList();
            }
            else
            {
                // The same reply text is parsed a second time as ErrorMsg to read its error block;
                // only code 4 passes the server's message through, and every other case gets the
                // fixed text below.
                ErrorMsg errcode = JsonConvert.DeserializeObject<ErrorMsg>(returnStr);
                if (errcode != null && errcode.ErrorMessage != null && errcode.ErrorMessage.Code == 4)
                {
                    errorDesc = errcode.ErrorMessage.Message + ", 请关闭并重启。";
                }
                else
                {
                    errorDesc = "数据获取失败，请关闭并重启.";
                }
                return null;
            }
            #endregion
        }
        #endregion

        #region 根据进销存菜品名称映射菜品url
        /// <summary>
        /// 根据进销存菜品名称映射菜品url
        /// </summary>
        /// <param name="dishMappings">菜品- 图片 映射集</param>
        /// <param name="mapErr">正常返回空字符串，异常返回错误信息</param>
        /// <returns>映射成功true，失败false</returns>
        public bool DishMapping(DishMapping[] dishMappings, out string mapErr)
        {
            // The whole array is serialized into one dishMappings parameter, so all mappings go
            // out in a single request. If the reply or its Data is null, the ToString call below
            // throws inside the try and the catch turns that into false with the exception's
            // message.
            try
            {
                Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表
                requestDic.Add("ePoiId", MeidaConfigHelper.EPOI_ID); //请求参数：门店编号
                // JsonConvert serializes the array as a JSON array string, which GetFinalUrl then
                // treats like any other parameter value.
                requestDic.Add("dishMappings", JsonConvert.SerializeObject(dishMappings));

                //生成菜品图片映射Url
                string url = MeidaUrlCreator.GetFinalUrl("/dish/mapping", requestDic);
                //发送Http请求,接收Http返回数据
                string returnStr = MeidaHttphelper.GetHttpData(url, "POST");

                #region 菜品图片结果返回
                NormalResult result = JsonConvert.DeserializeObject<NormalResult>(returnStr);
                if (result.Data.ToString().Equals("OK", StringComparison.OrdinalIgnoreCase))
                {
                    mapErr = "";
                    return true;
                }
                else
                {
                    // On a non-OK reply, the Data text itself becomes the error message returned
                    // to the caller.
                    mapErr = result.Data.ToString();
                    return false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception, whether from the request, parsing or a null Data, ends here;
                // mapErr is always assigned before the method returns.
                mapErr = ex.Message;
                return false;
            }
        }
        #endregion

        #region 修改菜品属性
        /// <summary>
        /// 修改菜品属性
        /// </summary>
        public bool UpdateProperty(DishProperty[] dishProperties, out string modifyPropertyErr)
        {
            // The request carries only the dishProperty parameter and no ePoiId, unlike the other
            // dish calls.
            try
            {
                Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表
                requestDic.Add("dishProperty", JsonConvert.SerializeObject(dishProperties));

                //生成更新菜品属性Url
                string url = MeidaUrlCreator.GetFinalUrl("/dish/updateProperty", requestDic);
                //发送Http请求,接收Http返回数据
                string returnStr = MeidaHttphelper.GetHttpData(url, "POST");

                #region 更新菜品属性结果返回
                NormalResult result = JsonConvert.DeserializeObject<NormalResult>(returnStr);
                // A null reply or null Data throws here and is handled by the catch, which reports
                // the exception message.
                if (result.Data.ToString().Equals("OK", StringComparison.OrdinalIgnoreCase))
                {
                    modifyPropertyErr = "";
                    return true;
                }
                else
                {
                    // The reply is parsed again as ErrorMsg; code 4 passes the server's message
                    // through, and any other failure gets the generic "其它错误".
                    ErrorMsg errcode = JsonConvert.DeserializeObject<ErrorMsg>(returnStr);
                    if (errcode != null && errcode.ErrorMessage != null && errcode.ErrorMessage.Code == 4)
                    {
                        modifyPropertyErr = errcode.ErrorMessage.Message;
                    }
                    else
                    {
                        modifyPropertyErr = "其它错误";
                    }
                    return false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                modifyPropertyErr = ex.Message;
                return false;
            }
        }
        #endregion

        #region 根据门店编码分页查询门店菜品
        /// <summary>
        /// 根据门店编码分页查询门店菜品(每页数量10个，offset查询列表偏移量，传入0则查询全部数据, limit表示分页的大小，建议使用10)
        /// </summary>
        /// <param name="offset">默认0</param>
        /// <param name="limit">默认10</param>
        /// <returns></returns>
        public List<FoodDatum> QueryListByEPoiId(int offset, int limit)
        {
            // offset and limit are sent as given, with no range check here. There is no try block,
            // so an exception from the request or from parsing reaches the caller. Returns null
            // when the reply or its Data is missing.
            Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表
            requestDic.Add("ePoiId", MeidaConfigHelper.EPOI_ID); //请求参数：门店编号
            requestDic.Add("offset", offset.ToString());
            requestDic.Add("limit", limit.ToString());

            //生成根据门店编码分页查询门店菜品Url
            string url = MeidaUrlCreator.GetFinalUrl("/dish/queryListByEPoiId", requestDic);
            //发送Http请求,接收Http返回数据
            string returnStr = MeidaHttphelper.GetHttpData(url, "GET");


            #region 门店菜品数据返回
            ShopFoodDetail shopFoods = JsonConvert.DeserializeObject<ShopFoodDetail>(returnStr);
            if (shopFoods != null && shopFoods.Data != null)
            {
                return shopFoods.Data.ToList();
            }
            else
                return null;
            #endregion
        }
        #endregion

        #region 批量上传商品至美大
        /// <summary>
        /// 批量上传商品至美大：每次1个,分批上传
        /// 图片：url, 价格：price = ori_PRICE + ADD_PRICE, 菜品属性updateProperty：是否推荐Recommend(1是(默认), 0不是), 是否T台挑选，时价isTimePrice
        /// </summary>
        /// <returns></returns>
        public bool BatchUpload(FoodUpdateModel[] updateDishes, out string uploadErr)
        {
            // uploadErr is set first so it is assigned on every path. An empty array returns true
            // without any request; a null array throws on Length and is reported through the
            // catch.
            try
            {
                uploadErr = "";
                if (updateDishes.Length == 0)
                    return true;

                int all = updateDishes.Length;
                int err = 0;

                // With batchSize 1, each dish goes out in its own request, and a failed dish does
                // not stop the remaining ones.
                int batchSize = 1; // 每批次1个
                // batchTotal is Length divided by batchSize, rounded up. Example: 3 dishes give 3
                // / 1 = 3 with remainder 0, so 3 batches.
                int batchTotal = updateDishes.Length / batchSize;
                if ((updateDishes.Length % batchSize) > 0)
                    batchTotal++;

                int startIndex = 0;
                int subCount = batchSize;
                for (int curBatch = 0; curBatch < batchTotal; curBatch++)
                {
                    startIndex = curBatch * batchSize;
                    // The last batch takes whatever remains. Example: with 3 dishes, batch 2 has
                    // startIndex 2 and subCount 3 - 2 = 1.
                    subCount = (curBatch == (batchTotal - 1) ? (updateDishes.Length - startIndex) : batchSize);
                    FoodUpdateModel[] currentDishes = new FoodUpdateModel[subCount];
                    // The slice is copied into a new array so that only the dishes of this batch
                    // are serialized.
                    Array.Copy(updateDishes, startIndex, currentDishes, 0, subCount);

                    Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表
                    requestDic.Add("ePoiId", MeidaConfigHelper.EPOI_ID); //请求参数：门店编号
                    // The dishes parameter is always a JSON array, even when it holds a single
                    // dish.
                    requestDic.Add("dishes", JsonConvert.SerializeObject(currentDishes));

                    //生成批量上传菜品Url
                    string url = MeidaUrlCreator.GetFinalUrl("/dish/batchUpload", requestDic);
                    string returnStr = MeidaHttphelper.GetHttpData(url, "POST");
                    
                    NormalResult result = JsonConvert.DeserializeObject<NormalResult>(returnStr);
                    // The null checks here let a bad reply count as one failed dish rather than
                    // throwing and ending the whole loop.
                    bool success = (result != null && result.Data != null && result.Data.ToString().Equals("OK", StringComparison.OrdinalIgnoreCase));
                    if (success == false)
                    {
                        err++;
                        ErrorMsg curError = JsonConvert.DeserializeObject<ErrorMsg>(returnStr);
                        // 记录错误日志
                        TraceManager.SysLogsManager.Instance.AddLogs(string.Format("菜品:{0} 上传失败，batchUpload返回结果： {1}", currentDishes[0].DishName, returnStr));
                    }
                    // 继续下一次循环
                    
                }

                // Example: 5 dishes with 2 failures give "上传成功3个" followed by "，失败2个 ..." and a
                // return value of false.
                uploadErr = "上传成功" + (all - err) + "个";
                if (err > 0)
                {
                    uploadErr = uploadErr + "，失败" + err + "个 (注意：菜品中不能包含英文字符关键字)";
                    return false; // 表示部分菜品上传失败
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop early. Dishes sent before it have already been
                // posted, but this message does not count them.
                uploadErr = ex.Message;
                return false;  // 表示菜品没有上传成功
            }
        }
        #endregion

        #region 上传图片文件至美团
        /// <summary>
        /// 上传图片文件至美团(支持jpg, gif, bmp.png格式图片服务器所在地域不同，访问图片速度不同，从使用、运维的便捷角度考虑，建议商家使用百度云存储/七牛云存储/阿里云存储等第三方托管服务进行图片托管，获得相应图片URL。(图片大小，jpg最大不要超过2M.png大小不要超过500K,宽高比建议3:2)
        /// 图片ID说明：对于商家图片修改场景，为了保持已经绑定上图片ID的品图关系不变， 上传新图之时同时上传原有图片的ID即可
        /// </summary>
        /// <param name="imageName">图片文件</param>
        /// <param name="filePath">图片本地路径</param>
        /// <param name="imageId">后台返回图片ID</param>
        /// <param name="uploadErr">错误信息</param>
        /// <returns>
        /// {"Message":"图片上传成功！","Data":2004,"Level":1,"ErrCode":200,"ErrorMessage":null}
        /// </returns>
        public bool UploadImage(string imageName, string filePath,
                                out string imageId, out string uploadErr)
        {
            // The file is sent with HttpUploadFile instead of GetHttpData; only ePoiId and
            // imageName go into the signed URL. imageId is the text of the reply's Data, e.g.
            // "2004" for the sample reply in the doc comment. Data is not compared with "OK".
            try
            {
                Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表
                requestDic.Add("ePoiId", MeidaConfigHelper.EPOI_ID); //请求参数：门店编号
                requestDic.Add("imageName", imageName);

                //生成Url
                string url = MeidaUrlCreator.GetFinalUrl("/image/upload", requestDic);
                //发送Http请求,接收Http返回数据
                string returnStr = MeidaHttphelper.HttpUploadFile(url, filePath);
                // 返回结果
                NormalResult result = JsonConvert.DeserializeObject<NormalResult>(returnStr);
                imageId = result.Data.ToString();
                uploadErr = "";
                // True means only that the reply parsed and Data could be turned into text; a null
                // reply or null Data throws and lands in the catch instead.
                return true;
            }
            catch (Exception ex)
            {
                uploadErr = ex.Message;
                // Both out values are assigned on the failure path as well, with imageId left
                // empty.
                imageId = "";
                return false;
            }
        }
        #endregion

        #region 获取商品清单
        /// <summary>
        /// Does not use GetFinalUrl, so this request carries no common parameters or signature; the
        /// address is fixed and masterId is appended as it is, without URL encoding. Returns null
        /// when the reply is empty or holds no goods.
        /// </summary>
        public List<GoodInfo> GetGoodsInfo(string masterId)
        {
            try
            {
                string returnStr = MeidaHttphelper.GetHttpData("http://goods.example/rest/AndroidApp/getGoods/?master_id=" + masterId, "Get");

                if (!string.IsNullOrEmpty(returnStr))
                {
                    ImgResult result = JsonConvert.DeserializeObject<ImgResult>(returnStr);
                    if (result != null)
                    {
                        // Data is a string of JSON, so it is parsed again as Data, and its
                        // GoodsList is parsed once more as an array.
                        if (!string.IsNullOrEmpty(result.Data.ToString()))
                        {
                            Data data = JsonConvert.DeserializeObject<Data>(result.Data.ToString());
                            // Each entry of GoodsList is itself a JSON array of GoodInfo, which
                            // gives the two levels of parsing here.
                            object[] goodList = JsonConvert.DeserializeObject<object[]>(data.GoodsList.ToString());
                            if (goodList != null && goodList.Length > 0)
                            {
                                List<GoodInfo> goodsInfoList = new List<GoodInfo>();
                                for (int i = 0; i < goodList.Length; i++)
                                {
                                    GoodInfo[] goodInfo = JsonConvert.DeserializeObject<GoodInfo[]>(goodList[i].ToString());
                                    if (goodInfo != null && goodInfo.Length > 0)
                                    {
                                        // The inner arrays are flattened into one list. Example:
                                        // entries holding 2 and 3 goods give a list of 5.
                                        goodsInfoList.AddRange(goodInfo.ToList());
                                    }
                                }
                                return goodsInfoList;
                            }
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // The exception is logged and then thrown again, so callers still have to handle
                // it.
                TraceManager.SysLogsManager.Instance.AddLogs(string.Format("GetGoodsInfo 异常：{0}", ex.Message));
                throw ex;
            }

        }
        #endregion

        #region 更新菜品库存
        /// <summary>
        /// 批量更新菜品库存
        /// </summary>
        /// <param name="dishSkusStocks"></param>
        /// <param name="updateErr"></param>
        /// <returns></returns>
        public bool UpdateSkusStock(DishSkuStocks[] dishSkusStocks, out string updateErr)
        {
            // Follows the same pattern as DishMapping: all stock entries go out as one JSON
            // parameter in one request. On a non-OK reply, the Data text becomes updateErr.
            try
            {
                Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表
                requestDic.Add("ePoiId", MeidaConfigHelper.EPOI_ID); //请求参数：门店编号
                requestDic.Add("dishSkuStocks", JsonConvert.SerializeObject(dishSkusStocks));

                //生成url
                string url = MeidaUrlCreator.GetFinalUrl("/dish/updateStock", requestDic);
                //发送Http请求,接收Http返回数据
                string returnStr = MeidaHttphelper.GetHttpData(url, "POST");

                #region 菜品库存结果返回
                NormalResult result = JsonConvert.DeserializeObject<NormalResult>(returnStr);
                if (result.Data.ToString().Equals("OK", StringComparison.OrdinalIgnoreCase))
                {
                    updateErr = "";
                    return true;
                }
                else
                {
                    // A null reply or null Data throws before this point and is reported by the
                    // catch with the exception message.
                    updateErr = result.Data.ToString();
                    return false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                updateErr = ex.Message;
                return false;
            }
        }
        #endregion

        #region  根据平台方订单ID从美大查询订单详细信息
        /// <summary>
        /// 根据平台方订单ID从美大查询订单详细信息
        /// </summary>
        /// <returns></returns>
        public MeidaOrder QueryOrderById(long orderId)
        {
            // Failures of any kind are logged and give null, so callers cannot tell a missing
            // order apart from a failed call.
            try
            {
                Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表
                requestDic.Add("orderId", orderId.ToString());

                //生成根据平台方订单ID从美大查询订单详细信息Url
                string url = MeidaUrlCreator.GetFinalUrl("/order/queryById", requestDic);
                //发送Http请求,接收Http返回数据
                string returnStr = MeidaHttphelper.GetHttpData(url, "GET");

                #region 获取订单详细信息
                NormalResult result = JsonConvert.DeserializeObject<NormalResult>(returnStr);
                if (result != null && result.Data != null)
                {
                    // The Data text of the outer reply is parsed a second time into MeidaOrder.
                    MeidaOrder order = JsonConvert.DeserializeObject<MeidaOrder>(result.Data.ToString());
                    return order;
                }
                else
                    return null;
                #endregion
            }
            catch (Exception ex)
            {
                TraceManager.SysLogsManager.Instance.AddLogs(ex.Message);
                return null;
            }
        }
        #endregion

        #region 美大确认平台方订单
        /// <summary>
        /// Returns true only when the reply parses and its Data reads "OK". A null Data throws
        /// inside the try and, like any other exception, is logged and gives false.
        /// </summary>
        public bool OrderConfirm(long orderId)
        {
            try
            {
                Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表
                requestDic.Add("orderId", orderId.ToString());

                //生成确认美大确认平台方订单Url
                string url = MeidaUrlCreator.GetFinalUrl("/order/confirm", requestDic);
                //发送Http请求,接收Http返回数据
                string returnStr = MeidaHttphelper.GetHttpData(url, "POST");

                #region 确认订单结果返回
                NormalResult result = JsonConvert.DeserializeObject<NormalResult>(returnStr);
                return result != null && result.Data.ToString().Equals("OK", StringComparison.OrdinalIgnoreCase);
                #endregion
            }
            catch (Exception ex)
            {
                TraceManager.SysLogsManager.Instance.AddLogs(ex.Message);
                return false;
            }

        }
        #endregion

        #region 美大取消平台方订单
        /// <summary>
        /// reasonCode is passed through as given. An empty or null reason is replaced with "没有原因",
        /// so that parameter is never blank. Errors are logged and give false.
        /// </summary>
        public bool OrderCancel(long orderId, string reasonCode, string reason)
        {
            try
            {
                Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表
                requestDic.Add("orderId", orderId.ToString());
                requestDic.Add("reasonCode", reasonCode);
                requestDic.Add("reason", (string.IsNullOrEmpty(reason)? "没有原因":reason));


                //生成美大取消平台方订单Url
                string url = MeidaUrlCreator.GetFinalUrl("/order/cancel", requestDic);
                //发送Http请求,接收Http返回数据
                string returnStr = MeidaHttphelper.GetHttpData(url, "POST");

                #region 取消平台方订单结果返回
                NormalResult result = JsonConvert.DeserializeObject<NormalResult>(returnStr);
                return result != null && result.Data.ToString().Equals("OK", StringComparison.OrdinalIgnoreCase);
                #endregion
            }
            catch (Exception ex)
            {
                TraceManager.SysLogsManager.Instance.AddLogs(ex.Message);
                return false;
            }

        }
        #endregion

        #region 开启门店或者门店休息
        /// <summary>
        /// 设置门店开启或者休息
        /// </summary>
        /// <param name="isOpen">开启：是，休息：否</param>
        /// <returns>返回结果，OK表示成功</returns>
        public bool SetShopOpenOrRest(bool isOpen)
        {
            // isOpen only selects the API path; no request parameters are added. There is no try
            // block, so exceptions reach the caller.
            Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表  

            //生成Open/Close Url
            string url = MeidaUrlCreator.GetFinalUrl(isOpen ? "/poi/open" : "/poi/close", requestDic);
            //发送Http请求,接收Http返回数据
            string returnStr = MeidaHttphelper.GetHttpData(url, "POST");

            #region 操作结果返回
            NormalResult result = JsonConvert.DeserializeObject<NormalResult>(returnStr);
            // The null checks make a missing reply or Data give false here rather than an
            // exception.
            return result != null && result.Data != null && result.Data.ToString().Equals("OK", StringComparison.OrdinalIgnoreCase);
            #endregion
        }
        #endregion

        #region 设置门店开业时间
        /// <summary>
        /// 设置门店开业时间
        /// </summary>
        /// <param name="openTime">门店开业时间格式："monday", "mon-wed,fri-sat", "10:00-13:00,20:00-22:00", "mon-wed,fri-sat 10:00-13:00,20:00-22:00"</param>
        /// <returns>结果</returns>
        public bool SetShopOpenTime(string openTime)
        {
            // openTime is sent as it is; its format, shown in the doc comment, is not checked
            // here. There is no try block, so exceptions reach the caller.
            Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表  
            requestDic.Add("openTime", openTime);
            
            //生成设置门店开业时间Url
            string url = MeidaUrlCreator.GetFinalUrl("/poi/updateOpenTime", requestDic);
            //发送Http请求,接收Http返回数据
            string returnStr = MeidaHttphelper.GetHttpData(url, "POST");

            #region 操作结果返回
            NormalResult result = JsonConvert.DeserializeObject<NormalResult>(returnStr);
            return result != null && result.Data != null && result.Data.ToString().Equals("OK", StringComparison.OrdinalIgnoreCase);
            #endregion
        }
        #endregion

        #region  根据门店编码查询门店数据
        /// <summary>
        /// Unlike the other shop calls, the store ids come from the caller rather than from config.
        /// errMsg is empty both on success and when the reply has no Data, so a null list with an
        /// empty errMsg means no data, while a null list with text means an exception was caught.
        /// </summary>
        public List<ShopInfo> QueryPoiInfo(string ePoiIds, out string errMsg)
        {
            try
            {
                Dictionary<string, string> requestDic = new Dictionary<string, string>(); //url用户请求参数列表
                requestDic.Add("ePoiIds", ePoiIds);

                //生成根据门店编码查询门店数据Url
                string url = MeidaUrlCreator.GetFinalUrl("/poi/queryPoiInfo", requestDic);
                //发送Http请求,接收Http返回数据
                string returnStr = MeidaHttphelper.GetHttpData(url, "GET");

                #region 门店数据返回
                ShopBasic basci = JsonConvert.DeserializeObject<ShopBasic>(returnStr);
                errMsg = "";
                if (basci != null && basci.Data != null)
                {
                    return basci.Data.ToList();
                }
                else
                    return null;
                #endregion
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
        }
        #endregion

    }
}
