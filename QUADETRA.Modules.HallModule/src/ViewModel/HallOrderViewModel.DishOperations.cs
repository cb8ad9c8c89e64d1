/*
 * Gift, serve, edit and delete operations on the dish rows of the open order, which the view model
 * holds in CurrentGoods. Rows are matched by GoodId and KindId, and usually also by the
 * IsNotHistory flag and Sn. Quantities are kept as integer strings and changed with int.Parse. New
 * rows take their Index from _sortIndex, and the list is re-sorted by Index descending, so the
 * latest rows come first. The AuditIds of removed rows go into _removedAuditIds once each. Giving,
 * modifying and deleting finish by recomputing totals with CalOrderAmount and collapsing
 * DishesViewVisible, while the serve and unserve paths call the server under lock OBJ, reload the
 * seat's history and write an operation log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using AutoMapper;
using Newtonsoft.Json.Linq;
using DtoMapDtoModel;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.DataTool;
using LorveZo.WpfClient.Transport.ClientService;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class HallOrderViewModel : ScViewModelBase
    { 
        #region 方法
        /// <summary>
        /// Writes the four backing fields with one value, so the give, delete, add and modify
        /// options are shown or hidden together.
        /// </summary>
        private void setTrueFalseflag(bool flag)
        {
            _isShowOpGive = flag;
            _isShowOpDelete = flag;
            _isShowOpAdd = flag;
            _isShowOpModify = flag;
        }


        /// <summary>
        /// Turns the first IsNotHistory gift row of the same dish and kind back into a normal row;
        /// nothing changes when there is no such row.
        /// </summary>
        private void CancelAddGive(HistoryGoodDTOViewModel model)
        {
            if (CurrentGoods.Any(X => X.GoodId == model.GoodId && X.KindId == model.KindId && X.IsNotHistory && X.IsGive))
            {
                HistoryGoodDTOViewModel applyDto =
                    CurrentGoods.FirstOrDefault(
                        X => X.GoodId == model.GoodId && X.KindId == model.KindId && X.IsNotHistory && X.IsGive);
                if (applyDto != null)
                {
                    // The icon comes from the passed row, so the caller decides what marker the
                    // row goes back to.
                    applyDto.Icon = model.Icon;
                    applyDto.IsGive = false;
                    // Only this dish is refreshed on the second screen, and int.Parse needs GoodId
                    // to be numeric.
                    UpdateSecondScreenOrder(int.Parse(model.GoodId));
                }
            }
        }

        /// <summary>
        /// Each model becomes a gift row copied field by field, and its quantity is taken out of
        /// the matching non-gift row.
        /// </summary>
        private void AddGiveSubmit(List<HistoryGoodDTOViewModel> models)
        {
            models.ForEach(model =>
            {
                // The copy gets a fresh Index, so after the descending sort it is placed above
                // older rows.
                var addModel = new HistoryGoodDTOViewModel
                {
                    Action = model.Action,
                    AlterPrice = model.AlterPrice,
                    CurrentCancelNumber = model.CurrentCancelNumber,
                    CurrentNumber = model.CurrentNumber,
                    GoodId = model.GoodId,
                    Goods_type = model.Goods_type,
                    GoodSn = model.GoodSn,
                    Icon = model.Icon,
                    Id = model.Id,
                    Index = _sortIndex++,
                    IsCancelGive = model.IsCancelGive,
                    IsGive = model.IsGive,
                    IsHuaCai = model.IsHuaCai,
                    IsModify = model.IsModify,
                    IsNotHistory = model.IsNotHistory,
                    KindId = model.KindId,
                    Mark = model.Mark,
                    Name = model.Name,
                    Number = model.Number,
                    OperateFrom = model.OperateFrom,
                    OperateRemark = model.OperateRemark,
                    OperateStaffId = model.OperateStaffId,
                    OperateUserId = model.OperateUserId,
                    Price = model.Price,
                    RetailNumber = model.RetailNumber,
                    Status = model.Status,
                    Unit = model.Unit,
                    ViewTag = model.ViewTag,
                    Weight = model.Weight
                };

                // The gift comes out of the first IsNotHistory, non-gift row of the same dish and
                // kind, and that row's detail selections and reminder status carry over to the
                // gift.
                var applyDto =
                   CurrentGoods.FirstOrDefault(x => x.GoodId == addModel.GoodId
                                                    && x.KindId == addModel.KindId
                                                    && x.IsNotHistory
                                                    && !x.IsGive);

                if (applyDto != null)
                {
                    addModel.ChooseGoodsDetail = applyDto.ChooseGoodsDetail;
                    addModel.Reminder_Status = applyDto.Reminder_Status;
                    // Example: a row with Number "3" that gets a gift of "1" is left with "2", and
                    // a gift of "3" leaves "0".
                    applyDto.Number = (int.Parse(applyDto.Number) - int.Parse(addModel.Number)).ToString();
                    // Only an exact "0" removes the row.
                    if (applyDto.Number.Equals("0")) //删掉为0的
                    {
                        CurrentGoods.Remove(applyDto);
                        if (!string.IsNullOrEmpty(applyDto.AuditId) && !_removedAuditIds.Contains(applyDto.AuditId))
                        {
                            _removedAuditIds.Add(applyDto.AuditId);
                        }
                    }

                    // This still runs on a row that was just removed. Both rows go back to the
                    // catalogue SellPrice, and if GetGoodById returns null the altered price
                    // stays.
                    if (applyDto.AlterPrice)//改价情况下点赠菜把价格还原
                    {
                        GoodsModel goodinfo = GoodsDataService.GetGoodById(applyDto.GoodId, false);
                        if (goodinfo != null)
                        {
                            applyDto.Price = goodinfo.SellPrice;
                            applyDto.AlterPrice = false;

                            addModel.Price = goodinfo.SellPrice;
                            addModel.AlterPrice = false;
                        }
                    }
                }
                // An existing gift row with the same dish, kind and IsNotHistory state takes the
                // quantity, so no second gift row is made.
                var sameGivefood =
                    CurrentGoods.ToList()
                        .FirstOrDefault(
                            x =>
                                x.GoodId == addModel.GoodId && x.KindId == addModel.KindId &&
                                x.IsNotHistory == addModel.IsNotHistory && x.IsGive);
                if (sameGivefood != null)
                {
                    // Example: a gift row at "1" that gets a new gift of "2" becomes "3", and
                    // addModel is dropped.
                    sameGivefood.Number = (int.Parse(sameGivefood.Number) + int.Parse(addModel.Number)).ToString();
                }
                else
                {
                    CurrentGoods.Add(addModel);
                    // The list is re-sorted only when a row is added, because merging leaves the
                    // order unchanged.
                    CurrentGoods.Sort(c=>c.Index,ListSortDirection.Descending);
                }
            });
            // The second screen is refreshed once, with argument 0, after all models are handled.
            UpdateSecondScreenOrder(0);
            this.CalOrderAmount();

            DishesViewVisible = Visibility.Collapsed;
        }

        /// <summary>
        /// Marks a row as served on the server. The lock on OBJ keeps two serve or unserve calls
        /// from running at once.
        /// </summary>
        private void DishesFood(HistoryGoodDTOViewModel model)
        {
            lock (OBJ)
            {
                var requestDTO = new RequestDishesFoodDTO {COrderGoodsId = model.Id};
                // A row that is already marked is rejected before any request is sent.
                if (model.IsHuaCai)
                {
                    HttpBaseHelper.Instance.ShowMessage("该菜品已经划菜！", "提示");
                    return;
                }
                string msg = "";
                // The request sends the row Id as COrderGoodsId. On failure, msg holds the text
                // shown in the else branch.
                if (requestDTO.Excute(requestDTO, out msg, UrlPathInfo.Instance.ScreenOrderDishesGood))
                {
                    model.IsHuaCai = true;
                    // Reloading the seat's order history rebuilds the rows after the server
                    // change.
                    this.LoadHistoryOrderInfo(SeatDTOViewModel, true);
                    this.DishesViewVisible = Visibility.Collapsed;

                    // The log entry needs SeatDTOViewModel.OrderId to be numeric, and its Created
                    // time is the integer form returned by DatetimeHelper.
                    var tempHuacai = new OperationlogModel();
                    tempHuacai.OperatorId = OperationLogService.GetLoginStuffId();
                    tempHuacai.OrderId = int.Parse(this.SeatDTOViewModel.OrderId);
                    tempHuacai.Type = "hc";
                    tempHuacai.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                    tempHuacai.ComeFrom = "pc";
                    tempHuacai.Content = string.Format("{0} 划菜了", model.Name);
                    tempHuacai.AuthorizerId = 0;
                    OperationLogService.Add(tempHuacai);
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                }
            }
        }

        /// <summary>
        /// The reverse of DishesFood under the same lock: a row that is not marked is rejected, and
        /// otherwise a synchronous request is made and logged.
        /// </summary>
        private void CancelDishesFood(HistoryGoodDTOViewModel model)
        {
            lock (OBJ)
            {
                if (!model.IsHuaCai)
                {
                    HttpBaseHelper.Instance.ShowMessage("该菜品已经取消划菜！", "提示");
                    return;
                }

                // The row Id goes in the query as c_order_goods_id, and the last argument 0 is
                // passed as it stands.
                JObject jo = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.CancelScreenOrderDishesGood,
                    "c_order_goods_id=" + model.Id,0);

                // The reply must carry a boolean "result", and on false its "msg" text is shown.
                if ((bool)jo["result"])
                {
                    model.IsHuaCai = true;
                    this.LoadHistoryOrderInfo(SeatDTOViewModel, true);
                    this.DishesViewVisible = Visibility.Collapsed;
                    // Logged as type "qxhc", with the same operator, order and time fields as the
                    // serve log.
                    var tempHuacai = new OperationlogModel();
                    tempHuacai.OperatorId = OperationLogService.GetLoginStuffId();
                    tempHuacai.OrderId = int.Parse(this.SeatDTOViewModel.OrderId);
                    tempHuacai.Type = "qxhc";
                    tempHuacai.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                    tempHuacai.ComeFrom = "pc";
                    tempHuacai.Content = string.Format("{0} 取消传菜了", model.Name);
                    tempHuacai.AuthorizerId = 0;
                    OperationLogService.Add(tempHuacai);
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(jo["msg"].ToString(), "提示");
                }
            }
        }


        /// <summary>
        /// Applies the edit dialog's values in model to currentFoodModel. An IsNotHistory row is
        /// changed in place, while for any other row the extra quantity goes into a separate
        /// IsNotHistory row.
        /// </summary>
        private void ModifyGoods(HistoryGoodDTOViewModel model)
        {
            // newmodel stays an empty throwaway unless the else branch builds a new row, so prices
            // written to it in other cases are lost.
            var newmodel = new HistoryGoodDTOViewModel();
            // Surrounding spaces are trimmed and a blank note becomes null. Trim is called on
            // model.Mark, so Mark must not be null.
            currentFoodModel.Mark = (model.Mark.Trim(' ') == "") ? null : model.Mark.Trim(' ');
            // Earlier selections are replaced only by a list that is not empty.
            if (model.ChooseGoodsDetail != null && model.ChooseGoodsDetail.Any())
            {
                currentFoodModel.ChooseGoodsDetail = model.ChooseGoodsDetail;
            }

            //先纪录原值
            int num = int.Parse(model.CurrentNumber);
            // CurrentNumber is added to the row's own Number, so the edit adds to the quantity
            // instead of setting it.
            if (currentFoodModel.IsNotHistory)//暂时菜品还在暂时行里的修改的方式 
            {
                // Example: Number "2" with CurrentNumber "1" gives "3".
                currentFoodModel.Number = (int.Parse(model.Number) + int.Parse(num.ToString())).ToString();
                currentFoodModel.Price = model.Price;
                currentFoodModel.Icon = model.Icon;
                currentFoodModel.AlterPrice = model.AlterPrice;
                currentFoodModel.Weight = model.Weight;

                // Convert.ToInt32 needs GoodId to be numeric. If no catalogue entry is found, the
                // copied icon and AlterPrice stay.
                var goods = _totalFoodList.FirstOrDefault(X => X.Id == Convert.ToInt32(model.GoodId));

                if (goods != null)
                {
                    List<GoodsKindModel> kinds = GetKindsByGoodsId(goods.Id);
                    if (!kinds.Any())
                    {
                        // The altered-price marker is cleared once the price matches the catalogue
                        // price again, but a gift keeps its marker.
                        if (goods.SellPrice == model.Price && !model.IsGive)
                        {
                            currentFoodModel.Icon = "none";
                            currentFoodModel.AlterPrice = false;
                        }
                    }
                    else
                    {
                        // With kinds, a match on any kind's price clears the marker, and here the
                        // gift flag is not checked.
                        if (kinds.Any(x => x.Price == model.Price))
                        {
                            currentFoodModel.Icon = "none";
                            currentFoodModel.AlterPrice = false;
                        }
                    }
                }
            }
            else//已点菜品的信息隐藏起来，增加一个暂时点菜信息 
            {
                // A row that already holds the extra quantity for this Sn gets it added, instead
                // of a new row being built.
                if (
                    CurrentGoods.Any(
                        x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory && x.Sn == model.Sn))
                {
                    HistoryGoodDTOViewModel applyDto = CurrentGoods.First(
                        x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory && x.Sn == model.Sn);
                    // Example: that row at "2" with CurrentNumber "1" becomes "3".
                    applyDto.Number = (int.Parse(applyDto.Number) + int.Parse(num.ToString())).ToString();
                    // When the edited row is itself IsNotHistory, the total is rebuilt from
                    // model.Number, which overwrites the sum above.
                    if (model.IsNotHistory)
                    {
                        applyDto.Number = (int.Parse(model.Number) + int.Parse(num.ToString())).ToString();
                    }
                }
                else
                {
                    // A fresh row with Action "ADD", a new Guid Sn and Index from _sortIndex. Its
                    // Number is set further down.
                    newmodel = new HistoryGoodDTOViewModel
                    {
                        Action = "ADD",
                        ChooseGoodsDetail = model.ChooseGoodsDetail,
                        CurrentNumber = "1",
                        GoodId = model.GoodId,
                        Goods_type = model.Goods_type,
                        GoodSn = model.GoodSn,
                        Icon = "none",
                        Id = _defaultOrderId,
                        Index = _sortIndex++,
                        IsGive = false,
                        IsHuaCai = false,
                        IsNotHistory = true,
                        KindId = model.KindId,
                        Name = model.Name,
                        Number = "1",
                        Sn = Guid.NewGuid().ToString(),
                        Status = "",
                        Weight = "0"
                    };
                }
                // The edited row takes the dialog price whether or not a new row was built.
                currentFoodModel.Price = model.Price;

                GoodsModel goods = _totalFoodList.FirstOrDefault(x => x.Id == Convert.ToInt32(model.GoodId));
                if (goods == null)
                {
                    if (model.Is_temp_goods)
                    {
                        goods = new GoodsModel
                        {
                            Id = int.Parse(model.Id),
                            SellPrice = model.Price
                        };
                    }
                }
                if (goods != null)
                {
                    List<GoodsKindModel> kinds = GetKindsByGoodsId(goods.Id);
                    if (!kinds.Any())
                    {
                        // A new row of a dish with no kinds is priced at SellPrice, not at the
                        // dialog price.
                        newmodel.Price = goods.SellPrice;
                        if (goods.SellPrice == model.Price && !model.IsGive)
                        {
                            currentFoodModel.Icon = "none";
                            currentFoodModel.AlterPrice = false;
                        }
                    }
                    else
                    {
                        if (kinds.Any(x => x.Price == model.Price && !model.IsGive))
                        {
                            currentFoodModel.Icon = "none";
                            currentFoodModel.AlterPrice = false;
                        }
                        // A new row takes the price of the kind that matches
                        // currentFoodModel.KindId, and keeps its default price if no kind matches.
                        if (kinds.Any(x => x.Id == currentFoodModel.KindId))
                        {
                            newmodel.Price = kinds.First(X => X.Id == currentFoodModel.KindId).Price;
                        }
                    }
                }
                // The new row is added only when no unsent row for this dish, kind and Sn exists,
                // and only with a quantity other than "0". Its quantity is CurrentNumber.
                if (
                    !CurrentGoods.Any(
                        x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory && x.Sn == model.Sn))
                {
                    newmodel.Number = (int.Parse(num.ToString())).ToString();
                    if (newmodel.Number != "0")
                    {
                        CurrentGoods.Add(newmodel);
                        CurrentGoods.Sort(C=>C.Index,ListSortDirection.Descending);
                    }
                }
            }

            // Totals are recomputed in both branches, even when nothing was added.
            this.CalOrderAmount();

            DishesViewVisible = Visibility.Collapsed;
        }
        /// <summary>
        /// Callers test the list with Any(). An empty list means the dish has no kinds, and its
        /// SellPrice is the price.
        /// </summary>
        private List<GoodsKindModel> GetKindsByGoodsId(int goodsId)
        {
            return GoodsDataService.GetKindsByGoodsId(goodsId);
        }

        /// <summary>
        /// Removes the first row matching the dish, kind, sent state and Sn. Its AuditId is recorded
        /// once, and then totals and the display for that dish are refreshed.
        /// </summary>
        private void DeleteGood(HistoryGoodDTOViewModel model)
        {
            if (CurrentGoods.Any(
                        x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory == model.IsNotHistory && x.Sn == model.Sn))
            {
                // ToList makes a copy to search, and Find returns the first match, so only one row
                // is removed even when several match.
                HistoryGoodDTOViewModel noHistoryGood = CurrentGoods.ToList().Find(
                    x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory == model.IsNotHistory && x.Sn == model.Sn);
                CurrentGoods.Remove(noHistoryGood);
                if (!string.IsNullOrEmpty(noHistoryGood.AuditId) && !_removedAuditIds.Contains(noHistoryGood.AuditId))
                {
                    _removedAuditIds.Add(noHistoryGood.AuditId);
                }
                this.CalOrderAmount();

                DishesViewVisible = Visibility.Collapsed;

                // Only the deleted dish is refreshed on the second screen, and GoodId must be
                // numeric.
                UpdateSecondScreenOrder(int.Parse(model.GoodId));
            }
        }
        #endregion
    }
}
