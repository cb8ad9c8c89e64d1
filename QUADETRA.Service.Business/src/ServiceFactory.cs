/*
 * Keeps one shared set of business service objects behind a single static factory instance, and
 * callers reach each service through ServiceFactory.Intance and the property named after it. Every
 * service is created eagerly by a field initializer when a factory is constructed, in the order
 * the fields are declared. Each property hands back that same object for the factory's lifetime.
 * ReBuildFactory swaps in a freshly built factory with new service objects. Services are built in
 * one of three ways: with no arguments, with a literal null, or with the static dbContext field,
 * which nothing in the class assigns and which therefore also passes null.
 */
using System.Data.Entity;
namespace LorveZo.Service.Business
{
    /// <summary>
    /// All state lives in the static _instance and in the per-instance service fields. There is no
    /// lazy creation, locking or disposal here, so whatever a service constructor does runs once
    /// per factory build.
    /// </summary>
    public class ServiceFactory
    {
        /// <summary>
        /// Static field initializers run no later than the first access to a static member, so the
        /// first read of Intance, or a call to ReBuildFactory, builds this instance and, through
        /// it, every service below. If a service constructor throws at that point, the runtime
        /// wraps the error in a TypeInitializationException, and every later access to the type
        /// throws the same way. A failure inside ReBuildFactory instead surfaces from that call
        /// alone.
        /// </summary>
        private static ServiceFactory _instance = new ServiceFactory();

        /// <summary>
        /// Private and static, and no statement in this class assigns it, so it holds null. Every
        /// constructor below that is handed dbContext receives null, exactly like the ones given a
        /// literal null. Each service receives the value at construction time, so assigning the
        /// field later would not reach services already built; only a rebuild after the assignment
        /// would pass the new context.
        /// </summary>
        private static System.Data.Entity.DbContext dbContext;
        /// <summary>
        /// Reads _instance on every call, so after ReBuildFactory it returns the new factory. A
        /// caller that stored an earlier result, or a service reference taken from it, keeps using
        /// the old objects. Code that must see rebuilt services has to read Intance again rather
        /// than cache it.
        /// </summary>
        public static ServiceFactory Intance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Builds a complete new set of services, one per field, in declaration order, and then
        /// publishes it. The old factory and its services are not disposed or cleared here; they
        /// stay alive for as long as anything still references them. Side effects of service
        /// constructors repeat on every rebuild; for example, SettingsService registers its
        /// AutoMapper maps again.
        /// </summary>
        public static void ReBuildFactory()
        {
            // The new instance is assigned only after its constructor finishes. If a service
            // constructor throws, _instance keeps the previous instance.
            ServiceFactory rebuilt = new ServiceFactory();
            _instance = rebuilt;
        }
        /// <summary>
        /// Private, so the only factories are the static one and those made by ReBuildFactory. The
        /// body is empty because the field initializers below run before it, top to bottom, and do
        /// all of the construction.
        /// </summary>
        private ServiceFactory() { }

     
  
        /// <summary>
        /// First initializer to run, so AdminersService is the first service constructed and
        /// QueueSettingService the last. If, say, the tenth constructor throws, the nine earlier
        /// services have already been built and are dropped along with the half-made factory.
        /// </summary>
        private AdminersService   adminersService=new AdminersService();
       
        
        
        /// <summary>
        /// Returns the same object on every call for this factory, so any state a service keeps is
        /// shared by all callers until the factory is rebuilt.
        /// </summary>
        public   AdminersService   AdminersServiceObj
        {
            get { return adminersService; }
        }
  
        /// <summary>
        /// Receives a literal null where other services receive dbContext; at run time both are
        /// null, so the argument is the same either way.
        /// </summary>
        private ActivityService   _activityService=new ActivityService(null);
       
        
        
        public   ActivityService   ActivityServiceObj
        {
            get { return _activityService; }
        }
  
        private ActivityRechargeService   _activity_rechargeService=new ActivityRechargeService();
       
        
        
