/*
 * Routes a message about an action on an already-ordered dish to the matching edit routine, chosen
 * by the message's Type string, while holding SyncObj. The gift-cancel, delete, price and portion
 * kinds each check a flag that this handler sets and never clears. A second message of a guarded
 * kind is ignored until other code resets that flag. Weight edits and NoModify have no guard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;


using Microsoft.Practices.Prism.Commands;

using AutoMapper;
using DtoMapDtoModel;



using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool.EventDefine;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class HallOrderViewModel : ScViewModelBase
    {
        private void OprationHistoryCallBackAction(WpfClientMessageEventArg a)
        {
            lock (SyncObj)
            {
                dynamic modifydto = a.MessageData;

                var dto = modifydto.Data as HistoryGoodDTOViewModel;

                if (modifydto.Type == "CancelHistoryGive") //取消赠菜
                {
                    if (_isShowOpGive)
                    {
                        return;
                    }

                    _isShowOpGive = true;
                    var pgoods = new List<HistoryGoodDTOViewModel>();

                    pgoods.Add(dto);
                    // Records origin code 4 for the shared ModifyHistory path; the price branch
                    // sets 3 before the same call.
                    _modifyHistoryFrom = 4;

                    //修改菜
                    ModifyHistory(pgoods, modifydto.Type);
                }
                else if (modifydto.Type == "Delete") //删除菜
                {
                    if (_isShowOpDelete)
                    {
                        return;
                    }

                    _isShowOpDelete = true;

                    DishesFood(dto);
                }
                else if (modifydto.Type == "CancelDelete") //取消删除
                {
                    // Cancelling a deletion shares the delete flag, so while either one is
                    // showing, a message of the other kind is also ignored.
                    if (_isShowOpDelete)
                    {
                        return;
                    }

                    _isShowOpDelete = true;

                    CancelDishesFood(dto);
                }
                else if (modifydto.Type == "ModifyPrice") //修改原现价
                {
                    if (_isShowOpModify)
                    {
                        return;
                    }

                    _isShowOpModify = true;

                    var pgoods = new List<HistoryGoodDTOViewModel>();

                    pgoods.Add(dto);
                    _modifyHistoryFrom = 3;

                    // The old price is stored before ModifyHistory runs; the cast turns the
                    // dynamic value into a string and throws at runtime if it is not one.
                    this._oldPrice = (string)modifydto.OldPrice;

                    ModifyHistory(pgoods, modifydto.Type);
                }
                else if (modifydto.Type == "AddNumber") //修改份量
                {
                    if (_isShowOpAdd)
                    {
                        return;
                    }

                    _isShowOpAdd = true;

                    ModifyGoods(dto);
                }
                else if (modifydto.Type == "ModifyWeight") //修改称重
                {
                    var pgoods = new List<HistoryGoodDTOViewModel>();

                    pgoods.Add(dto);

                    ModifyWeightHistory(pgoods);

                    // GoodId is parsed to an int for the second-screen refresh, so a non-numeric
                    // id throws a FormatException here.
                    UpdateSecondScreenOrder(int.Parse(dto.GoodId));
                }
                else if(modifydto.Type == "NoModify") //取消修改
                {
                    // Only hides the dishes view; no guard flag is changed.
                    this.DishesViewVisible=Visibility.Collapsed;
                }
            }
        } //End_Function
    }
}
