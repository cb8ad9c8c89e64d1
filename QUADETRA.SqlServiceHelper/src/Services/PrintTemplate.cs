/*
 * Supplies receipt print templates and per-template print settings, each looked up by an alias
 * string such as "seat_check". Both lookups first fetch a stored row through
 * PrintSqlHelper.GetPrintTemplateByAlias and fall back to built-in values when no row comes back.
 * GetTemplate falls back to the DefaultTmplate text, and GetSetting falls back to fixed default
 * flags. Access goes through the lazily created singleton Instance. GetSetting writes into one
 * shared Setting dictionary and returns that same object each time, so all callers on the instance
 * share one result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LorveZo.Tool.PrintHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    public class PrintTemplate
    {
        /// <summary>
        /// 单例模式
        /// </summary>
        private static PrintTemplate instance;
        /// <summary>
        /// Every read takes lockObj, even after the instance exists, so two threads racing on the
        /// first read cannot create two instances. lockObj is a static readonly field initialized
        /// with the type, so it exists before any read of Instance can lock on it.
        /// </summary>
        public static PrintTemplate Instance
        {
            get
            {
                lock (lockObj)
                {

                    if (instance == null)
                    {
                        instance = new PrintTemplate();
                    }
                    return instance;
                }
            }
        }

        /*
         * 打印设置表
         */
        public string useTable = "print_template";

        /// <summary>
        /// Maps each alias that has a display label to its Chinese label. Every key here also has a
        /// built-in template in DefaultTmplate, so GetTemplate can resolve any of them even without
        /// a stored row.
        /// </summary>
        public Dictionary<string, string> Type = new Dictionary<string, string>
        {
            { "seat_order", "下单小票(店内)" },
            { "seat_check", "店内结账小票(店内)" },
            { "seat_kitchen", "后厨小票(店内)" },
            { "takeaway_order", "下单小票(外卖)" },
            { "takeaway_check", "外卖结账小票" },
            { "takeaway_kitchen", "后厨小票(外卖)" },
            { "snack_order", "下单小票(快餐)" },
            { "snack_check", "店内结账小票(快餐)" },
            { "snack_kitchen", "后厨小票(快餐)" },
            { "seat_tag", "堂食标签小票" },
            { "takeaway_tag", "外卖标签小票" },
            { "snack_tag", "快餐标签小票" },
            { "tag_print", "标签打印" }
        };

        /// <summary>
        /// Subset of Type holding only the three label-style aliases, with the same labels as in
        /// Type.
        /// </summary>
        public Dictionary<string, string> Tag = new Dictionary<string, string>
        {
            { "seat_tag", "堂食标签小票" },
            { "takeaway_tag", "外卖标签小票" },
            { "snack_tag", "快餐标签小票" }
        };
        private static readonly object lockObj = new object();
        /// <summary>
        /// Shared result dictionary for GetSetting. Its initial values match the no-row defaults
        /// that GetSetting writes back. Because callers receive this very object, the next
        /// GetSetting call overwrites what an earlier caller is holding.
        /// </summary>
        private Dictionary<string, string> Setting = new Dictionary<string, string>
        {
            { "id", "" },
            { "is_package", "true" },
            { "is_remark", "true" },
            { "is_subtotal", "true" },
            { "is_add", "false" },
            { "is_del", "false" },
            { "Is_ShowPrivilegeName", "false" }
        };

        /// <summary>
        /// Built-in template text per alias, used by GetTemplate when no stored row exists. The
        /// text mixes literal lines with tags in angle brackets and placeholders in braces such as
        /// {单号}, which are left for the print side to fill. It has five keys not in Type: the four
        /// seat_combine_* entries and switch_goods_kitchen. The verbatim strings begin with a line
        /// break right after the opening quote. switch_goods_kitchen is instead a regular string
        /// that spells out CR LF line breaks and non-breaking spaces as escapes.
        /// </summary>
        public Dictionary<string, string> DefaultTmplate = new Dictionary<string, string>
        {
            { "seat_order", @"
<s:14><b><c>{ 单据类型}{桌位号}</c></b></s>
<s:9>单据来源：{来源} </s>
<s:8>单号：{单号}   操作人：{操作人}</s>
<s:8>服务员：{服务员}  就餐人数：{就餐人数}人</s>
<s:8>开台时间:{开台时间}</s>
<s:8>下单时间:{下单时间}</s>
------------------------------------------------
<s:8>   名称<|> 数量<|>  单价</s>
------------------------------------------------
<s:10>{ 名称} <|>{数量/单位}<|> {单价}</s>
------------------------------------------------
<s:10>合计金额：{合计金额}</s>" 
            },
            { "seat_check", @"
<s:14><b><c>{单据类型}{桌位号}</c></b></s>
<s:9>单据来源：{来源} </s>
<s:8>单号：{单号}   收银员：{操作人}</s>
<s:8>就餐人数：{就餐人数}人</s>
<s:8>开台时间:{开台时间}</s>
<s:8>结账时间:{结账时间}</s>
--------------------------------------------
<s:8>   名称<|>   数量  <|>  单价 <|>  会员价</s>
--------------------------------------------
<s:10>{名称} <|>{数量/单位}<|> {单价}<|> {会员价}</s>
--------------------------------------------
<s:10>餐位费：{服务费}</s>
<s:10>合计：{订单金额}</s>
<s:12>实收：{实收金额}</s>
<s:12>应收：{应收金额}</s>
<s:10>{收款明细}</s>
<s:12>优惠：{优惠总额}</s>
<s:10>{优惠明细}</s>
…………………………………………………………
<s:9>会员姓名：{会员姓名}</s>
<s:9>会员余额：{会员余额}</s>
<s:9>会员积分：{会员积分}</s>
<s:9>会员卡号：{会员卡号}</s>
欢迎您下次光临！！" 
            },
            { "seat_combine_pre_check", @"
<s:14><b><c>{单据类型}</c></b></s>
<s:14><b><c>{桌位号}</c></b></s>
<s:9>单据来源：{来源} </s>
<s:8>单号：{单号}   收银员：{操作人}</s>
<s:8>就餐人数：{就餐人数}人</s>
<s:8>开台时间:{开台时间}</s>
<s:8>结账时间:{结账时间}</s>
--------------------------------------------
<s:8>   名称<|> 数量<|>  单价</s>
--------------------------------------------
<s:10>{ 名称} <|>{数量/单位}<|> {单价}</s>" 
            },
            { "seat_combine_pre_check_last", @"
<s:14><b><c>{桌位号}</c></b></s>
<s:9>单据来源：{来源} </s>
<s:8>单号：{单号}   收银员：{操作人}</s>
<s:8>就餐人数：{就餐人数}人</s>
<s:8>开台时间:{开台时间}</s>
<s:8>结账时间:{结账时间}</s>
--------------------------------------------
<s:8>   名称<|> 数量<|>  单价</s>
--------------------------------------------
<s:10>{ 名称} <|>{数量/单位}<|> {单价}</s>
--------------------------------------------
<s:10>餐位费：{服务费}</s>
<s:10>合计：{订单金额}</s>
<s:12>实收：{实收金额}</s>
<s:12>应收：{应收金额}</s>
<s:10>{收款明细}</s>
<s:12>优惠：{优惠总额}</s>
<s:10>{优惠明细}</s>
…………………………………………………………
<s:9>会员姓名：{会员姓名}</s>
<s:9>会员余额：{会员余额}</s>
<s:9>会员积分：{会员积分}</s>
<s:9>会员卡号：{会员卡号}</s>
欢迎您下次光临！" 
            },
            { "seat_combine_check", @"
<s:14><b><c>{单据类型}</c></b></s>
<s:14><b><c>{桌位号}</c></b></s>
<s:9>单据来源：{来源} </s>
<s:8>单号：{单号}   收银员：{操作人}</s>
<s:8>就餐人数：{就餐人数}人</s>
<s:8>开台时间:{开台时间}</s>
<s:8>结账时间:{结账时间}</s>
--------------------------------------------
<s:8>   名称<|> 数量<|>  单价</s>
--------------------------------------------
<s:10>{ 名称} <|>{数量/单位}<|> {单价}</s>" 
            },
            { "seat_combine_check_money", @"
--------------------------------------------
<s:10>餐位费：{服务费} </s>
<s:10>合计：{订单金额}</s>
<s:12>实收：{实收金额}</s>
<s:12>应收：{应收金额}</s>
<s:10>{收款明细}</s>
<s:12>优惠：{优惠总额}</s>
<s:10>{优惠明细}</s>
…………………………………………………………
<s:9>会员姓名：{会员姓名}</s>
<s:9>会员余额：{会员余额}</s>
<s:9>会员积分：{会员积分}</s>
<s:9>会员卡号：{会员卡号}</s>
欢迎您下次光临！！" 
            },
            { "seat_kitchen", @"
<s:14><b><c>{单据类型}{桌位号}</c></b></s>
<s:9>单据来源：{来源} </s>
<s:8>单号：{单号}   操作人：{操作人}</s>
<s:8>服务员：{服务员}  就餐人数：{就餐人数}人</s>
<s:12>下单时间：{下单时间} </s>
------------------------------------------------
<s:8>名称      <|>        数量</s>
------------------------------------------------
<s:12>{名称}    <|>    {数量/单位}</s>
------------------------------------------------
<s:12>合计数量：{合计数量}</s>
<s:12>备注：{开台备注}</s>" 
            },
            { "takeaway_order", @"
<s:14><b><c>{单据类型}</c></b></s>
<s:9>单据来源：{来源} </s>
<s:8>单号：{单号}      操作人：{操作人}</s>
<s:8>下单时间:{下单时间}</s>
------------------------------------------------
<s:8>名称      <|> 数量  <|>    单价</s>
------------------------------------------------
<s:10>{名称} <|> {数量/单位} <|>  {单价}</s>
------------------------------------------------
<s:12>餐盒费：{餐盒费}</s>
<s:12>配送费：{配送费}</s>
<s:12>应收金额：{应收金额}</s>
<s:12>已付订金：{已付订金}</s>
<s:9><b>送餐时间:{送餐时间}</b></s>
<s:12>顾客姓名：{顾客姓名}</s>
<s:12>顾客手机：{顾客手机}</s>
<s:12>送餐地址：{送餐地址}</s>" 
            },
            { "takeaway_check", @"
<s:14><b><c>{单据类型}</c></b></s>
<s:9>单据来源：{来源} </s>
<s:8>单号：{单号}   收银员：{操作人}</s>
<s:8>下单时间:{下单时间}</s>
<s:8>结账时间:{结账时间}</s>
---------------------------------------------
<s:8>   名称<|>     数量   <|>  单价   <|>  会员价</s>
---------------------------------------------
<s:10>{名称} <|>{数量/单位}<|> {单价}<|> {会员价}</s>
---------------------------------------------
<s:10>餐盒费：{餐盒费}</s>
<s:10>配送费：{配送费}</s>
<s:10>合计：{订单金额}</s>
<s:12>实收：{实收金额}</s>
<s:10>{收款明细}</s>
<s:12>优惠：{优惠总额}</s>
<s:10>{优惠明细}</s>
…………………………………………………………
<s:9>会员姓名：{会员姓名}</s>
<s:9>会员余额：{会员余额}</s>
<s:9>会员积分：{会员积分}</s>
<s:9>会员卡号：{会员卡号}</s>
…………………………………………………………
<s:9><b>送餐时间:{送餐时间}</b></s>
<s:12>顾客姓名：{顾客姓名}</s>
<s:12>顾客手机：{顾客手机}</s>
<s:12>送餐地址：{送餐地址}</s>

欢迎您下次光临！！" 
            },
            { "takeaway_kitchen", @"
<s:14><b><c>{单据类型}</c></b></s>
<s:9>单据来源：{来源} </s>
<s:8>单号：{单号}   操作人：{操作人}</s>
<s:12>送餐时间:{送餐时间}</s>
--------------------------------------------
<s:8>名称      <|>        数量</s>
--------------------------------------------
<s:12>{名称}    <|>    {数量/单位}</s>
--------------------------------------------
<s:12>合计数量：{合计数量}</s>
<s:8>下单时间:{下单时间}</s>
--------------------------------------------
<s:12>顾客姓名：{顾客姓名}</s>
<s:12>送餐地址：{送餐地址}</s>
<s:12>备注：{下单备注}</s>" 
            },
            { "snack_order", @"
<s:14><b><c>{流水号/牌号}</c></b></s>
<s:9>单据来源：{来源} </s>
<s:8>单号：{单号}   收银员：{操作人}</s>
<s:8>下单时间:{下单时间}</s>
--------------------------------------------
<s:8>   名称<|>   数量   <|>  单价</s>
--------------------------------------------
<s:10>{名称} <|>{数量/单位}<|> {单价}</s>
--------------------------------------------
<s:10>合计：{合计金额}</s>" 
            },
            { "snack_check", @"
<s:14><b><c>{流水号/牌号}</c></b></s>
<s:9>单据来源：{来源} </s>
<s:8>单号：{单号}   收银员：{操作人}</s>
<s:8>结账时间:{结账时间}</s>
--------------------------------------------
<s:8>   名称<|>   数量   <|>  单价   <|>  会员价</s>
--------------------------------------------
<s:10>{名称} <|>{数量/单位}<|> {单价}<|> {会员价}</s>
--------------------------------------------
<s:10>合计：{订单金额}</s>
<s:12>实收：{实收金额}</s>
<s:10>{收款明细}</s>
<s:12>优惠：{优惠总额}</s>
<s:10>{优惠明细}</s>
…………………………………………………………
<s:9>会员姓名：{会员姓名}</s>
<s:9>会员余额：{会员余额}</s>
<s:9>会员积分：{会员积分}</s>
<s:9>会员卡号：{会员卡号}</s>
欢迎您下次光临！！" 
            },
            { "snack_kitchen", @"
<s:14><b><c>{单据类型}</c></b></s>
<s:14><b><c>{流水号/牌号}</c></b></s>
<s:9>单据来源：{来源} </s>
<s:8>单号：{单号}   操作人：{操作人}</s>
<s:8>下单时间:{下单时间}</s>
------------------------------------------------
<s:8>   名称<|>     数量   </s>
------------------------------------------------
<s:10>{名称} <|> {数量/单位}</s>
------------------------------------------------
<s:10>合计数量：{合计数量}</s>" 
            },
            { "switch_goods_kitchen", "\r\n<s:16><b><c>菜品转台</c></b></s>\r\n<s:10>{更换前桌位号} 更换到 {更换后桌位号}</s>\r\n<s:8>操作人:{操作人}</s>\r\n------------------------------------------------\r\n<s:8> \u00A0 名称       <|> \u00A0 \u00A0 数量 \u00A0 </s>\r\n------------------------------------------------\r\n<s:10>  {名称}     <|>  {数量/单位} </s> \u00A0\r\n<s:10>合计数量:{合计数量}</s>\r\n<s:10>操作时间:{转台时间}</s>" 
            },
            { "seat_tag", @"
<s:12><b><c>{桌位号}</c></b></s>
<s:12>{名称} <|>  {单价}</s>" 
            },
            { "snack_tag", @"
<s:12><b><c>{流水号/牌号}</c></b></s>
<s:12>{名称} <|>  {单价}</s>" 
            },
            { "takeaway_tag", @"
<s:8><b><c>{单据类型}{单号}</c></b></s>
<s:12>{名称}<|> {单价}</s>
--------------------------------------------
<s:8>顾客：{顾客姓名}</s>
<s:8>电话：{顾客手机}</s>
<s:8>地址：{送餐地址}</s>
<s:8>备注：{下单备注}</s>" 
            },
            { "tag_print", @"
<s:8>   名称<|>     数量   </s>
------------------------------------------------
<s:10>{名称} <|> {数量/单位}</s>
------------------------------------------------" 
            }
        };

        /// <summary>
        /// A stored row wins over the built-in text, and its template column is returned as a
        /// string. With no row, the alias is looked up in DefaultTmplate with the indexer. An alias
        /// found in neither place therefore throws KeyNotFoundException rather than returning null
        /// or an empty string.
        /// </summary>
        public string GetTemplate(string alias)
        {
            DataRow row = PrintSqlHelper.GetPrintTemplateByAlias(alias);
            if (row != null)
            {
                // A DBNull in the template column becomes an empty string through ToString; the
                // default text is not used in that case.
                return row["template"].ToString();
            }
            else
            {
                return DefaultTmplate[alias];
            }
        }

        /// <summary>
        /// Fills the shared Setting dictionary from the stored row for alias and returns it. The
        /// fetch sits outside the try, so a failure while fetching reaches the caller. Only
        /// failures while reading columns are caught.
        /// </summary>
        public Dictionary<string, string> GetSetting(string alias)
        {
            DataRow row = PrintSqlHelper.GetPrintTemplateByAlias(alias);

            try
            {
                // With no row, the dictionary is reset to the defaults and returned.
                if (row != null)
                {
                    // id, is_package, is_remark and is_subtotal are copied as the column's own
                    // text, in whatever format the column holds.
                    Setting["id"] = row["id"].ToString();
                    Setting["is_package"] = row["is_package"].ToString();
                    Setting["is_remark"] = row["is_remark"].ToString();
                    Setting["is_subtotal"] = row["is_subtotal"].ToString();
                    // These three flags are normalized from the column text. Exactly "1" gives
                    // "True", and anything else, e.g. "0" or an empty DBNull, gives "False".
                    // bool.ToString capitalizes, unlike the lowercase "true"/"false" written in
                    // the no-row branch.
                    Setting["is_add"] = (row["is_add"].ToString()=="1").ToString();
                    Setting["is_del"] = (row["is_del"].ToString()=="1").ToString();
                    Setting["Is_ShowPrivilegeName"] = (row["Is_ShowPrivilegeName"].ToString()=="1").ToString();
                }
                else
                {
                    Setting["id"] = "";
                    Setting["is_package"] = "true";
                    Setting["is_remark"] = "true";
                    Setting["is_subtotal"] = "true";
                    Setting["is_add"] = "false";
                    Setting["is_del"] = "false";
                    Setting["Is_ShowPrivilegeName"] = "false";
                }
                return Setting;
            }
            catch (Exception ex)
            {
                // If a column is missing, its indexer throws before the later assignments run. The
                // returned dictionary then mixes values already taken from this row with values
                // left from the previous call, or the initial defaults.
                return Setting;
            }
        }
    }
}