        public   ActivityRechargeService   ActivityRechargeServiceObj
        {
            get { return _activity_rechargeService; }
        }
  
        /// <summary>
        /// First service given dbContext. The value is read while this factory instance is being
        /// constructed, not on each property access, so it is whatever dbContext held at that
        /// moment, which in the shown class is null.
        /// </summary>
        private CombineService   _combineService=new CombineService(dbContext);
       
        
        
        public   CombineService   CombineServiceObj
        {
            get { return _combineService; }
        }
  
        private CombineSeatService   _combine_seatService=new CombineSeatService(dbContext);
       
        
        
        public   CombineSeatService   CombineSeatServiceObj
        {
            get { return _combine_seatService; }
        }
  
        /// <summary>
        /// Parameterless construction: nothing from the factory reaches this service, so any
        /// context it needs comes from its own constructor.
        /// </summary>
        private FeaturesService   _featuresService=new FeaturesService();
       
        
        
        public   FeaturesService   FeaturesServiceObj
        {
            get { return _featuresService; }
        }
  
        private FeatureGroupsService   _feature_groupsService=new FeatureGroupsService();
       
        
        
        public   FeatureGroupsService   FeatureGroupsServiceObj
        {
            get { return _feature_groupsService; }
        }
  
        /// <summary>
        /// GoodsService and the category, component and component choose services after it all
        /// receive dbContext. Because that field is null, passing the same field does not give them
        /// a shared context object.
        /// </summary>
        private GoodsService   _goodsService=new GoodsService(dbContext);
       
        
        
        public   GoodsService   GoodsServiceObj
        {
            get { return _goodsService; }
        }
  
        private GoodsCategoryService   _goods_categoryService=new GoodsCategoryService(dbContext);
       
        
        
        public   GoodsCategoryService   GoodsCategoryServiceObj
        {
            get { return _goods_categoryService; }
        }
  
        private GoodsComponentService   _goods_componentService=new GoodsComponentService(dbContext);
       
        
        
        public   GoodsComponentService   GoodsComponentServiceObj
        {
            get { return _goods_componentService; }
        }
  
        private GoodsComponentChooseService   _goods_component_chooseService=new GoodsComponentChooseService(dbContext);
       
        
        
        public   GoodsComponentChooseService   GoodsComponentChooseServiceObj
        {
            get { return _goods_component_chooseService; }
        }
  
        private GoodsComponentChooseDetailService   _goods_component_choose_detailService=new GoodsComponentChooseDetailService();
       
        
        
        public   GoodsComponentChooseDetailService   GoodsComponentChooseDetailServiceObj
        {
            get { return _goods_component_choose_detailService; }
        }
  
        private GoodsComponentTransactionAuditLogService   _goods_component_transaction_audit_logService=new GoodsComponentTransactionAuditLogService();
       
        
        
        public   GoodsComponentTransactionAuditLogService   GoodsComponentTransactionAuditLogServiceObj
        {
            get { return _goods_component_transaction_audit_logService; }
        }
  
        /// <summary>
        /// Among the goods component services, the transaction log service receives dbContext,
        /// while the choose detail and transaction audit log services are built without arguments.
        /// None of them ends up with a context from the factory.
        /// </summary>
        private GoodsComponentTransactionLogService   _goods_component_transaction_logService=new GoodsComponentTransactionLogService(dbContext);
       
        
        
        public   GoodsComponentTransactionLogService   GoodsComponentTransactionLogServiceObj
        {
            get { return _goods_component_transaction_logService; }
        }
  
        private GoodsDisabledService   _goods_disabledService=new GoodsDisabledService();
       
        
        
        public   GoodsDisabledService   GoodsDisabledServiceObj
        {
            get { return _goods_disabledService; }
        }
  
        private GoodsKindsService   _goods_kindsService=new GoodsKindsService(dbContext);
       
        
        
        public   GoodsKindsService   GoodsKindsServiceObj
        {
            get { return _goods_kindsService; }
        }
  
