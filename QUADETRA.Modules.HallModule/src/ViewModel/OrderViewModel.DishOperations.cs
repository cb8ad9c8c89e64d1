/*
 * Performs dish-level edits on the order screen's line list `CurrentGoods`: giving dishes away,
 * marking and unmarking them as served through server calls, changing quantities and prices, and
 * deleting lines. Given and edited quantities are merged into an existing line when one matches on
 * dish, kind, history flag and give flag or Sn; otherwise a new line is added and the list is
 * re-sorted by `ViewTag.Index` in descending order, using an incrementing sort counter. Price
 * edits check `GoodsDataService` and `_totalFoodList` to decide whether to clear the time-price
 * flag. Local edits end by recomputing totals through `CalOrderAmount`, while served-state changes
 * reload history with `RefreshHistory`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using DtoMapDtoModel;
using LorveZo.DataTransportObject;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.ComponentModel.Composition;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class OrderViewModel : ScViewModelBase
    {   
        #region 赠送菜
        //确认赠送菜
        private void AddGiveSubmit(List<HistoryGoodDTOViewModel> models)
        {
            // `ToList` runs the loop over a copy of `models`. Each line is copied field by field
            // into a new line. `ChooseGoodsDetail`, `Reminder_Status` and `Sn` are not among the
            // copied fields.
            models.ToList().ForEach(model =>
            {
                var addModel = new HistoryGoodDTOViewModel()
                {
                    Action = model.Action,
                    AlterPrice = model.AlterPrice,
                    CategoryName = model.CategoryName,
                    CategoryId = model.CategoryId,
                    Unit = model.Unit,
                    CurrentCancelNumber = model.CurrentCancelNumber,
                    CurrentNumber = model.CurrentNumber,
                    GoodId = model.GoodId,
                    Goods_type = model.Goods_type,
                    GoodSn = model.GoodSn,
                    Icon = model.Icon,
                    Id = model.Id,
                    IsCancelGive = model.IsCancelGive,
                    IsGive = model.IsGive,
                    IsHuaCai = model.IsHuaCai,
                    IsModify = model.IsModify,
                    IsNotHistory = model.IsNotHistory,
                    KindId = model.KindId,
                    Mark = model.Mark,
                    Name = model.Name,
                    Number = model.Number,
                    Price = model.Price,
                    RetailNumber = model.RetailNumber,
                    Status = model.Status,
                    ViewTag = model.ViewTag,
                    Weight = model.Weight,
                    IsPrintKitchen = model.IsPrintKitchen
                };

                #region 修改为一次性从数据库中获取时价还是时价,在服务务器更新你时价后，判断是否为时价，然后查询数据库在获取时价
                // For a time-priced line, the price is reloaded from the database, and both the
                // source line and the copy take `SellPrice` with the flag cleared. If the lookup
                // returns null, the entered price stays as it is.
                if (model.AlterPrice)
                {
                    var goodModel = GoodsDataService.GetGoodById(model.GoodId, true);
                    if (goodModel != null)
                    {
                        //查询数据库的价格
                        model.Price = goodModel.SellPrice;
                        model.AlterPrice = false;
                        addModel.Price = goodModel.SellPrice;
                        addModel.AlterPrice = false;
                    }
                } 
                #endregion

               // The copy gets the next `SortIndex` as its `Index` entry, added or overwritten.
               // Because `CurrentGoods` is sorted by `Index` descending, the newest line ends up
               // at the top.
               var viewModel = addModel.ViewTag as DynamicViewModel;
               if (viewModel.propertyDictionary.ContainsKey("Index"))
               {
                   viewModel.propertyDictionary["Index"] = SortIndex++;
               }
               else
               {
                   viewModel.propertyDictionary.Add("Index", SortIndex++);
               }

               //改、增(存在於历史记录)
               if ((CurrentGoods.ToList().Any(x => x.GoodId == addModel.GoodId && x.KindId == addModel.KindId && x.IsNotHistory == true && x.IsGive == false)))
               {
                   // The given quantity is taken out of the unsent, non-given line for the same
                   // dish and kind. For example, "3" minus a give of "1" leaves "2". Only an exact
                   // "0" removes the line. `Number` must parse as an integer.
                   var editModel = CurrentGoods.ToList().First(x => x.GoodId == addModel.GoodId && x.KindId == addModel.KindId && x.IsNotHistory == true && x.IsGive == false);
                   editModel.Number = (int.Parse(editModel.Number) - int.Parse(addModel.Number)).ToString();

                   addModel.ChooseGoodsDetail = editModel.ChooseGoodsDetail;
                   addModel.Reminder_Status = editModel.Reminder_Status;

                   if (editModel.Number.Equals("0"))
                   {
                       CurrentGoods.Remove(editModel);
                   }
               }
               // If a given line with the same dish, kind and history flag already exists, the
               // quantities are summed; for example, 1 already given plus 2 makes "3". Otherwise
               // the copy becomes a new line.
               if (CurrentGoods.ToList().Any(x => x.GoodId == addModel.GoodId && x.KindId == addModel.KindId && x.IsNotHistory == addModel.IsNotHistory && x.IsGive == true))
               {
                   var editModel = CurrentGoods.ToList().First(x => x.GoodId == addModel.GoodId && x.KindId == addModel.KindId && x.IsNotHistory == addModel.IsNotHistory && x.IsGive == true);
                   editModel.Number = (int.Parse(editModel.Number) + int.Parse(addModel.Number)).ToString();
               }
               else
               {
                   CurrentGoods.Add(addModel);
                   CurrentGoods.Sort(c => c.ViewTag.Index, ListSortDirection.Descending);
               }

            });
            // The second screen is refreshed once after all lines are merged, then totals are
            // recomputed and the dish panel is closed.
            UpdateSecondScreenOrder(0);
            CalOrderAmount();
            DishesViewVisible = Visibility.Collapsed;
        }
        #endregion

        #region 划菜(点击划菜操作)
        private void DishesFood(HistoryGoodDTOViewModel model)
        {          
            //划菜DTO
            var reqModel = new RequestDishesFoodDTO
            {
                COrderGoodsId = model.Id//订单菜品表Id
            };

            #region 进行划菜
            // A dish that is already marked as served only shows a notice, and no request is made.
            if (model.IsHuaCai)
            {
                HttpBaseHelper.Instance.ShowMessage("该菜品已经划菜！", "提示");
                return;
            }

            string resultstring;
            // Only when `Excute` returns true are the local flag set and the history reloaded.
            // Otherwise the text returned through `resultstring` is shown to the user.
            if (reqModel.Excute(reqModel, out resultstring, UrlPathInfo.Instance.ScreenOrderDishesGood))
            {
                model.IsHuaCai = true;
                RefreshHistory(true);
                DishesViewVisible = Visibility.Collapsed;
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage(resultstring, "提示");
            } 
            #endregion
        }
        #endregion

        #region 取消划菜
        private void CancelDishesFood(HistoryGoodDTOViewModel model)
        {
            // Holding `_obj` keeps concurrent cancel calls from overlapping. The synchronous
            // request runs entirely inside the lock.
            lock (_obj)
            {
                string resultstring = "";
                if (!model.IsHuaCai)
                {
                    HttpBaseHelper.Instance.ShowMessage("该菜品已经取消划菜！", "提示");
                    return;
                }

                // The order-line `Id` is passed as the `c_order_goods_id` query value, and success
                // is read from the boolean `result` field of the response.
                var resJObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.CancelScreenOrderDishesGood, string.Format("c_order_goods_id={0}", model.Id), 0);
                if ((bool)resJObject["result"])
                {
                    model.IsHuaCai = false;
                    RefreshHistory(true);
                    DishesViewVisible = Visibility.Collapsed;
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(resultstring, "提示");
                }
            }
        }
        #endregion

        #region 修改菜品
        //修改菜品,这里是对历史数据进行修改
        private void ModifyGood(HistoryGoodDTOViewModel model)
        {
            HistoryGoodDTOViewModel editModel = new HistoryGoodDTOViewModel();
            // The mark is trimmed of spaces, and a blank mark is stored as null. Existing
            // `ChooseGoodsDetail` is kept when the edited model carries none.
            CurrentFoodModel.Mark = model.Mark.Trim(' ') == "" ? null : model.Mark.Trim(' ');
            if (model.ChooseGoodsDetail != null && model.ChooseGoodsDetail.Any())
            {
                CurrentFoodModel.ChooseGoodsDetail = model.ChooseGoodsDetail;
            }
            // `CurrentNumber` holds the quantity change and is added to the ordered count in the
            // branches below.
            int num = int.Parse(model.CurrentNumber);
            if (CurrentFoodModel.IsNotHistory)
            {
                // For an unsent line, the count becomes the model's `Number` plus the change; for
                // example, "2" plus 3 gives "5". Price, icon, time-price flag and weight are
                // copied over.
                CurrentFoodModel.Number = (int.Parse(model.Number) + int.Parse(num.ToString())).ToString();   //当前已下单数量+修改数量
                CurrentFoodModel.Price = model.Price;
                CurrentFoodModel.Icon = model.Icon;
                CurrentFoodModel.AlterPrice = model.AlterPrice;
                CurrentFoodModel.Weight = model.Weight;

                //更新时价标志
                var goodsModel = _totalFoodList.FirstOrDefault(x => x.Id == Convert.ToInt32(model.GoodId));
                // The time-price icon and flag are cleared when the price matches the catalog.
                // With no kinds, the price is compared to `SellPrice`, and only for non-given
                // lines. With kinds, a match against any kind's price is enough.
                if (goodsModel != null)
                {
                    var priceList = GetKindsByGoodsId(goodsModel.Id);
                    if (!priceList.Any())
                    {
                        if (goodsModel.SellPrice == model.Price && !model.IsGive)//不是赠送菜
                        {
                            CurrentFoodModel.Icon = "none";
                            CurrentFoodModel.AlterPrice = false;
                        }
                    }
                    else
                    {
                        if (priceList.Any(x => x.Price == model.Price))
                        {
                            CurrentFoodModel.Icon = "none";
                            CurrentFoodModel.AlterPrice = false;
                        }
                    }
                }
            }
            else
            {
                // For a history line, an unsent line with the same dish, kind and Sn takes the
                // change. If the model itself is unsent, the count is recomputed from
                // `model.Number` instead, overwriting the first sum.
                if (CurrentGoods.Any(x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory == true && x.Sn == model.Sn))
                {
                    var vm = CurrentGoods.First(x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory == true && x.Sn == model.Sn);//已存在历史本次菜单中的菜品
                    vm.Number = (int.Parse(vm.Number) + int.Parse(num.ToString())).ToString();

                    if (model.IsNotHistory)
                    {
                        vm.Number = (int.Parse(model.Number) + int.Parse(num.ToString())).ToString();
                    }
                }
                else//新菜
                {
                    // Otherwise a new unsent "ADD" line is built with a fresh Guid `Sn`,
                    // `_defaultOrderId` and the next `_sortIndex`. When a match exists,
                    // `editModel` stays the empty instance from the start, so the price writes
                    // below only matter for a new line.
                    editModel = new HistoryGoodDTOViewModel { Action = "ADD", CategoryName = model.CategoryName, CategoryId = model.CategoryId, ChooseGoodsDetail = model.ChooseGoodsDetail, CurrentNumber = "1", GoodId = model.GoodId, Goods_type = model.Goods_type, GoodSn = model.GoodSn, Icon = "none", Id = _defaultOrderId, IsGive = false, IsHuaCai = false, IsNotHistory = true, IsPrintKitchen = model.IsPrintKitchen, KindId = model.KindId, Name = model.Name, Number = "1", Sn = Guid.NewGuid().ToString(), Status = "", Unit = model.Unit, Weight = "0", ViewTag = { Index = _sortIndex++ } };
                }

                CurrentFoodModel.Price = model.Price;

                //更新时价
                var goodsModel = _totalFoodList.FirstOrDefault(x => x.Id == Convert.ToInt32(model.GoodId));
                if (goodsModel != null)
                {
                    var priceList = GetKindsByGoodsId(goodsModel.Id);
                    if (!priceList.Any())
                    {
                        // A dish without kinds prices the new line at the catalog `SellPrice`.
                        editModel.Price = goodsModel.SellPrice;
                        if (goodsModel.SellPrice == model.Price && !model.IsGive)//未修改时价菜
                        {
                            CurrentFoodModel.Icon = "none";
                            CurrentFoodModel.AlterPrice = false;
                        }
                    }
                    else
                    {
                        if (priceList.Any(x => x.Price == model.Price && !model.IsGive))//不是赠送菜并且未修改时价菜
                        {
                            CurrentFoodModel.Icon = "none";
                            CurrentFoodModel.AlterPrice = false;
                        }
                        if (priceList.Any(x => x.Id == CurrentFoodModel.KindId))
                        {
                            // A dish with kinds prices the new line at the price of
                            // `CurrentFoodModel`'s kind, or at "0" when the line is flagged as
                            // given.
                            editModel.Price = editModel.IsGive ? "0" : priceList.First(x => x.Id == CurrentFoodModel.KindId).Price;
                        }
                    }
                }

                // The new line is added only if no unsent line for this dish, kind and Sn exists. A
                // change of zero adds nothing.
                if (!CurrentGoods.Any(x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory == true && x.Sn == model.Sn))
                {
                    // The change is copied into the new line as its whole quantity. For example, a
                    // change of 2 creates a line with `Number` "2".
                    editModel.Number = int.Parse(num.ToString()).ToString();
                    if (editModel.Number != "0")
                    {
                        CurrentGoods.Add(editModel);//Action为add
                        // Re-sorting by `Index` descending places the newly added line, which
                        // holds the highest index, first.
                        CurrentGoods.Sort(c => c.ViewTag.Index, ListSortDirection.Descending);
                    }
                }
            }
            // Totals are recomputed in both branches before the panel closes.
            CalOrderAmount();

            DishesViewVisible = Visibility.Collapsed;
        }

        private List<GoodsKindModel> GetKindsByGoodsId(int goodsId)
        {
            // The returned list is read with `Any` by callers, and an empty list means the dish
            // has no kinds.
            return GoodsDataService.GetKindsByGoodsId(goodsId);
        } 
        #endregion

        #region 删除菜品
        private void DeleteGood(HistoryGoodDTOViewModel model)
        {
            // If no line matches, nothing is removed and no totals or screens are refreshed.
            if (CurrentGoods.Any(x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory == model.IsNotHistory && x.Sn == model.Sn))
            {
                // Only the first line matching dish, kind, history flag and Sn is removed, even when
                // duplicates share them.
                var deleteItem = CurrentGoods.ToList().Find(x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory == model.IsNotHistory && x.Sn == model.Sn);
                CurrentGoods.Remove(deleteItem);
                CalOrderAmount();
                DishesViewVisible = Visibility.Collapsed;
                // The second screen is updated for the deleted dish, so `GoodId` must parse as an
                // integer.
                UpdateSecondScreenOrder(int.Parse(model.GoodId));
            }
        } 
        #endregion
    }
}
