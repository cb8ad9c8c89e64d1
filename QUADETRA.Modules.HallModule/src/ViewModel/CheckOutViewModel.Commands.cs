/*
 * Builds every command that the checkout screen binds to and sets each one up once, in
 * InitCommand, as a RelayCommand. The commands cover discounts, vouchers, members, split payment,
 * cash, bank card, member card, WeChat and Alipay, debt orders, pre-checkout printing and refunds.
 * They share this view model's state: FinalPrice, the info strings where "未使用" marks an unused
 * benefit, the order and seat ids, SmallView, and the window and overlay visibility flags. Hall
 * orders send the seat id with the order id, while other industry types send only the order id.
 * After a benefit changes, the commands usually set FinalPrice, reload checkout data and then call
 * CalculateWipeChange, in that order.
 */
namespace WpfClient.Modules.HallModule.ViewModel
{
    using LorveZo.DataTransportObject.Hall;
    using LorveZo.DataTransportObject.Hall.Order;
    using LorveZo.DataTransportObject.UrlPath;

    using DtoMapDtoModel;

    using Microsoft.Practices.Prism.Events;

    using Newtonsoft.Json.Linq;

    using LorveZo.SqlServiceHelper.Model;
    using LorveZo.SqlServiceHelper.Services;

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Windows;

    using LorveZo.Tool.Common;
    using LorveZo.Tool.Config;
    using LorveZo.Tool.DataTool;
    using LorveZo.Tool.JsonConvertTool;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.MefTool.EventDefine;
    using LorveZo.Tool.TraceManager;
    using LorveZo.Tool.ViewTool;

