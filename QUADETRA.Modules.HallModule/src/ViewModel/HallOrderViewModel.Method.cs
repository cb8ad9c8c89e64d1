
/*
 * Creates the hall ordering screen's commands in one initialization method, each a RelayCommand
 * whose lambda changes bindable state, publishes an event through the event aggregator, or asks
 * for a window by name through PublishShowWindowMessage. Nearly every command first closes the
 * category popup by clearing IsShowAllKindsPopUp. Some private fields are shared between commands.
 * _isCommandCompleted is the can-execute gate for the kitchen and checkout commands, and
 * _isAddOrLessClick links the quantity buttons to the row-click editor. _tmpGoodSetCreatingMode
 * and _tmpSaveCurrentGoods park the current order while a temporary set is built, and let it be
 * restored afterwards.
 */
namespace WpfClient.Modules.HallModule.ViewModel
{
    #region using...

    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;

    using DtoMapDtoModel;


    using global::WpfClient.Modules.HallModule.View;

    using Microsoft.Practices.Prism.Events;

    using Newtonsoft.Json;


    using LorveZo.DataTransportObject.Hall;
    using LorveZo.SqlServiceHelper.Model;
    using LorveZo.SqlServiceHelper.Services;
    using LorveZo.Tool;
    using LorveZo.Tool.Config;
    using LorveZo.Tool.DataTool;
    using LorveZo.Tool.Extension;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.MefTool.EventDefine;
    using LorveZo.WpfClient.Transport.ClientService;

    using MiviDor.DZC;
    using MiviDor.PrintHelper;


    #endregion

    public partial class HallOrderViewModel
    {
        #region Methods