        private GoodsLevelPriceService   _goods_level_priceService=new GoodsLevelPriceService();
       
        
        
        public   GoodsLevelPriceService   GoodsLevelPriceServiceObj
        {
            get { return _goods_level_priceService; }
        }
  
        private UrlsService   _urlsService=new UrlsService();
       
        
        
        public   UrlsService   UrlsServiceObj
        {
            get { return _urlsService; }
        }
  
        private GoodsRemarkService   _goods_remarkService=new GoodsRemarkService();
       
        
        
        public   GoodsRemarkService   GoodsRemarkServiceObj
        {
            get { return _goods_remarkService; }
        }
  
        private GoodsRemarkSetingService   _goods_remark_setingService=new GoodsRemarkSetingService();
       
        
        
        public   GoodsRemarkSetingService   GoodsRemarkSetingServiceObj
        {
            get { return _goods_remark_setingService; }
        }
  
        private GoodsWeimodCodeService   _goods_weimod_codeService=new GoodsWeimodCodeService();
       
        
        
        public   GoodsWeimodCodeService   GoodsWeimodCodeServiceObj
        {
            get { return _goods_weimod_codeService; }
        }
  
        private GroupFeaturesService   _group_featuresService=new GroupFeaturesService();
       
        
        
        public   GroupFeaturesService   GroupFeaturesServiceObj
        {
            get { return _group_featuresService; }
        }
  
        private LevelCategoryService   _level_categoryService=new LevelCategoryService();
       
        
        
        public   LevelCategoryService   LevelCategoryServiceObj
        {
            get { return _level_categoryService; }
        }
  
        private LogService   _logService=new LogService(dbContext);
       
        
        
        public   LogService   LogServiceObj
        {
            get { return _logService; }
        }
  
        private MemberService   _memberService=new MemberService();
       
        
        
        public   MemberService   MemberServiceObj
        {
            get { return _memberService; }
        }
  
        private MemberAddressesService   _member_addressesService=new MemberAddressesService();
       
        
        
        public   MemberAddressesService   MemberAddressesServiceObj
        {
            get { return _member_addressesService; }
        }
  
        /// <summary>
        /// The member level id and level point services receive a literal null, while MemberService
        /// and MemberAddressesService above take no arguments.
        /// </summary>
        private MemberLevelIdService   _member_level_idService=new MemberLevelIdService(null);
       
        
        
        public   MemberLevelIdService   MemberLevelIdServiceObj
        {
            get { return _member_level_idService; }
        }
  
        private MemberLevelPointService   _member_level_pointService=new MemberLevelPointService(null);
       
        
        
        public   MemberLevelPointService   MemberLevelPointServiceObj
        {
            get { return _member_level_pointService; }
        }
  
        private MemberRechargeRecordService   _member_recharge_recordService=new MemberRechargeRecordService();
       
        
        
        public   MemberRechargeRecordService   MemberRechargeRecordServiceObj
        {
            get { return _member_recharge_recordService; }
        }
  
        /// <summary>
        /// MerchantsService and MerchantPayTypesService get dbContext; the merchant event services
        /// declared between them are constructed without arguments.
        /// </summary>
        private MerchantsService   _merchantsService=new MerchantsService(dbContext);
       
        
        
        public   MerchantsService   MerchantsServiceObj
        {
            get { return _merchantsService; }
        }
  
        private MerchantEventsService   _merchant_eventsService=new MerchantEventsService();
       
        
        
        public   MerchantEventsService   MerchantEventsServiceObj
        {
            get { return _merchant_eventsService; }
        }
  
        private MerchantEventCashCouponService   _merchant_event_cash_couponService=new MerchantEventCashCouponService();
       
        
        
        public   MerchantEventCashCouponService   MerchantEventCashCouponServiceObj
        {
            get { return _merchant_event_cash_couponService; }
        }
  
        private MerchantEventCashCouponRecordService   _merchant_event_cash_coupon_recordService=new MerchantEventCashCouponRecordService();
       
        
        
