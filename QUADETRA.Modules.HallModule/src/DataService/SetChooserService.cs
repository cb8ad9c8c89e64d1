/*
 * Fills and reads a set meal's chosen parts for the hall module. The Fill* extension methods add
 * data to a ChooseableFoodSet in place. They set kind names through a parameterised MySQL query,
 * mark sold-out items, and load remarks with the previous choices re-selected. GetRemarks writes
 * those choices back as text in the form that FillRemarks reads. GetComponentGoods turns the
 * picked parts into order-detail view models, and GetChooseGoodsDetail copies those into DTOs.
 * Most methods catch every exception and leave the set unchanged or return an empty or null
 * result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.Contracts;
using System.Linq;
using DtoMapDtoModel;
using MySql.Data.MySqlClient;
using LorveZo.DataTransportObject.Hall;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Extension;
using LorveZo.Tool.TraceManager;

namespace WpfClient.Modules.HallModule.DataService
{
    public static class SetChooserService
    {
        /// <summary>
        /// {0} takes a comma list of parameter names and {1} takes the goods-id parameter name. The
        /// query returns pairs of component id and kind attribute name.
        /// </summary>
        private const string SelectKindsSqlPlaceholder =
            "SELECT cgc.component_goods_id,\r\n       cgk.attr_name\r\nFROM c_goods_component cgc\r\nINNER JOIN c_goods_kinds cgk ON cgk.id=cgc.kinds_id\r\nWHERE cgc.component_goods_id IN ({0})\r\n  AND cgc.goods_id={1}";

        public static void FillKinds(this ChooseableFoodSet foodSet)
        {
            try
            {
                Contract.Assert(foodSet != null);
                // Kinds are looked up for the grandchildren, meaning the foods inside each part,
                // not for the parts.
                var foodBriefInfos = foodSet.Children.SelectMany(c => c.Children).ToList();
                // For three foods this gives "@componentId0,@componentId1,@componentId2". The same
                // index i names the matching MySqlParameter on the next lines, so both Select
                // calls must keep the same order.
                var componentIds = String.Join(",", foodBriefInfos.Select((f, i) => "@componentId" + i));
                var selectKindsSql = String.Format(SelectKindsSqlPlaceholder, componentIds, "@goodsId");
                var parameters = foodBriefInfos.Select((f, i) => new MySqlParameter("@componentId" + i, f.Id)).ToList();
                parameters.Add(new MySqlParameter("@goodsId", foodSet.Id));
                var data = LorveZo.Tool.Common.MySqlHelper.ExecuteDataSet(selectKindsSql, parameters.ToArray());
                if (data.Tables.Count > 0)
                {
                    foreach (DataRow row in data.Tables[0].Rows)
                    {
                        var foodId = row[0].ToString();
                        // Ids are compared as strings. Find returns only the first match, so if an
                        // id appears twice, only its first food gets the kind name.
                        var q = foodBriefInfos.Find(new Predicate<FoodBriefInfo>(f => f.Id == foodId));
                        if (q != null)
                        {
                            q.KindName = row[1].ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public static void FillSelloutInfo(this ChooseableFoodSet foodSet)
        {
            try
            {
                Contract.Assert(foodSet != null);
                var foodBriefInfos = foodSet.Children.SelectMany(c => c.Children).ToList();
                var disabledIds = GoodsDataService.GetGoodsEnabledByIds(foodBriefInfos.Select(f => f.Id)); 
                // Each id returned here marks the first food with that id as sold out. Foods not
                // returned keep their current IsSoldOut value; the flag is never cleared.
                foreach (var disabledId in disabledIds)
                {
                    var foodBriefInfo = foodBriefInfos.Find(new Predicate<FoodBriefInfo>(f => f.Id == disabledId));
                    if (foodBriefInfo != null)
                    {
                        foodBriefInfo.IsSoldOut = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        public static void FillRemarks(this ChooseableFoodSet foodSet, string usedRemarks)
        {
            try
            {
                Contract.Assert(foodSet != null);
                // Convert.ToInt32 throws on a non-numeric set id. The catch then leaves Remarks as
                // it was.
                var rs = new GoodsDataService().GetRemarkByGoodsId(Convert.ToInt32(foodSet.Id));
                foodSet.Remarks = new ObservableCollection<GoodsRemarkModel>(rs);
                if (!string.IsNullOrEmpty(usedRemarks))
                {
                    // The text GetRemarks produces, such as "A;B;", splits into "A", "B" and an
                    // empty last piece. The empty piece matches no remark name.
                    var split = usedRemarks.Split(';');

                    // Only the first remark with a matching name is selected. FirstOrDefault
                    // passes null to DoSafely for names with no match.
                    split.ForEach(r => foodSet.Remarks.FirstOrDefault(r2 => r2.Name == r)
                        .DoSafely(r3 => r3.IsSelected = true));
                }
            }
            catch (Exception)
            {
            }
        }


        public static string GetRemarks(this ChooseableFoodSet foodSet)
        {
            try
            {
                Contract.Assert(foodSet != null);
                // With A and B selected this returns "A;B;". With none selected it returns "" and
                // adds no ';'. If Remarks is null, an exception is thrown and "" is returned.
                var result = string.Join(";", foodSet.Remarks.Where(r => r.IsSelected).Select(r => r.Name));
                if (!string.IsNullOrEmpty(result))
                {
                    result = result + ";";
                }
                return result;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static ObservableCollection<OrderGoodDetailInfoDTOViewModel> GetComponentGoods(int good_id,
            ObservableCollection<FoodSetPart> chooseGoods = null)
        {
            string chooseParam = "";
            string fixedParam = "";
            List<FoodBriefInfo> selectGoods = new List<FoodBriefInfo>();
            List<FoodBriefInfo> fixedGoods = new List<FoodBriefInfo>();
            if (chooseGoods != null)
            {
                foreach (var item in chooseGoods)
                {
                    // Fixed parts add all their foods. Choosable parts add only foods where
                    // HaveValue is set.
                    if (item.IsFixed)
                    {
                        item.Children.ForEach(p => fixedGoods.Add(p));
                    }
                    else
                    {
                        item.Children.Where(p => p.HaveValue).ForEach(food =>
                        {
                            // This changes the caller's FoodBriefInfo, stamping the part's
                            // ChooseID so the filter below can pair group and food.
                            food.GroupId = item.ChooseID;
                            selectGoods.Add(food);
                        });
                    }
                }

                if (selectGoods != null && selectGoods.Any())
                {
                    string d = "";
                    foreach (var o in selectGoods)
                    {
                        // Each entry ends in " or" with no space after it. Two foods give
                        // "(cg.group_id=1 and good.id=5) or(cg.group_id=1 and good.id=7) or".
                        d += string.Format("(cg.group_id={0} and good.id={1}) or", o.GroupId, o.Id);
                    }
                    int last = d.LastIndexOf("or");
                    // last points at the final "or". Removing three characters from last-1 removes
                    // the space before it and the "or", leaving the trailing ")".
                    chooseParam = d.Remove(last - 1, 3);
                }

                if (fixedGoods != null && fixedGoods.Any())
                {
                    // For example, foods 3 and 4 give "3,4". With no chooseGoods, both filters
                    // stay empty strings.
                    fixedParam = string.Join(",", fixedGoods.Select(p => p.Id).ToArray());
                }
            }

            var data = DataServiceHelper.GetComponentGoods(good_id, chooseParam, fixedParam);


            var list = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();

            if (data != null && data.Tables.Count > 0)
            {
                foreach (DataRow row in data.Tables[0].Rows)
                {
                    // int.Parse throws on a non-integer "num". No catch here, so the exception
                    // reaches the caller.
                    var itemCont = int.Parse(row["num"].ToString());
                    var id = row["id"].ToString();
                    var itemCount = itemCont;
                    var isSelect = false;
                    if (selectGoods != null)
                    {
                        var q = selectGoods.FirstOrDefault(p => p.Id == id);
                        if (q != null)
                        {
                            // A chosen food's quantity is the per-set amount times the number
                            // chosen. For example, num 2 and Count 3 give 6. InitCount keeps the
                            // 2.
                            itemCount = itemCont*q.Count;
                            isSelect = true;
                        }
                    }
                    list.Add(new OrderGoodDetailInfoDTOViewModel()
                    {
                        Name = row["name"].ToString(),
                        Unit = row["unit"].ToString(),
                        Count = itemCount,
                        InitCount = itemCont,
                        Id = id,
                        CategoryID = row["category_id"].ToString(),
                        CategoryName = row["cate_name"].ToString(),
                        KindsId = row["kinds_id"].ToString(),
                        IsSelect = isSelect
                    });
                }
            }

            return list;
        }

        public static ObservableCollection<SetFoodChooseDto> GetOrderFoodChooses(HistoryGoodDTOViewModel item)
        {
            try
            {
                // Returns null, not an empty collection, when there is nothing to read. Callers
                // must check for null.
                if (item == null || item.ViewTag == null)
                {
                    return null;
                }
                // If ViewTag is not a DynamicViewModel, this gives null. The next line then
                // throws, and the catch logs it and returns null.
                var dynamicViewModel = item.ViewTag as DynamicViewModel;
                if (dynamicViewModel.propertyDictionary.ContainsKey("FoodSet"))
                {
                    var foodSet = (ChooseableFoodSet) item.ViewTag.FoodSet;
                    // Only foods in choosable parts with a positive count are reported, and each
                    // keeps its DetailID.
                    var result = foodSet.Children
                        .Where(p => !p.IsFixed)
                        .SelectMany(p => p.Children.Where(c => c.Count > 0));
                    return
                        new ObservableCollection<SetFoodChooseDto>(
                            result.Select(
                                f =>
                                    new SetFoodChooseDto()
                                    {
                                        Id = f.Id,
                                        Count = f.Count,
                                        Name = f.Name,
                                        DetailID = f.DetailID
                                    }));
                }
                // Used when the view tag has no FoodSet entry. DetailID is set to "" because these
                // details carry none.
                if (item.ChooseGoodsDetail != null && item.ChooseGoodsDetail.Any())
                {
                    return new ObservableCollection<SetFoodChooseDto>(item.ChooseGoodsDetail.Select(f => new SetFoodChooseDto()
                    {
                        Id = f.Id,
                        Count = f.Count,
                        Name = f.Name,
                        DetailID = ""
                    }));
                }
                return null;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(string.Format("GetOrderFoodChooses: Message:{0},Source:{1},StackTrace:{2}",
                    ex.Message, ex.Source, ex.StackTrace));
                return null;
            }
        }

        public static ObservableCollection<OrderGoodDetailInfoDTO> GetChooseGoodsDetail(
            ObservableCollection<OrderGoodDetailInfoDTOViewModel> data)
        {
            ObservableCollection<OrderGoodDetailInfoDTO> list = new ObservableCollection<OrderGoodDetailInfoDTO>();
            // A null input gives an empty collection, not null.
            if (data != null)
            {
                foreach (OrderGoodDetailInfoDTOViewModel item in data)
                {
                    // IsSelect and InitCount are not copied. Only these fields reach the DTO.
                    list.Add(new OrderGoodDetailInfoDTO()
                    {
                        CategoryID = item.CategoryID,
                        CategoryName = item.CategoryName,
                        Count = item.Count,
                        Id = item.Id,
                        KindsId = item.KindsId,
                        Unit = item.Unit,
                        UnitID = item.UnitID,
                        Name = item.Name
                    });
                }
            }
            return list;
        }
    }
}
