/*
 * Reacts to operation-history messages for an order: one callback reads the message type and hands
 * the attached history item to a matching handler. Per-operation flags stop a second start of the
 * same operation until they are set back. Settruefalseflag sets all four flags together,
 * CancelAddGive clears the give mark on an unsaved current line, and HistoryGiveSubmit passes a
 * list on to ModifyHistory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using Newtonsoft.Json.Linq;
using DtoMapDtoModel;
using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool.EventDefine;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class OrderViewModel : ScViewModelBase
    {
        private void GetOprationHistoryCallBackAction(WpfClientMessageEventArg a)
        {
            // The whole dispatch runs under SyncObj, so each flag check and its set happen
            // together when callbacks overlap.
            lock (SyncObj)
            {
                // The as cast yields null when the payload is another type.
                var b = a.MessageData.Data as HistoryGoodDTOViewModel;
                if (a.MessageData.Type== "CancelHistoryGive")
                {
                    // A give operation already flagged makes this return without acting; the flag
                    // stays set until something sets it back.
                    if (_isshowopgive)
                    {
                        return;
                    }
                    _isshowopgive = true;
                    var v = new List<HistoryGoodDTOViewModel> {b};
                    ModifyHistory(v, false, "1","",false);
                }
                else if (a.MessageData.Type== "Delete")
                {
                    if (_isshowopdelete)
                    {
                        return;
                    }
                        _isshowopdelete = true;
                    DishesFood(b);
                }
                else if (a.MessageData.Type== "CancelDelete")
                {
                    // Delete and CancelDelete share _isshowopdelete, so while it is set either one
                    // blocks the other.
                    if (_isshowopdelete)
                    {
                        return;
                    }
                    _isshowopdelete = true;
                    CancelDishesFood(b);
                }
                else if (a.MessageData.Type== "ModifyPrice")
                {
                    if (_isshowopmodify)
                    {
                        return;
                    }
                    _isshowopmodify = true;
                    var v = new List<HistoryGoodDTOViewModel> {b};
                    ModifyHistory(v,false,"1","",false);
                    
                }
                else if (a.MessageData.Type== "AddNumber")
                {
                    if (_isshowopadd)
                    {
                        return;
                    }
                    _isshowopadd = true;
                    ModifyGood(b);
                }
                else if (a.MessageData.Type== "ModifyWeight")
                {
                    // ModifyWeight has no guard flag and runs every time. It then refreshes the
                    // second-screen order for the good, and int.Parse needs GoodId to be numeric
                    // text.
                    var v = new List<HistoryGoodDTOViewModel> { b };
                    ModifyWeightHistory(v);

                    UpdateSecondScreenOrder(int.Parse(b.GoodId));
                }
                else if (a.MessageData.Type== "NoModify")
                {
                    // NoModify only hides the dishes view, and any other type falls through with
                    // no effect.
                    DishesViewVisible = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// 状态设定
        /// </summary>
        /// <param name="flag"></param>
        private void Settruefalseflag(bool flag)
        {
            // Passing false re-enables every guarded operation at once.
            _isshowopmodify = flag;
            _isshowopadd = flag;
            _isshowopdelete = flag;
            _isshowopgive = flag;
        }

        /// <summary>
        /// 取消赠送菜品操作
        /// </summary>
        /// <param name="model"></param>
        private void CancelAddGive(HistoryGoodDTOViewModel model)
        {
            // The match needs GoodId, KindId, not-history and given together. The first such line
            // takes the model's Icon and loses its give mark, and with no match nothing changes.
            if (CurrentGoods.Any(x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory && x.IsGive))
            {
                var cr = CurrentGoods.FirstOrDefault(X => X.GoodId==model.GoodId && X.KindId==model.KindId &&X.IsNotHistory&&X.IsGive);
                if (cr != null)
                {
                    cr.Icon = model.Icon;
                    cr.IsGive = false;
                    UpdateSecondScreenOrder(int.Parse(model.GoodId));
                }
            }

            
        }
        #region 历史菜品操作相关
        /// <summary>
        /// 历史菜单的赠送菜品操作
        /// </summary>
        /// <param name="models"></param>
        private void HistoryGiveSubmit(List<HistoryGoodDTOViewModel> models)
        {
            // ToList hands ModifyHistory a new list rather than the caller's.
            ModifyHistory(models.ToList(), false, "1","",false);
        }
        #endregion
    }
}