        public   MerchantEventCashCouponRecordService   MerchantEventCashCouponRecordServiceObj
        {
            get { return _merchant_event_cash_coupon_recordService; }
        }
  
        private MerchantEventDiscountService   _merchant_event_discountService=new MerchantEventDiscountService();
       
        
        
        public   MerchantEventDiscountService   MerchantEventDiscountServiceObj
        {
            get { return _merchant_event_discountService; }
        }
  
        private MerchantEventExchangeGoodsService   _merchant_event_exchange_goodsService=new MerchantEventExchangeGoodsService();
       
        
        
        public   MerchantEventExchangeGoodsService   MerchantEventExchangeGoodsServiceObj
        {
            get { return _merchant_event_exchange_goodsService; }
        }
  
        private MerchantEventSeckillGoodsService   _merchant_event_seckill_goodsService=new MerchantEventSeckillGoodsService();
       
        
        
        public   MerchantEventSeckillGoodsService   MerchantEventSeckillGoodsServiceObj
        {
            get { return _merchant_event_seckill_goodsService; }
        }
  
        private MerchantEventSeckillSettingsService   _merchant_event_seckill_settingsService=new MerchantEventSeckillSettingsService();
       
        
        
        public   MerchantEventSeckillSettingsService   MerchantEventSeckillSettingsServiceObj
        {
            get { return _merchant_event_seckill_settingsService; }
        }
  
        private MerchantPayTypesService   _merchant_pay_typesService=new MerchantPayTypesService(dbContext);
       
        
        
        public   MerchantPayTypesService   MerchantPayTypesServiceObj
        {
            get { return _merchant_pay_typesService; }
        }
  
        private MerchantUnitService   _merchant_unitService=new MerchantUnitService();
       
        
        
        public   MerchantUnitService   MerchantUnitServiceObj
        {
            get { return _merchant_unitService; }
        }
  
        /// <summary>
        /// OrderService, OrderGoodsService and OrderPriceRecordService receive dbContext,
        /// OrderDiscountRecordService receives null, and the other order services take no
        /// arguments. All of them are created along with every other service, whether or not a
        /// caller ever uses them.
        /// </summary>
        private OrderService   _orderService=new OrderService(dbContext);
       
        
        
        public   OrderService   OrderServiceObj
        {
            get { return _orderService; }
        }
  
        private OrderCorrectRecordService   _order_correct_recordService=new OrderCorrectRecordService();
       
        
        
        public   OrderCorrectRecordService   OrderCorrectRecordServiceObj
        {
            get { return _order_correct_recordService; }
        }
  
        private OrderDebtsService   _order_debtsService=new OrderDebtsService();
       
        
        
        public   OrderDebtsService   OrderDebtsServiceObj
        {
            get { return _order_debtsService; }
        }
  
        private OrderDiscountRecordService   _order_discount_recordService=new OrderDiscountRecordService(null);
       
        
        
        public   OrderDiscountRecordService   OrderDiscountRecordServiceObj
        {
            get { return _order_discount_recordService; }
        }
  
        private OrderGoodsService   _order_goodsService=new OrderGoodsService(dbContext);
       
        
        
        public   OrderGoodsService   OrderGoodsServiceObj
        {
            get { return _order_goodsService; }
        }
  
        private OrderGoodsAuditService   _order_goods_auditService=new OrderGoodsAuditService();
       
        
        
        public   OrderGoodsAuditService   OrderGoodsAuditServiceObj
        {
            get { return _order_goods_auditService; }
        }
  
        private OrderGoodsReasonService   _order_goods_reasonService=new OrderGoodsReasonService();
       
        
        
        public   OrderGoodsReasonService   OrderGoodsReasonServiceObj
        {
            get { return _order_goods_reasonService; }
        }
  
        private OrderPriceRecordService   _order_price_recordService=new OrderPriceRecordService(dbContext);
       
        
        
