/*
 * Wraps the remote food-ordering REST API for one restaurant: binding the restaurant, reading and
 * caching categories and foods, adding and updating foods, categories and images, and reading or
 * changing orders. Most public methods follow the same path: build a relative path and a parameter
 * dictionary, pass both to _urlCreator to get the request strings, send them through
 * ElemeHttphelper, deserialize the reply into Result, then inspect Message and re-deserialize Data
 * into a typed model. Configuration and the category cache live in static fields of
 * ElemeConfigHelper, so every instance shares them and the constructor must run before any call.
 * GetCategoriesAndFoods binds first if needed, then fills the category cache and then each
 * category's foods, in that order.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using ElemeLib.Basic;
using ElemeLib.Models;
using ElemeLib.Models.Enums;
using ElemeLib.Models.RspModels;
using OrderDetail = ElemeLib.Models.OrderDetail;
using Newtonsoft.Json;
using LorveZo.Tool.TraceManager;

#endregion

namespace ElemeLib.ElemeInterfaces
{
    /// <summary>
    /// Holds no restaurant settings itself; apart from the URL builder, every value it reads or
    /// writes goes through the static ElemeConfigHelper, so two instances with different arguments
    /// overwrite each other's settings.
    /// </summary>
    public class ElemFuncs
    {
        /// <summary>
        /// One URL builder per instance, used by every API call below to turn a relative path plus
        /// parameters into the two strings handed to ElemeHttphelper.GetHttpData.
        /// </summary>
        private readonly UrlCreator _urlCreator = new UrlCreator();

        #region 初始化

        /// <summary>
        /// 初始化饿了么函数接口
        /// </summary>
        /// <param name="restId">饿了么餐馆Id</param>
        /// <param name="tpRestId">三方餐馆Id, utf8编码</param>
        /// <param name="consumerKey">consumer_key</param>
        /// <param name="consumerSecret">consumer_secret</param>
        public ElemFuncs(int restId, string tpRestId, string consumerKey, string consumerSecret)
        {
            // These assignments write static state, so they take effect for all instances and for
            // any code that reads ElemeConfigHelper directly; the last constructed instance wins.
            ElemeConfigHelper.restaurant_id = restId;
            ElemeConfigHelper.tp_restaurant_id = ElemeHelper.GetUtf8(tpRestId);
            ElemeConfigHelper.consumer_key = ElemeHelper.GetUtf8(consumerKey);
            ElemeConfigHelper.consumer_secret = ElemeHelper.GetUtf8(consumerSecret);
        }

        #endregion

        #region 上传同步菜单和菜品初始化

        /// <summary>
        /// 获取饿了么分类和菜品信息
        /// 如果未绑定则自动绑定餐馆，然后获取分类和菜品
        /// </summary>
        public List<Food_Category> GetCategoriesAndFoods()
        {
            // The bound flag is only set by BindRestaurant, so the first call on a fresh
            // configuration always attempts a binding; the binding result is discarded and the
            // fetch goes ahead even if binding failed.
            if (!ElemeConfigHelper.isRestaurantIdBinded)
            {
                string bindRlt;
                BindRestaurant(out bindRlt);
            }

            // Order matters: GetCategories clears and refills the shared category list, and
            // GetCategoryFoods then walks that list, so calling them the other way round would
            // load foods into a stale or empty list.
            GetCategories();
            GetCategoryFoods();

            // Returns the shared cached list itself, so callers that modify it change the cache
            // used by later calls.
            return ElemeConfigHelper.AllElemeCategories;
        }

        /// <summary>
        /// 保证绑定成功(如果已经绑定则解除绑定，重新绑定)
        /// 调用此方法后，isRestaurantIdBinded将被正确赋值
        /// </summary>
        /// <param name="bindRlt">返回结果</param>
        public void BindRestaurant(out string bindRlt)
        {
            // Cleared first so that any path that exits without success leaves the flag false
            // rather than a value from an earlier run.
            ElemeConfigHelper.isRestaurantIdBinded = false;
            BindRestaurantId(ElemeConfigHelper.restaurant_id, ElemeConfigHelper.tp_restaurant_id, out bindRlt);

            // The first attempt uses POST; a non-"ok" text is either an already-bound message that
            // can still count as success, or a real failure that leads to a PUT rebind.
            if (!bindRlt.Equals("ok", StringComparison.OrdinalIgnoreCase))
            {
                #region 判断是否属于可以接受的状况 已绑定, isRestaurantIdBinded等于true时依然进入同步操作

                // Already-bound case for the third-party id: it only counts as success if the
                // remote side reports that id mapped to this same restaurant_id; if it maps
                // elsewhere, control falls through to the PUT rebind below.
                if (bindRlt.Contains(string.Format("{0} has existed", ElemeConfigHelper.tp_restaurant_id)))
                {   //三方餐馆ID已经被绑定分支
                    string rlt;
                    // Queries through the instance stored in ElemeConfigHelper.elemeFuncs, not
                    // through this object, so that static field must already be set when this
                    // branch runs.
                    int rlt_restId = ElemeConfigHelper.elemeFuncs.GetRestIdByTpRestId(ElemeConfigHelper.tp_restaurant_id, out rlt);
                    if (rlt_restId == ElemeConfigHelper.restaurant_id)
                    {   //返回的已绑定的餐馆，正好是传入的餐馆
                        bindRlt = "ok";
                        ElemeConfigHelper.isRestaurantIdBinded = true;
                        return;
                    }
                }
                else if (bindRlt.Contains(string.Format("has been binded with {0}", ElemeConfigHelper.tp_restaurant_id)))
                {   //饿了么Id已经被绑定分支
                    bindRlt = "ok";
                    ElemeConfigHelper.isRestaurantIdBinded = true;
                    return;
                }

                #endregion

                //解除后重新绑定
                BindRestaurantId(ElemeConfigHelper.restaurant_id, ElemeConfigHelper.tp_restaurant_id, out bindRlt, true);
                // After the PUT rebind the flag follows the rebind result only; bindRlt keeps the
                // text of that second reply for the caller.
                if (!bindRlt.Equals("ok", StringComparison.OrdinalIgnoreCase))
                {
                    ElemeConfigHelper.isRestaurantIdBinded = false;
                }
                else
                    ElemeConfigHelper.isRestaurantIdBinded = true;
            }
            else
                ElemeConfigHelper.isRestaurantIdBinded = true;
        }

        /// <summary>
        /// 获取分类，并缓存到 ElemeConfigHelper.AllElemeCategories 中
        /// </summary>
        /// <returns>分类列表</returns>
        public List<Food_Category> GetCategories()
        {
            // Clears the cache before fetching, so if the request fails or returns no categories
            // the cache stays empty and this method returns an empty list rather than null.
            ElemeConfigHelper.AllElemeCategories.Clear();
            GetRestaurantCategories(ElemeConfigHelper.restaurant_id);
            return ElemeConfigHelper.AllElemeCategories;
        }

        /// <summary>
        /// 获取所有菜品，并按照分类添加到 AllElemeCategories 的对应分类中
        /// 为加快后续获取某个菜品的速度，返回一个菜品列表
        /// </summary>
        /// <returns></returns>
        public List<Food> GetCategoryFoods()
        {
            // Collects foods across all cached categories into one flat list, while each category
            // also keeps its own FoodInfos; one HTTP request is made per category.
            List<Food> AllElemeFoods = new List<Food>();
            foreach (Food_Category category in ElemeConfigHelper.AllElemeCategories)
            {
                GetCategoryFoodList(category);
                // A category whose request returned no foods keeps whatever FoodInfos it already
                // held, so those stale entries are also added to the flat list.
                if (category.FoodInfos.Any())
                    AllElemeFoods.AddRange(category.FoodInfos);
            }
            return AllElemeFoods;
        }

        /// <summary>
        /// 获取餐馆信息
        /// </summary>
        /// <param name="restaurantId">餐馆Id</param>
        /// <returns></returns>
        public Restaurant GetRestaurantInfo(int restaurantId)
        {
            // Fetches a single restaurant by id; returns null whenever the reply is missing,
            // Message is not exactly "ok", or Data does not parse into RestaurantRsp.
            string url = ElemeHelper.GetUtf8(string.Format("restaurant/{0}/", restaurantId));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "GET");
            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            if (response != null)
            {
                // The comparison here is ordinal and case-sensitive, so only a lowercase "ok" is
                // accepted, unlike BindRestaurant which ignores case.
                if (response.Message.Equals("ok"))
                {
                    if (!string.IsNullOrEmpty(response.Data.ToString()))
                    {
                        RestaurantRsp rlt = JsonConvert.DeserializeObject<RestaurantRsp>(response.Data.ToString());
                        if (rlt != null)
                            return rlt.Restaurant;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取饿了么分类
        /// </summary>
        /// <param name="restaurantId">饿了么餐馆ID</param>
        /// <returns>分类列表</returns>
        public List<Food_Category> GetRestaurantCategories(int restaurantId)
        {
            // Replaces the shared category cache with the remote list, but only when at least one
            // category comes back; an empty or failed reply returns null and leaves the cache as
            // it was.
            string url = ElemeHelper.GetUtf8(string.Format("restaurant/{0}/food_categories/", restaurantId));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "GET");

            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            if (response != null)
            {
                if (response.Message.Equals("ok"))
                {
                    if (!string.IsNullOrEmpty(response.Data.ToString()))
                    {
                        Categories rlt = JsonConvert.DeserializeObject<Categories>(response.Data.ToString());
                        if (rlt != null && rlt.food_categories.Count > 0)
                        {
                            ElemeConfigHelper.AllElemeCategories.Clear();
                            ElemeConfigHelper.AllElemeCategories.AddRange(rlt.food_categories);
                            return ElemeConfigHelper.AllElemeCategories;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 绑定餐厅
        /// </summary>
        /// <param name="restaurant_id">饿了么餐厅ID</param>
        /// <param name="tp_restaurant_id">三方餐厅ID, utf8编码</param>
        /// <param name="isRebind">是否解除绑定(先) 然后再绑定</param>
        /// <param name="bindRlt">绑定结果</param>
        public void BindRestaurantId(int restaurant_id, string tp_restaurant_id, out string bindRlt, bool isRebind = false)
        {
            // The same binding path serves create and rebind; only the HTTP method changes, POST
            // for a first binding and PUT when isRebind is true.
            string url = ElemeHelper.GetUtf8(string.Format("restaurant/binding/"));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            UrlCommentParas.Add("restaurant_id", ElemeHelper.UrlEncode(restaurant_id.ToString(), System.Text.Encoding.UTF8));
            UrlCommentParas.Add("tp_restaurant_id", ElemeHelper.UrlEncode(tp_restaurant_id, System.Text.Encoding.UTF8));
            string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, !isRebind ? "POST" : "PUT");

            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            if (response != null)
            {
                // The result text prefers Data over Message because BindRestaurant looks for the
                // "has existed" and "has been binded with" phrases in it; with no reply at all the
                // text is "false".
                if (response.Data != null)
                    bindRlt = response.Data.ToString();
                else
                    bindRlt = string.IsNullOrEmpty(response.Message) ? "false" : response.Message;
            }
            else
                bindRlt = "false";
        }

        /// <summary>
        /// 更新餐厅状态
        /// </summary>
        /// <param name="restaurant_id">饿了么餐厅ID</param>
        /// <param name="is_open">是否营业</param>
        /// <param name="updateRlt">更新结果</param>
        public void UpdateRestaurantStatus(int restaurant_id, int is_open, out string updateRlt)
        {
            // is_open is sent as its integer text, so passing 1 sends "1"; the accepted values are
            // decided by the remote side.
            string url = ElemeHelper.GetUtf8(string.Format("restaurant/{0}/business_status/", restaurant_id));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            UrlCommentParas.Add("is_open", ElemeHelper.UrlEncode(is_open.ToString(), System.Text.Encoding.UTF8));
            string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "PUT");

            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            // Returns Message as-is, so callers must compare it to "ok" themselves; "false" means
            // no parsable reply came back.
            if (response != null)
                updateRlt = response.Message;
            else
                updateRlt = "false";
        }

        /// <summary>
        /// 更新接单方式
        /// </summary>
        /// <param name="restaurant_id">饿了么餐厅ID</param>
        /// <param name="order_mode">接单方式</param>
        /// <param name="updateRlt">接单方式修改结果</param>
        public void UpdateOrderMode(int restaurant_id, OrderModes order_mode, out string updateRlt)
        {
            string url = ElemeHelper.GetUtf8(string.Format("restaurant/{0}/order_mode/", restaurant_id));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            // The enum is sent as its underlying integer value, not its name, so reordering or
            // renumbering OrderModes changes what is sent.
            UrlCommentParas.Add("order_mode", ElemeHelper.UrlEncode(((int)order_mode).ToString(), System.Text.Encoding.UTF8));
            string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "PUT");

            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            if (response != null)
                updateRlt = response.Message;
            else
                updateRlt = "false";
        }

        /// <summary>
        /// 获取已经授权并已经绑定的餐厅列表
        /// </summary>
        /// <returns></returns>
        public List<Restaurant> GetAuthorisedRestaurants()
        {
            // Makes one extra request per id; restaurants whose lookup fails are skipped silently,
            // so the result can be shorter than the id list.
            List<int> rstIds = GetAuthorisedRestaurantIds();
            if (rstIds != null && rstIds.Count > 0)
            {
                List<Restaurant> allRestaurants = new List<Restaurant>();
                Restaurant rest;
                foreach (int rstId in rstIds)
                {
                    rest = GetRestaurantInfo(rstId);
                    if (rest != null)
                        allRestaurants.Add(rest);
                }
                // Callers must handle two empty outcomes: null when no ids came back, and an empty
                // list when ids came back but every lookup failed.
                return allRestaurants;
            }
            else
                return null;
        }

        /// <summary>
        /// 获取已经授权并已经绑定的餐厅IDs
        /// </summary>
        /// <returns></returns>
        public List<int> GetAuthorisedRestaurantIds()
        {
            string url = ElemeHelper.GetUtf8(string.Format("restaurant/own/"));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            // Uses GetFinalUrl_Special instead of GetFinalUrl, as do the other lookups below that
            // go through this path variant.
            string signedJsonStr = _urlCreator.GetFinalUrl_Special(url, UrlCommentParas, out urlSigned);
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "GET");

            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            if (response != null)
            {
                if (response.Message.Equals("ok"))
                {
                    if (!string.IsNullOrEmpty(response.Data.ToString()))
                    {
                        OwnedRestaurantsRsp rlt = JsonConvert.DeserializeObject<OwnedRestaurantsRsp>(response.Data.ToString());
                        if (rlt != null)
                        {
                            // Copies the ids into a new list, so changes to the result do not
                            // touch the deserialized reply.
                            return rlt.Restaurants.ToList<int>();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 通过三方餐厅ID获取饿了么餐厅ID
        /// </summary>
        /// <param name="tp_restaurant_id">三方餐厅ID</param>
        /// <param name="getRlt">获取结果</param>
        /// <returns>饿了么餐厅ID</returns>
        public int GetRestIdByTpRestId(string tp_restaurant_id, out string getRlt)
        {
            string url = ElemeHelper.GetUtf8(string.Format("restaurant/binding/"));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            // Uses the same path as BindRestaurantId but with GET and only the third-party id, so
            // it reads the existing binding instead of creating one.
            UrlCommentParas.Add("tp_restaurant_id", ElemeHelper.UrlEncode(tp_restaurant_id, System.Text.Encoding.UTF8));
            string signedJsonStr = _urlCreator.GetFinalUrl_Special(url, UrlCommentParas, out urlSigned);
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "GET");

            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            if (response != null)
            {
                if (response.Message.Equals("ok"))
                {
                    if (!string.IsNullOrEmpty(response.Data.ToString()))
                    {
                        // Data is converted from JSON to XML to read one field: for Data
                        // {"restaurant_id": 123} the root element is restaurant_id with value
                        // "123", so the method returns 123 and sets getRlt to "ok".
                        System.Xml.Linq.XElement element = JsonConvert.DeserializeXNode(response.Data.ToString()).Root;
                        if (element.Name.LocalName.Equals("restaurant_id"))
                        {
                            bool succeed;
                            int restId;
                            succeed = Int32.TryParse(element.Value, out restId);
                            if (succeed)
                            {
                                getRlt = "ok";
                                return restId;
                            }
                        }
                    }
                    // Message was "ok" but Data was empty, had a different root name, or did not
                    // parse as an int; the method returns -1 with "false".
                    getRlt = "false";
                }
                else
                {
                    // A non-"ok" Message is passed back to the caller, still with -1 as the id.
                    getRlt = response.Message;
                }
                return -1;
            }
            else
            {
                getRlt = "false";
                return -1;
            }
        }

        #endregion

        #region 获取分类菜品信息

        /// <summary>
        /// 获取菜品信息
        /// </summary>
        /// <returns>菜品信息列表</returns>
        public List<Food> GetCategoryFoodList(Food_Category category)
        {
            // Fetches the foods of one category object and stores them in that object's FoodInfos;
            // the category list used by GetCategoryFoods is updated through these references.
            string url = ElemeHelper.GetUtf8(string.Format("food_category/{0}/foods/", category.Food_category_id));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
            // Sends "Get" in mixed case while other methods send "GET"; both reach ElemeHttphelper
            // unchanged.
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "Get");

            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            if (response != null)
            {
                if (response.Message.Equals("ok"))
                {
                    if (!string.IsNullOrEmpty(response.Data.ToString()))
                    {
                        CategoryFoods rlt = JsonConvert.DeserializeObject<CategoryFoods>(response.Data.ToString());
                        // Stamps each returned food with the category it was requested under,
                        // since later code such as the failure log in UpdateFoodBySpecifiedProps
                        // reads Food_category_id from the food.
                        rlt.foods.ForEach(t => t.Food_category_id = category.Food_category_id);
                        // Only a non-empty reply replaces FoodInfos; an empty one returns an empty
                        // list and leaves the existing FoodInfos untouched.
                        if (rlt != null && rlt.foods.Count > 0)
                        {
                            category.FoodInfos.Clear();
                            category.FoodInfos.AddRange(rlt.foods);
                            return rlt.foods;
                        }
                    }
                    // An "ok" reply with no foods yields an empty list, while a missing or
                    // non-"ok" reply yields null, so callers can tell a failed request from an
                    // empty category.
                    return new List<Food>();
                }
            }
            return null;
        }

        /// <summary>
        /// 获取菜品信息
        /// </summary>
        /// <param name="foodCategoryId">分类ID</param>
        /// <returns>菜品信息列表</returns>
        public List<Food> GetCategoryFoodList(string foodCategoryId)
        {
            // Same request as the overload above but keyed by an id string; unlike it, this
            // overload does not stamp Food_category_id onto the returned foods.
            string url = ElemeHelper.GetUtf8(string.Format("food_category/{0}/foods/", foodCategoryId));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "Get");

            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            if (response != null)
            {
                if (response.Message.Equals("ok"))
                {
                    if (!string.IsNullOrEmpty(response.Data.ToString()))
                    {
                        CategoryFoods rlt = JsonConvert.DeserializeObject<CategoryFoods>(response.Data.ToString());
                        if (rlt != null && rlt.foods.Count > 0)
                        {
                            // Finds the cached category by comparing the id's text form, so "12"
                            // matches a category whose Food_category_id is 12, but " 12" or "012"
                            // does not.
                            Food_Category category = ElemeConfigHelper.AllElemeCategories.FirstOrDefault(it => it.Food_category_id.ToString().Equals(foodCategoryId));
                            if (category != null)
                            {
                                category.FoodInfos.Clear();
                                category.FoodInfos.AddRange(rlt.foods);
                            }
                            // The foods are returned even when no cached category matched, in
                            // which case the cache is left unchanged.
                            return rlt.foods;
                        }
                    }
                    return new List<Food>();
                }
            }
            return null;
        }

        #endregion

        #region 添加菜品、菜品分类

        /// <summary>
        /// 通过三方菜品ID获取对应的饿了么菜品
        /// </summary>
        /// <param name="tp_food_ids">三方菜品ID</param>
        /// <returns>三方菜品与饿了么菜品的对应关系列表</returns>
        public List<FoodRelation> GetLocalElemesByTp(string tp_food_ids)
        {
            // Logs any exception with the method name and then rethrows it, so callers still see
            // the original failure.
            try
            {
                string url = ElemeHelper.GetUtf8(string.Format("foods/tp_food_id/"));
                string urlSigned;
                Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
                // tp_food_ids is URL-encoded as one value and sent as is; any separator between
                // several ids must already be in the string.
                UrlCommentParas.Add("tp_food_ids", ElemeHelper.UrlEncode(tp_food_ids, System.Text.Encoding.UTF8));
                string signedJsonStr = _urlCreator.GetFinalUrl_Special(url, UrlCommentParas, out urlSigned);
                string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "GET");

                Result response = JsonConvert.DeserializeObject<Result>(responseStr);
                if (response != null)
                {
                    if (response.Message.Equals("ok"))
                    {
                        if (!string.IsNullOrEmpty(response.Data.ToString()))
                        {
                            FoodIds rlt = JsonConvert.DeserializeObject<FoodIds>(response.Data.ToString());
                            // food_ids is kept as raw JSON text and parsed again below, because
                            // its keys are the third-party ids themselves rather than fixed
                            // property names.
                            return DeserializeFoodRelations(rlt.food_ids.ToString());
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(string.Format("GetLocalElemesByTp异常：{0}", ex.Message));
                throw;
            }
        }

        /// <summary>
        /// 解析三方菜品与饿了么菜品的对应关系
        /// </summary>
        /// <param name="json">以三方菜品ID为键的Json</param>
        /// <returns>对应关系列表</returns>
        private List<FoodRelation> DeserializeFoodRelations(string json)
        {
            try
            {
                List<FoodRelation> relations = new List<FoodRelation>();
                // The JSON is an object keyed by third-party food id, each value an array of brief
                // records; for {"A1":[{...},{...}],"":[...]} this yields one relation for "A1"
                // holding two briefs, and the empty key is skipped.
                Dictionary<string, object> relationDict = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
                FoodRelation relation;
                FoodElemeBrief[] briefs;
                foreach (KeyValuePair<string, object> pair in relationDict)
                {
                    // Entries with an empty key or a null value are skipped, but a key whose array
                    // is empty still produces a relation with an empty brief list.
                    if (pair.Key.Length > 0 && pair.Value != null)
                    {
                        relation = new FoodRelation();
                        relation.tp_food_id = pair.Key;
                        relation.foodElemeBriefs = new List<FoodElemeBrief>();
                        briefs = JsonConvert.DeserializeObject<FoodElemeBrief[]>(pair.Value.ToString());
                        if (briefs.Length > 0)
                            relation.foodElemeBriefs.AddRange(briefs.ToList());
                        relations.Add(relation);
                    }
                }
                return relations;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(string.Format("DeserializeFoodRelations 异常：{0}", ex.Message));
                throw;
            }
        }

        /// <summary>
        /// 增加菜品
        /// </summary>
        /// <param name="foodInfo">菜品信息</param>
        /// <param name="addRlt">添加结果</param>
        public void AddFoodInfo(Food foodInfo, out string addRlt)
        {
            try
            {
                string url = ElemeHelper.GetUtf8(string.Format("food/"));
                string urlSigned;
                Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
                // Every public property of Food becomes a request parameter named by its
                // lowercased property name, so adding a property to Food adds a parameter here as
                // well.
                System.Reflection.PropertyInfo[] PropInfoArry = typeof(Food).GetProperties();
                foreach (System.Reflection.PropertyInfo prop in PropInfoArry)
                {
                    object val = prop.GetValue(foodInfo, null);
                    string attrName = prop.Name;
                    // Values are sent in their ToString form; null values and values whose text is
                    // empty are left out of the request, so for example Price 12.5 becomes
                    // price=12.5 while a null description is omitted.
                    string attrValue = (val == null) ? "" : ElemeHelper.UrlEncode(val.ToString(), System.Text.Encoding.UTF8);
                    if (!string.IsNullOrEmpty(attrValue))
                        UrlCommentParas.Add(attrName.ToLower(), attrValue);
                }
                string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
                string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "POST");
                Result response = JsonConvert.DeserializeObject<Result>(responseStr);
                if (response != null)
                {
                    if (response.Message.Equals("ok"))
                    {
                        if (!string.IsNullOrEmpty(response.Data.ToString()))
                        {
                            // On success the new id arrives as {"food_id": n}; it is written back
                            // into foodInfo.Food_id so the caller's object can be used for later
                            // updates and deletes.
                            System.Xml.Linq.XElement element = JsonConvert.DeserializeXNode(response.Data.ToString()).Root;
                            if (element.Name.LocalName.Equals("food_id"))
                            {
                                bool succeed;
                                int food_id;
                                succeed = Int32.TryParse(element.Value, out food_id);
                                if (succeed)
                                    foodInfo.Food_id = food_id;
                            }
                        }
                    }
                    // addRlt carries Message even when Data was missing or unparsable, so "ok"
                    // does not by itself prove that Food_id was filled in.
                    addRlt = response.Message;
                }
                else
                    addRlt = "false";
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(string.Format("AddFoodInfo 异常：{0}", ex.Message));
                throw;
            }
        }

        /// <summary>
        /// 更新菜品(指定需要更新的属性名称)
        /// </summary>
        /// <param name="foodInfo">菜品信息</param>
        /// <param name="propNames">要更新的属性名称列表</param>
        /// <param name="updateRlt">更新结果</param>
        /// <returns>操作是否成功</returns>
        public bool UpdateFoodBySpecifiedProps(Food foodInfo, List<string> propNames, out string updateRlt)
        {
            try
            {
                string url = ElemeHelper.GetUtf8(string.Format("food/{0}/", foodInfo.Food_id));
                string urlSigned;
                Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
                System.Reflection.PropertyInfo[] PropInfoArry = typeof(Food).GetProperties();
                foreach (System.Reflection.PropertyInfo prop in PropInfoArry)
                {
                    // Only properties whose exact, case-sensitive names appear in propNames are
                    // sent, so passing "price" instead of "Price" silently sends nothing for it.
                    if (!propNames.Contains(prop.Name))
                        continue;

                    object val = prop.GetValue(foodInfo, null);
                    // A null value is skipped rather than sent, so a property cannot be cleared by
                    // setting it to null.
                    if (val == null)    //饿了么目前不支持将价格设置为 “暂无价格”
                    {
                        continue;
                    }
                    string attrName = prop.Name;
                    // An empty value is sent as an empty string, except Tp_food_id which is sent
                    // as "-"; non-empty values pass through GetUtf8 before being URL-encoded.
                    string attrValue = string.IsNullOrEmpty(val.ToString()) ? (attrName.Equals("Tp_food_id", StringComparison.OrdinalIgnoreCase) ? "-" : "") : ElemeHelper.GetUtf8(val.ToString());
                    UrlCommentParas.Add(attrName.ToLower(), ElemeHelper.UrlEncode(attrValue, System.Text.Encoding.UTF8));

                }
                string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
                string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "PUT");
                Result response = JsonConvert.DeserializeObject<Result>(responseStr);
                if (response != null)
                {
                    updateRlt = response.Message;
                    // Returns true only for an exact "ok"; any other message is logged together
                    // with the food's category id, food id and stock.
                    if (!response.Message.Equals("ok"))
                    {
                        SysLogsManager.Instance.AddLogs(string.Format("UpdateFoodBySpecifiedProps 失败：{0}, CategoryId:{1}, FoodId:{2}, Stock:{3}", response.Message, foodInfo.Food_category_id, foodInfo.Food_id, foodInfo.Stock));
                        return false;
                    }
                    return true;
                }
                updateRlt = "false";
                return false;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(string.Format("UpdateFoodBySpecifiedProps 异常：{0}", ex.Message));
                updateRlt = "false";
                return false;
            }
        }

        /// <summary>
        /// 批量更新库存
        /// </summary>
        /// <param name="stock_info">库存信息 支持批量改库存, 数据格式: [{food_id:1, stock:50}, {food_id:2, stock: 50}]</param>
        /// <param name="updRlt">更新结果，通过这个判断是否成功</param>
        public void UpdateBatchFoodsStocks(string stock_info, out string updRlt)
        {
            try
            {
                string url = ElemeHelper.GetUtf8(string.Format("foods/stock/"));
                string urlSigned;
                Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
                // stock_info must already be the JSON array text shown in the doc comment; it is
                // URL-encoded as one parameter and not validated here.
                UrlCommentParas.Add("stock_info", ElemeHelper.UrlEncode(stock_info, System.Text.Encoding.UTF8));
                string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
                string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "PUT");

                Result response = JsonConvert.DeserializeObject<Result>(responseStr);
                if (response != null)
                    updRlt = response.Message;
                else
                    updRlt = "false";
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(string.Format("UpdateBatchFoodsStocks 异常：{0}", ex.Message));
                updRlt = "false";
            }
        }

        /// <summary>
        /// 批量更新菜品
        /// </summary>
        /// <param name="stock_info">菜品的待更新信息 数据格式: [{food_id:1, stock:50, price: 20}, {food_id:2, stock: 50}]</param>
        /// <param name="updRlt">更新结果，通过这个判断是否成功</param>
        public void UpdateBatchFoods(string stock_info, out string updRlt)
        {
            try
            {
                string url = ElemeHelper.GetUtf8(string.Format("foods/batch_update/"));
                string urlSigned;
                Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
                // The argument is named stock_info but is sent under the parameter name
                // foods_info, which this batch path expects.
                UrlCommentParas.Add("foods_info", ElemeHelper.UrlEncode(stock_info, System.Text.Encoding.UTF8));
                string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
                string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "PUT");

                Result response = JsonConvert.DeserializeObject<Result>(responseStr);
                if (response != null)
                    updRlt = response.Message;
                else
                    updRlt = "false";
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(string.Format("UpdateBatchFoods 异常：{0}", ex.Message));
                throw;
            }
        }

        /// <summary>
        /// 获取商品信息
        /// </summary>
        /// <param name="masterId">商户ID</param>
        /// <returns>商品信息列表</returns>
        public List<GoodInfo> GetGoodsInfo(string masterId)
        {
            try
            {
                // Goes straight to a fixed external address with an empty second argument instead
                // of using _urlCreator; masterId is appended to the query without URL encoding.
                string responseStr = ElemeHttphelper.GetHttpData("http://goods.example/rest/AndroidApp/getGoods/?master_id=" + masterId, "", "Get");
                if (!string.IsNullOrEmpty(responseStr))
                {
                    // This reply uses ImgResult instead of Result and no Message check is made;
                    // only a non-empty Data is needed.
                    ImgResult response = JsonConvert.DeserializeObject<ImgResult>(responseStr);
                    if (response != null)
                    {
                        if (!string.IsNullOrEmpty(response.Data.ToString()))
                        {
                            Data data = JsonConvert.DeserializeObject<Data>(response.Data.ToString());
                            // GoodsList is an array of groups, each itself an array of GoodInfo;
                            // the loop flattens them, so two groups of 3 and 2 goods give a list
                            // of 5.
                            object[] goodsGroups = JsonConvert.DeserializeObject<object[]>(data.GoodsList.ToString());
                            if (goodsGroups != null && goodsGroups.Length > 0)
                            {
                                List<GoodInfo> allGoods = new List<GoodInfo>();
                                for (int ii = 0; ii < goodsGroups.Length; ii++)
                                {
                                    GoodInfo[] goods = JsonConvert.DeserializeObject<GoodInfo[]>(goodsGroups[ii].ToString());
                                    // Groups that are null or empty are skipped, so the result can
                                    // be empty while still not null.
                                    if (goods != null && goods.Length > 0)
                                        allGoods.AddRange(goods.ToList());
                                }
                                return allGoods;
                            }
                        }
                    }
                }
                // Null means the reply was empty or had no groups at all.
                return null;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(string.Format("GetGoodsInfo 异常：{0}", ex.Message));
                throw;
            }
        }

        /// <summary>
        /// 将菜品图片url上传到饿了么，获取返回的hash字符
        /// </summary>
        /// <param name="image_url">图片url</param>
        /// <param name="addRlt">添加结果，通过这个判断是否成功</param>
        /// <returns>图片添加到饿了么后的hash字符串</returns>
        public string AddImageByUrl(string image_url, out string addRlt)
        {
            try
            {
                string url = ElemeHelper.GetUtf8(string.Format("image/upload_by_url/"));
                string urlSigned;
                Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
                UrlCommentParas.Add("image_url", ElemeHelper.UrlEncode(image_url, System.Text.Encoding.UTF8));
                string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
                string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "POST");

                Result response = JsonConvert.DeserializeObject<Result>(responseStr);
                if (response != null)
                {
                    // addRlt is set to Message before the Data check, so it can read "ok" while
                    // the method still returns null when Data lacks an image_hash root element.
                    addRlt = response.Message;
                    if (response.Message.Equals("ok"))
                    {
                        if (!string.IsNullOrEmpty(response.Data.ToString()))
                        {
                            System.Xml.Linq.XElement element = JsonConvert.DeserializeXNode(response.Data.ToString()).Root;
                            if (element.Name.LocalName.Equals("image_hash"))
                                return element.Value;
                        }
                    }
                }
                else
                    addRlt = "Get no data.";
                return null;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(string.Format("AddImageByUrl 异常：{0}", ex.Message));
                throw;
            }
        }

        /// <summary>
        /// 删除菜品
        /// </summary>
        /// <param name="foodId">菜品ID</param>
        /// <param name="removeRlt">删除结果</param>
        public void RemoveFood(int foodId, out string removeRlt)
        {
            try
            {
                string url = ElemeHelper.GetUtf8(string.Format("food/{0}/", foodId));
                string urlSigned;
                Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
                string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
                // The food is identified only by the id in the path; no parameters are sent.
                string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "DELETE");

                Result response = JsonConvert.DeserializeObject<Result>(responseStr);
                if (response != null)
                {
                    // Success is reported as "true" rather than "ok", with a case-insensitive
                    // match, so callers of this method must test for a different success text than
                    // elsewhere.
                    if (response.Message.Equals("ok", StringComparison.OrdinalIgnoreCase))
                        removeRlt = "true";
                    else
                        removeRlt = response.Message;
                }
                else
                    removeRlt = "false";
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(string.Format("RemoveFood 异常：{0}", ex.Message));
                throw;
            }
        }

        /// <summary>
        /// 增加菜品分类
        /// </summary>
        /// <param name="foodCatInfo">菜品分类信息</param>
        /// <param name="restaurant_id">饿了么餐馆ID</param>
        /// <param name="addRlt">添加结果</param>
        public void AddFoodCategory(Food_Category foodCatInfo, int restaurant_id, out string addRlt)
        {
            string url = ElemeHelper.GetUtf8(string.Format("food_category/"));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            // weight is sent as its ToString text; the category's other properties, including
            // FoodInfos, are not sent.
            UrlCommentParas.Add("restaurant_id", ElemeHelper.UrlEncode(restaurant_id.ToString(), System.Text.Encoding.UTF8));
            UrlCommentParas.Add("name", ElemeHelper.UrlEncode(foodCatInfo.Name, System.Text.Encoding.UTF8));
            UrlCommentParas.Add("weight", ElemeHelper.UrlEncode(foodCatInfo.Weight.ToString(), System.Text.Encoding.UTF8));
            string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "POST");

            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            if (response != null)
            {
                if (response.Message.Equals("ok"))
                {
                    if (!string.IsNullOrEmpty(response.Data.ToString()))
                    {
                        // On success the new id comes back as {"food_category_id": n}; it is
                        // written into foodCatInfo and the same object is appended to the shared
                        // category cache.
                        System.Xml.Linq.XElement element = JsonConvert.DeserializeXNode(response.Data.ToString()).Root;
                        if (element.Name.LocalName.Equals("food_category_id"))
                        {
                            bool succeed;
                            int food_category_id;
                            succeed = Int32.TryParse(element.Value, out food_category_id);
                            if (succeed)
                            {
                                foodCatInfo.Food_category_id = food_category_id;
                                // This appends without checking for duplicates, so adding a
                                // category that is already cached leaves two entries for it.
                                ElemeConfigHelper.AllElemeCategories.Add(foodCatInfo);
                            }
                        }
                    }
                }
                // addRlt is Message even if the id could not be read, in which case the category
                // is not added to the cache.
                addRlt = response.Message;
            }
            else
                addRlt = "false";
        }

        #endregion

        #region 订单相关

        /// <summary>
        /// 更新单个订单的状态
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <param name="status">订单状态</param>
        /// <param name="reason">订单状态变化原因</param>
        /// <param name="updateRlt">更新结果</param>
        public void UpdateOrderStatus(long orderId, OrderStatuses status, string reason, out string updateRlt)
        {
            string url = ElemeHelper.GetUtf8(string.Format("order/{0}/status/", orderId));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            // The status is sent as the enum's integer value, so OrderStatuses values must match
            // the remote codes.
            UrlCommentParas.Add("status", ElemeHelper.UrlEncode(((int)status).ToString(), System.Text.Encoding.UTF8));
            // An empty or null reason is replaced by a fixed placeholder text, so the reason
            // parameter is never sent empty.
            UrlCommentParas.Add("reason", ElemeHelper.UrlEncode(string.IsNullOrEmpty(reason) ? "没有原因" : reason, System.Text.Encoding.UTF8));
            string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "PUT");

            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            if (response != null)
            {
                // Every reply is logged with the order id, numeric status and Message, whether or
                // not the change succeeded.
                SysLogsManager.Instance.AddLogs(string.Format("改变订单 {0} 状态为 {1}, 改变结果：{2}", orderId.ToString(), ((int)status).ToString(), response.Message));
                updateRlt = response.Message;
            }
            else
                updateRlt = "false";
        }

        /// <summary>
        /// 获取订单的详细内容
        /// </summary>
        /// <param name="eleme_order_id">饿了么订单ID</param>
        /// <param name="tp_id">三方餐厅ID</param>
        /// <returns>订单详情</returns>
        public Order GetOrderDetail(long eleme_order_id, int tp_id)
        {
            string url = ElemeHelper.GetUtf8(string.Format("order/{0}/", eleme_order_id));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            UrlCommentParas.Add("tp_id", ElemeHelper.UrlEncode(tp_id.ToString(), System.Text.Encoding.UTF8));
            // tp_id is sent with the lookup; the raw Data JSON is logged before any parsing so a
            // failed parse can still be traced.
            string signedJsonStr = _urlCreator.GetFinalUrl_Special(url, UrlCommentParas, out urlSigned);
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "GET");
            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            if (response != null)
            {
                if (response.Message.Equals("ok"))
                {
                    if (!string.IsNullOrEmpty(response.Data.ToString()))
                    {
                        SysLogsManager.Instance.AddLogs("查询到订单详情 Json： " + response.Data.ToString());
                        Order order = JsonConvert.DeserializeObject<Order>(response.Data.ToString());
                        if (order != null)
                        {
                            // Detail arrives as an embedded JSON value and is deserialized a
                            // second time into the detail model, which is then attached to the
                            // order.
                            OrderDetail.Detail detail = JsonConvert.DeserializeObject<OrderDetail.Detail>(order.Detail.ToString());
                            if (detail != null)
                            {
                                order.OrderDetail = detail;
                                // Each entry of detail.group is itself an array of Group; each
                                // parsed array is added as one entry of OrderGroupsList, which is
                                // created on the first non-null entry.
                                for (int ii = 0; ii < detail.group.Length; ii++)
                                {
                                    OrderDetail.Group[] group = JsonConvert.DeserializeObject<OrderDetail.Group[]>(detail.group[ii].ToString());
                                    if (group != null)
                                    {
                                        if (order.OrderDetail.OrderGroupsList == null)
                                        {
                                            order.OrderDetail.OrderGroupsList = new List<OrderDetail.Group[]>();
                                        }
                                        order.OrderDetail.OrderGroupsList.Add(group);
                                    }
                                }
                            }
                        }
                        // The order is returned even when its detail could not be parsed, in which
                        // case OrderDetail is not filled in.
                        return order;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取订单状态
        /// </summary>
        /// <param name="eleme_order_id">订单号</param>
        /// <returns>订单状态</returns>
        public OrderStatusResponse GetOrderStatus(long eleme_order_id)
        {
            string url = ElemeHelper.GetUtf8(string.Format("order/{0}/status/", eleme_order_id));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            string signedJsonStr = _urlCreator.GetFinalUrl(url, UrlCommentParas, out urlSigned);
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "GET");
            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            if (response != null)
            {
                if (response.Message.Equals("ok"))
                {
                    if (!string.IsNullOrEmpty(response.Data.ToString()))
                    {
                        // Returns the parsed status model directly; null means no reply, a
                        // non-"ok" Message or an empty Data.
                        return JsonConvert.DeserializeObject<OrderStatusResponse>(response.Data.ToString());
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取新订单ID列表
        /// </summary>
        /// <param name="restaurant_id">饿了么餐厅ID, utf8编码</param>
        /// <returns></returns>
        public List<string> GetNewOrderIds(int restaurant_id = -1)
        {
            string url = ElemeHelper.GetUtf8(string.Format("order/new/"));
            string urlSigned;
            Dictionary<string, string> UrlCommentParas = new Dictionary<string, string>();
            // The restaurant filter is only sent for ids above zero, so the default -1 or 0 leaves
            // it out of the request entirely.
            if (restaurant_id > 0)
                UrlCommentParas.Add("restaurant_id", ElemeHelper.UrlEncode(restaurant_id.ToString(), System.Text.Encoding.UTF8));
            string signedJsonStr = _urlCreator.GetFinalUrl_Special(url, UrlCommentParas, out urlSigned);
            string responseStr = ElemeHttphelper.GetHttpData(signedJsonStr, urlSigned, "GET");

            Result response = JsonConvert.DeserializeObject<Result>(responseStr);
            if (response != null)
            {
                if (response.Message.Equals("ok"))
                {
                    if (!string.IsNullOrEmpty(response.Data.ToString()))
                    {
                        NewOrderIdsRsp res = JsonConvert.DeserializeObject<NewOrderIdsRsp>(response.Data.ToString());
                        if (res != null)
                        {
                            List<string> nids = res.Order_ids.ToList<string>();
                            if (nids.Count > 0)
                            {
                                // Data is only logged when new ids exist, so routine empty polls
                                // do not fill the log.
                                SysLogsManager.Instance.AddLogs("查询到新订单ID Json： " + response.Data.ToString());
                            }
                            // An "ok" reply with no ids returns an empty list; null is kept for a
                            // failed or non-"ok" reply.
                            return nids;
                        }
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
