/*
 * Opens the hall order screen's pop-up windows in the "HallWinRegion" region and hands each one
 * its data through a WpfClientMessageEvent. PublishShowWindowMessage reuses or creates the named
 * view, activates it, and publishes a message named "Send{viewName}Source" with the items plus the
 * current seat, desk, order and category context. ShowWindFoodViewWindow builds the list for the
 * 催菜 pop-up from the current goods and sends it through that method. ShowSelectedKindWindow loads
 * GoodsKindView and sends it the counts in the same way. CustomerShow publishes an amount for the
 * customer display from a background task.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using DtoMapDtoModel;
using LorveZo.Service.Business;
using LorveZo.SqlServiceHelper;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using WpfClient.Modules.HallModule.View;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;


namespace WpfClient.Modules.HallModule.ViewModel {
    /// <summary>
    /// 大厅主界面,监控椅子上状态
    /// </summary>
    public partial class HallOrderViewModel : ScViewModelBase {

        /// <summary>
        /// 弹出各类窗口
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="viewName"></param>
        /// <param name="dataSource"></param>
        void PublishShowWindowMessage<T>(string viewName, T dataSource)
        {
            IsShowMoreCheckOutButtons = false;

            // PopLock makes the look-up-then-add sequence atomic, so two overlapping calls cannot
            // both find the view missing and add it to the region twice.
            lock (PopLock)
            {
                // A view added on an earlier call is found under the same name and reused, so each
                // pop-up is created only once per region.
                var item = regionManager.Regions["HallWinRegion"].GetView(viewName);
                if (item == null)
                {
                    // The view name also serves as the container contract name, and the same name
                    // is used as the region key, so the next GetView finds it.
                    item = serviceLocator.GetInstance<object>(viewName);
                    regionManager.Regions["HallWinRegion"].Add(item, viewName);
                }
                regionManager.Regions["HallWinRegion"].Activate(item);
                // The pop-up's 关闭 (CloseWindowCommand) hides the panel as this screen's own close does.
                if ((item as FrameworkElement)?.DataContext is ScViewModelBase popModel) popModel.CloseWindowCommand = CloseCheckOutInfoCommand;
                
                setTrueFalseflag(false);
                
                var wpfClientMessageEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                // The event name is built from the view name, so "WindFoodViewWindow" produces
                // "SendWindFoodViewWindowSource". It is published only after the view has been
                // added and activated. With no seat selected, OrderId is sent as "" and SeatId as
                // "0".
                var args = new WpfClientMessageEventArg(string.Format("Send{0}Source", viewName))
                    {
                        MessageData = {
                            ItemSource = dataSource,
                            SeatDTOViewModel = SeatDTOViewModel,
                            DeskName = DeskName,
                            OrderId = SeatDTOViewModel == null ? "" : SeatDTOViewModel.OrderId,
                            Source = "HallOrderViewModel",
                            SeatId = SeatDTOViewModel == null ? "0" : SeatDTOViewModel.Id,
                            NewGoodSetCateId = _newGoodSetCateId,
                            Categories = GoodsCategories
                        }
                    };
                wpfClientMessageEvent.Publish(args);
                // Both the dishes panel and the dark overlay become visible.
                DishesViewVisible = BlackOpacityVisible = Visibility.Visible;
                OrderView.SetSearchBoxFocus(); 
                
            }
        }
        


        /// <summary>
        /// 显示催菜界面
        /// </summary>
        void ShowWindFoodViewWindow()
        {
            // With no current goods, nothing is built and no pop-up opens.
            if (!CurrentGoods.Any()) return;


            IsShowAllKindsPopUp = false;
            EatingName = DeskName + " 催菜";
            // The pop-up receives new HistoryGoodDTOViewModel copies rather than the items in
            // CurrentGoods.
            var currentGoodsT = new SortableObservableCollection<HistoryGoodDTOViewModel>();
            CurrentGoods.ToList().ForEach(x =>
                {
                    // A null CurrentNumber is set to "0" on the original item as well, not only on
                    // the copy.
                    x.CurrentNumber = x.CurrentNumber ?? "0";
                    // Only items whose IsNotHistory and IsHuaCai flags are both false are copied.
                    if (!(x.IsNotHistory || x.IsHuaCai))
                        currentGoodsT.Add(new HistoryGoodDTOViewModel
                                              {
                                                  Action = x.Action,
                                                  AlterPrice = x.AlterPrice,
                                                  CurrentCancelNumber = x.CurrentCancelNumber,
                                                  CurrentNumber = x.CurrentNumber,
                                                  GoodId = x.GoodId,
                                                  GoodSn = x.GoodSn,
                                                  Icon = x.Icon,
                                                  Id = x.Id,
                                                  IsCancelGive = x.IsCancelGive,
                                                  IsGive = x.IsGive,
                                                  IsHuaCai = x.IsHuaCai,
                                                  IsModify = x.IsModify,
                                                  IsNotHistory = x.IsNotHistory,
                                                  KindId = x.KindId,
                                                  Mark = x.Mark,
                                                  Name = x.Name,
                                                  Number = x.Number,
                                                  Price = x.Price,
                                                  RetailNumber = x.RetailNumber,
                                                  Status = x.Status,
                                                  ViewTag = x.ViewTag
                                              });
                });
            // If the filter leaves nothing, a message box is shown in place of the pop-up.
            if(!currentGoodsT.Any())
                 HttpBaseHelper.Instance.ShowMessage("无菜品","催菜提示");
            else PublishShowWindowMessage("WindFoodViewWindow", currentGoodsT);
        }

        void CustomerShow(string finaPprice, int intType = 2)
        {
            var portName = ConfigManager.Instance.Config.HardwarePort.CustomerShowPort;
            // If no customer display port is configured, nothing is published.
            if (string.IsNullOrEmpty(portName)) return;
            // Observable.Start runs the publish on the default scheduler, not on the calling
            // thread.
            Observable.Start(() =>
                {
                    var wpfClientMessageEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                    var args = new WpfClientMessageEventArg("CustomerShow")
                    {
                        MessageData = {
                            Money = double.Parse(finaPprice).ToString("N"),
                            PortName = portName,
                            DisplayType = intType
                        }
                    };
                    wpfClientMessageEvent.Publish(args);
                }
                );
        }



        /// <summary>
        /// 打开选择菜品界面
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="counts"></param>
        /// <param name="addNumber"></param>
        void ShowSelectedKindWindow(int goodsId, Tuple<int, int, int> counts, int addNumber)
        {
            // Unlike PublishShowWindowMessage, this path loads its view through RegionManage
            // without PopLock, and it does not show the overlay.
            IsShowMoreCheckOutButtons = false;
            //菜品口味备注改成弹出框
            RegionManage.LoadRegionView("GoodsKindView", "HallWinRegion");
            setTrueFalseflag(false);
            var wpfClientMessageEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            // Item1 and Item2 of counts become KindsCount and RemarkCount. Source is set to
            // FUNC_SELECTEDKIND, so the receiver can tell which caller sent the message.
            var args = new WpfClientMessageEventArg("SendGoodsKindViewSource")
            {
                MessageData = {
                                  KindsCount = counts.Item1, 
                                  RemarkCount = counts.Item2,
                                  GoodsId = goodsId,
                                  AddNumber = addNumber, 
                                  Source = FUNC_SELECTEDKIND
                              }
            };
            wpfClientMessageEvent.Publish(args);
            // Only the dishes panel is shown here; BlackOpacityVisible is left as it was.
            DishesViewVisible = Visibility.Visible;
        }
    }
}