        public   OrderPriceRecordService   OrderPriceRecordServiceObj
        {
            get { return _order_price_recordService; }
        }
  
        private OrderWaiterRelationService   _order_waiter_relationService=new OrderWaiterRelationService();
       
        
        
        public   OrderWaiterRelationService   OrderWaiterRelationServiceObj
        {
            get { return _order_waiter_relationService; }
        }
  
        private PaymentAliwxRechargeService   _payment_aliwx_rechargeService=new PaymentAliwxRechargeService();
       
        
        
        public   PaymentAliwxRechargeService   PaymentAliwxRechargeServiceObj
        {
            get { return _payment_aliwx_rechargeService; }
        }
  
        private PaymentRecordService   _payment_recordService=new PaymentRecordService();
       
        
        
        public   PaymentRecordService   PaymentRecordServiceObj
        {
            get { return _payment_recordService; }
        }
  
        /// <summary>
        /// Another service given a literal null instead of dbContext.
        /// </summary>
        private PointSettingService   _point_settingService=new PointSettingService(null);
       
        
        
        public   PointSettingService   PointSettingServiceObj
        {
            get { return _point_settingService; }
        }
  
        /// <summary>
        /// The printer services from here through ReceptionPrintSettingService are built with no
        /// arguments, one object each, shared by every caller of this factory.
        /// </summary>
        private PrinterService   _printerService=new PrinterService();
       
        
        
        public   PrinterService   PrinterServiceObj
        {
            get { return _printerService; }
        }
  
        private PrinterCatesService   _printer_catesService=new PrinterCatesService();
       
        
        
        public   PrinterCatesService   PrinterCatesServiceObj
        {
            get { return _printer_catesService; }
        }
  
        private PrinterGoodsService   _printer_goodsService=new PrinterGoodsService();
       
        
        
        public   PrinterGoodsService   PrinterGoodsServiceObj
        {
            get { return _printer_goodsService; }
        }
  
        private PrinterSettingService   _printer_settingService=new PrinterSettingService();
       
        
        
        public   PrinterSettingService   PrinterSettingServiceObj
        {
            get { return _printer_settingService; }
        }
  
        private PrinterTaskService   _printer_taskService=new PrinterTaskService();
       
        
        
        public   PrinterTaskService   PrinterTaskServiceObj
        {
            get { return _printer_taskService; }
        }
  
        private PrintOrderGoodsService   _print_order_goodsService=new PrintOrderGoodsService();
       
        
        
        public   PrintOrderGoodsService   PrintOrderGoodsServiceObj
        {
            get { return _print_order_goodsService; }
        }
  
        private ReceptionPrintRangeService   _reception_print_rangeService=new ReceptionPrintRangeService();
       
        
        
        public   ReceptionPrintRangeService   ReceptionPrintRangeServiceObj
        {
            get { return _reception_print_rangeService; }
        }
  
        private ReceptionPrintSettingService   _reception_print_settingService=new ReceptionPrintSettingService();
       
        
        
        public   ReceptionPrintSettingService   ReceptionPrintSettingServiceObj
        {
            get { return _reception_print_settingService; }
        }
  
        private RefundRecordsService   _refund_recordsService=new RefundRecordsService();
       
        
        
        public   RefundRecordsService   RefundRecordsServiceObj
        {
            get { return _refund_recordsService; }
        }
  
        private RefundSettingService   _refund_settingService=new RefundSettingService();
       
        
        
        public   RefundSettingService   RefundSettingServiceObj
        {
            get { return _refund_settingService; }
        }
  
        private ReservationService   _reservationService=new ReservationService();
       
        
        
        public   ReservationService   ReservationServiceObj
        {
            get { return _reservationService; }
        }
  
        private ReservationSeatService   _reservation_seatService=new ReservationSeatService();
       
        
        
        public   ReservationSeatService   ReservationSeatServiceObj
        {
            get { return _reservation_seatService; }
        }
  