    using WpfClient.Modules.HallModule.View;
    using LorveZo.WpfClient.Transport.ClientService;

    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {
        #region 点击事件

        /// <summary>
        /// 初始化各点击命令
        /// </summary>
        private void InitCommand()
        {
            // Runs when a key or a custom pay-type entry is used in the split-payment view. First
            // it passes the new key value to SetUnitePayKeyboardNum. Then it recomputes the
            // member-card, cash and remaining amounts from all entered fields.
            this.SetDiffrenctCommand = new RelayCommand(
                y =>
                    {
                        // The parameter is either a PayTypeDTOViewModel or a plain key value. A
                        // pay type only updates the keyboard when a custom pay type in
                        // CustomPayTypes has the same Id.
                        PayTypeDTOViewModel item = y as PayTypeDTOViewModel;
                        if (item != null)
                        {
                            PayTypeDTOViewModel model =
                            this.CustomPayTypes.FirstOrDefault(s => s.Id == item.Id);
                            if (model != null)
                            {
                                this.SetUnitePayKeyboardNum(item.KeyValue);
                            }
                        }
                        else
                        {
                            // A parameter that is not a pay type is passed to
                            // SetUnitePayKeyboardNum as text.
                            this.SetUnitePayKeyboardNum(y.ToString());
                        }

                        // The "N" format rounds to the culture's number decimal digits and adds
                        // group separators, for example 1234.5 becomes "1,234.50".
                        // double.Parse(string) accepts thousands separators, so this turns back
                        // into 1234.5.
                        string finarPrice = this.FinalPrice.ToString("N");
                        if (string.IsNullOrEmpty(finarPrice))
                            return;
                        double dubFinalPrice = double.Parse(finarPrice);

                        double dubCustom = 0.00;
                         
                        double dubCash = 0.00;
                        double bank;
                        double card;
                        // An empty or non-numeric bank or card field counts as 0, so a partly
                        // filled split payment can still be totalled.
                        if (!double.TryParse(this.UniteBank, out bank))
                        {
                            bank = 0.00;
                        }

                        if (!double.TryParse(this.UniteCard, out card))
                        {
                            card = 0.00;
                        }

                        // The custom pay type with Id -1 is the cash entry, and its value is
                        // assigned rather than added, so if several entries had that Id the last
                        // one would win. Every other pay type is added to the custom total. Any
                        // field that does not parse counts as 0.
                        this.CustomPayTypes.ForEach(
                            x =>
                                {
                                    double kv;
                                    if (!double.TryParse(x.KeyValue, out kv))
                                    {
                                        kv = 0.00;
                                    }

                                    if (x.Id == -1)
                                    {
                                        dubCash = kv;
                                    }
                                    else
                                    {
                                        dubCustom += kv;
                                    }
                                });
                     
                        // Invariant culture keeps the decimal point a "." in the bound text
                        // whatever the machine culture is.
                        this.UniteCustom = dubCustom.ToString(CultureInfo.InvariantCulture);
                        this.UniteCash = dubCash.ToString(CultureInfo.InvariantCulture);

                        // The remaining amount is the final price minus every entered payment,
                        // rounded to 2 places. For example, 100 − 30 (bank) − 20 (card) − 40
                        // (cash) − 5 (custom) gives "5". Overpayment gives a negative value.
                        this.DifferencePrice = Math.Round(
                            dubFinalPrice - bank - card - dubCash
                            - dubCustom,
                            2).ToString(CultureInfo.InvariantCulture);
                    });

            // Stores the invoice amount on the checkout discount as a whole number. Text that is
            // not an integer, such as "12.5", fails int.TryParse and is stored as "0".
            this.SetTaxCommand = new RelayCommand(
                s =>
                    {

                        int invoicePrice;
                        int.TryParse(s.ToString(), out invoicePrice);
                        this.RespondCheckOutDTOViewModel.Discount.InvoicePrice = invoicePrice.ToString();
                    });

            // Sets the amount received from the parameter, then runs the cash checkout command.
            this.CashWipeCommand = new RelayCommand(
               s =>
               {
                   this.RealPrice = s.ToString();

                   // EnsureCashCheckOutCommand submits the "cash" checkout. Its can-execute rule
                   // needs RealPrice to parse as a number.
                   this.EnsureCashCheckOutCommand.Execute(null);
               });

            /*预结账：打印预结账单*/
            this.PreCheckOutCommand = new RelayCommand(() =>
                {
                    // Nothing happens while SmallView holds any text. The other popup-opening
                    // commands below use the same guard.
                    if (!string.IsNullOrEmpty(this.SmallView))
                        return;
                    // The waiting overlay stays up until the background print request returns,
                    // whichever branch ran.
                    this.IsShowWaiting = true;
                    this.Message = "预结账中，请稍等...";
                    // Hall orders send the seat id along with the order id. The other branch
                    // sends only the order id held by this view model.
                    if (this._industryType == IndustryType.Hall)
                    {
                        // IsPrintPreQR is sent as 1 or 0, taken from the IsPrintPreCheckoutQR
                        // config switch.
                        var dto = new RequestCPrintersManagerCallPrintDTO
                        {
                            Action = "pre_order_check",
                            SeatId = _seatId,
                            OrderId = RespondCheckOutDTOViewModel.OrderId,
                            IsPrintPreQR = ConfigManager.Instance.Config.IsPrintPreCheckoutQR.Value ? 1 : 0
                        };


                        // Observable.ToAsync runs the print request on a background scheduler, and
                        // the subscription clears IsShowWaiting once it has finished.
                        Observable.ToAsync(() =>
                        {
                            string msg;
                            if (dto.Excute(dto, out msg, UrlPathInfo.Instance.CPrintersManagerCallPrint))
                            {
                                // On success the screen goes back to the main view and a print is
                                // requested through the event aggregator.
                                this._eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
                                this._eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                            }
                            else
                            {
                                // An empty error message from the request is replaced with a
                                // generic message about checking the network.
                                if (string.IsNullOrEmpty(msg))
                                {
                                    msg = "预结账失败，请检查网络是否正常。";
                                }

                                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                            }
                        })().Subscribe(prop => { this.IsShowWaiting = false; });
                    }
                    else
                    {
                        // Same request and outcome handling as the hall branch, but without a seat
                        // id. The order id comes from _orderid, not from the checkout response.
                        var dto = new RequestCPrintersManagerCallPrintDTO
                        {
                            Action = "pre_order_check",
                            OrderId = _orderid,
                            IsPrintPreQR = ConfigManager.Instance.Config.IsPrintPreCheckoutQR.Value ? 1 : 0
                        };
                        Observable.ToAsync(() =>
                        {
                            string msg;
                            if (dto.Excute(dto, out msg, UrlPathInfo.Instance.CPrintersManagerCallPrint))
                            {
                                this._eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
                                this._eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(msg))
                                {
                                    msg = "预结账失败，请检查网络是否正常。";
                                }

                                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                            }
                        })().Subscribe(prop => { this.IsShowWaiting = false; });
                    }
                });

            /* 搜索会员或优惠券
             */
            this.SearchMemberOrVculurCommand = new RelayCommand(() =>
            {
                // Starts a member or voucher search with false and a null argument.
                this.SearchMember(false, null);
            });

            /*抹零按钮事件*/
            this.WipeCommand = new RelayCommand(this.ClearZero);

            /* 联合结账点击事件
             */
            this.EnsureUniteCheckOutCommand = new RelayCommand(
                () =>
                    {
                        // If the bank-card part of a split payment parses to more than 0, the
                        // payment goes through the POS terminal. Otherwise the split is submitted
                        // directly. For example, an empty UniteBank fails TryParse and goes to
                        // submission.
                        double banKVal;
                        if (double.TryParse(this.UniteBank, out banKVal) && banKVal > 0)
                        {
                            // The split-payment region is closed before the POS flow starts.
                            this.CloseRegionView();
                            this.PosCheckout("unite");
                        }
                        else
                        {
                            this.CheckOutSumbitCommandAction("unite");
                        }
                    },
                () => this.IsCheckoutEnabled);

            /* 关闭联合结账弹窗
             */
            this.CloseSmallWinCommand = new RelayCommand(() =>
                {
                    this.CloseRegionView();
                });

            /*  密码授权
             */
            this.EnsurePrivilageCommand = new RelayCommand(p =>
                {
                    // Applies or removes a privilege discount on the server, then refreshes the
                    // displayed price and summary. The parameter is the discount value, or "-1" to
                    // remove it.
                    if (string.IsNullOrEmpty(p.ToString()))
                    {
                        return;
                    }

                    var list = new List<RquestIdAndDiscountDTO>();
                    string keyWord;
                    // "-1" sends an empty keyword, which is how CancelPrivilegeCommand clears a
                    // discount.
                    if (p.ToString().Equals("-1"))
                    {
                        keyWord = string.Empty;
                    }
                    else
                    {
                        // The selected privilege's Id and the entered discount are wrapped in a
                        // one-element list and sent as JSON in KeyWord.
                        list.Add(new RquestIdAndDiscountDTO
                        {
                            ID = this.SelectedPrivilegeModel.Id,
                            Discount = p.ToString()
                        });
                        keyWord = SingleJsonConvertHelper.Instance.ConvertToJobject(list);
                    }

                    // The request is kept in a field instead of a local variable. It carries the
                    // keyword, the order id and the seat id.
                    this.requestScreenCheckoutOnUsePrivilegeDTO = new
                    RequestScreenCheckoutOnUsePrivilegeDTO()
                    {
                        KeyWord = keyWord,
                        OrderId = _orderid,
                        SeatId = this._seatId
                    };

                    string msg;
                    bool flag;
                    string commanderId;
                    // The generic Excute posts to _privilegePreviewUrl. It reports success through
                    // flag, an error text through msg, and the id of the commander to authorize
                    // through commanderId.
                    var dto =
                        this.requestScreenCheckoutOnUsePrivilegeDTO.Excute
                        <RequestScreenCheckoutOnUsePrivilegeDTO,
                        RespondScreenCheckoutOnUsePrivilegeDTO,
                        RespondScreenCheckoutOnUsePrivilegeDTOViewModel>(
                            this.requestScreenCheckoutOnUsePrivilegeDTO,
                            new RespondScreenCheckoutOnUsePrivilegeDTO(),
                            this._privilegePreviewUrl, out flag, out msg, out commanderId);
                    if (!flag)
                    {
                        // When the server answers exactly "没有权限", a login view model is opened for
                        // a discount account, prefilled with the returned commander id. Its
                        // refresh event is wired to RefalshZhe. Any other failure text is only
                        // shown.
                        if (msg == "没有权限")
                        {
                            // 验证权限
                            this.AuthViewModel = new WpfClient.Modules.CommonWindow.ViewModel.UserLoginViewModel()
                            {
                                EatingName = "打折账号登录",
                                Alias = commanderId
                            };
                            this.AuthViewModel.Evt_Refresh += this.RefalshZhe;

                            this.AuthViewModel.IsShowCreatOrderWindow = true;
                        }
                        else
                            HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                    }
                    else
                    {
                        // On success, FinalPrice is taken from the discount in the response.
                        this.FinalPrice = this.ToDouble(dto.Discount.FinalPrice);

                        this.PriviageInfo = "";
                        // The summary shows the name of the last privilege marked as selected. If
                        // none is marked, it shows "未使用".
                        this.RespondPrivilegeDTO.Privileges.ToList().ForEach(
                            x =>
                                {
                                    if (x.IsSelected)
                                    {
                                        this.PriviageInfo = x.Name;
                                    }
                                });

                        if (this.PriviageInfo == "")
                        {
                            this.PriviageInfo = "未使用";
                        }


                        // The privilege dialog, if one was opened, is closed after a successful
                        // apply.
                        if (this.privilegeWin != null)
                        {
                            this.privilegeWin.Close();
                        }



                        // Checkout data is reloaded so that the other amounts match the new
                        // discount.
                        this.GetCheckoutDataAsync("", false);



                    }
                },
                p =>
                    {
                        //如果优惠不能修改，则还是默认值
                        if (string.IsNullOrEmpty(this.PreDiscount))
                            return true;
                        // When PreDiscount is set, the entered value must be "-1" or a number from
                        // PreDiscount up to 10. For example, with PreDiscount "8.3", "8" is
                        // rejected, while "9.5" and "10" are accepted.
                        if (string.IsNullOrEmpty(p.ToString()))
                        {
                            return false;
                        }

                        //-1 表示取消优惠
                        if (p.ToString().Equals("-1"))
                            return true;

                        // Text that is not a number, such as "abc", disables the command.
                        double ps;
                        if (!double.TryParse(p.ToString(), out ps))
                            return false;
                        if (double.Parse(p.ToString()) < double.Parse(this.PreDiscount) 
                            || double.Parse(p.ToString()) > 10)
                        {
                            return false;
                        }
                        return true;
                    });
            /* 取消折扣优惠
             */
            this.CancelPrivilegeCommand = new RelayCommand(() =>
                {
                    // Puts in a placeholder privilege with Discount -1 and deselects every
                    // privilege. Then it asks the server to remove the discount.
                    this.SelectedPrivilegeModel = new PrivilegeDTO
                    {
                        Discount = -1
                    };
                    this.RespondPrivilegeDTO.Privileges.ToList().ForEach(x =>
                        {
                            x.IsSelected = false;
                        });

                    // Calls Execute directly with "-1", the value that EnsurePrivilageCommand
                    // sends as an empty keyword.
                    this.EnsurePrivilageCommand.Execute("-1");

                    // The wipe-change amount is recalculated from the FinalPrice that the removal
                    // request left.
                    this.CalculateWipeChange(this.FinalPrice);
                });

            /* 取消优惠券
             */
            this.CancelYouHuiQuanCommand = new RelayCommand(() =>
                {
                    // Clears the local voucher list and the saved voucher info before the server
                    // cancel request. This happens even if the request fails later.
                    if (Vouchers != null)
                    {
                        Vouchers.Clear();
                    }

                    // Both branches below post to _cancelVoucherUrl and read the new FinalPrice
                    // from the discount in the response.
                    SaveVoucherInfo("");
                    // Hall orders cancel by seat and order. Other orders cancel by order only.
                    // Both use the same voucher-cancel URL and response type.
                    if (this._industryType == IndustryType.Hall)
                    {
                        var cancelMOVPostBody = new RequestCancelMemberOrVoulerDTO
                        {
                            SeatId = this._seatId,
                            OrderId = _orderid
                        };
                        string msg;
                        bool flag;
                        var dto = cancelMOVPostBody
                            .Excute<RequestCancelMemberOrVoulerDTO,
                                RespondScreenCheckoutOnUsePrivilegeDTO,
                                RespondScreenCheckoutOnUsePrivilegeDTOViewModel>(
                                cancelMOVPostBody, new RespondScreenCheckoutOnUsePrivilegeDTO(),
                                _cancelVoucherUrl, out flag, out msg);
                        // On failure, the server message is shown and FinalPrice stays as it was.
                        if (!flag)
                        {
                            HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                        }
                        else
                        {
                            this.FinalPrice = this.ToDouble(dto.Discount.FinalPrice);
                            this.YouHuiQuanInfo = "未使用";
                            double backEarnest =
                              ToDouble(this.RespondCheckOutDTOViewModel.Discount.RefundEarnest);
                            // Checkout data is reloaded only when the current checkout has a
                            // refund earnest above 0.
                            if (backEarnest > 0)
                            {
                                this.GetCheckoutDataAsync("", false);
                            }
                        }
                    }
                    else
                    {
                        // Non-hall orders use the take-away request type, which carries only the
                        // order id.
                        var cancelMOVPostBody = new RequestTakeAwayCancelMemberOrVoulerDTO
                        {
                            OrderId = _orderid
                        };

                        string msg;
                        bool flag;
                        var dto =
                            cancelMOVPostBody
                                .Excute<RequestTakeAwayCancelMemberOrVoulerDTO,
                                    RespondScreenCheckoutOnUsePrivilegeDTO,
                                    RespondScreenCheckoutOnUsePrivilegeDTOViewModel>(
                                    cancelMOVPostBody, new RespondScreenCheckoutOnUsePrivilegeDTO(),
                                    _cancelVoucherUrl, out flag, out msg);
                        if (!flag)
                        {
                            HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                        }
                        else
                        {
                            this.FinalPrice = this.ToDouble(dto.Discount.FinalPrice);


                            this.YouHuiQuanInfo = "未使用";
                            double backEarnest =
                                ToDouble(this.RespondCheckOutDTOViewModel.Discount.RefundEarnest);
                            if (backEarnest > 0)
                            {
                                this.GetCheckoutDataAsync("", false);
                            }
                        }
                    }


                    // Runs after either branch, whether or not the cancel succeeded.
                    this.CalculateWipeChange(this.FinalPrice);
                });

            /* 取消会员
             */
            this.CancelMemberCommand = new RelayCommand(() =>
                {
                    // Without a configured cancel-member URL, the command does nothing and changes
                    // no state.
                    if (string.IsNullOrEmpty(this._cancelMemberUrl))
                    {
                        return;
                    }

                    // The member account is cleared before the request, so it stays cleared even
                    // if the server rejects the cancel.
                    this.MemberAccount = string.Empty;

                    if (this._industryType == IndustryType.Hall)
                    {
                        var cancelMOVPostBody = new RequestCancelMemberOrVoulerDTO
                        {
                            SeatId = this._seatId,
                            OrderId = _orderid
                        };

                        string msg;
                        bool flag;
                        var dto = cancelMOVPostBody
                            .Excute<RequestCancelMemberOrVoulerDTO,
                                RespondScreenCheckoutOnUsePrivilegeDTO,
                                RespondScreenCheckoutOnUsePrivilegeDTOViewModel>(
                                cancelMOVPostBody, new RespondScreenCheckoutOnUsePrivilegeDTO(),
                                this._cancelMemberUrl, out flag, out msg);

                        if (!flag)
                        {
                            HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                        }
                        else
                        {
                            this.FinalPrice = this.ToDouble(dto.Discount.FinalPrice);

                            this.MemberInfo = "未使用";
                            // Both branches turn off point-to-cash once the member is removed.
                            this.CancelPointToCash();

                        }
                    }
                    else
                    {
                        var cancelMOVPostBody = new RequestTakeAwayCancelMemberOrVoulerDTO
                        {
                            OrderId = _orderid
                        };

                        string msg;
                        bool flag;
                        var dto =
                            cancelMOVPostBody
                                .Excute<RequestTakeAwayCancelMemberOrVoulerDTO,
                                    RespondScreenCheckoutOnUsePrivilegeDTO,
                                    RespondScreenCheckoutOnUsePrivilegeDTOViewModel>(
                                    cancelMOVPostBody, new RespondScreenCheckoutOnUsePrivilegeDTO(),
                                    this._cancelMemberUrl, out flag, out msg);
                        if (!flag)
                        {
                            HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                        }
                        else
                        {
                            this.FinalPrice = this.ToDouble(dto.Discount.FinalPrice);

                            this.MemberInfo = "未使用";
                            //把宾客的积分兑换开关设置成关闭状态
                            this.CancelPointToCash();
                        }
                    }

                    // Checkout data is reloaded and wipe change recalculated after either branch,
                    // whether the cancel succeeded or not.
                    this.GetCheckoutDataAsync("", false);

                    this.CalculateWipeChange(this.FinalPrice);
                });

            /* 显示会员优惠界面
             */
            this.ShowPrivilegeCommand = new RelayCommand(() =>
                {
                    // Opens the privilege dialog. It first turns off member-card checkout mode and
                    // hides the editable-discount panel.
                    if (!string.IsNullOrEmpty(this.SmallView))
                        return;

                    this.isSnackCardCheckout = false;
                    this.EditPrivilegeVisible = Visibility.Collapsed;
                    // The privilege list is fetched only when it is missing or empty.
                    if (this.RespondPrivilegeDTO.Privileges == null 
                        || this.RespondPrivilegeDTO.Privileges.Count == 0)
                    {
                        this.GetPrivilegeList();
                    }

                    // When no privilege is in use, leftover selections are cleared so the dialog
                    // opens with nothing chosen.
                    if (this.PriviageInfo == "未使用" && this.RespondPrivilegeDTO.Privileges != null)
                    {
                        this.RespondPrivilegeDTO.Privileges.ForEach(
                            s => s.IsSelected = false);
                    }

                    // The window comes from the service locator, is fixed at 800×500 and is shown
                    // modally. The reference is kept so other commands can close it.
                    this.privilegeWin = serviceLocator.GetInstance<View.Checkout.PrivilegeWindow>();
                    this.privilegeWin.Width = 800;
                    this.privilegeWin.Height = 500;
                    this.privilegeWin.ShowDialog();
                });

            this.SelectedChangedCommand = new RelayCommand(
                x =>
                    {

                        // Resets the selection to a placeholder with Discount -1 first, so a
                        // parameter that is not a PrivilegeDTO leaves nothing selected.
                        this.SelectedPrivilegeModel = new PrivilegeDTO
                        {
                            Discount = -1
                        };

                        var currModel= x as PrivilegeDTO;  
                        
                        if(currModel == null)
                            return;

                        // Marks as selected only the privilege whose Id matches the clicked one,
                        // and deselects all the others.
                        this.RespondPrivilegeDTO.Privileges.ToList().ForEach(
                            s => s.IsSelected = s.Id == currModel.Id);

                        if (currModel.IsSelected)
                        {
                            // The selection is a new PrivilegeDTO copied from the clicked item, so
                            // later changes to PriviName fields do not touch the list entries.
                            this.SelectedPrivilegeModel = new PrivilegeDTO
                            {
                                Id = currModel.Id,
                                Name = currModel.Name,
                                Discount = currModel.Discount,
                            };
                        }
                        //选中的优惠是否可修改折扣
                        if (!(currModel.IsSelected && currModel.EnabedEdit) || this.SelectedPrivilegeModel == null)
                        {
                            // For a privilege that cannot be edited, PreDiscount is empty, so the
                            // can-execute rule of EnsurePrivilageCommand accepts any value.
                            this.PreDiscount = string.Empty;
                        }
                        else
                        {
                           
                            // The three quick-pick labels are cleared so that labels left from an
                            // earlier selection never remain.
                            this.SelectedPrivilegeModel.PriviName1 = string.Empty;
                            this.SelectedPrivilegeModel.PriviName2 = string.Empty;
                            this.SelectedPrivilegeModel.PriviName3 = string.Empty;
                            // PreDiscount becomes the lowest value the can-execute rule of
                            // EnsurePrivilageCommand will accept.
                            this.PreDiscount = currModel.Discount.ToString();

                            double discount = this.SelectedPrivilegeModel.Discount;
                            double integer = Math.Floor(discount);
                            // Rounds the discount up to the next half step, and a value already on
                            // .5 stays the same. For example, 8.3 gives 8.5 and the labels "8.5",
                            // "9.0", "9.5". 8.7 gives 9 and the labels "9.0", "9.5", "10.0". 9.6
                            // gives 10 and only "10.0".
                            double preDis = discount > integer + 0.5 ? integer + 1 : integer + 0.5;
                            // Each label is filled only if its value does not go over 10, so up to
                            // three quick picks are shown.
                            if (preDis <= 10)
                            {
                                this.SelectedPrivilegeModel.PriviName1 = preDis.ToString("N1");
                            }

                            if (preDis + 0.5 <= 10)
                            {
                                this.SelectedPrivilegeModel.PriviName2 = (preDis + 0.5).ToString("N1");
                            }

                            if (preDis + 1 <= 10)
                            {
                                this.SelectedPrivilegeModel.PriviName3 = (preDis + 1).ToString("N1");
                            }
                            this.EditPrivilegeVisible = Visibility.Visible;
                        }
                    });


            #endregion

            /* 显示欠单界面
             */
            this.IousCheckOutCommand = new RelayCommand(() =>
                {
                    // Clears the debt note before the debt view is shown.
                    this.DebtsMark = "";
                    this.IsShowIous = true;
                });

            // Opens the shared coupon or member window in voucher mode.
            this.YouHuiQuanClickCommand = new RelayCommand(x =>
            {
                if (!string.IsNullOrEmpty(this.SmallView))
                    return;

                this.isSnackCardCheckout = false;
                this.InitVoucherCommand();
                // When no voucher is in use, the previous search result and search text are
                // discarded.
                if (this.YouHuiQuanInfo == "未使用")
                {
                    this.RespondSearchVoucherDTOViewModel = new RespondSearchVoucherDTOViewModel();
                    this.SearchText = "";
                }

                // Cameraflag and the Y/M visibility pair switch the shared window to voucher mode.
                // MemberClickCommand sets the opposite values.
                Cameraflag = CouponType.Coupon;
                this.BlackOpacityVisible = Visibility.Visible;
                YVisible = Visibility.Visible;
                MVisible = Visibility.Collapsed;
                SearchText = string.Empty;

                // The window is shown modally and is taken from the service locator each time.
                var mWindow = serviceLocator.GetInstance<View.OrderViewWindow.CouponWindow>();

                mWindow.ShowDialog();
            }      
                );

            // 选择会员
            this.MemberClickCommand = new RelayCommand(
                s =>
                    {
                        // Opens the same window in member mode. The can-execute rule allows this
                        // only while no member is in use.
                        if (!string.IsNullOrEmpty(this.SmallView))
                            return;
                        try
                        {
                            // A previous member result is discarded only when no member is
                            // applied.
                            if (this.MemberInfo == "未使用" || string.IsNullOrEmpty(MemberInfo))
                            {
                                this.RespondSearchMemberDTOViewModel 
                                    = new RespondSearchMemberDTOViewModel();
                            }

                            this.Cameraflag = CouponType.Member;
                            this.BlackOpacityVisible = Visibility.Visible;
                            this.YVisible = Visibility.Collapsed;
                            this.MVisible = Visibility.Visible;
                            this.PsdVisible = Visibility.Hidden;
                            this.ShowRecharge = Visibility.Collapsed;
                            this.SearchText = string.Empty;

                            // The password field is shown only when the current member result says
                            // the member has a password.
                            if (this.RespondSearchMemberDTOViewModel != null
                            && this.RespondSearchMemberDTOViewModel.Ret.HasMemberPsd)
                            {
                                this.PsdVisible = Visibility.Visible;
                            }

                            // Point-to-cash is reset, and the balance display starts masked as
                            // "*****", with the matching eye icons.
                            this.IsUsePointToCash = false;
                            this.ShowPointToCash = Visibility.Collapsed;
                            this.EnableShowBalance = true;
                            this.MemberAccountFront = "*****";
                            this.ShowGoRecharge = Visibility.Collapsed;
                            this.ShowShortOfBalance = Visibility.Collapsed;
                            this.ShowZhengyan = Visibility.Collapsed;
                            this.ShowBiyan = Visibility.Visible;
                            var mWindow = serviceLocator.GetInstance<View.OrderViewWindow.CouponWindow>();
                            mWindow.ShowDialog();
                        }
                        catch
                        {
                            // Any exception while preparing or showing the window only removes the
                            // dark overlay, so the screen is not left dimmed.
                            this.BlackOpacityVisible = Visibility.Collapsed;
                        }
                    },
                p => string.IsNullOrEmpty(this.MemberInfo) || MemberInfo == "未使用");

            /* 确认现金结账
             */
            this.EnsureCashCheckOutCommand = new RelayCommand(
                () => { this.CheckOutSumbitCommandAction("cash"); }, () =>
                    {
                        // Cash checkout is allowed only when checkout is enabled, the change
                        // amount parses and is not negative, and the received amount parses. For
                        // example, ChargePrice "-2" or RealPrice "" disables it.
                        if (!this.IsCheckoutEnabled)
                            return false;

                        double chargePrice;
                        if (double.TryParse(this.ChargePrice, out chargePrice))
                        {
                            if (chargePrice < 0)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }

                        double realPrice;
                        return double.TryParse(this.RealPrice, out realPrice);
                    });
            /* 现金支付
             */
            this.CashCheckOutCommand = new RelayCommand(() =>
                {
                    // Cash, bank, card, WeChat and split payment each call MemberPayAffairs first.
                    // Each then hands its payment step to ValidateCheckoutAuth as an action
                    // instead of running it directly.
                    if (!string.IsNullOrEmpty(this.SmallView))
                        return;
                    this.MemberPayAffairs();

                    Action action = () =>
                        {
                            CashCheckout("cash");
                        };

                    this.ValidateCheckoutAuth(action, "jzsy");
                });

            /* 银行卡支付
             */
            this.BankCheckOutCommand = new RelayCommand(
                s =>
                    {
                        // The "refund" parameter sets _isRefund to true. A null or any other
                        // parameter leaves its current value.
                        if (s != null && s.ToString().Equals("refund"))
                        {
                            _isRefund = true;
                        }
                        this.MemberPayAffairs();

                        Action action = () =>
                            {
                                this.PosCheckout("bank");
                            };
                        this.ValidateCheckoutAuth(action, "jzsy");
                    });
            /* 会员卡支付
             */

            this.CardCheckOutCommand = new RelayCommand(
                s =>
                    {
                        if (s != null && s.ToString().Equals("refund"))
                        {
                            _isRefund = true;
                        }
                        this.MemberPayAffairs();

                        Action action = () =>
                            {
                                // With no member applied, the tip message is cleared and the
                                // member picker opens instead of paying.
                                if (MemberInfo == "未使用")
                                {
                                    this.IsShowWaiting = false;
                                    this._eventAggregator.GetEvent<WpfClientMessageEvent>().Publish
                                    (
                                        new WpfClientMessageEventArg("SnackCardCheckoutSucess") { MessageData = new ScanPayModel { Action = "ClearTipMsg" } }
                                    );
                                    this.MemberClickCommand.Execute("");
                                }
                                else
                                {
                                    this.IsShowWaiting = true;
                                    // Card payment is the default. A zero amount due switches to
                                    // cash with RealPrice "0", as the comment below says.
                                    string payType = "card";
                                    //应付金额为0时走现金方式
                                    if (this.FinalPrice == 0)
                                    {
                                        this.RealPrice = "0";
                                        payType = "cash";
                                    }
                                    this.CheckOutSumbitCommandAction(payType);
                                }
                            };
                        this.ValidateCheckoutAuth(action, "jzsy");
                    }, s => !this.IsShowWaiting);

            /* 微信支付
             */
            this.WxPayCommand = new RelayCommand(
                s =>
                    {
                        // The approval status of each payment service is checked through
                        // SettingService only while its cached flag is false. Once true, it is not
                        // queried again.
                        if (!SystemValue.IsWeixinApplyPassed)
                        {
                            SystemValue.IsWeixinApplyPassed = SettingService.IsPayApplyPassed("yee_wx");
                        }

                        if (!SystemValue.IsAlipayApplyPassed)
                        {
                            SystemValue.IsAlipayApplyPassed = SettingService.IsPayApplyPassed("alipay");
                        }

                        // When neither service is approved, the user is asked whether to apply. On
                        // yes, a "GoToTipSite" message with "wxpay" is published and the screen
                        // returns to the order view. Either way, no payment starts.
                        if (!SystemValue.IsWeixinApplyPassed && !SystemValue.IsAlipayApplyPassed)
                        {
                            if (new MessageBoxService().Show("您尚未开通微信和支付宝，是否去开通？", "提示", MessageBoxButton.YesNo) ==
                                MessageBoxResult.Yes)
                            {
                                var eventMessage = this._eventAggregator.GetEvent<WpfClientMessageEvent>();
                                var msg = new WpfClientMessageEventArg("GoToTipSite");
                                msg.MessageData.Param = "wxpay";
                                eventMessage.Publish(msg);
                                this.RetuenOrderViewCommand.Execute(null);
                            }

                            return;
                        }

                        if (s != null && s.ToString().Equals("refund"))
                        {
                            _isRefund = true;
                        }

                        this.MemberPayAffairs();

                        Action action = () =>
                            {
                                // IsWeXinPay is later read by ApplyForWxPayCommand to choose
                                // between "wxpay" and "alipay".
                                this.IsWeXinPay = true;
                                // If the checkout response has no YeeWx value or has "false", the
                                // apply-for-payment region is loaded instead of the QR window.
                                if (this.RespondCheckOutDTOViewModel.YeeWx == null ||
                                    this.RespondCheckOutDTOViewModel.YeeWx.Equals("false"))
                                {
                                    this.LoadRegionView("ApplyPayUC");
                                }
                                else
                                {
                                    // The QR image is shown through the event aggregator, and the
                                    // dark overlay covers the screen while the modal pay window is
                                    // open. It is removed after the window closes.
                                    this._eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("showWx");
                                    this.BlackOpacityVisible = Visibility.Visible;
                                    var window = serviceLocator.GetInstance<View.Checkout.WePayWindow>();
                                    window.ShowDialog();
                                    this.BlackOpacityVisible = Visibility.Collapsed;
                                }
                            };
                        this.ValidateCheckoutAuth(action, "jzsy");
                    });

            /* 联合结账处理
             */
            this.ShowUniteCommand = new RelayCommand(() =>
                {
                    if (!string.IsNullOrEmpty(this.SmallView))
                        return;
                    this.MemberPayAffairs();

                    Action action = () =>
                        {
                            // Clears the bank, card and every custom pay-type amount before the
                            // split-payment view opens, so the remaining amount starts from
                            // scratch.
                            this.UniteBank = this.UniteCard = "";
                            this.CustomPayTypes.ForEach(x => { x.KeyValue = ""; });

                            // The member-card text field is shown only when a member is applied.
                            // Otherwise a label is shown in its place.
                            if (this.MemberInfo == "未使用")
                            {
                                this.IsUniteMemberTextShow = false;
                                this.MemberLabelVisible = Visibility.Visible;
                            }
                            else
                            {
                                this.MemberLabelVisible = Visibility.Collapsed;
                                this.IsUniteMemberTextShow = true;
                            }

                            // If no POS terminal is found, an error label is shown and the
                            // bank-card amount field is disabled.
                            if (!this.IsPosExist())
                            {
                                this.PosInfo = "* Pos机连接异常！";
                                this.PosLabelVisible = Visibility.Visible;
                                this.UniteBankTextEnable = false;
                            }
                            else
                            {
                                this.PosLabelVisible = Visibility.Collapsed;
                                this.UniteBankTextEnable = true;
                            }

                            // The received amount is cleared before the split-payment region is
                            // loaded.
                            this.RealPrice = "";
                            this.LoadRegionView("UnitePayUC");
                        };
                    this.ValidateCheckoutAuth(action, "jzsy");
                });

            /* 挂账
             */
            this.ShowOnAccountCommand = new RelayCommand(() =>
                {
                    Action action = () =>
                        {
                            this.LoadRegionView("OnAccountPayUC");
                        };
                    // On-account payment is checked with a different authorization code than the
                    // other payment types.
                    this.ValidateCheckoutAuth(action, "sygz");
                });

            /* 确定欠单处理
             */
            this.EnsureIousCommand = new RelayCommand(() =>
                {
                    // A debt order needs member data on the checkout, and its mobile number must
                    // pass ValidationHelper.IsPhoneNumber. If not, a message is shown or nothing
                    // happens.
                    if (this.RespondCheckOutDTOViewModel == null || RespondCheckOutDTOViewModel.Member == null)
                    {
                        return;
                    }
                    if (!ValidationHelper.IsPhoneNumber(RespondCheckOutDTOViewModel.Member.Mobile))
                    {
                        HttpBaseHelper.Instance.ShowMessage("请输入正确的联系电话！", "");
                        return;
                    }
                    this.CheckOutSumbitCommandAction("ious");
                },
            () => this.IsCheckoutEnabled);

            /*返回订单界面*/
            this.RetuenOrderViewCommand = new RelayCommand(() =>
                {
                    try
                    {
                        // While SmallView holds any text, only the region view is closed and the
                        // checkout screen stays open.
                        if (!string.IsNullOrEmpty(this.SmallView))
                        {
                            this.CloseRegionView();
                            return;
                        }
                        // Full exit disposes this view model, closes the region and updates the
                        // second screen with true. Then it returns to the main view.
                        this.Dispose();
                        this.CloseRegionView();

                        this.UpdateSecondScreenOrder(true);

                        this._eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
                    }
                    catch(Exception ex)
                    {
                        // Any exception while closing is logged rather than rethrown.
                        SysLogsManager.Instance.AddError(ex,"关闭结账界面","");
                    }
                });

            /* 搜索
             */
            this.SearchMemberAccountCommand = new RelayCommand(s =>
                {
                    // A null or empty search parameter is ignored.
                    if (s == null || s.ToString().Equals(""))
                        return;
                    // Runs on a background scheduler. Each run first searches the member account
                    // with all three flags false, then flips between showing the real account and
                    // the "*****" mask.
                    Observable.Start(() =>
                        {
                            this.SearchMemberAccount(s, false, false, false);

                            if (this.EnableShowBalance)
                            {
                                this.EnableShowBalance = false;
                                this.MemberAccountFront = this.MemberAccount;
                            }
                            else
                            {
                                this.EnableShowBalance = true;
                                this.MemberAccountFront = "*****";
                            }
                        });
                });

            /* 充值
             */
            this.RechargeMemberCommand = new RelayCommand(s =>
                {
                    if (s == null || s.ToString().Equals(""))
                        return;

                    // The two recharge commands differ only in the flag passed to RechargeMember,
                    // which is true when the recharge starts from checkout.
                    this.RechargeMember(s.ToString(), false);
                });
            this.RechargeFromCheckoutCommand = new RelayCommand(s =>
            {
                if (s == null || s.ToString().Equals(""))
                    return;

                this.RechargeMember(s.ToString(), true);
            });

            //积分抵用
            this.UsePointToCashCommand = new RelayCommand(() =>
            {
                // Point-to-cash is applied by UsePointToCashEvent. Cancelling it reloads checkout
                // data and then recalculates wipe change from the updated FinalPrice.
                this.UsePointToCashEvent();
            });

            this.CancelPointToCashCommand = new RelayCommand(() =>
            {
                this.CancelPointToCash();
                this.GetCheckoutDataAsync("", false);
                this.CalculateWipeChange(this.FinalPrice);
            });

            //更新会员密码
            this.UpdatePSDCommand = new RelayCommand(() =>
            {
                try
                {
                    Observable.Start(() =>
                    {
                        // The searching flag is set before the request, and both the success and
                        // error callbacks clear it.
                        this.IsMemberSearching = true;

                        // The URL is the configured base path plus
                        // "ScreenMember/searchByServerAndSid". The member's Sid is sent as the
                        // query string.
                        string url = string.Format("{0}{1}",
                            UrlPathInfo.Instance.UrlBasePath,
                            "ScreenMember/searchByServerAndSid");
                        HttpBaseHelper.Instance.GetRequestJObjectAsync(url, "sid=" + this.RespondSearchMemberDTOViewModel.Ret.Sid,
                        (JObject jObject) =>
                        {
                            this.IsMemberSearching = false;
                            // Success needs a non-null response whose "result" field is true.
                            // Otherwise the server "msg" is shown, or a default failure text when
                            // it is missing or empty.
                            if (jObject != null && (bool)jObject["result"])
                            {
                                HttpBaseHelper.Instance.ShowMessage("更新密码成功", "");
                            }
                            else
                            {
                                string msg = jObject != null && jObject["msg"] != null
                                    ? jObject["msg"].ToString()
                                    : string.Empty;
                                if (string.IsNullOrEmpty(msg))
                                {
                                    msg = "更新密码失败！";
                                }
                                HttpBaseHelper.Instance.ShowMessage(msg, "");
                            }
                        },
                        (Exception ex) =>
                        {
                            // Request errors are logged. The outer catch below only covers errors
                            // raised while scheduling the work.
                            this.IsMemberSearching = false;
                            SysLogsManager.Instance.AddLogs(ex, "更新密码失败");
                        }
                        );
                    });
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddLogs(ex, "更新密码失败");
                }
            });

            //申请开通
            this.ApplyForWxPayCommand = new RelayCommand(() =>
            {
                // The current region and the checkout screen are closed before the
                // apply-for-payment site message is published.
                this.CloseRegionView();
                this.RetuenOrderViewCommand.Execute(null);

                var eventMessage = this._eventAggregator.GetEvent<WpfClientMessageEvent>();
                var msg = new WpfClientMessageEventArg("GoToTipSite");
                // The target depends on IsWeXinPay, which the WeChat pay action set.
                msg.MessageData.Param = IsWeXinPay ? "wxpay" : "alipay";
                eventMessage.Publish(msg);
            });

            this.CloseWePayWinCommand = new RelayCommand(() =>
            {
                // If a pay window exists, the QR image is hidden through the event aggregator
                // before the window closes.
                this.CloseRegionView();

                if (this.WePayView != null)
                {
                    this._eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                    this.WePayView.CloseWindow();
                }
            });

            this.ClosePrivilegeWinCommand = new RelayCommand(() =>
            {
                this.CloseRegionView();
                // The privilege dialog is closed only if one was opened.
                if (this.privilegeWin != null)
                {
                    this.privilegeWin.Close();
                }
            });

            /*退款*/
            this.RefundCheckoutCommand = new RelayCommand(y =>
            {
                // A refund runs RefundCheckout with the command parameter, but only through
                // ValidateCheckoutAuth, like the payment commands.
                Action action = () =>
                {
                    this.RefundCheckout(y);
                };
                this.ValidateCheckoutAuth(action, "jzsy");
            });

        }
    }
}
