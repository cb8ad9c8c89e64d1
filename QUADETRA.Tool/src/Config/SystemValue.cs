/*
 * Holds process-wide client state as public static fields and properties: login identity, merchant
 * and channel flags, print settings and UI coordination flags. Other code reads and writes these
 * members directly, and nothing in this class resets them, so a value stays until some caller
 * overwrites it. A few members carry logic. IsSnackUser and IsHallUser are derived from UserType
 * on every read, and setting CountUnit also sets FixCount. OrderFrom turns an order channel code
 * into display text, and RecordAlertInfoLog writes to the system log only when logging is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Timers;

using System.Management;
namespace LorveZo.Tool.Config
{
     public static class SystemValue
    {
         /// <summary>
         /// IntPtr.Zero until some caller assigns it.
         /// </summary>
         public static IntPtr MainHandle;

         /// <summary>
         /// 客户端版本
         /// </summary>
         public static string AppVersion = "1.5.0";

         /// <summary>
         /// 前端版本
         /// </summary>
         public static string PhpVersion = "0.0.0";

        /// <summary>
        /// 主机标识
        /// </summary>
         public static bool IsMainHost { get; set; }

         /// <summary>
         /// 是否第一次启动
         /// </summary>
        public static bool IsFirstRun = false;

        

          public static bool IsOnline;

        /// <summary>
        /// 会员管理系统地址
        /// </summary>
        public static string MemberUrl;


        //用户名
        public static string UserName { get; set; }
        public static string DomainName { get; set; }
        
        //商家姓名
        public static string RealName { get; set; }

        /// <summary>
         /// 管理员用户口令
         /// </summary>
         public static string OperatorUserId { get; set; }
         //管理员Id
         public static int LoginAdminerId { get; set; }

        /// <summary>
        /// 当前登录用户
        /// </summary>
        public static int LoginStaffId { get; set; }

        public static int RootAdminerId { get; set; }
        

        //微信系统是否已开通
        public static bool IsWeixinApplyPassed { get; set; }

        //支付宝系统是否已开通
        public static bool IsAlipayApplyPassed { get; set; }

        //蜂鸟配送是否已开通
        public static bool FengNiaoEnabled
        {
            get;
            set;
        }

        public static string ThirdpartGotoType { get; set; }


        //userId
        public static string UserId { get; set; }

        public static string MasterId { get; set; }

        //全局UserId
        public static string MainUserId { get; set; }

        /// <summary>
        /// 当前餐厅是否是单店模式
        /// </summary>
        public static bool IsSingleStore { get; set; }

        /// <summary>
        /// 当前引擎Id
        /// </summary>
        public static string EngineId { get; set; }

        //Token
        public static string Token { get; set; }

        //是否是有效付费用户
        public static bool IsPayedUser { get; set; }

        //最终用户类型（0试用，1酒楼，2，快餐16）
        public static int UserType { get; set; }


        /// <summary>
        /// ShopType is stored separately from UserType; nothing here derives one from the other.
        /// </summary>
        public static string ShopType { get; set; }


        //是否是快餐用户
        public static bool IsSnackUser
        {
            // Computed on every read, so it follows later changes to UserType. Only 16 counts; for
            // example, UserType 0 makes both this and IsHallUser false.
            get { return UserType == 16; }
        }

        //是否是酒楼用户
        public static bool IsHallUser
        {
            // Only 1 counts, so this and IsSnackUser can never both be true.
            get { return UserType == 1; }
        }

        /// <summary>
        /// 桌台状态更改用， 当值为true时，从左侧菜单，或页面header区域的桌台按钮点击转入桌台详情页，另参考GlobalDefine.CurrentDocSeats.CollectionChanged事件
        /// </summary>
        public static bool ClickRed { get; set; }


        //APP是否已关闭（当APP刷新后，此值被赋true,在CONFIGURATION下面的页面OnNaviagtedTo中调用，详情参考AboutUSViewModel.cs类）
        public static bool IsRestartApp { get; set; }






        //打印机设置的类型
        public static string PosType { get; set; }
        //机器编号
        public static string PosNumber { get; set; }
        public static string MerchantNumber { get; set; }
        /// <summary>
        /// The nullable type gives three states, so readers must treat null separately from false.
        /// </summary>
        public static bool? IsPosExist { get; set; }





        #region 日志显示速度问题
        /// <summary>
        /// Off by default, which makes RecordAlertInfoLog do nothing unless this switch is turned
        /// on or the caller passes tempAllow.
        /// </summary>
        public static bool RecordAlertInfo = false;

        /// <summary>
        /// Takes text that has already been extracted rather than an Exception, so callers pass
        /// ex.StackTrace and ex.Message themselves.
        /// </summary>
        public static void RecordAlertInfoLog(string stackTrace, string message, bool tempAllow = false)
        {
            // tempAllow lets a single call write to the log while the global switch stays off; the
            // calls in PrintSqlHelper leave it false.
            if (RecordAlertInfo || tempAllow)
            {
                // Failures inside the logger are swallowed, so a caller that logs from its own
                // catch block never gets a second exception from here.
                try
                {
                    // Both parts go into one line; for example, a stack trace S and a message M
                    // give "Exception--- StackTrace: S, Message: M".
                    LorveZo.Tool.TraceManager.SysLogsManager.Instance.AddLogs(string.Format("Exception--- StackTrace: {0}, Message: {1}", stackTrace, message));
                }
                catch (Exception)
                {


                }
            }
        }
        #endregion






        //CheckoutView标识来源（1 大厅；2 等位）
        public static CheckoutEnum CheckoutSource = CheckoutEnum.Hall;


        /// <summary>
        /// 结算内容的升级标识
        /// </summary>
        public static bool WpfUpgradeStatus { get; set; }
        /// <summary>
        /// PHP升级标识状态
        /// </summary>
        public static bool PhpUpgradeStatus { get; set; }

        /// <summary>
        /// 内存支付相关
        /// </summary>
        public static List<string> PayingVcodes = new List<string>();

        public static bool IsShowTipPopup = false;


        /// <summary>
        /// 打印逻辑开关
        /// </summary>
        public static bool IsTestEnvironment = false;

        //外卖弹框是否已准备
        public static bool IsTaeoutViewEventReady = false;

        /// <summary>
        /// 秤重/会话产生的线程标识
        /// </summary>
        public static string IncomeCallTempSave = string.Empty;

        /// <summary>
        /// 是否需要点击外卖的右下角撤销
        /// </summary>
        public static bool? TakeawayNeedCheck = null;

        //退款审核列表是否需要重载
        public static bool IsAuditNeedRefresh = false;

        //饿了么系统支付类型 ID
        public static int ElemePayTypeId = 0;
        //美团系统支付类型 ID
        public static int MeituanPayTypeId = 0;
        //百度系统支付类型 ID
        public static int BaiduPayTypeId = 0;
        //饿了么是否已配置
        public static bool IsElemeConfiged { get; set; }
        //饿了么外卖配置
        public static LorveZo.DataTransportObject.Settings.Takeout.TakeoutSettingsDTO TakeoutSetting { get; set; }
        //美大访问Token
        public static string MeidaToken { get; set; }
        //是否特定商户（广告图不按 oem_show 过滤，排队显示二维码）
        public static bool IsHaoWaMerchant { get; set; }
        //是否可以不通过会员消费方式使用代金券
        public static bool IsVoucher2Checkout { get; set; }
        /// <summary>
        /// Starts as an empty string, so readers need no null check unless something later assigns
        /// null.
        /// </summary>
        public static string WorkerNum = "";
        //是否预定系统构建完成
        public static bool IsPredetermineConstructed = false;
        /// <summary>
        /// Null until set, so readers must check it before using Item1 or Item2.
        /// </summary>
        public static Tuple<string, string> PredetermineData = null;

        public static CurrentView CurrentView;





        /// <summary>
        /// 最大单品数量
        /// </summary>
        public static int MaxSingleDishNumber = 9999;

        /// <summary>
        /// 微店商铺Url地址，最小点点
        /// </summary>
        public static string WeiDianUrl = "https://weidian.com/item.html?itemID=2029891092&wfr=c&ifr=shopdetail&spider_token=a312&spider=seller.zx-shopdetail.5.6";
        /// <summary>
        /// 微店商铺Url地址，来店宝
        /// </summary> 
        public static string WeiDianUrl_Laidianbao = "https://weidian.com/item.html?itemID=2030046743&wfr=c&ifr=shopdetail&spider_token=625b&spider=seller.zx-shopdetail.tabbar.23";


        /// <summary>
        /// 是否需要同时打印前厅后厨
        /// </summary>
        public static bool NeedPrintFrontAndKitchen = false;

        /// <summary>
        /// 门店地址
        /// </summary>
        public static string MerchantAddress = "";

        /// <summary>
        /// 大厅商品数量
        /// </summary>
        public static int HallGoodsCount = 0;

        /// <summary>
        /// 企业名称
        /// </summary>
        public static string MerchantName;
        /// <summary>
        /// 客服电话
        /// </summary>
        public static string SupportTel;
        /// <summary>
        /// 商家电话
        /// </summary>
        public static string CMerchantTel;



        /// <summary>
        /// Null is a third state alongside true and false, as with the other nullable flags.
        /// </summary>
        public static bool? PrintPreOrder = null;

        /// <summary>
        /// Both timeouts are writable fields, so a change made by any caller affects every later
        /// reader.
        /// </summary>
        public static int PayTimeout = 3000;

        public static int PayQueryTimeout = 2000;

        //单据标识映射
        public static string OrderFrom(string from)
        {
            // The input is the starting result, so any code without a matching case, such as an
            // unknown channel, comes back unchanged.
            var stateText = from;
            // Matching is exact and case-sensitive; a null argument matches no case and is
            // returned as null.
            switch (from)
            {
                case "androidapp":
                    stateText = "好小二";
                    break;
                case "dcb":
                    stateText = "点菜宝";
                    break;
                case "pad":
                    stateText = "PAD";
                    break;
                // For example, "pc" becomes the cashier-machine label.
                case "pc":
                    stateText = "收银机";
                    break;
                case "mobile":
                    stateText = "手机";
                    break;
                case "web":
                    stateText = "网站";
                    break;
                case "weixin":
                    stateText = "微信";
                    break;
                case "android":
                    stateText = "一体机";
                    break;
                case "ali":
                    stateText = "支付宝";
                    break;
                case "ele":
                    stateText = "饿了么";
                    break;
                case "meituan":
                    stateText = "美团";
                    break;
                case "baidu":
                    stateText = "百度";
                    break;
                case "weimod":
                    stateText = "扫码点餐";
                    break;
                case "small_program":   //添加小程序渠道类型标识
                    stateText = "小程序";
                    break;
                default:
                    break;
            }
            return stateText;
        }



        //局部更新存储单的本地操作
        public static object CurOrderWaiterRelation { get; set; }

        //结算参数存储
        public static object CurCheckoutMerchantInfo { get; set; }

        /// <summary>
        /// 引擎工作组ID
        /// </summary>
        public static int EngineGroupId { get; set; }

        //是否是499用户
        public static bool IsSolbeVioMerchant { get; set; }


        /// <summary>
        /// 是否流水号单开启
        /// </summary>
        public static bool? IsAutoSerialCode { get; set; }


        /// <summary>
        /// 所有单品
        /// </summary>
        public static object AllGoodsModels { get; set; }


        /// <summary>
        /// 好顾问引导视频相关
        /// </summary>
        public static string HwbVideoName { get; set; }


        /// <summary>
        /// 打开第三方平台所需的类型参数
        /// </summary>
        public static string OpenThirdPlatform { get; set; }

        //是否是好顾问可见域名
        public static List<string> SolbevioDomains = new List<string>()
        {
            "www.shop-portal.example",
            "shop-portal.example",
            "cy.shop-portal.example",
            "bj.shop-portal.example",
            "site-builder.example",
            "idn-one.example",
            "hotline-site.example",
            "ecodeapi.cloud-portal.example",
            "ecodeapi.waiter-app.example",
            "idn-two.example",
            "idn-two-cn.example",
            "w2.short-link.example",
            "shop-portal2.example",
            "shop-portal-bj.example",
            "shop-portal-org.example",
            "cloud-portal.example",
            "www.shop-portal-org.example"
        };


        #region
        /// <summary>
        /// Null until CountUnit is first assigned. Until then FixCount stays at its int default of
        /// 0, the same as for "yuan", not the 1 that the setter's default branch would give.
        /// </summary>
        private static string countUnit;

        public static string CountUnit
        {
            get
            {
                return countUnit;
            }
            // Each assignment recomputes FixCount before it stores the unit, so the two stay
            // consistent as long as nothing writes FixCount on its own.
            set
            {
                switch (value)
                {
                    case "yuan":
                        FixCount = 0;
                        break;
                    case "jiao":
                        FixCount = 1;
                        break;
                    case "fen":
                        FixCount = 2;
                        break;
                    // Any other value, including null or a differently cased "Yuan", falls back to
                    // 1.
                    default:
                        FixCount = 1;
                        break;
                }
                // countUnit is stored even for unrecognised values, so the getter returns exactly
                // what was set while FixCount holds the fallback of 1.
                countUnit = value;
            }
        }

        /// <summary>
        /// Has its own public setter, and writing it directly leaves CountUnit unchanged.
        /// </summary>
        public static int FixCount { get; set; }

        /// <summary>
        /// The CountUnit setter does not touch this property.
        /// </summary>
        public static string CountType { get; set; }

        #region printer

        /// <summary>
        /// 是否是标签打印机
        /// </summary>
        public static bool IsTagPrinter { get; set; }
        /// <summary>
        /// 是否是新增打印机
        /// </summary>
        public static bool IsAddPrinter { get; set; }
        /// <summary>
        /// 编辑的打印机ID
        /// </summary>
        public static int edittingPrinterId { get; set; }

        #endregion
        #endregion

        #region  LogoPath
        /// <summary>
        /// 保存客户端本地的logo路径
        /// </summary>
        public static string LocalLogoPath { get; set; }

        /// <summary>
        /// The 80 and 58 variants are separate properties with no link to LocalLogoPath; nothing
        /// here fills one from another.
        /// </summary>
        public static string LocalLogoPath80 { get; set; }
        public static string LocalLogoPath58 { get; set; }
        #endregion
    }
}
