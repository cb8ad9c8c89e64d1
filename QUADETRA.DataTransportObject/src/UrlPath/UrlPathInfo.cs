namespace LorveZo.DataTransportObject.UrlPath
{
    /// <summary>
    /// 网络访问路径字符串
    /// </summary>
    public class UrlPathInfo
    {
        /// <summary>
        /// Port last passed to LoadUrl; it holds 0 until LoadUrl runs. It is read only while
        /// building UrlBasePath, so the port inside the stored addresses comes from the LoadUrl
        /// call that last ran, not from this field at the time an address is read.
        /// </summary>
        int int_Port;
        string str_UrlBase;

        /// <summary>
        /// The single shared object, null until the first read of Instance. Because it is static,
        /// every caller in the process reads the same set of addresses, and one LoadUrl call
        /// changes what all of them see.
        /// </summary>
        private static UrlPathInfo instance;

        /// <summary>
        /// 网络访问路径字符串
        /// </summary>
        public static UrlPathInfo Instance
        {
            // Lazy creation with a check, a lock and a second check. The outer test lets every
            // read after the first skip the lock. The inner test stops two threads that both saw
            // null from each building an object. The object handed out has no addresses yet;
            // LoadUrl has to be called on it before any property is useful.
            get
            {
                // Fast path: once the object exists this test is false, so the lock below is taken
                // only by the threads that race on the very first access.
                if (instance == null)
                {
                    // objRoot is a private static field with an initializer, so it already exists
                    // when this line first runs. Locking it makes the threads that found instance
                    // null enter one at a time.
                    lock (objRoot)
                    {
                        // Re-test inside the lock. A thread that waited here while another thread
                        // created the object now finds it non-null and keeps it. Creating a second
                        // object at this point would replace the first one, along with any
                        // addresses a caller had already loaded into it through LoadUrl.
                        if (instance == null)
                            instance = new UrlPathInfo();
                    }
                }
                // After creation this returns the same reference on every call, so an address read
                // through any caller reflects the most recent LoadUrl on that one object.
                return instance;
            }
        }
        /// <summary>
        /// Private, so Instance is the only way to obtain an object. Nothing is set here:
        /// UrlBasePath and every address property stay null, and the two private fields stay null
        /// and 0, until LoadUrl runs.
        /// </summary>
        private UrlPathInfo() { }

        /// <summary>
        /// 加载应用程序URL路径地址
        /// </summary>
        /// <param name="serverAddress">当前服务器IP</param>
        /// <param name="port">端口</param>
        public void LoadUrl(string serverAddress, int port = 6380)
        {
            this.str_UrlBase = serverAddress;
            this.int_Port = port;
            //一、调用部分

            // 1、调用URL前缀
            UrlBasePath = string.Format("http://{0}:{1}/", str_UrlBase, int_Port);

            //2、使用其他金额优惠
            ScreenCheckoutOnUseOtherDiscountClick = string.Format("{0}{1}", UrlBasePath, "ScreenCheckout/onUseOtherDiscountClick");

            //3、使用优惠券
            ScreenTakeawayCheckoutOnUsePrivilegeClick = string.Format("{0}{1}", UrlBasePath, "ScreenTakeawayCheckout/onUsePrivilegeClick");

            //4、使用优惠券
            ScreenCheckoutOnUsePrivilegeClick = string.Format("{0}{1}", UrlBasePath, "ScreenCheckout/onUsePrivilegeClick");

            //5、外卖使用优惠券
            ScreenTakeawayCheckoutPrivilege = string.Format("{0}{1}", UrlBasePath, "ScreenTakeawayCheckout/privilege");

            //6、生成订单
            ScreenTakeawayOnChangeOrderGoods = string.Format("{0}{1}", UrlBasePath, "ScreenTakeaway/onChangeOrderGoods");

            // 7、，查找用户优惠券 
            ScreenCheckoutCheckAddPrivilege = string.Format("{0}{1}", UrlBasePath, "ScreenCheckout/checkAddPrivilege");

            //8 店内使用优惠券
            ScreenCheckoutPrivilege = string.Format("{0}{1}", UrlBasePath, "ScreenCheckout/privilege");

            // 1、打印任务请求地址
            CPrintersTaskGetTask = string.Format("{0}{1}", UrlBasePath, "CPrintersTask/getTask");

            // 2.打印任务完成通知地址
            CPrintersTaskBackTask = string.Format("{0}{1}", UrlBasePath, "CPrintersTask/backTask");

            // 3.打印任务推送地址
            CPrintersManagerCallPrint = string.Format("{0}{1}", UrlBasePath, "CPrintersManager/callPrint");

            // 1.堂吃修改单品URL
            ScreenChangeOrderGoods = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/onChangeOrderGoodsClick");

            // 2,订单审核URL 
            ScreenChangeOrderAudit = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/onOrderAuditClick");

            // 3.初始化结账URL
            ScreenCheckoutInit = string.Format("{0}{1}", UrlBasePath, "ScreenCheckout/init");

            // 4.取消会员  
            ScreenCheckoutOnCancelMemberClick = string.Format("{0}{1}", UrlBasePath, "ScreenCheckout/onCancelMemberClick");

            // 5.取消优惠卷 
            ScreenCheckoutOnCancelVoucherClick = string.Format("{0}{1}", UrlBasePath, "ScreenCheckout/onCancelVoucherClick");

            // 6.结账  
            ScreenCheckoutOnCheckoutClick = string.Format("{0}{1}", UrlBasePath, "ScreenCheckout/onCheckoutClick");

            // 7.查询会员  
            ScreenCheckoutOnSearchMemberClick = string.Format("{0}{1}", UrlBasePath, "ScreenCheckout/onSearchMemberClick");

            // 8.查询优惠券 
            ScreenCheckoutOnSearchVoucherClick = string.Format("{0}{1}", UrlBasePath, "ScreenCheckout/onSearchVoucherClick");

            // 订单同步
            OrderSync = string.Format("{0}{1}", UrlBasePath, "ScreenMain/syncOrder");

            // 单品菜销量同步
            GoodsSaleSync = string.Format("{0}{1}", UrlBasePath, "ScreenMain/syncGoodsSale");

            // SyncOrderOperateLog 订单同步地址
            SyncOrderOperateLog = string.Format("{0}{1}", UrlBasePath, "ScreenMain/syncOrderOperateLog");

            // 1.上传账号密码,查询操作员  如果输入新的，判断账号密码是否锁定。
            UsersLogin = string.Format("{0}{1}", UrlBasePath, "Users/login");

            // 2.清空上次登录账号 
            ScreenLoginOnClearLastLoginBtnClick = string.Format("{0}{1}", UrlBasePath, "ScreenLogin/onClearLastLoginBtnClick");

            // 3, ScreenLoginInit：初始化账本  Screen/Login/init
            ScreenLoginInit = string.Format("{0}{1}", UrlBasePath, "ScreenLogin/init");

            // 4, ScreenLoginProgress 下载账本 
            ScreenLoginProgress = string.Format("{0}{1}", UrlBasePath, "ScreenLogin/progress");

            // 1 清除座位
            ScreenMainOnClearSeatClick = string.Format("{0}{1}", UrlBasePath, "ScreenMain/onClearSeatClick");

            // 2 菜品不显示 
            ScreenFunctionOptiononGetGoodCategoryDisplayClick = string.Format("{0}{1}", UrlBasePath, "ScreenFunctionOption/onGetGoodCategoryDisplayClick");

            // 3 桌位数据加载
            ScreenMainInit = string.Format("{0}{1}", UrlBasePath, "ScreenMain/init");

            // 4 加载可拼单桌位  
            ScreenMainOnGetUsableCombineSeatClick = string.Format("{0}{1}", UrlBasePath, "ScreenMain/onGetUsableCombineSeatClick");

            // 5 桌位查询
            ScreenMainSeat = string.Format("{0}{1}", UrlBasePath, "ScreenMain/seat");

            // 6 取消订单 
            ScreenMainOnCancelOrderClick = string.Format("{0}{1}", UrlBasePath, "ScreenMain/onCancelOrderClick");

            // 7 并台 
            ScreenMainOnCombineClick = string.Format("{0}{1}", UrlBasePath, "ScreenMain/onCombineClick");

            // 8 取消并台
            ScreenMainOnCancelCombineClick = string.Format("{0}{1}", UrlBasePath, "ScreenMain/onCancelCombineClick");

            // 9  创建订单
            ScreenMainOnCreateOrderClick = string.Format("{0}{1}", UrlBasePath, "ScreenMain/onCreateOrderClick");

            // 10 订位
            ScreenMainOnPlanSeatClick = string.Format("{0}{1}", UrlBasePath, "ScreenMain/onPlanSeatClick");

            // 11 上桌 
            ScreenMainOnSeatClick = string.Format("{0}{1}", UrlBasePath, "ScreenMain/onSeatClick");

            // 12 桌位转换
            ScreenMainOnSwitchSeatClick = string.Format("{0}{1}", UrlBasePath, "ScreenMain/onSwitchSeatClick");

            // 13 订单控制台 取消外卖订单 
            ScreenOrderConsoleOnCancelTakeawayOrderClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onCancelTakeawayOrderClick");

            // 1 菜单分类选择
            ScreenFunctionOptionOnGoodCategoryDisplaySubmitClick = string.Format("{0}{1}", UrlBasePath, "ScreenFunctionOption/onGoodCategoryDisplaySubmitClick");

            // 1,菜批注 
            ScreenOrderOnGoodsReMarkClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/onGoodsReMarkClick");

            // 2 特殊菜品订单
            ScreenOrderGetSpecialOrderGoods = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/getSpecialOrderGoods");

            // 3 外卖催菜详情提交 
            ScreenTakeawayOnHurryDishesSubmitClick = string.Format("{0}{1}", UrlBasePath, "ScreenTakeaway/onHurryDishesSubmitClick");

            // 4 外卖催菜打印 
            ScreenTakeawayOnHurryDishesClick = string.Format("{0}{1}", UrlBasePath, "ScreenTakeaway/onHurryDishesClick");

            // 5  获取外卖历史菜品
            ScreenTakeawayGetHistoryGood = string.Format("{0}{1}", UrlBasePath, "ScreenTakeaway/getHistoryGood");

            // 6 堂吃催菜
            ScreenOrderOnCallDishesClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/onCallDishesClick");

            // 7 重打厨打  
            ScreenOrderOnRepeatKitchenPrintClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/onRepeatKitchenPrintClick");

            // 8 催菜详情提交
            ScreenOrderOnHurryDishesSubmitClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/onHurryDishesSubmitClick");

            // 9 堂吃催菜打印  
            ScreenOrderOnHurryDishesClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/onHurryDishesClick");

            // 10 上菜
            ScreenOrderDishesGood = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/onRowDishesClick");

            // 11 取消上菜 
            CancelScreenOrderDishesGood = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/onUnRowDishesClick");

            // 12、获取该订单历史点菜数据
            ScreenOrdergetHistoryGood = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/getHistoryGood");

            // 13  获取合并订单历史点菜数据
            ScreenGetCombineHistoryGood = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/getCombineHistoryGood");

            // 14 订单菜品查询history,http请求
            ScreenOrderGoods = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/goods");

            // 15 初始化外卖数据 http请求
            ScreenTakeawayInit = string.Format("{0}{1}", UrlBasePath, "ScreenTakeaway/init");

            // 16 外卖订单类型选择
            ScreenOrderInit = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/init");

            // 1,整单修改  
            ScreenOrderOnChangeOrderGoodsClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/onChangeOrderGoodsClick");

            // 查看具体饱菜详情
            ScreenQiCaiList = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/onGetQiCaiListClick ");

            // 饱单数
            QiCaiClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/onQiCaiClick ");

            // 1、取消订单列表
            ScreenOrderConsoleOnCancelOrderListClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onCancelOrderListClick");

            // 取消预约订单
            ScreenOrderConsoleOnCancelReservationOrderClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onCancelReservationOrderClick");

            // 2, 切换外卖/预约模式
            ScreenOrderConsoleOnChangeTakeawayActiveClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onChangeTakeawayActiveClick");

            ScreenOrderConsoleOnChangeTakeawayOrderGoodsClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onChangeTakeawayOrderGoodsClick");

            // 4, 获取订单列表  已完成订单
            ScreenOrderConsoleOnDoneOrderListClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onDoneOrderListClick");

            // 5、堂食账单查询 
            ScreenOrderConsoleOnOrderViewClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onOrderViewClick");

            // 6、外卖账单查询，订单列表窗体
            ScreenOrderConsoleOnTakeawayOrderViewClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onTakeawayOrderViewClick");

            // 7，订单列表.查看明细 
            ScreenOrderConsoleOnOrderView = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onOrderView");

            // 8, 查询订位订单列表  
            ScreenOrderConsoleOnReservationOrderListClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onReservationOrderListClick");

            // 9, 预适订单打印 
            ScreenOrderConsoleOnReservationPrint = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/reservationPrint");

            // 10, 查询订位订单列表 查看明细 
            ScreenOrderConsoleOnReservationOrderViewClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onReservationOrderViewClick");

            // 11 查询桌位订单列表 
            ScreenOrderConsoleOnSeatOrderListClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onSeatOrderListClick");

            //   12, 查询外卖订单列表
            ScreenOrderConsoleOnTakeawayOrderListClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onTakeawayOrderListClick");

            // 13 查询桌位订单列表的查看明细 
            ScreenOrderConsoleOnSeatOrderViewClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onSeatOrderViewClick");

            // 订单审核单点 
            ScreenOrderOnAuditOrderViewClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/onAuditOrderViewClick");

            //14, 获取最近的退单原因
            ScreenOrderConsoleGetNearnestCancelReason = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/getNearnestCancelReason");

            // 15， 退单 
            ScreenOrderConsoleOnOrderRefundPriceClick = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/onOrderRefundPriceClick");

            //16，挂账清单
            COrderDebtsDebtsList = string.Format("{0}{1}", UrlBasePath, "COrderDebts/debtsList");

            //17，获取退菜列表信息
            CRefundList = string.Format("{0}{1}", UrlBasePath, "Refund/getList");

            //18，退菜详情
            CRefundInfo = string.Format("{0}{1}", UrlBasePath, "Refund/view");

            ScreenMainSeatInfo = string.Format("{0}ScreenMain/seatInfo", UrlBasePath);

            // 7 编辑订单详情信息 
            EditOrderInfo = string.Format("{0}ScreenOrder/editOrderInfo", UrlBasePath);

            /// <summary>
            /// 8 获取订单详情友情鸣谢信息
            /// </summary>
            GetOrderInfo = string.Format("{0}ScreenOrder/getOrderInfo", UrlBasePath);

            // 19, 查看挂账明细 
            COrderDebtsDetail = string.Format("{0}{1}", UrlBasePath, "COrderDebts/detail");

            // 20, 挂帐还账 
            COrderDebtsPayback = string.Format("{0}{1}", UrlBasePath, "COrderDebts/payback");

            // 21, 挂帐未还 
            COrderDebtsNoPayback = string.Format("{0}{1}", UrlBasePath, "COrderDebts/noPayback");

            // 22, 订位切换桌位  
            ScreenOrderConsoleChangeReservationActive = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/changeReservationActive");

            // 23, 订单关联会员 
            ScreenOrderConsoleOrderRelationMember = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/orderRelationMember");

            // 24, 退单 
            ScreenOrderConsoleRefundOrder = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/refundOrder");

            // 25, 设置就餐人数  
            ScreenOrderConsoleSetSeatOrderPersons = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/setSeatOrderPersons");

            // 26, 外卖打印
            ScreenTakeawayPrint = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/takeawayPrint");

            // 27，在线客户端查询
            ScreenQueueGetOnline = string.Format("{0}{1}", UrlBasePath, "ScreenQueueV2/getOnline");

            //28，ScreenQueueSetOnline	
            ScreenQueueSetOnline = string.Format("{0}{1}", UrlBasePath, "ScreenQueueV2/setOnline");

            //29，ScreenQueue  
            ScreenQueue = string.Format("{0}{1}", UrlBasePath, "ScreenQueueV2/queue");

            //30，ScreenQueueDel	/
            ScreenQueueDel = string.Format("{0}{1}", UrlBasePath, "ScreenQueueV2/del");

            //31，ScreenQueueCall	
            ScreenQueueCall = string.Format("{0}{1}", UrlBasePath, "ScreenQueueV2/call");

            //32，ScreenQueueCancel	
            ScreenQueueCancel = string.Format("{0}{1}", UrlBasePath, "ScreenQueueV2/cancel");

            //33，ScreenQueueOrder	
            ScreenQueueOrder = string.Format("{0}{1}", UrlBasePath, "ScreenQueueV2/order");

            //34，ScreenQueueGetNum	
            ScreenQueueGetNum = string.Format("{0}{1}", UrlBasePath, "ScreenQueueV2/pushItem");

            //36，ScreenQueuePrint
            ScreenQueuePrint = string.Format("{0}{1}", UrlBasePath, "ScreenQueueV2/printItem");

            //37，ScreenQueueHistory	
            ScreenQueueHistory = string.Format("{0}{1}", UrlBasePath, "ScreenQueueV2/itemHistory");

            //38，ScreenQueueItem	
            ScreenQueueItem = string.Format("{0}{1}", UrlBasePath, "ScreenQueueV2/item");

            //39.ScreenQueueInit 
            ScreenQueueInit = string.Format("{0}{1}", UrlBasePath, "ScreenQueue/Init");

            // 40.清空全部   
            ScreenQueueOnClearClick = string.Format("{0}{1}", UrlBasePath, "ScreenQueue/onClearClick");

            ScreenQueueOnPopClick = string.Format("{0}{1}", UrlBasePath, "ScreenQueue/onPopClick");

            ScreenQueueOnPushByClientClick = string.Format("{0}{1}", UrlBasePath, "ScreenQueue/onPushByClientClick");

            ScreenQueueOnPushByNumberingMachine = string.Format("{0}{1}", UrlBasePath, "ScreenQueue/onPushByNumberingMachine");

            ScreenQueueOnRePopClick = string.Format("{0}{1}", UrlBasePath, "ScreenQueue/onRePopClick");

            ScreenQueueTestXmppCQueueListDownload = string.Format("{0}{1}", UrlBasePath, "ScreenQueue/testXmppCQueueListDownload");

            ScreenQueueTestXmppCQueueSettingUpdate = string.Format("{0}{1}", UrlBasePath, "ScreenQueue/testXmppCQueueSettingUpdate");

            ScreenQueueTestXmppCQueueUpdate = string.Format("{0}{1}", UrlBasePath, "ScreenQueue/testXmppCQueueUpdate");

            ScreenQueueTestXmppPushByMobile = string.Format("{0}{1}", UrlBasePath, "ScreenQueue/testXmppPushByMobile");

            //会员注册提交  
            ScreenRegisterOnSubmitClick = string.Format("{0}{1}", UrlBasePath, "ScreenRegister/onSubmitClick");

            //1.外卖重打厨打 
            ScreenTakeawayOnRepeatKitchenPrintClick = string.Format("{0}{1}", UrlBasePath, "ScreenTakeaway/onRepeatKitchenPrintClick");

            //3.暂存外卖菜品 
            ScreenTakeawaySaveTakeawayInfo = string.Format("{0}{1}", UrlBasePath, "ScreenTakeaway/saveTakeawayInfo");

            //2.堂食暂存暂不用  
            ScreenTakeawayOnSaveOrderGoodsClick = string.Format("{0}{1}", UrlBasePath, "ScreenTakeaway/onSaveOrderGoodsClick");

            /// <summary>
            /// 申请蜂鸟配送
            /// </summary>
            ApplyFengNiaoDistribute = "rest/FNPlatform/distributionOrderAdd";

            /// <summary>
            /// 查询蜂鸟状态
            /// </summary>
            FengNiaoStatusQuery = "/rest/FNPlatform/distributionOrderView";

            /// <summary>
            /// 查询本地蜂鸟状态
            /// </summary>
            FengNiaoLocalStatusQuery = "/rest/FNPlatform/distributionOrder";

            /// <summary>
            /// 取消蜂鸟配送
            /// </summary>
            CancelFengniaoDistribute = "/rest/FNPlatform/distributionOrderCancel";
            // This value and the four assigned just above it are stored without UrlBasePath. It
            // holds only "/rest/ApiCMembers/push_response", so it carries no host or port and
            // stays the same whatever server LoadUrl is given. A caller needs its own host to make
            // a full address from it.
            PushResponseServer = "/rest/ApiCMembers/push_response";


            //0.初始化结账
            ScreenTakeawayCheckoutInit = string.Format("{0}{1}", UrlBasePath, "ScreenTakeawayCheckout/init");

            //1.取消会员  
            ScreenTakeawayCheckoutOnCancelMemberClick = string.Format("{0}{1}", UrlBasePath, "ScreenTakeawayCheckout/onCancelMemberClick");

            //2.取消优惠卷
            ScreenTakeawayCheckoutOnCancelVoucherClick = string.Format("{0}{1}", UrlBasePath, "ScreenTakeawayCheckout/onCancelVoucherClick");

            //3.外卖结账   
            ScreenTakeawayCheckoutOnCheckoutClick = string.Format("{0}{1}", UrlBasePath, "ScreenTakeawayCheckout/onCheckoutClick");

            //4.查询会员  
            ScreenTakeawayCheckoutOnSearchMemberClick = string.Format("{0}{1}", UrlBasePath, "ScreenTakeawayCheckout/onSearchMemberClick");

            //5.查询优惠券       
            ScreenTakeawayCheckoutOnSearchVoucherClick = string.Format("{0}{1}", UrlBasePath, "ScreenTakeawayCheckout/onSearchVoucherClick");

            //1.外卖订单回滚单品
            ScreenTakeawayonClickRollback = string.Format("{0}{1}", UrlBasePath, "ScreenTakeaway/onClickRollback");

            //1. 批注后T台立即厨打
            KcOrderKitchPrint = string.Format("{0}{1}", UrlBasePath, "CPrintersManager/orderKitchPrint");
            //2. 点餐添加厨打机
            KcAddPrinterForSnack = string.Format("{0}{1}", UrlBasePath, "ScreenPrinter/addPrinterForSnack");
            //3. 点餐修改厨打机
            KcEditPrinterForSnack = string.Format("{0}{1}", UrlBasePath, "ScreenPrinter/editPrinterForSnack");
            //4. 点餐整单修改
            KcChangeOrderGoods = string.Format("{0}{1}", UrlBasePath, "Kc/onChangeOrderGoods");
            //5. 点餐保存暂保存
            KcSave = string.Format("{0}{1}", UrlBasePath, "Kc/save");
            //6. 点餐提交结账
            KcSubmit = string.Format("{0}{1}", UrlBasePath, "Kc/submit");
            //7. 根据订单id获取暂保存菜品
            KcGetTmp = string.Format("{0}{1}", UrlBasePath, "Kc/getTmp");
            //8. 订单菜品删除
            KcDelete = string.Format("{0}{1}", UrlBasePath, "Kc/delete");
            //9. 查询当天点餐列表
            KcSnackList = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/snackList");
            //10. 查询点餐单详情
            KcDetail = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/snackView");
            //11. 点餐订单详情点击取消订单
            KcSnackCancel = string.Format("{0}{1}", UrlBasePath, "ScreenOrderConsole/snackCancel");
            //12. 初始化点餐
            KcInit = string.Format("{0}{1}", UrlBasePath, "Kc/init");
            //13. 查询点餐类别菜品
            KcGetHistoryGoods = string.Format("{0}{1}", UrlBasePath, "Kc/getHistoryGood");

            //1. 点餐广告图
            KcClickRollback = string.Format("{0}{1}", UrlBasePath, "Kc/onClickRollback");

            // 2. 点餐打印条码，作用效果不详
            KcSnCodeGenerateSet = string.Format("{0}{1}", UrlBasePath, "ScreenMain/syncSystemSet");

            // 3. 拉取点餐起始订单号
            KcPrintStageRange = string.Format("{0}{1}", UrlBasePath, "ScreenPrintSetting/onCReceptionPrintSettingForSnackClick");

            GetMasterId = string.Format("{0}{1}", UrlBasePath, "Users/getMasterId");

            // Shares the Users/ path group with GetMasterId and UsersLogin, so all three always
            // resolve against the same UrlBasePath and therefore always point to one server.
            GetMerchantInfo = string.Format("{0}{1}", UrlBasePath, "Users/getMerchantInfo");

            // The configuration update address and the read address on the next line are sibling
            // paths under ThirdTakeOutPlat/. Because both are built from the same prefix in the
            // same call, a read after an update always goes to the server that received the
            // update.
            UpdateThirdPartConfig = string.Format("{0}{1}", UrlBasePath, "ThirdTakeOutPlat/updateThirdPartConfig");

            GetThirdPartConfig = string.Format("{0}{1}", UrlBasePath, "ThirdTakeOutPlat/getThirdPartConfig");

            // The request goes to the path literal, not to anything derived from the property
            // name. Renaming this property leaves the route unchanged, and the literal must match
            // the server route character for character.
            UnboundMeituanToken = string.Format("{0}{1}", UrlBasePath, "ThirdTakeOutPlat/unbundMeiTuanToken");

            // This line and the eight after it assign literals directly, with no UrlBasePath and
            // no GetAPIUrl. They carry no host or port and stay the same whatever server LoadUrl
            // is given. They form three groups of three, each group being a confirm path, a cancel
            // path and a status query path under its own rest/ segment.
            ConfirmMeituanOrder = "rest/MTPlatform/OrderConfirm";
            // Cancel path of the first group, also a bare relative path with no host.
            CancelMeituanOrder = "rest/MTPlatform/OrderCancel";
            // Status query path of the first group. Its property has a public setter, as do the
            // other two status properties, so outside code may replace it after LoadUrl; the next
            // LoadUrl call writes this literal back over any such change.
            QueryMeituanStatus = "rest/MTPlatform/OrderStatus";

            // Second group, with the same confirm, cancel and query shape and the same relative
            // rest/ form as the first.
            ConfirmElemeOrder = "rest/ELEPlatform/OrderConfirm";
            // Cancel path of the second group; like its siblings it is copied into the property
            // exactly as written.
            CancelElemeOrder = "rest/ELEPlatform/OrderCancel";
            // Status query of the second group; its property is publicly settable, and LoadUrl
            // restores this literal on each call.
            QueryElemeStatus = "rest/ELEPlatform/OrderStatus";

            // Third group of three, again assigned as literals rather than through GetAPIUrl. Any
            // code that joins these to a host works with the characters exactly as they appear
            // here.
            ConfirmBaiduOrder = " /rest/BDPlatform/OrderConfirm";
            // Cancel path of the third group; no prefix is added.
            CancelBaiduOrder = "/rest/BDPlatform/OrderCancel";
            // Status query of the third group; its property can be set from outside, and a later
            // LoadUrl call overwrites that value.
            QueryBaiduStatus = "rest/BDPlatform/OrderStatus";


            /// <summary>
            /// 初始化优惠券
            /// </summary>
            ScreenVoucherInit = string.Format("{0}{1}", UrlBasePath, "ScreenVoucher/init");

            /// <summary>
            /// 查核优惠卷
            /// </summary>
            ScreenVoucherOnCheckClick = string.Format("{0}{1}", UrlBasePath, "ScreenVoucher/onCheckClick");

            /// <summary>
            /// 优惠券创建模式，周期切换
            /// </summary>
            ScreenVoucherOnDivingDayChange = string.Format("{0}{1}", UrlBasePath, "ScreenVoucher/onDivingDayChange");

            /// <summary>
            /// 计算发卷数量
            /// </summary>
            ScreenVoucherCountNumber = string.Format("{0}{1}", UrlBasePath, "ScreenVoucher/countNumber");


            /// <summary>
            /// 优惠券起用会员等级
            /// </summary>
            ScreenVoucherOnMemberLevelChange = string.Format("{0}{1}", UrlBasePath, "ScreenVoucher/onMemberLevelChange");

            /// <summary>
            /// 重新发卷
            /// </summary>
            ScreenVoucherOnReVoucherOrderClick = string.Format("{0}{1}", UrlBasePath, "ScreenVoucher/onReVoucherOrderClick");

            /// <summary>
            /// 优惠券发放
            /// </summary>
            ScreenVoucherOnSendVoucherClick = string.Format("{0}{1}", UrlBasePath, "ScreenVoucher/onSendVoucherClick");

            /// <summary>
            /// 取消发卷 
            /// </summary>
            ScreenVoucherOnVoucherOrderCancelClick = string.Format("{0}{1}", UrlBasePath, "ScreenVoucher/onVoucherOrderCancelClick");

            /// <summary>
            /// 查询优惠券使用记录
            /// </summary>
            ScreenVoucherOnVoucherOrderConsumesListClick = string.Format("{0}{1}", UrlBasePath, "ScreenVoucher/onVoucherOrderConsumesListClick");

            /// <summary>
            /// 查询优惠券发券记录列表
            /// </summary>
            ScreenVoucherOnVoucherOrdersListClick = string.Format("{0}{1}", UrlBasePath, "ScreenVoucher/onVoucherOrdersListClick");


            /// <summary>
            /// 会员查询
            /// </summary>
            ScreenMemberOnGetMemberInfoClick = string.Format("{0}{1}", UrlBasePath, "ScreenMember/onGetMemberInfoClick");


            /// <summary>
            /// 会员充值
            /// </summary>
            ScreenMemberRechargeClick = string.Format("{0}{1}", UrlBasePath, "ScreenMember/onRechargeClick");

            /// <summary>
            /// 计算附加得金额
            /// </summary>
            ScreenMemberActivityRecharge = string.Format("{0}{1}", UrlBasePath, "ScreenMember/onActivityRecharge");

            /// <summary>
            /// 查询会员充值方式
            /// </summary>
            ScreenMemberGetRechargeType = string.Format("{0}{1}", UrlBasePath, "ScreenMember/onGetRechargeTypeClick");

            /// <summary>
            /// 生成生成二维码 
            /// </summary>
            ScreenMemberPayClick = string.Format("{0}{1}", UrlBasePath, "ScreenCheckout/onMemberPayClick");

            /// <summary>
            /// 轮询订单支付情况
            /// </summary>
            ScreenMemberPayQuery = string.Format("{0}{1}", UrlBasePath, "ScreenMember/memberPayQuery");

            /// <summary>
            /// 会员支付退款
            /// </summary>
            ScreenMemberPayRefund = string.Format("{0}{1}", UrlBasePath, "ScreenMember/memberPayRefund");
            /// <summary>
            /// 会员积分支付轮询
            /// </summary>
            ScreenMemberPointPayQuery = string.Format("{0}{1}", UrlBasePath, "ScreenMember/memberPointPayQuery");

            /// <summary>
            /// 会员积分支付退款
            /// </summary>
            ScreenMemberPointPayRefund = string.Format("{0}{1}", UrlBasePath, "ScreenMember/memberPointPayRefund");

            /// <summary>
            /// 初始化回滚
            /// </summary>
            ScreenRollbackInit = string.Format("{0}{1}", UrlBasePath, "ScreenRollback/init");

            /// <summary>
            /// 查询可回滚订单，回滚订单，取消回滚订单
            /// </summary>
            ScreenRollbackOnClickRollback = string.Format("{0}{1}", UrlBasePath, "ScreenRollback/onClickRollback");


            /// <summary>
            /// 预约订单  
            /// </summary>
            ScreenMainOnReservationOrderListClick = string.Format("{0}{1}", UrlBasePath, "ScreenMain/onReservationOrderListClick");


            /// <summary>
            /// 堂食/外卖更多按钮菜单
            /// </summary>
            ScreenToolBarInit = string.Format("{0}{1}", UrlBasePath, "ScreenToolBar/init");

            /// <summary>
            /// 堂食切换菜品
            /// </summary>
            ScreenOrderSwitchGoods = string.Format("{0}{1}", UrlBasePath, "ScreenOrder/switchGoods");

            /// <summary>
            /// 营业月报按钮
            /// </summary>
            COrdersCheckout = string.Format("{0}{1}", UrlBasePath, "COrders/checkout");

            /// <summary>
            /// 预览数据
            /// </summary>
            COrdersPreviewData = string.Format("{0}{1}", UrlBasePath, "COrders/prwData");

            /// <summary>
            /// 推送手机XMPP界面。
            /// </summary>
            XmppUrl = string.Format("{0}{1}", UrlBasePath, "xmpp_client/receive/push");

            /// <summary>
            /// 推送手机Xmpp ,回执接口
            /// </summary>
            XmppResponseServerUrl = string.Format("{0}{1}", UrlBasePath, "xmpp_client/receive/msgResponseServer");

            /// <summary>
            /// 推送手机Socket
            /// </summary>
            SocketUrl = string.Format("{0}{1}", UrlBasePath, "xmpp_client/receive/pushJson");


            /// <summary>
            /// 登陆检查远程Mysql数据限制
            /// </summary>
            OtherCheckMysql = string.Format("{0}{1}", UrlBasePath, "Other/checkMysql");

            /// <summary>
            /// 登陆执行守护进程
            /// </summary>
            ScreenLoginRunDeamon = string.Format("{0}{1}", UrlBasePath, "ScreenLogin/runDeamon");

            /// <summary>
            /// 同步服务器维持在线状态
            /// </summary>
            KeepOnlineUrl = string.Format("{0}{1}", UrlBasePath, "Other/keepOnline");

            /// <summary>
            /// 本地xmpp推送日志保存
            /// </summary>
            PushlogUrl = string.Format("{0}{1}", UrlBasePath, "xmpp_client/receive/getPushLog");


            /// <summary>
            /// 获取副屏各平台宣传的图片
            /// </summary>
            ScreenImg = string.Format("{0}{1}", UrlBasePath, "Other/getDoubleScreen");


            /// <summary>
            /// 授权请求密钥校验
            /// </summary>
            AuthorizationRequest = string.Format("{0}{1}", UrlBasePath, "user_feature/Authorization/request");


            #region 交班

            /// <summary>
            /// 交班调查汇总
            /// </summary>
            ScreenHandOverOnSurveyClick = string.Format("{0}{1}", UrlBasePath, "ScreenHandOver/onSurveyClick");

            /// <summary>
            /// 交班调查汇总初始化
            /// </summary>
            ScreenHandOverOnSurveyInit = string.Format("{0}{1}", UrlBasePath, "ScreenHandOver/init");

            /// <summary>
            /// 交班操作
            /// </summary>
            ScreenHandOverOnHandOverSubmitClick = string.Format("{0}{1}", UrlBasePath, "ScreenHandOver/onHandOverSubmitClick");

            /// <summary>
            /// 查看明细
            /// </summary>
            ScreenHandOverOnDetailedClick = string.Format("{0}{1}", UrlBasePath, "ScreenHandOver/onDetailedClick");

            /// <summary>
            /// 当班次调查汇总
            /// </summary>
            ScreenHandOverTodayOnSurveyClick = string.Format("{0}{1}", UrlBasePath, "ScreenHandOverToday/onSurveyClick");

            /// <summary>
            /// 当班次打印
            /// </summary>
            ScreenHandOverTodayOnPrintClick = string.Format("{0}{1}", UrlBasePath, "ScreenHandOverToday/onPrintClick");

            /// <summary>
            /// 交班列表
            /// </summary>
            ScreenHandOverOnHandOverListClick = string.Format("{0}{1}", UrlBasePath, "ScreenHandOver/onHandOverListClick");

            /// <summary>
            /// 打印列表
            /// </summary>
            ScreenHandOverOnPrintViewClick = string.Format("{0}{1}", UrlBasePath, "ScreenHandOver/onPrintViewClick");

            /// <summary>
            /// 交班点击
            /// </summary>
            ScreenHandOverOnHandOverClick = string.Format("{0}{1}", UrlBasePath, "ScreenHandOver/onHandOverClick");

            /// <summary>
            /// 交班打印
            /// </summary>
            ScreenHandOverOnHandOverPrintClick = string.Format("{0}{1}", UrlBasePath, "ScreenHandOver/onHandOverPrintClick");

            /// <summary>
            /// 当前班次查看明细
            /// </summary>
            ScreenHandOverTodayOnDetailedClick = string.Format("{0}{1}", UrlBasePath, "ScreenHandOverToday/onDetailedClick");

            #endregion

            #region 打印机

            /// <summary>
            /// 打印机设置初始化
            /// </summary>
            ScreenPrinterInit = string.Format("{0}{1}", UrlBasePath, "ScreenPrinter/Init");

            /// <summary>
            /// 出单打印点击
            /// </summary>
            ScreenPrintSettingOnCReceptionPrintSettingClick = string.Format("{0}{1}", UrlBasePath, "ScreenPrintSetting/onCReceptionPrintSettingClick");

            /// <summary>
            /// 点餐模版获取
            /// </summary>
            ScreenPrinterGetTemplate = string.Format("{0}{1}", UrlBasePath, "ScreenPrinter/getTemplate");

            /// <summary>
            /// 进入窗体获取打印机列表
            /// </summary>
            ScreenPrinterPrinterList = string.Format("{0}{1}", UrlBasePath, "ScreenPrinter/printerList");

            /// <summary>
            /// 打印机删除
            /// </summary>
            ScreenPrinterDelPrinter = string.Format("{0}{1}", UrlBasePath, "ScreenPrinter/delPrinter");

            /// <summary>
            /// 查询打印机
            /// </summary>
            ScreenPrinterGetPrinter = string.Format("{0}{1}", UrlBasePath, "ScreenPrinter/getPrinter");

            /// <summary>
            /// 添加打印机
            /// </summary>
            ScreenPrinterAddPrinter = string.Format("{0}{1}", UrlBasePath, "ScreenPrinter/addPrinter");

            /// <summary>
            /// 编辑打印机
            /// </summary>
            ScreenPrinterEditPrinter = string.Format("{0}{1}", UrlBasePath, "ScreenPrinter/editPrinter");

            /// <summary>
            /// 出单打印提交
            /// </summary>
            ScreenPrintSettingOnCReceptionPrintSettingSubmitClick = string.Format("{0}{1}", UrlBasePath, "ScreenPrintSetting/onCReceptionPrintSettingSubmitClick");

            /// <summary>
            /// 打印模版获取
            /// </summary>
            ScreenPrinterGetDefaultTemplate = string.Format("{0}{1}", UrlBasePath, "ScreenPrinter/getDefaultTemplate");

            /// <summary>
            /// 保存模版操作
            /// </summary>
            ScreenPrinterSaveTemplate = string.Format("{0}{1}", UrlBasePath, "ScreenPrinter/saveTemplate");

            #endregion

            #region 点菜宝

            /// <summary>
            /// 点菜宝上传菜品及分类接口
            /// </summary>
            ScreenDcbSettingOnGetSettingClick = string.Format("{0}{1}", UrlBasePath, "ScreenDcbSetting/onGetSettingClick");

            /// <summary>
            /// 点菜宝菜品分类同步
            /// </summary>
            ScreenDcbSettingSubmit = System.IO.Path.Combine(UrlBasePath, "ScreenDcbSetting/onSubmitClick");

            /// <summary>
            /// 查询订单专属的口味
            /// </summary>
            ScreenPrinterGetTemplateView = string.Format("{0}{1}", UrlBasePath, "ScreenPrinter/getTemplateView");

            #endregion

            #region 微信消息

            /// <summary>
            /// 获取微信消息
            /// </summary>
            ScreenWechatMsgsInit = string.Format("{0}{1}", UrlBasePath, "ScreenWechatMsgs/Init");

            /// <summary>
            /// 呼叫信息中心
            /// </summary>
            ScreenSeatCallMsgOnGetAllListClick = string.Format("{0}{1}", UrlBasePath, "ScreenSeatCallMsg/onGetAllListClick");

            /// <summary>
            /// 电话回访
            /// </summary>
            ScreenTelInit = string.Format("{0}{1}", UrlBasePath, "ScreenTel/Init");

            #endregion

            #region 自动播报

            /// <summary>
            /// 获取自动播报设置
            /// </summary>
            ScreenAutoVoiceSettingInit = string.Format("{0}{1}", UrlBasePath, "ScreenAutoVoiceSetting/init");

            /// <summary>
            /// 更新设置
            /// </summary>
            ScreenAutoVoiceSettingOnSubmitClick = string.Format("{0}{1}", UrlBasePath, "ScreenAutoVoiceSetting/onSubmitClick");

            #endregion

            #region 热补丁

            /// <summary>
            /// 拉取补丁状态
            /// </summary>
            CodeUpdateIndexStatus = string.Format("{0}{1}", UrlBasePath, "code_update/Index/status");

            /// <summary>
            /// 客户端热补丁更新
            /// </summary>
            CodeUpdateIndexUpdate = string.Format("{0}{1}", UrlBasePath, "code_update/Index/update");

            #endregion

            #region 点餐宝点

            /// <summary>
            /// 点菜宝登陆
            /// </summary>
            DcbLoginUrl = string.Format("{0}{1}", UrlBasePath, "dcb/Api/login");

            /// <summary>
            /// 点加办菜品类别
            /// </summary>
            GetAllCategoryUrl = string.Format("{0}{1}", UrlBasePath, "dcb/DcbGood/cates");

            /// <summary>
            /// 点菜宝菜品
            /// </summary>
            GetAllGoodsUrl = string.Format("{0}{1}", UrlBasePath, "dcb/DcbGood/goods");

            /// <summary>
            /// 获取花色口味
            /// </summary>
            ScreenDcbRemarkClick = string.Format("{0}{1}", UrlBasePath, "dcb/DcbGood/orderRemark");

            #endregion

            #region 员工管理

            EmployeeList = string.Format("{0}{1}", UrlBasePath, "Employees/index");

            #endregion

            #region 红包

            /// <summary>
            /// 获取红包记录
            /// </summary>
            SendRedListUrl = string.Format("{0}{1}", UrlBasePath, "RedBag/send_list");

            /// <summary>
            /// 发送红包
            /// </summary>
            SendRedUrl = string.Format("{0}{1}", UrlBasePath, "RedBag/redbag_send");

            /// <summary>
            /// 查看红包
            /// </summary>
            RedBagInfo = string.Format("{0}{1}", UrlBasePath, "RedBag/redbag_info");

            /// <summary>
            /// 重新推送红包打印
            /// </summary>
            RePrintRegBag = string.Format("{0}{1}", UrlBasePath, "RedBag/rePrinter");

            /// <summary>
            /// 自动发红包
            /// </summary>
            AutoSendRed = string.Format("{0}{1}", UrlBasePath, "RedBag/send_auto");
            #endregion

            #region 菜品宝

            /// <summary>
            /// 获取菜品宝基本设置
            /// </summary>
            BaseSettingInfo = string.Format("{0}{1}", UrlBasePath, "ScreenKitchenProductSetting/getSetting");

            /// <summary>
            /// 保存菜品宝设置
            /// </summary>
            SaveBaseSetting = string.Format("{0}{1}", UrlBasePath, "ScreenKitchenProductSetting/saveSetting");

            /// <summary>
            /// 厨屏获取分类列表
            /// </summary>
            GoodSortList = string.Format("{0}{1}", UrlBasePath, "ScreenKitchenProductSetting/getKitchenCategorySort");

            /// <summary>
            /// 保存分类内菜
            /// </summary>
            SaveGoodSort = string.Format("{0}{1}", UrlBasePath, "ScreenKitchenProductSetting/setKitchenCategorySort");
            /// <summary>
            /// 获取单品子项接口
            /// </summary>
            GetComponentDetail = GetAPIUrl("GoodsComponentsDetail/getComponentDetail");
            #endregion

            #region 密钥验证

            /// <summary>
            /// 使用绑定的有赞授权码进行验证
            /// </summary>
            CheckRegisterPhone = GetAPIUrl("ScreenRegister/check_mobile");

            /// <summary>
            /// 获取绑定手机授权码
            /// </summary>
            SendPhoneAuthCode = GetAPIUrl("ScreenRegister/send_code");

            // Uses GetAPIUrl, which produces the same string as the string.Format pattern used
            // elsewhere in this method. That holds only because UrlBasePath was assigned at the
            // top of LoadUrl. Moving these GetAPIUrl calls above that assignment would, on the
            // first load, leave them holding just the relative path.
            RegisterV2 = GetAPIUrl("ScreenRegister/registerV2");
           
            #endregion
            #region 过油服务Url
            /// <summary>
            /// 过油完成
            /// </summary>
            ApiFCGoodsSaleSync = "/rest/ApiFCGoodsSale/sync";
            // Stored as a bare relative path like the other /rest/ values. This is the last
            // assignment in LoadUrl, so once the method returns every property it touches has a
            // value; ScreenQueueSearch is not assigned anywhere in this method and stays null.
            GetTempGoodKind = "/rest/good/tempgoodkind";
            #endregion


        }

        /// <summary>
        /// url 
        /// </summary>
        public string UrlBasePath { get; private set; }
        /// <summary>
        /// 饱单数
        /// </summary>
        public string QiCaiClick { get; set; }

        /// <summary>
        /// 查看具体饱菜详情
        /// </summary>
        public string ScreenQiCaiList { get; set; }

        /// <summary>
        /// 使用其他金额优惠
        /// </summary>
        public string ScreenCheckoutOnUseOtherDiscountClick { get; set; }
        /// <summary>
        /// 使用优惠券
        /// </summary>
        public string ScreenTakeawayCheckoutOnUsePrivilegeClick { get; set; }

        /// <summary>
        /// 使用优惠券
        /// </summary>
        public string ScreenCheckoutOnUsePrivilegeClick { get; set; }

        /// <summary>
        /// 外卖使用优惠券
        /// </summary>
        public string ScreenTakeawayCheckoutPrivilege { get; set; }

        /// <summary>
        /// 生成订单
        /// </summary>
        public string ScreenTakeawayOnChangeOrderGoods { get; set; }

        /// <summary>
        /// 查找用户优惠券 
        /// </summary>
        public string ScreenCheckoutCheckAddPrivilege { get; set; }

        /// <summary>
        /// 店内使用优惠券
        /// </summary>
        public string ScreenCheckoutPrivilege { get; set; }




        /// <summary>
        /// 1.打印任务请求地址
        /// </summary>
        public string CPrintersTaskGetTask { get; private set; }

        /// <summary>
        /// 2.打印任务完成通知地址
        /// </summary>
        public string CPrintersTaskBackTask { get; private set; }

        /// <summary>
        /// 3.打印任务推送地址
        /// </summary>
        public string CPrintersManagerCallPrint { get; private set; }


        /// <summary>
        /// 堂吃修改单品URL
        /// </summary>
        public string ScreenChangeOrderGoods { get; private set; }

        /// <summary>
        /// 订单审核URL 
        /// </summary>
        public string ScreenChangeOrderAudit { get; private set; }


        /// <summary>
        /// 初始化结账URL
        /// </summary>
        public string ScreenCheckoutInit { get; private set; }

        /// <summary>
        /// 取消会员  
        /// </summary>
        public string ScreenCheckoutOnCancelMemberClick { get; private set; }

        /// <summary>
        /// 取消优惠卷 
        /// </summary>
        public string ScreenCheckoutOnCancelVoucherClick { get; private set; }

        /// <summary>
        /// 结账  
        /// </summary>
        public string ScreenCheckoutOnCheckoutClick { get; private set; }

        /// <summary>
        /// 查询会员  
        /// </summary>
        public string ScreenCheckoutOnSearchMemberClick { get; private set; }

        /// <summary>
        /// 查询优惠券 
        /// </summary>
        public string ScreenCheckoutOnSearchVoucherClick { get; private set; }


        /// <summary>
        /// SyncOrderOperateLog 订单同步地址
        /// </summary>
        public string SyncOrderOperateLog { get; private set; }

        /// <summary>
        /// 1.上传账号密码,查询操作员  如果输入新的，判断账号密码是否锁定。
        /// </summary>
        public string UsersLogin { get; private set; }

        /// <summary>
        /// 2.清空上次登录账号 
        /// </summary>
        public string ScreenLoginOnClearLastLoginBtnClick { get; private set; }

        /// <summary>
        /// 3, ScreenLoginInit：初始化账本  Screen/Login/init
        /// </summary>
        public string ScreenLoginInit { get; private set; }

        /// <summary>
        /// 4, ScreenLoginProgress 下载账本 
        /// </summary>
        public string ScreenLoginProgress { get; private set; }

        /// <summary>
        /// 1 清除座位
        /// </summary>
        public string ScreenMainOnClearSeatClick { get; set; }

        /// <summary>
        /// 2 菜品不显示 
        /// </summary>
        public string ScreenFunctionOptiononGetGoodCategoryDisplayClick { get; private set; }

        /// <summary>
        /// 3 桌位数据加载
        /// </summary>
        public string ScreenMainInit { get; private set; }

        /// <summary>
        /// 4 加载可拼单桌位  
        /// </summary>
        public string ScreenMainOnGetUsableCombineSeatClick { get; private set; }

        /// <summary>
        /// 5 桌位查询
        /// </summary>
        public string ScreenMainSeat { get; private set; }

        /// <summary>
        /// 6 取消订单 
        /// </summary>
        public string ScreenMainOnCancelOrderClick { get; private set; }

        /// <summary>
        /// 7 并台 
        /// </summary>
        public string ScreenMainOnCombineClick { get; private set; }

        /// <summary>
        /// 8 取消并台
        /// </summary>
        public string ScreenMainOnCancelCombineClick { get; private set; }



        /// <summary>
        /// 9  创建订单
        /// </summary>
        public string ScreenMainOnCreateOrderClick { get; private set; }

        /// <summary>
        /// 10 订位
        /// </summary>
        public string ScreenMainOnPlanSeatClick { get; private set; }

        /// <summary>
        /// 11 上桌 
        /// </summary>
        public string ScreenMainOnSeatClick { get; private set; }

        /// <summary>
        /// 12 桌位转换
        /// </summary>
        public string ScreenMainOnSwitchSeatClick { get; private set; }

        /// <summary>
        /// 13 订单控制台 取消外卖订单 
        /// </summary>
        public string ScreenOrderConsoleOnCancelTakeawayOrderClick { get; private set; }

        /// <summary>
        /// 1 菜单分类选择
        /// </summary>
        public string ScreenFunctionOptionOnGoodCategoryDisplaySubmitClick { get; private set; }

        /// <summary>
        /// 1,菜批注  
        /// </summary>
        public string ScreenOrderOnGoodsReMarkClick { get; set; }

        /// <summary>
        /// 2 特殊菜品订单
        /// </summary>
        public string ScreenOrderGetSpecialOrderGoods { get; set; }

        /// <summary>
        /// 3 外卖催菜详情提交 
        /// </summary>
        public string ScreenTakeawayOnHurryDishesSubmitClick { get; set; }

        /// <summary>
        /// 4 外卖催菜打印 
        /// </summary>
        public string ScreenTakeawayOnHurryDishesClick { get; set; }

        /// <summary>
        /// 5  获取外卖历史菜品
        /// </summary>
        public string ScreenTakeawayGetHistoryGood { get; set; }

        /// <summary>
        /// 6 堂吃催菜
        /// </summary>
        public string ScreenOrderOnCallDishesClick { get; set; }

        /// <summary>
        /// 7 重打厨打  
        /// </summary>
        public string ScreenOrderOnRepeatKitchenPrintClick { get; set; }

        /// <summary>
        /// 8 催菜详情提交
        /// </summary>
        public string ScreenOrderOnHurryDishesSubmitClick { get; set; }

        /// <summary>
        /// 9 堂吃催菜打印  
        /// </summary>
        public string ScreenOrderOnHurryDishesClick { get; set; }

        /// <summary>
        /// 10 上菜
        /// </summary>
        public string ScreenOrderDishesGood { get; set; }

        /// <summary>
        /// 11 取消上菜 
        /// </summary>
        public string CancelScreenOrderDishesGood { get; set; }

        /// <summary>
        /// 12、获取该订单历史点菜数据
        /// </summary>
        public string ScreenOrdergetHistoryGood { get; set; }

        /// <summary>
        /// 13  获取合并订单历史点菜数据
        /// </summary>
        public string ScreenGetCombineHistoryGood { get; set; }

        /// <summary>
        /// 14 订单菜品查询history,http请求
        /// </summary>
        public string ScreenOrderGoods { get; private set; }

        /// <summary>
        /// 15 初始化外卖数据 http请求
        /// </summary>
        public string ScreenTakeawayInit { get; set; }

        /// <summary>
        /// 16 外卖订单类型选择
        /// </summary>
        public string ScreenOrderInit { get; private set; }

        /// <summary>
        /// 1,整单修改  
        /// </summary>
        public string ScreenOrderOnChangeOrderGoodsClick { get; private set; }

        /// <summary>
        /// 19, 查询挂账清单
        /// </summary>
        public string COrderDebtsDebtsList { get; private set; }

        /// <summary>
        /// 20,退菜申请列表
        /// </summary>
        public string CRefundList { get; private set; }

        /// <summary>
        /// 退菜详情
        /// </summary>
        public string CRefundInfo { get; private set; }

        /// <summary>
        /// 3 获取座位
        /// </summary>
        public string ScreenMainSeatInfo { get; private set; }

        /// <summary>
        /// 7 编辑订单详情信息 
        /// </summary>
        public string EditOrderInfo { get; private set; }

        /// <summary>
        /// 8 获取订单详情友情鸣谢信息
        /// </summary>
        public string GetOrderInfo { get; set; }

        /// <summary>
        /// 3, 取消订单列表 
        /// </summary>
        public string ScreenOrderConsoleOnCancelOrderListClick { get; private set; }

        /// <summary>
        /// 4, 取消预约订单
        /// </summary>
        public string ScreenOrderConsoleOnCancelReservationOrderClick { get; private set; }

        /// <summary>
        /// 2, 切换外卖/预约模式
        /// </summary>
        public string ScreenOrderConsoleOnChangeTakeawayActiveClick { get; private set; }

        /// <summary>
        /// Public getter and private setter: only LoadUrl inside this class assigns it. It is null
        /// until LoadUrl runs and afterwards always matches the most recently loaded server.
        /// </summary>
        public string ScreenOrderConsoleOnChangeTakeawayOrderGoodsClick { get; private set; }

        /// <summary>
        /// 4, 获取订单列表  已完成订单
        /// </summary>
        public string ScreenOrderConsoleOnDoneOrderListClick { get; private set; }

        /// <summary>
        /// 5、堂食账单查询 
        /// </summary>
        public string ScreenOrderConsoleOnOrderViewClick { get; private set; }


        /// <summary>
        /// 6、获取外卖账单信息
        /// </summary>
        public string ScreenOrderConsoleOnTakeawayOrderViewClick { get; private set; }

        /// <summary>
        /// 7，订单列表.查看明细 
        /// </summary>
        public string ScreenOrderConsoleOnOrderView { get; private set; }


        /// <summary>
        /// 8, 查询订位订单列表  
        /// </summary>
        public string ScreenOrderConsoleOnReservationOrderListClick { get; private set; }

        /// <summary>
        /// 9, 预适订单打印 
        /// </summary>
        public string ScreenOrderConsoleOnReservationPrint { get; private set; }

        /// <summary>
        /// 查询订位订单列表 查看明细 
        /// </summary>
        public string ScreenOrderConsoleOnReservationOrderViewClick { get; private set; }

        /// <summary>
        /// 查询桌位订单列表 
        /// </summary>
        public string ScreenOrderConsoleOnSeatOrderListClick { get; private set; }

        /// <summary>
        /// 12, 查询外卖订单列表
        /// </summary>
        public string ScreenOrderConsoleOnTakeawayOrderListClick { get; private set; }


        /// <summary>
        /// 13 查询桌位订单列表的查看明细 
        /// </summary>
        public string ScreenOrderConsoleOnSeatOrderViewClick { get; private set; }

        /// <summary>
        /// 订单审核单点 
        /// </summary>
        public string ScreenOrderOnAuditOrderViewClick { get; private set; }

        /// <summary>
        /// 14, 获取最近的退单原因
        /// </summary>
        public string ScreenOrderConsoleGetNearnestCancelReason { get; private set; }

        /// <summary>
        /// 15， 退单 
        /// </summary>
        public string ScreenOrderConsoleOnOrderRefundPriceClick { get; private set; }

        /// <summary>
        /// 19, 查看挂账明细 
        /// </summary>
        public string COrderDebtsDetail { get; private set; }

        /// <summary>
        /// 20, 挂帐还账 
        /// </summary>
        public string COrderDebtsPayback { get; private set; }


        /// <summary>
        /// 21, 挂帐未还 
        /// </summary>
        public string COrderDebtsNoPayback { get; private set; }



        /// <summary>
        /// 22, 订位切换桌位  
        /// </summary>
        public string ScreenOrderConsoleChangeReservationActive { get; private set; }


        /// <summary>
        /// 23, 订单关联会员 
        /// </summary>
        public string ScreenOrderConsoleOrderRelationMember { get; private set; }

        /// <summary>
        /// 24, 退单 
        /// </summary>
        public string ScreenOrderConsoleRefundOrder { get; private set; }

        /// <summary>
        /// 25, 设置就餐人数  
        /// </summary>
        public string ScreenOrderConsoleSetSeatOrderPersons { get; private set; }

        /// <summary>
        /// 26, 外卖打印
        /// </summary>
        public string ScreenTakeawayPrint { get; private set; }

        /// <summary>
        /// 27，在线客户端查询
        /// </summary>
        public string ScreenQueueGetOnline { get; private set; }

        /// <summary>
        /// 28，ScreenQueueSetOnline	
        /// </summary>
        public string ScreenQueueSetOnline { get; private set; }

        /// <summary>
        /// 29，ScreenQueue	
        /// </summary>
        public string ScreenQueue { get; private set; }

        /// <summary>
        /// 30，ScreenQueueDel	
        /// </summary>
        public string ScreenQueueDel { get; private set; }

        /// <summary>
        /// 31，ScreenQueueCall	
        /// </summary>
        public string ScreenQueueCall { get; private set; }

        /// <summary>
        /// 32，ScreenQueueCancel	
        /// </summary>
        public string ScreenQueueCancel { get; private set; }

        /// <summary>
        /// 33，ScreenQueueOrder	
        /// </summary>
        public string ScreenQueueOrder { get; private set; }

        /// <summary>
        /// 34，ScreenQueueGetNum	
        /// </summary>
        public string ScreenQueueGetNum { get; private set; }

        /// <summary>
        /// 35，ScreenQueueSearch	
        /// </summary>
        public string ScreenQueueSearch { get; private set; }

        /// <summary>
        /// 36，ScreenQueuePrint	
        /// </summary>
        public string ScreenQueuePrint { get; private set; }

        /// <summary>
        /// 37，ScreenQueueHistory	
        /// </summary>
        public string ScreenQueueHistory { get; private set; }

        /// <summary>
        /// 38，ScreenQueueItem	
        /// </summary>
        public string ScreenQueueItem { get; private set; }

        /// <summary>
        /// 39____1_ScreenQueueInit  
        /// </summary>
        public string ScreenQueueInit { get; private set; }


        /// <summary>
        ///  40_____2__清空全部   
        /// </summary>
        public string ScreenQueueOnClearClick { get; private set; }

        public string ScreenQueueOnPopClick { get; private set; }

        /// <summary>
        /// Filled by LoadUrl with the ScreenQueue/onPushByClientClick path under the loaded base;
        /// callers can only read it.
        /// </summary>
        public string ScreenQueueOnPushByClientClick { get; private set; }

        /// <summary>
        /// Same pattern, ending in ScreenQueue/onPushByNumberingMachine; it is read-only outside
        /// this class.
        /// </summary>
        public string ScreenQueueOnPushByNumberingMachine { get; private set; }

        /// <summary>
        /// Same pattern, ending in ScreenQueue/onRePopClick. Like every address here it is only a
        /// string; this class sends no requests itself.
        /// </summary>
        public string ScreenQueueOnRePopClick { get; private set; }

        /// <summary>
        /// Holds the address ending in ScreenQueue/testXmppCQueueListDownload under the current
        /// base. Nothing in this class uses it apart from assigning it.
        /// </summary>
        public string ScreenQueueTestXmppCQueueListDownload { get; private set; }

        /// <summary>
        /// Address ending in ScreenQueue/testXmppCQueueSettingUpdate, rebuilt on every LoadUrl
        /// call.
        /// </summary>
        public string ScreenQueueTestXmppCQueueSettingUpdate { get; private set; }

        /// <summary>
        /// Address ending in ScreenQueue/testXmppCQueueUpdate, rebuilt on every LoadUrl call.
        /// </summary>
        public string ScreenQueueTestXmppCQueueUpdate { get; private set; }

        /// <summary>
        /// Address ending in ScreenQueue/testXmppPushByMobile. It is the last of the privately set
        /// queue-screen addresses, and all of them share the same ScreenQueue/ prefix under
        /// UrlBasePath.
        /// </summary>
        public string ScreenQueueTestXmppPushByMobile { get; private set; }

        /// <summary>
        /// 会员注册提交  
        /// </summary>
        public string ScreenRegisterOnSubmitClick { get; private set; }

        /// <summary>
        /// 1.外卖重打厨打 
        /// </summary>
        public string ScreenTakeawayOnRepeatKitchenPrintClick { get; private set; }

        /// <summary>
        /// 3.暂存外卖菜品 
        /// </summary>
        public string ScreenTakeawaySaveTakeawayInfo { get; private set; }

        /// <summary>
        /// 2.堂食暂存暂不用  
        /// </summary>
        public string ScreenTakeawayOnSaveOrderGoodsClick { get; private set; }


        /// <summary>
        /// 申请蜂鸟配送
        /// </summary>
        public string ApplyFengNiaoDistribute { get; private set; }

        /// <summary>
        /// 查询蜂鸟状态
        /// </summary>
        public string FengNiaoStatusQuery { get; private set; }

        /// <summary>
        /// 查询本地蜂鸟状态
        /// </summary>
        public string FengNiaoLocalStatusQuery { get; private set; }

        /// <summary>
        /// 取消蜂鸟配送
        /// </summary>
        public string CancelFengniaoDistribute { get; private set; }

        /// <summary>
        /// 请求软件盟商反馈接口
        /// </summary>
        public string PushResponseServer { get; private set; }

        /// <summary>
        /// 0.初始化结账
        /// </summary>
        public string ScreenTakeawayCheckoutInit { get; private set; }

        /// <summary>
        /// 1.取消会员   
        /// </summary>
        public string ScreenTakeawayCheckoutOnCancelMemberClick { get; private set; }

        /// <summary>
        /// 2.取消优惠卷
        /// </summary>
        public string ScreenTakeawayCheckoutOnCancelVoucherClick { get; private set; }

        /// <summary>
        /// 3.外卖结账   
        /// </summary>
        public string ScreenTakeawayCheckoutOnCheckoutClick { get; private set; }

        /// <summary>
        /// 4.查询会员  
        /// </summary>
        public string ScreenTakeawayCheckoutOnSearchMemberClick { get; private set; }

        /// <summary>
        /// 5.查询优惠券   
        /// </summary>
        public string ScreenTakeawayCheckoutOnSearchVoucherClick { get; private set; }


        /// <summary>
        /// 1.外卖订单回滚单品
        /// </summary>
        public string ScreenTakeawayonClickRollback { get; private set; }

        /// <summary>
        /// 初始化优惠券
        /// </summary>
        public string ScreenVoucherInit { get; private set; }

        /// <summary>
        /// 查核优惠卷
        /// </summary>
        public string ScreenVoucherOnCheckClick { get; private set; }

        /// <summary>
        /// 优惠券创建模式，周期切换
        /// </summary>
        public string ScreenVoucherOnDivingDayChange { get; private set; }

        /// <summary>
        /// 优惠券起用会员等级
        /// </summary>
        public string ScreenVoucherOnMemberLevelChange { get; private set; }

        /// <summary>
        /// 重新发卷
        /// </summary>
        public string ScreenVoucherOnReVoucherOrderClick { get; private set; }

        /// <summary>
        /// 优惠券发放
        /// </summary>
        public string ScreenVoucherOnSendVoucherClick { get; private set; }

        /// <summary>
        /// 取消发卷 
        /// </summary>
        public string ScreenVoucherOnVoucherOrderCancelClick { get; private set; }

        /// <summary>
        /// 查询优惠券使用记录
        /// </summary>
        public string ScreenVoucherOnVoucherOrderConsumesListClick { get; private set; }

        /// <summary>
        /// 计算发卷数量
        /// </summary>
        public string ScreenVoucherCountNumber { get; private set; }

        /// <summary>
        /// 查询优惠券发券记录列表
        /// </summary>
        public string ScreenVoucherOnVoucherOrdersListClick { get; private set; }


        /// <summary>
        /// 会员查询
        /// </summary>
        public string ScreenMemberOnGetMemberInfoClick { get; private set; }


        /// <summary>
        /// 会员充值
        /// </summary>
        public string ScreenMemberRechargeClick { get; private set; }

        /// <summary>
        /// 附加金额
        /// </summary>
        public string ScreenMemberActivityRecharge { get; set; }

        /// <summary>
        /// 查询会员充值方式
        /// </summary>
        public string ScreenMemberGetRechargeType { get; private set; }


        /// <summary>
        /// 生成生成二维码 
        /// </summary>
        public string ScreenMemberPayClick { get; set; }

        /// <summary>
        /// 轮询订单支付情况
        /// </summary>
        public string ScreenMemberPayQuery { get; set; }

        /// <summary>
        /// 会员支付退款
        /// </summary>
        public string ScreenMemberPayRefund { get; set; }


        /// <summary>
        /// 会员积分支付轮询
        /// </summary>
        public string ScreenMemberPointPayQuery { get; set; }

        /// <summary>
        /// 会员积分支付退款
        /// </summary>
        public string ScreenMemberPointPayRefund { get; set; }

        /// <summary>
        /// 初始化回滚
        /// </summary>
        public string ScreenRollbackInit { get; private set; }

        /// <summary>
        /// 查询可回滚订单，回滚订单，取消回滚订单
        /// </summary>
        public string ScreenRollbackOnClickRollback { get; private set; }


        /// <summary>
        /// 预约订单  
        /// </summary>
        public string ScreenMainOnReservationOrderListClick { get; set; }


        /// <summary>
        /// 堂食/外卖更多按钮菜单
        /// </summary>
        public string ScreenToolBarInit { get; private set; }

        /// <summary>
        /// 堂食切换菜品
        /// </summary>
        public string ScreenOrderSwitchGoods { get; private set; }

        /// <summary>
        /// 营业月报按钮
        /// </summary>
        public string COrdersCheckout { get; private set; }

        /// <summary>
        /// 预览数据
        /// </summary>
        public string COrdersPreviewData { get; private set; }

        /// <summary>
        /// 推送手机Xmpp
        /// </summary>
        public string XmppUrl
        {
            get;
            // Private setter, so only LoadUrl changes this value. XmppResponseServerUrl just below
            // has a public setter, so outside code can overwrite that one between LoadUrl calls.
            private set;
        }

        /// <summary>
        /// 推送手机Xmpp ,回执接口
        /// </summary>
        public string XmppResponseServerUrl { get; set; }

        /// <summary>
        /// 推送手机Socket
        /// </summary>
        public string SocketUrl
        {
            // Public read of the sibling address under the same xmpp_client/receive/ prefix,
            // ending in pushJson instead of push.
            get;
            // Private setter: it changes only through LoadUrl, together with every other address
            // built from UrlBasePath.
            private set;
        }

        /// <summary>
        /// 登陆检查远程Mysql数据限制
        /// </summary>
        public string OtherCheckMysql { get; private set; }

        /// <summary>
        /// 登陆执行守护进程
        /// </summary>
        public string ScreenLoginRunDeamon { get; private set; }

        /// <summary>
        /// 同步服务器维持在线状态
        /// </summary>
        public string KeepOnlineUrl { get; private set; }

        /// <summary>
        /// 本地xmpp推送日志保存
        /// </summary>
        public string PushlogUrl { get; private set; }

        /// <summary>
        /// 获取副屏各平台宣传的图片
        /// </summary>
        public string ScreenImg { get; private set; }


        /// <summary>
        /// 授权请求密钥校验
        /// </summary>
        public string AuthorizationRequest { get; private set; }

        #region 交班

        /// <summary>
        /// 交班调查汇总
        /// </summary>
        public string ScreenHandOverOnSurveyClick { get; private set; }

        /// <summary>
        /// 交班调查汇总初始化
        /// </summary>
        public string ScreenHandOverOnSurveyInit { get; private set; }

        /// <summary>
        /// 交班操作
        /// </summary>
        public string ScreenHandOverOnHandOverSubmitClick { get; private set; }

        /// <summary>
        /// 查看明细
        /// </summary>
        public string ScreenHandOverOnDetailedClick { get; private set; }

        /// <summary>
        /// 当班次调查汇总
        /// </summary>
        public string ScreenHandOverTodayOnSurveyClick { get; private set; }

        /// <summary>
        /// 当班次打印
        /// </summary>
        public string ScreenHandOverTodayOnPrintClick { get; private set; }

        /// <summary>
        /// 交班列表
        /// </summary>
        public string ScreenHandOverOnHandOverListClick { get; private set; }

        /// <summary>
        /// 打印列表
        /// </summary>
        public string ScreenHandOverOnPrintViewClick { get; private set; }

        /// <summary>
        /// 交班点击
        /// </summary>
        public string ScreenHandOverOnHandOverClick { get; private set; }

        /// <summary>
        /// 交班打印
        /// </summary>
        public string ScreenHandOverOnHandOverPrintClick { get; private set; }

        /// <summary>
        /// 当前班次查看明细
        /// </summary>
        public string ScreenHandOverTodayOnDetailedClick { get; private set; }

        #endregion

        #region 打印机

        /// <summary>
        /// 打印机设置初始化
        /// </summary>
        public string ScreenPrinterInit { get; private set; }

        /// <summary>
        /// 出单打印点击
        /// </summary>
        public string ScreenPrintSettingOnCReceptionPrintSettingClick { get; set; }

        /// <summary>
        /// 点餐模版获取
        /// </summary>
        public string ScreenPrinterGetTemplate { get; set; }

        /// <summary>
        /// 进入窗体获取打印机列表
        /// </summary>
        public string ScreenPrinterPrinterList { get; set; }

        /// <summary>
        /// 打印机删除
        /// </summary>
        public string ScreenPrinterDelPrinter { get; set; }

        /// <summary>
        /// 查询打印机
        /// </summary>
        public string ScreenPrinterGetPrinter { get; set; }

        /// <summary>
        /// 添加打印机
        /// </summary>
        public string ScreenPrinterAddPrinter { get; set; }

        /// <summary>
        /// 编辑打印机
        /// </summary>
        public string ScreenPrinterEditPrinter { get; set; }

        /// <summary>
        /// 出单打印提交
        /// </summary>
        public string ScreenPrintSettingOnCReceptionPrintSettingSubmitClick { get; set; }

        /// <summary>
        /// 打印模版获取
        /// </summary>
        public string ScreenPrinterGetDefaultTemplate { get; set; }

        /// <summary>
        /// 保存模版操作
        /// </summary>
        public string ScreenPrinterSaveTemplate { get; set; }

        #endregion

        #region 点菜宝

        /// <summary>
        /// 点菜宝菜品分类上传接口
        /// </summary>
        public string ScreenDcbSettingOnGetSettingClick { get; set; }

        /// <summary>
        /// 点菜宝菜品分类同步
        /// </summary>
        public string ScreenDcbSettingSubmit { get; set; }

        /// <summary>
        /// 获取花色口味
        /// </summary>
        public string ScreenDcbRemarkClick { get; set; }

        /// <summary>
        /// 获取点餐宝菜品类
        /// </summary>
        public string GetAllCategoryUrl { get; private set; }

        /// <summary>
        /// 获取点菜宝菜品
        /// </summary>
        public string GetAllGoodsUrl { get; private set; }

        /// <summary>
        /// 查询订单专属的口味
        /// </summary>
        public string ScreenPrinterGetTemplateView { get; private set; }

        #endregion

        #region 微信消息

        /// <summary>
        /// 获取微信消息
        /// </summary>
        public string ScreenWechatMsgsInit { get; private set; }

        /// <summary>
        /// 呼叫信息中心
        /// </summary>
        public string ScreenSeatCallMsgOnGetAllListClick { get; private set; }

        /// <summary>
        /// 电话回访-拉取消费客户
        /// </summary>
        public string ScreenTelInit { get; private set; }

        #endregion

        #region 自动播报

        /// <summary>
        /// 获取自动播报设置
        /// </summary>
        public string ScreenAutoVoiceSettingInit { get; private set; }

        /// <summary>
        /// 更新设置
        /// </summary>
        public string ScreenAutoVoiceSettingOnSubmitClick { get; private set; }

        #endregion

        #region 热补丁

        /// <summary>
        /// 拉取补丁状态
        /// </summary>
        public string CodeUpdateIndexStatus { get; private set; }

        /// <summary>
        /// 客户端热补丁更新
        /// </summary>
        public string CodeUpdateIndexUpdate { get; private set; }

        #endregion

        #region 点菜宝

        /// <summary>
        /// 点菜宝登陆
        /// </summary>
        public string DcbLoginUrl { get; private set; }

        #endregion

        #region

        /// <summary>
        /// 点菜宝打印-拉取厨打起止
        /// </summary>
        public string KcPrintStageRange { get; private set; }

        /// <summary>
        /// 点餐修改厨打机
        /// </summary>
        public string KcEditPrinterForSnack { get; private set; }

        /// <summary>
        /// 1.  点餐新增厨打机
        /// </summary>
        public string KcAddPrinterForSnack { get; private set; }

        /// <summary>
        /// 批注后T台立即厨打
        /// </summary>
        public string KcOrderKitchPrint { get; private set; }

        /// <summary>
        /// 11. 点餐整单修改
        /// </summary>
        public string KcChangeOrderGoods { get; private set; }

        /// <summary>
        /// 12. 点餐保存暂保存
        /// </summary>
        public string KcSave { get; private set; }

        /// <summary>
        /// 13. 点餐提交结账
        /// </summary>
        public string KcSubmit { get; private set; }

        /// <summary>
        /// 14. 根据订单id获取暂保存菜品
        /// </summary>
        public string KcGetTmp { get; private set; }

        /// <summary>
        /// 15. 订单菜品删除
        /// </summary>
        public string KcDelete { get; private set; }

        /// <summary>
        /// 16. 查询当天点餐列表
        /// </summary>
        public string KcSnackList { get; private set; }

        /// <summary>
        /// 17. 查询点餐单详情
        /// </summary>
        public string KcDetail { get; private set; }

        /// <summary>
        /// 18. 点餐订单详情点击取消订单
        /// </summary>
        public string KcSnackCancel { get; private set; }

        /// <summary>
        /// 19. 初始化点餐
        /// </summary>
        public string KcInit { get; private set; }

        /// <summary>
        /// 22. 查询点餐类别菜品
        /// </summary>
        public string KcGetHistoryGoods { get; private set; }

        /// <summary>
        /// 1. 点餐广告图
        /// </summary>
        public string KcClickRollback { get; private set; }

        /// <summary>
        /// 3. 点餐生成单号设置
        /// </summary>
        public string KcSnCodeGenerateSet { get; private set; }

        /// <summary>
        /// 订单同步
        /// </summary>
        public string OrderSync { get; private set; }

        /// <summary>
        /// 单品菜销量同步服务
        /// </summary>
        public string GoodsSaleSync { get; private set; }

        /// <summary>
        /// 过油服务同步服务
        /// </summary>
        public string ApiFCGoodsSaleSync { get; private set; }
        #endregion

        /// <summary>
        /// 获取master商户的id
        /// </summary>
        public string GetMasterId { get; private set; }

        /// <summary>
        /// 获取商户信息
        /// </summary>
        public string GetMerchantInfo { get; private set; }

        /// <summary>
        /// update有赞配置信息接口
        /// </summary>
        public string UpdateThirdPartConfig { get; private set; }

        /// <summary>
        /// 获取有赞配置信息接口
        /// </summary>
        public string GetThirdPartConfig { get; private set; }

        /// <summary>
        /// 解绑美团token
        /// </summary>
        public string UnboundMeituanToken { get; private set; }

        /// <summary>
        ///确认美团外卖订单
        /// </summary>
        /// <returns></returns>
        public string ConfirmMeituanOrder { get; private set; }

        /// <summary>
        /// 取消美团外卖订单
        /// </summary>
        /// <returns></returns>
        public string CancelMeituanOrder { get; private set; }

        /// <summary>
        /// 查询美团订单
        /// </summary>
        /// <returns></returns>
        public string QueryMeituanStatus { get; set; }

        /// <summary>
        ///确认饿了么外卖订单
        /// </summary>
        /// <returns></returns>
        public string ConfirmElemeOrder { get; private set; }

        /// <summary>
        /// 取消饿了么外卖订单
        /// </summary>
        /// <returns></returns>
        public string CancelElemeOrder { get; private set; }

        /// <summary>
        /// 查询饿了么外卖订单
        /// </summary>
        /// <returns></returns>
        public string QueryElemeStatus { get; set; }

        /// <summary>
        ///确认百度外卖订单
        /// </summary>
        /// <returns></returns>
        public string ConfirmBaiduOrder { get; private set; }

        /// <summary>
        /// 取消百度外卖订单
        /// </summary>
        /// <returns></returns>
        public string CancelBaiduOrder { get; private set; }

        /// <summary>
        /// 查询百度外卖订单
        /// </summary>
        /// <returns></returns>
        public string QueryBaiduStatus { get; set; }

        #region 发红包
        /// <summary>
        /// 自动发红包
        /// </summary>
        public string AutoSendRed { get; private set; }
        #endregion

        /// <summary>
        /// 员工管理
        /// </summary>
        public string EmployeeList { get; private set; }

        #region 红包

        /// <summary>
        /// 获取红包记录
        /// </summary>
        public string SendRedListUrl { get; private set; }

        /// <summary>
        /// 发送红包
        /// </summary>
        public string SendRedUrl { get; private set; }

        /// <summary>
        /// 查看红包
        /// </summary>
        public string RedBagInfo { get; private set; }

        /// <summary>
        /// 重新推送红包打印
        /// </summary>
        public string RePrintRegBag { get; private set; }

        #endregion
        #region 菜品宝
        /// <summary>
        /// 获取菜品宝基础设定
        /// </summary>
        public string BaseSettingInfo { get; private set; }

        /// <summary>
        /// 保存菜品宝基础设定
        /// </summary>
        public string SaveBaseSetting { get; private set; }

        /// <summary>
        /// 获取当前打印机绑定的分类
        /// </summary>
        public string GoodSortList { get; private set; }

        /// <summary>
        /// 保存打印机绑定的分类菜品
        /// </summary>
        public string SaveGoodSort { get; private set; }

        /// <summary>
        /// 获取单品子项接口
        /// </summary>
        public string GetComponentDetail { get; private set; }

        #endregion

        /// <summary>
        /// 基础请求Url
        /// </summary>
        /// <param name="relativePath">子url地址：所有接口子url</param>
        /// <returns></returns>
        public string GetAPIUrl(string relativePath)
        {
            return string.Format("{0}{1}", UrlBasePath, relativePath);
        }

        #region 密钥验证

        /// <summary>
        /// 使用绑定的有赞授权码进行验证
        /// </summary>
        public string CheckRegisterPhone { get; set; }

        /// <summary>
        /// 获取绑定手机授权码
        /// </summary>
        public string SendPhoneAuthCode { get; set; }

        /// <summary>
        /// Public setter, so code outside this class can replace it. Each LoadUrl call writes a
        /// fresh GetAPIUrl result over it.
        /// </summary>
        public string RegisterV2 { get; set; }

        #endregion
        /// <summary>
        /// Private setter. It holds the bare relative path assigned at the end of LoadUrl, with no
        /// host or port, and it does not change when the server changes.
        /// </summary>
        public string GetTempGoodKind { get; private set; }

        /// <summary>
        /// Lock object for the Instance getter. As a static field with an initializer it is created
        /// when the class is initialized, before the getter can run, so the lock statement never
        /// receives null. Being private, no outside code can lock on it and hold up Instance.
        /// </summary>
        private static object objRoot = new object();
    }
}