        /// <summary>
        /// Given a literal null, like the activity, member level and order discount record
        /// services.
        /// </summary>
        private ReserveProductService   _reserve_productService=new ReserveProductService(null);
       
        
        
        public   ReserveProductService   ReserveProductServiceObj
        {
            get { return _reserve_productService; }
        }
  
        /// <summary>
        /// The room, room price and seat services receive dbContext, which is null here.
        /// </summary>
        private RoomService   _roomService=new RoomService(dbContext);
       
        
        
        public   RoomService   RoomServiceObj
        {
            get { return _roomService; }
        }
  
        private RoomServicePricesService   _room_service_pricesService=new RoomServicePricesService(dbContext);
       
        
        
        public   RoomServicePricesService   RoomServicePricesServiceObj
        {
            get { return _room_service_pricesService; }
        }
  
        private SeatService   _seatService=new SeatService(dbContext);
       
        
        
        public   SeatService   SeatServiceObj
        {
            get { return _seatService; }
        }
  
        private SeatCallRecordsService   _seat_call_recordsService=new SeatCallRecordsService();
       
        
        
        public   SeatCallRecordsService   SeatCallRecordsServiceObj
        {
            get { return _seat_call_recordsService; }
        }
  
        private ShowCategoryService   _show_categoryService=new ShowCategoryService();
       
        
        
        public   ShowCategoryService   ShowCategoryServiceObj
        {
            get { return _show_categoryService; }
        }
  
        private SnacksService   _snacksService=new SnacksService(dbContext);
       
        
        
        public   SnacksService   SnacksServiceObj
        {
            get { return _snacksService; }
        }
  
        private TmpSnackService   _tmp_snackService=new TmpSnackService();
       
        
        
        public   TmpSnackService   TmpSnackServiceObj
        {
            get { return _tmp_snackService; }
        }
  
        private VirtualSeatService   _virtual_seatService=new VirtualSeatService(dbContext);
       
        
        
        public   VirtualSeatService   VirtualSeatServiceObj
        {
            get { return _virtual_seatService; }
        }
  
        private VouchersService   _vouchersService=new VouchersService();
       
        
        
        public   VouchersService   VouchersServiceObj
        {
            get { return _vouchersService; }
        }
  
        private VoucherCashRulesService   _voucher_cash_rulesService=new VoucherCashRulesService();
       
        
        
        public   VoucherCashRulesService   VoucherCashRulesServiceObj
        {
            get { return _voucher_cash_rulesService; }
        }
  
        private VoucherOrdersService   _voucher_ordersService=new VoucherOrdersService();
       
        
        
        public   VoucherOrdersService   VoucherOrdersServiceObj
        {
            get { return _voucher_ordersService; }
        }
  
        /// <summary>
        /// From here on the field names drop the leading underscore. This has no effect on
        /// behavior, and the pattern of one eager field plus one getter is unchanged.
        /// </summary>
        private DistrictService   districtService=new DistrictService();
       
        
        
        public   DistrictService   DistrictServiceObj
        {
            get { return districtService; }
        }
  
        /// <summary>
        /// Given a literal null rather than dbContext.
        /// </summary>
        private EmployeeService   employeeService=new EmployeeService(null);
       
        
        
        public   EmployeeService   EmployeeServiceObj
        {
            get { return employeeService; }
        }
  
        private GoodsSaleService   _goods_saleService=new GoodsSaleService(dbContext);
       
        
        
        public   GoodsSaleService   GoodsSaleServiceObj
        {
            get { return _goods_saleService; }
        }
  
        private NewHandOverService   new_hand_overService=new NewHandOverService();
       
        
        
        public   NewHandOverService   NewHandOverServiceObj
        {
            get { return new_hand_overService; }
        }
  
        /// <summary>
        /// PrintTemplateService receives dbContext, while PrintTypeContentService below takes no
        /// arguments.
        /// </summary>
        private PrintTemplateService   print_templateService=new PrintTemplateService(dbContext);
       
        
        
