/*
 * Handles messages about items of an already placed order. Under a lock it checks that the payload
 * is a history item, picks an action by the message type string, and passes the item to the
 * matching modify, delete, cancel-delete, quantity or weight routine. Boolean flags on the view
 * model stop a second message of the same kind from starting an operation while one is marked as
 * in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using System.Windows;
using System.Windows.Threading;
using DtoMapDtoModel;

namespace WpfClient.Modules.FastFood.ViewModel
{
    public partial class FastFoodOrderViewModel:ScViewModelBase
    {
        /// <summary>
        /// A payload that is not a HistoryGoodDTOViewModel, or a type string that matches no
        /// branch, falls through with no effect.
        /// </summary>
        private void GetOprationHistoryCallBackAction(LorveZo.Tool.MefTool.EventDefine.WpfClientMessageEventArg a)
        {
            // The whole dispatch runs while holding SyncObj, so two messages never interleave
            // their flag checks and sets.
            lock (SyncObj) { 
                HistoryGoodDTOViewModel vm = a.MessageData.Data as HistoryGoodDTOViewModel;
                if (vm != null)
                {
                    if ("CancelHistoryGive".Equals(a.MessageData.Type))
                    {
                        // Once _isShowOpGive is true, every later cancel-give message returns
                        // here, and this method never sets it back to false.
                        if (_isShowOpGive)
                        {
                            return;
                        }
                        _isShowOpGive = true;
                        List<HistoryGoodDTOViewModel> list = new List<HistoryGoodDTOViewModel> { vm };
                        // The single item is wrapped in a list because ModifyHistory takes a
                        // batch. The order is then reloaded so the view shows the changed history.
                        ModifyHistory(list, false, "0", "");
                        LoadHistoryOrderInfo();
                    }
                    else
                        if ("Delete".Equals(a.MessageData.Type))
                        {
                            // Delete and CancelDelete share _isShowOpDelete, so a pending delete
                            // also blocks a cancel-delete, and the other way round.
                            if (_isShowOpDelete)
                            {
                                return;
                            }
                            _isShowOpDelete = true;
                            DishesFood(vm);
                        }
                        else
                            if ("CancelDelete".Equals(a.MessageData.Type))
                            {
                                if (_isShowOpDelete)
                                {
                                    return;
                                }
                                _isShowOpDelete = true;
                                CancelDishesFood(vm);
                            }
                            else
                                if ("ModifyPrice".Equals(a.MessageData.Type))
                                {
                                    if (_isShowOpModify)
                                    {
                                        return;
                                    }
                                    _isShowOpModify = true;
                                    List<HistoryGoodDTOViewModel> list = new List<HistoryGoodDTOViewModel> { vm };
                                    ModifyHistory(list, false, "0", "");
                                    LoadHistoryOrderInfo();
                                }
                                else
                                    if ("AddNumber".Equals(a.MessageData.Type))
                                    {
                                        if (_isShowOpAdd)
                                        {
                                            return;
                                        }
                                        _isShowOpAdd = true;
                                        this.ModifyGoods(vm);
                                    }
                                    else
                                        if ("ModifyWeight".Equals(a.MessageData.Type))
                                        {
                                            // Weight changes have no in-progress flag, so each
                                            // repeated message runs in full.
                                            List<HistoryGoodDTOViewModel> goodList = new List<HistoryGoodDTOViewModel> { vm };
                                            ModifyWeightHistory(goodList);
                                            HistoryGoodDTOViewModel goods = FindCurrentGood(vm);
                                            if (goods != null) { 
                                            // The matching copy in CurrentGoods gets the new
                                            // weight before CalOrderAmount recomputes the totals
                                            // from it.
                                            goods.Weight = vm.Weight;
                                            CalOrderAmount();
                                            // GoodId must be an Int32 in text form, or Int32.Parse
                                            // throws while the lock is held.
                                            UpdateSecondScreenOrder(Int32.Parse(goods.GoodId));
                                            }
                                        }
                                        else
                                            if ("NoModify".Equals(a.MessageData.Type))
                                            {
                                                DishesViewVisible = Visibility.Collapsed;
                                            }
                }
            }
        }

        /// <summary>
        /// Returns the first item in CurrentGoods whose GoodId, KindId and Sn all equal the given
        /// item's, or null when none match. Items that share GoodId and KindId but differ in Sn are
        /// therefore never confused.
        /// </summary>
        private HistoryGoodDTOViewModel FindCurrentGood(HistoryGoodDTOViewModel good)
        {
            return CurrentGoods.FirstOrDefault(x => x.GoodId == good.GoodId && x.KindId == good.KindId && x.Sn == good.Sn);
        }
    }
}