        /// <summary>
        /// Builds the command objects only; every lambda reads the view model's fields when it
        /// runs, not when it is created.
        /// </summary>
        private void InitCommand()
        {
            // Opens the cash drawer through the USB helper, using the printer name from
            // configuration.
            this.OpenMoneyBoxCommand = new RelayCommand(
                () =>
                    {
                        MiviDor.Printer.MoneyBox.OpenMoneyBoxByUsb(
                            ConfigManager.Instance.Config.PrinterName);
                    });

            // The parameter is turned into a string and sent as the message parameter, so a null
            // parameter cannot be passed on.
            this.LinkToSiteCommand = new RelayCommand(
                (x) =>
                    {
                        var evt = this._eventAggregator.GetEvent<WpfClientMessageEvent>();

                        var arg = new WpfClientMessageEventArg("GoToTipSite");
                        arg.MessageData.Param = x.ToString();

                        evt.Publish(arg);
                    });
            // Only hides the food tip panel; the parameter is ignored.
            this.CloseSiteCommand = new RelayCommand(x => { this.ShowFoodTip = Visibility.Collapsed; });
           
            // Shows the dark overlay behind the checkout information.
            this.ShowCheckOutInfoCommand = new RelayCommand(
             () =>
             {
                 this.IsShowAllKindsPopUp = false;
                 this.BlackOpacityVisible = Visibility.Visible;
             });
            
            // Undoes the checkout view completely: it hides the popup, the dishes view and the
            // overlay in one assignment, closes the handler, and tells the main view to refresh
            // seat status. Focus then goes back to the search box so typing can resume at once.
            // ReturnHallViewCommand reuses this command when the dishes view is open.
            this.CloseCheckOutInfoCommand = new RelayCommand(
                () =>
                    {
                        this.IsShowAllKindsPopUp = false;
                        this.DishesViewVisible = this.BlackOpacityVisible= Visibility.Collapsed;
                        DZCHandler.Instance.Close();
                        this._eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SetMainSeatsStatus"));
                        this.OrderView.SetSearchBoxFocus();
                    });

            // Each window-opening command below first sets EatingName to the desk name plus a
            // caption, so the window that opens can show it as its title.
            this.ShowCheckFoodBackWindowCommand = new RelayCommand(
                () =>
                    {
                        this.IsShowAllKindsPopUp = false;
                        this.EatingName = this.DeskName + " 查看退菜";
                        this.ShowCheckFoodBackWindow();
                    });

            // Its can-execute check keeps the dishes window from being opened again while the
            // dishes view is already visible.
            this.ShowFoodDishesWindowCommand = new RelayCommand(
                () =>
                    {
                        this.IsShowAllKindsPopUp = false;
                        this.EatingName = this.DeskName + " 起菜";
                        this.ShowFoodDishesWindow();
                    }, () => this.DishesViewVisible == Visibility.Collapsed);

            this.ShowOrderInfoWindowCommand = new RelayCommand(
                () =>
                    {
                        this.IsShowAllKindsPopUp = false;
                        this.EatingName = this.DeskName + " 订单资料";
                        this.ShowOrderInfoWindow();
                    });

            this.OrderKitchenAgainCommand = new RelayCommand(
                () =>
                    {
                        this.IsShowAllKindsPopUp = false;
                        this.EatingName = this.DeskName + " 重打厨单";
                        this.ShowChangeOrderGoodsAgainWindow();
                    });

            this.WindFoodCommand = new RelayCommand(this.ShowWindFoodViewWindow);

            // Clears _isCommandCompleted before starting, so this command, CheckOutCommand and
            // OrderKitchenCommand all report that they cannot run. Observable.Start runs the
            // kitchen action away from the UI thread. Nothing in this lambda sets the flag back;
            // that is left to the called action.
            this.OrderNoKitchenCommand = new RelayCommand(
                () =>
                    {
                        this._isCommandCompleted = false;
                        this.IsShowAllKindsPopUp = false;
                        Observable.Start(
                            () =>
                                {
                                    this.IsShowMoreCheckOutButtons = false;
                                    this.OrderKitchenAction(false);
                                });
                    }, () => this._isCommandCompleted);

            this.ShowFoodChangeDeskCommand = new RelayCommand(
                () =>
                    {
                        this.IsShowAllKindsPopUp = false;
                        this.EatingName = this.DeskName + " 菜品转台";
                        this.ShowFoodChangeDeskWindow();
                    });

            // Only items already submitted are offered (IsNotHistory false). Each one is marked
            // selected before the list is handed to the batch window. The filtered collection
            // holds the same item objects as CurrentGoods, so IsSelected also changes on the
            // order's own rows.
            this.ShowCopyGoodsWindowCommand = new RelayCommand(
                () =>
                    {
                        this.IsShowAllKindsPopUp = false;
                        this.EatingName = "多桌批量点餐";
                        var tmpCurrentGoods =
                            new SortableObservableCollection<HistoryGoodDTOViewModel>(
                                this.CurrentGoods.ToList().FindAll(x => !x.IsNotHistory));

                        tmpCurrentGoods.ForEach(it => it.IsSelected = true);
                        this.PublishShowWindowMessage("CopyGoodsWindow", tmpCurrentGoods);
                    });

            // Refuses to run while the dishes view is visible and warns when the order is empty.
            // Otherwise it locks the gate flag and submits in the background. The flag is set back
            // to true only after OrderKitchen returns normally, so an exception there leaves these
            // commands disabled.
            this.CheckOutCommand = new RelayCommand(
                () =>
                    {
                        if (this.DishesViewVisible == Visibility.Visible)
                        {
                            return;
                        }

                        this.IsShowAllKindsPopUp = false;
                        if (this.CurrentGoods.Any())
                        {
                            this._isCommandCompleted = false;
                            Observable.Start(
                                () =>
                                    {
                                        this.OrderKitchen(true, false, true);
                                        this._isCommandCompleted = true;
                                    });
                        }
                        else
                        {
                            HttpBaseHelper.Instance.ShowMessage("您还未点餐！", "提示");
                        }
                    }, () => this._isCommandCompleted);

            // Also closes the extra checkout buttons panel, because the give/cancel window
            // replaces it.
            this.ShowFoodGiveOrCancelCommand = new RelayCommand(
                () =>
                    {
                        this.IsShowMoreCheckOutButtons = false;
                        this.IsShowAllKindsPopUp = false;
                        this.EatingName = this.DeskName + "退菜/赠菜";
                        this.ShowFoodGiveOrCancelWindow();
                    });

            // Toggles the extra checkout buttons; each call flips the current visibility.
            this.ShowMoreTakeAwayButtonCommand = new RelayCommand(
                () =>
                    {
                        this.IsShowAllKindsPopUp = false;
                        this.IsShowMoreCheckOutButtons = !this.IsShowMoreCheckOutButtons;
                    });

            // The inner check repeats the can-execute condition. A direct Execute call while a
            // submission is pending then does nothing, instead of starting a second submission.
            this.OrderKitchenCommand = new RelayCommand(
                () =>
                    {
                        if (!this._isCommandCompleted)
                        {
                        }
                        else
                        {
                            this._isCommandCompleted = false;
                            this.IsShowAllKindsPopUp = false;
                            this.OrderKitchenAction(true);
                        }
                    }, () => this._isCommandCompleted);

            // Opens the item editor for a clicked order row. When AddNumberCommand or
            // LessNumberCommand has just set _isAddOrLessClick, the click was on a quantity button
            // inside the row. In that case the flag is only cleared and no editor opens.
            this.ShowFoodAddOprationCommand = new RelayCommand(
                x =>
                    {
                        this.IsShowAllKindsPopUp = false;
                        if (this._isAddOrLessClick)
                        {
                            this._isAddOrLessClick = false;
                        }
                        else
                        {
                            this.currentFoodModel = x as HistoryGoodDTOViewModel;
                            if (this.currentFoodModel == null)
                            {
                                return;
                            }

                            GoodsModel foodDetailModel =
                                this._totalFoodList.FirstOrDefault(s => s.Id.ToString() == this.currentFoodModel.GoodId);
                            if (foodDetailModel == null)
                            {
                                if (!this.currentFoodModel.Is_temp_goods)
                                {
                                    return;
                                }

                                foodDetailModel = new GoodsModel
                                                      {
                                                          Total = "0", 
                                                          Unit = "", 
                                                      };
                            }

                            // Derives the editor's upper limit from stock. Only the text before
                            // the first '.' is kept and parsed as an integer, so a Total of
                            // "12.50" gives "12" and the temporary item's "0" gives "0". Text that
                            // is not numeric makes Convert.ToInt32 throw.
                            var goodTotal = foodDetailModel.Total;

                            goodTotal = $"{goodTotal:F0}";
                            goodTotal = Convert.ToInt32(goodTotal.Split('.')[0]).ToString();

                            // These two writes change the clicked row itself. ViewTag is passed on
                            // by reference below, so the editor sees the same MaxNumber.
                            this.currentFoodModel.ViewTag.MaxNumber = goodTotal;
                            this.currentFoodModel.CurrentNumber = "1";

                            // The editor receives a separate view model, so field edits there do
                            // not change the row until the window applies them. ViewTag, Chooses
                            // and ChooseGoodsDetail are the same references as the row's, not
                            // copies. IsGive is derived from the icon being "give". Status takes
                            // the row's Reminder_Status, and Unit falls back to the catalog unit
                            // when the row has none.
                            var newFoodEditProModel = new HistoryGoodDTOViewModel()
                                                          {
                                                              Action = "",
                                                              ChooseGoodsDetail = this.currentFoodModel.ChooseGoodsDetail,
                                                              Chooses = this.currentFoodModel.Chooses,
                                                              CurrentNumber = this.currentFoodModel.CurrentNumber,
                                                              GoodId = this.currentFoodModel.GoodId,
                                                              Goods_type =
                                                                  this.currentFoodModel.Goods_type,
                                                              GoodSn = this.currentFoodModel.GoodSn,
                                                              Icon = this.currentFoodModel.Icon,
                                                              Id = this.currentFoodModel.Id,
                                                              IsGive = this.currentFoodModel.Icon == "give",
                                                              IsHuaCai =
                                                                  this.currentFoodModel.IsHuaCai,
                                                              IsNotHistory =
                                                                  this.currentFoodModel.IsNotHistory,
                                                              KindId =
                                                                  this.currentFoodModel.KindId,
                                                              Mark = this.currentFoodModel.Mark ?? "",
                                                              Name = this.currentFoodModel.Name,
                                                              Number = this.currentFoodModel.Number,
                                                              Price = this.currentFoodModel.Price,
                                                              Sn = this.currentFoodModel.Sn,
                                                              Status =
                                                                  this.currentFoodModel.Reminder_Status,
                                                              Unit = this.currentFoodModel.Unit
                                                                     ?? foodDetailModel.Unit,
                                                              ViewTag = this.currentFoodModel.ViewTag,
                                                              Weight = this.currentFoodModel.Weight, 
                                                              Is_temp_goods = this.currentFoodModel.Is_temp_goods, 
                                                          };

                            this.EatingName = this.DeskName + " 菜品修改";

                            // Items not yet submitted open the add editor; submitted items open
                            // the history editor.
                            if (this.currentFoodModel.IsNotHistory)
                            {
                                this.PublishShowWindowMessage("OprationAddFoodWindow", newFoodEditProModel);
                            }
                            else
                            {
                                this.PublishShowWindowMessage("OprationHistoryFoodWindow", newFoodEditProModel);
                            }
                        }
                    });

            // A null parameter is ignored. Otherwise the search keyword is cleared before the food
            // is added, so the list leaves search mode.
            this.FoodClickCommand = new RelayCommand(
                x =>
                    {
                        if (x == null)
                        {
                            return;
                        }

                        this.CurrentKeyWord = "";
                        this.IsShowAllKindsPopUp = false;
                        this.FoodClickAction(x, 1);
                    });

            // Passes the handler method itself; its argument comes from the view binding.
            this.KindChangedCommand = new RelayCommand(this.TaskKindChanged);

            // Leaving the screen first cancels temporary set mode, so the parked order is put back
            // into CurrentGoods before the unsubmitted check below. If the dishes view is open,
            // this only closes it and stays on the screen.
            this.ReturnHallViewCommand = new RelayCommand(
                () =>
                    {
                        if (_tmpGoodSetCreatingMode)
                        {
                            CmdCancelTmpSet.Execute(null);
                        }

                        if (this.DishesViewVisible == Visibility.Visible)
                        {
                            this.CloseCheckOutInfoCommand.Execute(null);
                        }
                        else
                        {
                            // Looks for any item not yet submitted (IsNotHistory). If one exists,
                            // the user must confirm that it will be cleared; answering No stays on
                            // the screen.
                            var bolExistNo = false;
                            if (CurrentGoods != null)
                            {
                                CurrentGoods.ToList().ForEach(
                                    X =>
                                    {
                                        if (X.IsNotHistory)
                                        {
                                            bolExistNo = true;
                                        }
                                    });
                            }

                            if (bolExistNo)
                            {
                                if (this.messageBoxService.Show(
                                        "该订单有未落单的商品，若返回主页将被清空，确认此操作？",
                                        "提示",
                                        MessageBoxButton.YesNo) == MessageBoxResult.No)
                                {
                                    return;
                                }
                            }

                            // Closes both popups before returning to the main view, so they are
                            // not still open when this screen is shown again.
                            this.IsShowAllKindsPopUp = false;
                            this.IsShowMoreCheckOutButtons = false;
                            this._eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
                        }
                    });

            // Weighed items and parameters that are not order rows are ignored. Setting
            // _isAddOrLessClick stops the row click that follows from opening the editor.
            this.AddNumberCommand = new RelayCommand(
                x =>
                    {
                        if (!(x is HistoryGoodDTOViewModel goodPackageDetailModel) || goodPackageDetailModel.Goods_type == "is_weight")
                        {
                            return;
                        }

                        this._isAddOrLessClick = true;
                        var goodId = Convert.ToInt32(goodPackageDetailModel.GoodId);
                        var goodModel = this._totalFoodList.FirstOrDefault(y => y.Id == goodId);

                        // A temporary item missing from the catalog gets a model with JoinStore
                        // false, so only the global cap applies to it. A missing non-temporary
                        // item is left unchanged, but the second screen and the total are still
                        // refreshed.
                        if (goodModel == null)
                        {
                            if (goodPackageDetailModel.Is_temp_goods)
                            {
                                goodModel = new GoodsModel
                                {
                                    JoinStore = false
                                };
                            }
                        }

                        if (goodModel != null)
                        {
                            int curDishNumber = Convert.ToInt32(goodPackageDetailModel.Number);
                            // Global cap check: with a cap of 99 and a current Number of "99", the
                            // step to 100 is refused with a message.
                            if (curDishNumber + 1 > SystemValue.MaxSingleDishNumber)
                            {
                                HttpBaseHelper.Instance.ShowMessage(
                                    string.Format("菜品数量不超过{0}", SystemValue.MaxSingleDishNumber),
                                    "提示");
                                return;
                            }

                            // Stock-limited items stop at the catalog Total. A Number of "3" with
                            // a Total of "5" becomes "4". The first check compares text, so "5"
                            // against "5.00" does not match it. In that case the decimal
                            // comparison below still blocks the increase, but no message is shown.
                            if (goodModel.JoinStore)
                            {
                                if (goodPackageDetailModel.Number == goodModel.Total)
                                {
                                    HttpBaseHelper.Instance.ShowMessage("已到上限", "提示");
                                    return;
                                }
                                
                                if (curDishNumber < Convert.ToDecimal(goodModel.Total))
                                {
                                    goodPackageDetailModel.Number = (curDishNumber + 1).ToString();
                                }
                            }
                            else
                            {
                                goodPackageDetailModel.Number = (curDishNumber + 1).ToString();
                            }
                        }

                        this.UpdateSecondScreenOrder(goodId);
                        this.CalOrderAmount();
                    });

            // The flag is set before the type check, so even an ignored parameter stops the next
            // row click from opening the editor.
            this.LessNumberCommand = new RelayCommand(
                X =>
                    {
                        this._isAddOrLessClick = true;

                        if (!(X is HistoryGoodDTOViewModel goodPackageDetailModel))
                        {
                            return;
                        }

                        // Decrements with no lower bound; only an exact result of 0 removes the
                        // row.
                        goodPackageDetailModel.Number =
                            (Convert.ToInt32(goodPackageDetailModel.Number) - 1).ToString();

                        if (int.Parse(goodPackageDetailModel.Number) == 0)
                        {
                            // The match is by submitted state, GoodId and KindId, but Remove takes
                            // out the exact row instance that was clicked.
                            if (this.CurrentGoods.Any(
                                y => y.IsNotHistory == goodPackageDetailModel.IsNotHistory
                                     && y.GoodId == goodPackageDetailModel.GoodId
                                     && y.KindId == goodPackageDetailModel.KindId))
                            {
                                this.CurrentGoods.Remove(goodPackageDetailModel);

                                // Records each removed row's AuditId once, skipping empty ids and
                                // duplicates, in _removedAuditIds.
                                if (!string.IsNullOrEmpty(goodPackageDetailModel.AuditId)
                                    && !this._removedAuditIds.Contains(goodPackageDetailModel.AuditId))
                                {
                                    this._removedAuditIds.Add(goodPackageDetailModel.AuditId);
                                }
                            }
                        }

                        this.CalOrderAmount();
                        // The GoodId is parsed again here, so a non-numeric id throws after the
                        // total has already been recalculated.
                        this.UpdateSecondScreenOrder(int.Parse(goodPackageDetailModel.GoodId));
                    });

            // Does nothing without a reservation. Existing pre-ordered foods are deleted first and
            // the current list is inserted, so the reservation ends up holding exactly
            // CurrentGoods.
            this.PreOrderFoodCommand = new RelayCommand(
                () =>
                    {
                        if (string.IsNullOrEmpty(this._reservationId))
                        {
                            return;
                        }

                        WpfClient.Modules.HallModule.DataService.HallService.DelPreOrderFoods(this._reservationId);

                        var reslut = CommonServices.InsertPreOrderFoods(
                            this._reservationId,
                            this.CurrentGoods.ToList());
                        if (!reslut)
                        {
                            HttpBaseHelper.Instance.ShowMessage("添加菜品失败！", "");
                        }
                        else
                        {
                            // Printing runs in the background after a successful insert; the
                            // screen returns to the main view without waiting for it. The
                            // reservation id must parse as an integer.
                            Observable.Start(
                                () => { PrintManager.Instance.PrintPredetermineRecord(int.Parse(this._reservationId)); });
                            this._eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
                        }
                    });

            // Enters temporary set mode. The current order moves into _tmpSaveCurrentGoods,
            // matching page counts are zeroed by GoodSn, and CurrentGoods is emptied so the set is
            // built from nothing.
            this.CmdStartCreateTmpSet = new RelayCommand(
                () =>
                    {
                        IsSaving = true;
                        WaitMessage = "进入临时套餐创建模式";

                        _tmpGoodSetCreatingMode = true;

                        _tmpSaveCurrentGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();
                        foreach (var curGood in CurrentGoods)
                        {
                            _tmpSaveCurrentGoods.Add(curGood);

                            var curPageGood = CurrentPageGoods.FirstOrDefault(it => it.GoodSn == curGood.GoodSn);
                            if (curPageGood != null)
                            {
                                curPageGood.GoodsNum = 0;
                            }
                        }

                        CurrentGoods.Clear();

                        // Reloads page 1 of the current category with an empty keyword and
                        // remembers it in _newGoodSetCateId. A category id of 0 or less skips both
                        // steps.
                        if (_currentCategoryId > 0)
                        {
                            var curCategory =
                                GoodsCategories.FirstOrDefault(it => it.Id == _currentCategoryId);
                            var dto = new RequestGetFoodListDTO()
                            {
                                CategoryId = _currentCategoryId.ToString(),
                                Keyword = "",
                                Page = "1"
                            };
                            ChangeCategory(dto);

                            _newGoodSetCateId = _currentCategoryId;
                        }

                        ShowTmpSetOkCancel = Visibility.Visible;
                        ShowTmpSetCreate = Visibility.Collapsed;
                        // The pre-order flag is saved and switched off for the whole set mode;
                        // CmdCancelTmpSet restores it.
                        _tmpIsPreOrderFood = IsPreOrderFood;
                        IsPreOrderFood = false;

                        IsSaving = false;
                        WaitMessage = "";
                    });

            // Leaves set mode and reverses CmdStartCreateTmpSet. It reloads the category, zeroes
            // all page counts, and puts the parked items back into CurrentGoods. Page counts are
            // then set again from each restored item's Number, matched by GoodSn.
            this.CmdCancelTmpSet = new RelayCommand(
                () =>
                    {
                        IsSaving = true;
                        WaitMessage = "返回普通模式";

                        _tmpGoodSetCreatingMode = false;

                        if (_currentCategoryId > 0)
                        {
                            var curCategory =
                                GoodsCategories.FirstOrDefault(it => it.Id == _currentCategoryId);
                            var dto = new RequestGetFoodListDTO()
                            {
                                CategoryId = _currentCategoryId.ToString(),
                                Keyword = "",
                                Page = "1"
                            };
                            ChangeCategory(dto);
                        }

                        CurrentPageGoods.ForEach(it => it.GoodsNum = 0);
                        CurrentGoods.Clear();
                        // This loop needs _tmpSaveCurrentGoods to have been created by
                        // CmdStartCreateTmpSet. ReturnHallViewCommand calls this command only
                        // while set mode is on.
                        _tmpSaveCurrentGoods.ForEach(it => CurrentGoods.Add(it));
                        foreach (var curGood in CurrentGoods)
                        {
                            var curPageGood = CurrentPageGoods.FirstOrDefault(it => it.GoodSn == curGood.GoodSn);
                            if (curPageGood != null)
                            {
                                curPageGood.GoodsNum = int.Parse(curGood.Number);
                            }
                        }

                        _tmpSaveCurrentGoods.Clear();
                        ShowTmpSetOkCancel = Visibility.Collapsed;
                        IsPreOrderFood = _tmpIsPreOrderFood;
                        // The create-set button stays hidden when the restored order is a
                        // pre-order.
                        ShowTmpSetCreate = IsPreOrderFood ? Visibility.Collapsed : Visibility.Visible;

                        IsSaving = false;
                        WaitMessage = "";
                    });

            // Needs at least one chosen item. The live CurrentGoods collection is handed to the
            // temporary set window, not a copy.
            this.CmdEnsureTmpSet = new RelayCommand(
                () =>
                    {
                        if (CurrentGoods.Count == 0)
                        {
                            HttpBaseHelper.Instance.ShowMessage("请选择临时套餐菜品", "提示");
                            return;
                        }

                        EatingName = "临时套餐";
                        PublishShowWindowMessage(
                            "TempFoodSetWindow",
                            CurrentGoods);
                    });
        }
        #endregion
    }
}