        public   PrintTemplateService   PrintTemplateServiceObj
        {
            get { return print_templateService; }
        }
  
        private PrintTypeContentService   print_type_contentService=new PrintTypeContentService();
       
        
        
        public   PrintTypeContentService   PrintTypeContentServiceObj
        {
            get { return print_type_contentService; }
        }
  
        private PrivilegeService   privilegeService=new PrivilegeService();
       
        
        
        public   PrivilegeService   PrivilegeServiceObj
        {
            get { return privilegeService; }
        }
  
        private ProvincesService   provincesService=new ProvincesService();
       
        
        
        public   ProvincesService   ProvincesServiceObj
        {
            get { return provincesService; }
        }
  
        private QueuedTasksService   queued_tasksService=new QueuedTasksService();
       
        
        
        public   QueuedTasksService   QueuedTasksServiceObj
        {
            get { return queued_tasksService; }
        }
  
        private RequestTasksService   request_tasksService=new RequestTasksService();
       
        
        
        public   RequestTasksService   RequestTasksServiceObj
        {
            get { return request_tasksService; }
        }
  
        private SeatOrderService   seat_orderService=new SeatOrderService(dbContext);
       
        
        
        public   SeatOrderService   SeatOrderServiceObj
        {
            get { return seat_orderService; }
        }
  
        /// <summary>
        /// SettingsService's constructor registers AutoMapper maps between SettingsEntity and
        /// SettingsDto on the static mapper and obtains its repository with a null argument. Every
        /// factory build, including each ReBuildFactory call, therefore repeats those
        /// registrations.
        /// </summary>
        private SettingsService   settingsService=new SettingsService();
       
        
        
        public   SettingsService   SettingsServiceObj
        {
            get { return settingsService; }
        }
  
        private TakeawayOrderService   takeaway_orderService=new TakeawayOrderService(dbContext);
       
        
        
        public   TakeawayOrderService   TakeawayOrderServiceObj
        {
            get { return takeaway_orderService; }
        }
  
        private TakeoutThirdPartSettingsService   takeout_third_part_settingsService=new TakeoutThirdPartSettingsService();
       
        
        
        public   TakeoutThirdPartSettingsService   TakeoutThirdPartSettingsServiceObj
        {
            get { return takeout_third_part_settingsService; }
        }
  
        private TheBillService   the_billService=new TheBillService();
       
        
        
        public   TheBillService   TheBillServiceObj
        {
            get { return the_billService; }
        }
  
        /// <summary>
        /// UserService receives dbContext; the two user feature services after it take no
        /// arguments.
        /// </summary>
        private UserService   userService=new UserService(dbContext);
       
        
        
        public   UserService   UserServiceObj
        {
            get { return userService; }
        }
  
        private UserFeaturesService   user_featuresService=new UserFeaturesService();
       
        
        
        public   UserFeaturesService   UserFeaturesServiceObj
        {
            get { return user_featuresService; }
        }
  
        private UserRootFeatureService   user_root_featureService=new UserRootFeatureService();
       
        
        
        public   UserRootFeatureService   UserRootFeatureServiceObj
        {
            get { return user_root_featureService; }
        }


        /// <summary>
        /// The three queue services, declared last, all receive a literal null and are the final
        /// constructors to run when a factory is built.
        /// </summary>
        private QueueItemsService _queueItemsService=new QueueItemsService(null);



        public QueueItemsService QueueItemsServiceObj
        {
            get { return _queueItemsService; }
        }

        private QueuesService _queuesService=new QueuesService(null);



        public QueuesService QueuesServiceObj
        {
            get { return _queuesService; }
        }

        private QueueSettingService _queueSettingService=new QueueSettingService(null);



       /// <summary>
       /// Last property; like the others, it only returns the field and never constructs anything,
       /// so it cannot fail once the factory exists.
       /// </summary>
       public QueueSettingService QueueSettingServiceObj
       {
            get { return _queueSettingService; }
        }
 
    }
   
}
