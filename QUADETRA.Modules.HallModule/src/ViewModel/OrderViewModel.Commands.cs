/*
 * Creates the order screen's commands and the two helpers they share. InitCommand creates each
 * command as a RelayCommand. Most commands either switch the popup panels by setting visibility
 * flags and EatingName, or call server endpoints through HttpBaseHelper. Dish commands edit
 * CurrentGoods in place and then call CalOrderAmount, which recomputes the total price and count
 * on the dispatcher. Search, category and page commands each build a RequestGetFoodListDTO and
 * hand it to ChangeKind. The _isAddOrMinusClick flag, shared by the plus/minus commands and the
 * row command, keeps one click from also opening the dish window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Timers;
using System.Windows;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WpfClient.Modules.HallModule.View;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.DZC;
using MiviDor.Printer;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class OrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            // Opens the cash drawer over USB, using the printer name from the current
            // configuration.
            HotkeyCommand = new RelayCommand(() =>
            {
                //打开钱箱
                MoneyBox.OpenMoneyBoxByUsb(ConfigManager.Instance.Config.PrinterName);
            });
            LinkToSiteCommand = new RelayCommand((x) =>
            {
                // Pages elsewhere handle navigation: this publishes a "GoToTipSite" message whose
                // Param is the command argument as text.
                var eventAggregator = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                var data = new WpfClientMessageEventArg("GoToTipSite");
                data.MessageData.Param = x.ToString();
                eventAggregator.Publish(data);
            });
            CloseSiteCommand = new RelayCommand((x) =>
            {
                ShowFoodTip = Visibility.Collapsed;
            });
            // Only the text before the first '*' is sent as the keyword, while CurrentKeyWord
            // keeps the full input. For example, "yu*2" searches for "yu" and leaves "yu*2" as the
            // keyword. Results always start at page 1.
            SearchFoodsCommand = new RelayCommand(
            (s) =>
            {
                if (s == null)
                {
                    return;
                }
                CurrentKeyWord = s.ToString();
                RequestGetFoodListDTO orderCommand = new RequestGetFoodListDTO()
                {
                    CategoryId = "",
                    Keyword = s.ToString().Split('*')[0],
                    Page = "1",
                };
                ChangeKind(orderCommand);
            });
            ShowMainSeatsCommand = new RelayCommand(
            () =>
            {
                // Publishes "ShowChangeFood2HallView" carrying the current seat model and the seat
                // name from the loaded order info.
                var data = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                var arg = new WpfClientMessageEventArg("ShowChangeFood2HallView");
                arg.MessageData.SeatModel = SeatDTOViewModel;
                arg.MessageData.Name = RespondGetOrderInfoDTOViewmodel.SeatInfo.Name;
                data.Publish(arg);
            }
            );
            ClearTakeAwayAddFoodsCommand = new RelayCommand(
          () =>
            {
                // Iterates over a copied list because removing items from CurrentGoods while
                // enumerating it directly would throw. Only items with IsNotHistory are removed,
                // so dishes already on the order stay.
                var removeNotHistory = CurrentGoods.ToList();
                removeNotHistory.ForEach((x) =>
                {
                    if (x.IsNotHistory)
                    {

                        CurrentGoods.Remove(x);
                    }
                });

                // CustomerShow is queued after CalOrderAmount, so it reads the new total.
                UpdateGoodsNum(0);
                CalOrderAmount();
                Dispatcher.BeginInvoke(new Action(() => CustomerShow(TakeAwayTotalPrice, 2)));

            }
            );
            //外卖餐厅就餐
            TakeAwayKitchenCommand = new RelayCommand(
        () =>
            {
                // Both takeaway buttons collapse the extra checkout buttons first. They differ
                // only in the first flag passed to TakeAwayKitchenOrNo_New.
                IsShowMoreCheckOutButtons = false;
                TakeAwayKitchenOrNo_New(true, false);
            });
            //外卖餐厅打包
            TakeAwayNoKitchenCommand = new RelayCommand(
       () =>
            {
                IsShowMoreCheckOutButtons = false;
                TakeAwayKitchenOrNo_New(false, false);
            }
            );
            //打印并结账
            TakeAwayOrderAndCheckOutCommand = new RelayCommand(
           () =>
            {
                // Setting _isCommandCompleted to false makes the can-execute check below return
                // false, so the button stays disabled while this flag is false. OnTimeChecked is
                // forced on so the delivery time falls back to the "now + 30 minutes" rule.
                _isCommandCompleted = false;
                OnTimeChecked = true;
                TakeAwayKitchenOrNo_New(true, true);
            }, () => _isCommandCompleted);
            //切换地址
            ShowCheckOutInfoCommand = new RelayCommand(
           () =>
               {
                   // Opens the dark overlay and loads TakeoutAddressUC into TakeoutWinRegion,
                   // which shows the delivery info panel.
                   DishesViewVisible = BlackOpacityVisible = Visibility.Visible;
                   EatingName = "外卖配送信息";
                   RegionManage.LoadRegionView("TakeoutAddressUC", "TakeoutWinRegion");
               }
            );
            //显示保存的外卖信息
            EnsureModifyCheckOutInfoCommand = new RelayCommand(
           () =>
           {
               //送餐时间处理
               string onTime = "";
               // With OnTimeChecked, delivery is 30 minutes from now. Otherwise the date and time
               // fields are joined, with a missing time read as "00:00". If the result doesn't
               // parse as a date, it falls back to now + 30 minutes. For example, "2024-05-01
               // 12:30" is kept, while an empty date gives " 12:30", which fails to parse.
               if (OnTimeChecked)
               {
                   onTime = System.DateTime.Now.AddMinutes(30).ToString("yyyy-MM-dd HH:mm:ss");
               }
               else
               {
                   onTime = string.Format("{0} {1}", OnTimeDate, OnTimeTime ?? "00:00");
                   DateTime timeResult;
                   if (!DateTime.TryParse(onTime, out timeResult))
                   {
                       onTime = System.DateTime.Now.AddMinutes(30).ToString("yyyy-MM-dd HH:mm:ss");
                   }
               }

               // An order id other than "0" means the order already exists, so the info is saved
               // to the server right away. Otherwise it is only kept in
               // RequestSaveTakeAwayInfoDTOViewModel.
               if (_orderId != "0")
               {
                   // A phone number that fails validation stops the save here, so the panel stays
                   // open.
                   if (!ValidationHelper.IsPhoneNumber(RequestSaveTakeAwayInfoDTOViewModel.ContactPhone))
                   {
                       HttpBaseHelper.Instance.ShowMessage("请输入正确的手机号码！", "");
                       return;
                   }
                   // The values are escaped, so an '&' or '=' in the address, name or note stays
                   // inside its field.
                   var paras = string.Format("address={0}&contect_name={1}&contect_phone={2}&mark={3}&ontime={4}&order_id={5}",
                   Uri.EscapeDataString(RequestSaveTakeAwayInfoDTOViewModel.Address ?? ""), Uri.EscapeDataString(RequestSaveTakeAwayInfoDTOViewModel.ContactName ?? ""),
                   RequestSaveTakeAwayInfoDTOViewModel.ContactPhone, Uri.EscapeDataString(RequestSaveTakeAwayInfoDTOViewModel.Mark ?? ""),
                       onTime, _orderId);
                   // The request is async, so the overlay below closes before SaveSuccess receives
                   // the reply.
                   HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenTakeawaySaveTakeawayInfo, paras, (jb) => SaveSuccess(jb), null);
               }
               else
               {
                   if (MemberInfoModel != null)
                   {
                       // For an order that doesn't exist yet, the member's default address, if
                       // any, replaces the typed address and contact name.
                       var defaultAddress = MemberInfoModel.AddressItem.FirstOrDefault(s => s.IsDefault);
                       if (defaultAddress != null)
                       {
                           RequestSaveTakeAwayInfoDTOViewModel.Address = defaultAddress.Address;
                           RequestSaveTakeAwayInfoDTOViewModel.ContactName = defaultAddress.Name;
                       }
                   }

                   RequestSaveTakeAwayInfoDTOViewModel.OnTime = onTime;
                   //编辑订餐时间
                   if (OnTimeChecked)
                   {
                       OnTimeDate = Sendtime;
                   }
               }

               // Closes the overlay on both paths.
               DishesViewVisible = BlackOpacityVisible = Visibility.Collapsed;
               EatingName = "";
           }
            );
            //显示添加地址
            ShowAddAddressWinCommand = new RelayCommand(
           () =>
               {
                   // Swaps the delivery info panel for the address form. The form is cleared, and
                   // _isAddAddress tells SaveMemberAddressCommand to add a new address rather than
                   // edit one.
                   CheckOutInfoVisible = Visibility.Collapsed;
                   EatingName = "添加配送地址";
                   _isAddAddress = true;
                   NewAddress = "";
                   NewContactName = "";
                   AddAddressVisible = Visibility.Visible;
               }
            );
            //保存会员地址
            SaveMemberAddressCommand = new RelayCommand(
           () =>
               {
                   // Both paths call the server synchronously and wait for the reply. On success
                   // they refresh the member through SearchMember and return to the delivery info
                   // panel. The can-execute check disables saving while NewAddress is empty.
                   if (_isAddAddress)
                   {
                       //获取商户地址
                       var data = HttpBaseHelper.Instance.GetRequestJObjectSync($"{UrlPathInfo.Instance.UrlBasePath}PCD/getMerchant", "", 0);
                       // Adding an address needs the merchant's province, city and district ids.
                       // These are read from the getMerchant reply and copied into the request, so
                       // the add is not attempted when that reply lacks "data".
                       if (data == null || data["data"] == null)
                       {
                           messageBoxService.Show("获取商户地址失败", "提示");
                           return;
                       }

                       var append = $"{UrlPathInfo.Instance.UrlBasePath}ScreenMember/addMemberAddress";
                       // A new address is always sent with is_default=1.
                       var param = $"address={Uri.EscapeDataString(NewAddress ?? "")}&name={Uri.EscapeDataString(NewContactName ?? "")}&is_default=1&member_id={MemberInfoModel.Id}" +
                           $"&mobile={MemberInfoModel.Mobile}&province_id={data["data"]["province_id"]}" +
                           $"&city_id={data["data"]["city_id"]}&district_id={data["data"]["district_id"]}";

                       var result = HttpBaseHelper.Instance.GetRequestJObjectSync(append, param, 0);

                       // The cast assumes the reply has a boolean "result" field. A missing field
                       // would throw here.
                       if (result == null || (bool)result["result"] == false)
                       {
                           messageBoxService.Show("增加会员地址失败：" + result?["msg"], "提示");
                           return;
                       }
                       SearchMember();
                       CheckOutInfoVisible = Visibility.Visible;
                       AddAddressVisible = Visibility.Collapsed;
                       EatingName = "外卖配送信息";
                   }
                   else
                   {
                       // Editing uses the id and member id of the item stored by
                       // EditAddressCommand.
                       var append = $"{UrlPathInfo.Instance.UrlBasePath}ScreenMember/editMemberAddress";
                       var param = $"address={Uri.EscapeDataString(NewAddress ?? "")}&address_id={_edittingAddressItem.Id}&member_id={_edittingAddressItem.MemberId}&name={Uri.EscapeDataString(NewContactName ?? "")}";

                       var result = HttpBaseHelper.Instance.GetRequestJObjectSync(append, param, 0);

                       if (result == null || (bool)result["result"] == false)
                       {
                           messageBoxService.Show("修改会员地址失败：" + result?["msg"], "提示");
                           return;
                       }
                       SearchMember();
                       CheckOutInfoVisible = Visibility.Visible;
                       AddAddressVisible = Visibility.Collapsed;
                       EatingName = "外卖配送信息";
                   }

               }, () => !string.IsNullOrEmpty(NewAddress)
            );
            //取消增加地址
            CancelMemberAddressCommand = new RelayCommand(
           () =>
               {
                   // Returns to the delivery info panel without saving. The form fields keep what
                   // was typed.
                   CheckOutInfoVisible = Visibility.Visible;
                   AddAddressVisible = Visibility.Collapsed;
                   EatingName = "外卖配送信息";
               }
            );
            //取消配送信息弹窗
            CloseCheckOutInfoCommand = new RelayCommand(
            () =>
                {
                    // Hides the overlay and dishes panel, calls Close on DZCHandler.Instance, and
                    // puts focus back in the order view's search box.
                    BlackOpacityVisible = Visibility.Collapsed;
                    DishesViewVisible = Visibility.Collapsed;
                    DZCHandler.Instance.Close();
                    EatingName = string.Empty;
                    OrderView.SetSearchBoxFocus();
                }
            );

            ShowCheckFoodBackWindowCommand = new RelayCommand(ShowCheckFoodBackWindow);
            OrderKitchenAgainCommand = new RelayCommand(ShowChangeOrderGoodsAgainWindow);
            WindFoodCommand = new RelayCommand(ShowWindFoodViewWindow);
            ShowFoodGiveOrCancelCommand = new RelayCommand(ShowFoodGiveOrCancelWindow);
            ShowMoreTakeAwayButtonCommand = new RelayCommand(
           () => { IsShowMoreCheckOutButtons = true; });

            ShowFoodAddOprationCommand = new RelayCommand(
            (s) =>
            {
                // The plus/minus buttons sit inside the row, so their click also reaches this
                // command. The flag they set makes this command skip that one call and reset the
                // flag.
                if (_isAddOrMinusClick)
                {
                    //鼠标按下之后的 LeftButtonUp 
                    _isAddOrMinusClick = false;
                    return;
                }
                CurrentFoodModel = s as HistoryGoodDTOViewModel;
                if (CurrentFoodModel == null)
                {
                    return;
                }
                // Looks up the menu entry whose Id equals GoodId. GoodId must be numeric text, or
                // Convert.ToInt32 throws.
                var currentFoodModel = _totalFoodList.FirstOrDefault(x => x.Id == System.Convert.ToInt32(CurrentFoodModel.GoodId));
                if (currentFoodModel == null)
                {
                    return;
                }
                // Only the integer part of the menu entry's Total is used as the maximum quantity.
                // For example, "12.50" gives "12".
                var total = currentFoodModel.Total.ToString();
                var temp = string.Format("{0:F0}", total);
                total = System.Convert.ToInt32(temp.Split('.')[0]).ToString();
                CurrentFoodModel.ViewTag.MaxNumber = total;
                CurrentFoodModel.CurrentNumber = "1";
                // The window gets a copy with the quantity reset to "1". IsGive is true only when
                // Icon is "give", and Status comes from Reminder_Status.
                var tempModel = new HistoryGoodDTOViewModel
                {
                    Action = "",
                    CategoryId = CurrentFoodModel.CategoryId,
                    CategoryName = CurrentFoodModel.CategoryName,
                    ChooseGoodsDetail = CurrentFoodModel.ChooseGoodsDetail,
                    Chooses = CurrentFoodModel.Chooses,
                    CurrentNumber = CurrentFoodModel.CurrentNumber,
                    GoodId = CurrentFoodModel.GoodId,
                    Goods_type = CurrentFoodModel.Goods_type,
                    GoodSn = CurrentFoodModel.GoodSn,
                    Icon = CurrentFoodModel.Icon,
                    Id = CurrentFoodModel.Id,
                    IsGive = CurrentFoodModel.Icon == "give",
                    IsNotHistory = CurrentFoodModel.IsNotHistory,
                    KindId = CurrentFoodModel.KindId,
                    Mark = CurrentFoodModel.Mark ?? "",
                    Name = CurrentFoodModel.Name,
                    Number = CurrentFoodModel.Number,
                    Price = CurrentFoodModel.Price,
                    Sn = CurrentFoodModel.Sn,
                    Status = CurrentFoodModel.Reminder_Status,
                    Unit = CurrentFoodModel.Unit ?? currentFoodModel.Unit,
                    ViewTag = CurrentFoodModel.ViewTag,
                    Weight = CurrentFoodModel.Weight
                };

                // New dishes and dishes already on the order open different editing windows.
                if (CurrentFoodModel.IsNotHistory)
                {
                    ShowOprationAddFoodWindow(tempModel);
                }
                else
                {

                    ShowOprationHistoryFoodWindow(tempModel);
                }


            });

            FoodClickCommand = new RelayCommand((x) => //加菜
                {
                    if (x == null)
                    {
                        return;
                    }
                    // Clears the search keyword before adding the clicked dish with quantity 1.
                    CurrentKeyWord = "";
                    FoodClickAction(x, 1);
                });
            KindChangedCommand = new RelayCommand(
                (x) =>//菜品类别
                {

                    var model = x as GoodsCategoryModel;
                    // Clicking the category that is already selected does nothing. Otherwise only
                    // the clicked category stays checked, and its first page is requested.
                    if (model != null && model.Id != _currentCategoryId)
                    {
                        foreach (var categoryModel in GoodsCategories)
                        {
                            categoryModel.IsChecked = categoryModel.Id == model.Id;
                        }
                        RequestGetFoodListDTO orderCommand = new RequestGetFoodListDTO()
                        {
                            CategoryId = model.Id.ToString(),
                            Keyword = "",
                            Page = "1",
                        };
                        _currentCategoryId = model.Id;
                        ChangeKind(orderCommand);
                    }

                });
            //加数量
            AddNumberCommand = new RelayCommand(
        (x) =>
            {
                var curItem = x as HistoryGoodDTOViewModel;
                // Weighed dishes have no count to step, so they are ignored. Those dishes also
                // don't set _isAddOrMinusClick.
                if (curItem == null || curItem.Goods_type == "is_weight")
                {
                    return;
                }


                var goodId = int.Parse(curItem.GoodId);
                _isAddOrMinusClick = true;
                var goodItem = _totalFoodList.FirstOrDefault(y => y.Id == goodId);
                if (goodItem != null)
                {
                    var currentNum = System.Convert.ToInt32(curItem.Number);
                    // No dish may go above SystemValue.MaxSingleDishNumber. For example, with a
                    // limit of 99, a count of 99 shows a message and stays at 99.
                    if (currentNum + 1 > SystemValue.MaxSingleDishNumber)
                    {
                        HttpBaseHelper.Instance.ShowMessage(string.Format("菜品数量不超过{0}", SystemValue.MaxSingleDishNumber), "提示");
                        return;
                    }
                    // Stock-tracked dishes only go up while the count is below the integer part of
                    // Total. For example, Total "5.00" with Number "5" gives 5 < 5, which is
                    // false, so nothing changes and no message is shown.
                    if (goodItem.JoinStore)
                    {
                        if (int.Parse(curItem.Number) < int.Parse(goodItem.Total.Split('.')[0]))
                        {
                            curItem.Number = (currentNum + 1).ToString();
                        }
                    }
                    else
                    {
                        curItem.Number = (currentNum + 1).ToString();
                    }
                }
                // The second screen and totals are refreshed even when the dish isn't in
                // _totalFoodList.
                UpdateSecondScreenOrder(goodId);
                CalOrderAmount();
            });
            //减数量
            LessNumberCommand = new RelayCommand(
                (x) =>
                {
                    // The flag is set before the null check, unlike in AddNumberCommand.
                    _isAddOrMinusClick = true;
                    var historyGoodDtoViewModel = x as HistoryGoodDTOViewModel;
                    if (historyGoodDtoViewModel == null)
                    {
                        return;
                    }
                    historyGoodDtoViewModel.Number =
                      (System.Convert.ToInt32(historyGoodDtoViewModel.Number) - 1).ToString();
                    // At zero the item is removed, but only if CurrentGoods holds an item with the
                    // same IsNotHistory, GoodId and KindId.
                    if (int.Parse(historyGoodDtoViewModel.Number) == 0)
                    {
                        if (CurrentGoods.Any(y => y.IsNotHistory == historyGoodDtoViewModel.IsNotHistory && y.GoodId == historyGoodDtoViewModel.GoodId && y.KindId == historyGoodDtoViewModel.KindId))
                        {
                            CurrentGoods.Remove(historyGoodDtoViewModel);
                        }
                    }
                    CalOrderAmount();
                    UpdateSecondScreenOrder(int.Parse(historyGoodDtoViewModel.GoodId));
                });

            PageChangedCommand = new RelayCommand(
                (pageIndex) =>
                {

                    // Keeps the current category and drops any keyword, so paging shows the
                    // category list rather than search results.
                    RequestGetFoodListDTO orderCommand = new RequestGetFoodListDTO()
                    {
                        CategoryId = _currentCategoryId.ToString(),
                        Keyword = "",
                        Page = pageIndex.ToString(),
                    };
                    ChangeKind(orderCommand);
                });

            EditAddressCommand = new RelayCommand(
          (x) =>
              {

                  // A null argument casts to null and is skipped. Any other type throws.
                  AddressItem item = (AddressItem)x;
                  if (item != null)
                  {
                      // Fills the form from the chosen address and stores it in
                      // _edittingAddressItem. With _isAddAddress false, saving edits this address.
                      CheckOutInfoVisible = Visibility.Collapsed;
                      EatingName = "更改配送地址";
                      NewAddress = item.Address;
                      NewContactName = item.Name;
                      _isAddAddress = false;
                      _edittingAddressItem = item;
                      AddAddressVisible = Visibility.Visible;
                  }
              });
            DeleteAddressCommand = new RelayCommand(
                (x) =>
                    {
                        AddressItem item = (AddressItem)x;
                        if (item != null)
                        {
                            // Deletes synchronously. On success it refreshes the member and shows
                            // the delivery info panel again.
                            var append = $"{UrlPathInfo.Instance.UrlBasePath}ScreenMember/delMemberAddress";
                            var param = $"address_id={item.Id}&member_id={item.MemberId}";
                            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(append, param, 0);

                            if (result == null || (bool)result["result"] == false)
                            {
                                messageBoxService.Show("删除会员地址失败：" + result?["msg"], "提示");
                                return;
                            }
                            SearchMember();
                            CheckOutInfoVisible = Visibility.Visible;
                            AddAddressVisible = Visibility.Collapsed;
                            EatingName = "外卖配送信息";

                        }
                    });
        }
        /// <summary>
        /// 计算下单金额
        /// </summary>
        private void CalOrderAmount()
        {
            // Runs on the dispatcher, so it reads CurrentGoods after any queued UI work. The
            // totals are set after this method returns.
            Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Weighed dishes use price × weight, with an empty weight counting as 0, and
                    // other dishes use price × count. For example, "12.5" × "2" plus "30" × "0.5"
                    // gives "40.00". Each weighed dish adds 1 to the count, so that order counts
                    // 3.
                    TakeAwayTotalPrice =
                        CurrentGoods.Sum(
                            item =>
                                double.Parse(item.Price) *
                                double.Parse(item.Goods_type == "is_weight" ? (string.IsNullOrEmpty(item.Weight) ? "0" : item.Weight) : item.Number))
                            .ToString("F2");
                    TakeAwayTotalCount =
                        CurrentGoods.Sum(item => int.Parse(item.Goods_type == "is_weight" ? "1" : item.Number)).ToString();

                }));
        }

        /// <summary>
        /// 如果搜索出来的结果是唯一的，则点击
        /// </summary>
        public void AddFoodBySearchResult()
        {
            // A dish is added only when the search returned exactly one item that isn't disabled.
            // An empty result clears the keyword. Two or more results, or one disabled item, leave
            // the keyword unchanged.
            if ((RespondGetFoodListDTOViewModel == null ||
                    RespondGetFoodListDTOViewModel.FoodList == null ||
                    RespondGetFoodListDTOViewModel.FoodList.Count != 1 ||
                    RespondGetFoodListDTOViewModel.FoodList[0].CGood.HasDisabled))
            {
                if (RespondGetFoodListDTOViewModel != null && RespondGetFoodListDTOViewModel.FoodList != null && !(RespondGetFoodListDTOViewModel.FoodList.Any()))
                {
                    CurrentKeyWord = "";
                }
                return;
            }
            // Adds the single match with quantity 1, the same way as clicking it, then clears the
            // keyword.
            FoodClickAction(RespondGetFoodListDTOViewModel.FoodList[0].CGood, 1);
            CurrentKeyWord = "";
        }
    }
}
