using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.HandOver
{
    /// <summary>
    /// 交班项 标签+值 元素
    /// </summary>
    [DataContract]
    public class RespondHandOverElementDTO
    {
        /// <summary>
        /// 交班项元素名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 交班项元素值
        /// </summary>
        [DataMember(Name = "value")]
        public string ElementValue { get; set; }
    }

    /// <summary>
    /// 自定义类型的扩展
    /// </summary>
    [DataContract]
    public class RespondCustomElementDTO
    {
        /// <summary>
        /// 自定义类别名
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 自定义Values
        /// </summary>
        [DataMember(Name = "items")]
        public ObservableCollection<RespondHandOverElementDTO> Items { get; set; }
    }

    /// <summary>
    /// 交班提要
    /// </summary>
    [DataContract]
    public class HandOverSurveyDTO
    {
        /// <summary>
        /// 提要名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 提要各项
        /// </summary>
        [DataMember(Name = "items")]
        public HandOverItemDTO Items { get; set; }
    }

    /// <summary>
    /// 今日统计提要
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInitSurveyDTO
    {
        /// <summary>
        /// 提要名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 提要各项
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverTodayStatisticsInitBodyItemDTO Items { get; set; }
    }

    /// <summary>
    /// 交班记录-留存金额
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsBalanceDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        [DataMember(Name = "value")]
        public string BalanceValue { get; set; }
    }

    /// <summary>
    /// 交班记录-交班留下
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsDownCashDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        [DataMember(Name = "value")]
        public string DownCashValue { get; set; }
    }

    /// <summary>
    /// 交班记录-应交金额
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsUpCashDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        [DataMember(Name = "value")]
        public string UpCashValue { get; set; }
    }

    /// <summary>
    /// 营业流水结
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoConfluenceDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 营业流水结【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverInfoConfluenceItemDTO Items { get; set; }
    }

    /// <summary>
    /// 前厅业务统计
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoFrontBusinessDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 前厅业务统计【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverInfoFrontBusinessItemDTO Items { get; set; }
    }

    /// <summary>
    /// 会员卡充值
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoMemberRechargeDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 会员卡充值【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverInfoMemberRechargeItemDTO Items { get; set; }
    }

    /// <summary>
    /// 押金收支
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoDepositDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 押金收支【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverInfoDepositItemDTO Items { get; set; }
    }

    /// <summary>
    /// 押金分离
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoDepositUnsubscribeDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 押金分离【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverInfoDepositUnsubscribeItemDTO Items { get; set; }
    }

    /// <summary>
    /// 内部挂账统计表
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoDebtDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 内部挂账统计表【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverTodayStatisticsInfoDebtItemDTO Items { get; set; }
    }

    /// <summary>
    /// 退单退菜统计
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoRefundDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 退单退菜统计【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverInfoRefundItemDTO Items { get; set; }
    }

    /// <summary>
    /// 非营业(收入项目)
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoNonoperatingIncomeDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 非营业(收入项目)【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverInfoNonoperatingIncomeItemDTO Items { get; set; }
    }

    /// <summary>
    /// 非营业(支出项目)
    /// </summary>
    [DataContract]
    public class RespondHandOverInfoNonoperatingExpendDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 非营业(支出项目)【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverInfoNonoperatingExpendItemDTO Items { get; set; }
    }

    /// <summary>
    /// 营业流水结
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoConfluenceDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 营业流水结【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverTodayStatisticsInfoConfluenceItemDTO Items { get; set; }
    }

    /// <summary>
    /// 前厅业务统计
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoFrontBusinessDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 前厅业务统计【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverTodayStatisticsInfoFrontBusinessItemDTO Items { get; set; }
    }

    /// <summary>
    /// 会员卡充值
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoMemberRechargeDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 会员卡充值【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverTodayStatisticsInfoMemberRechargeItemDTO Items { get; set; }
    }

    /// <summary>
    /// 押金收支
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoDepositDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 押金收支【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverTodayStatisticsInfoDepositItemDTO Items { get; set; }
    }

    /// <summary>
    /// 押金分离
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoDepositUnsubscribeDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 押金分离【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverTodayStatisticsInfoDepositUnsubscribeItemDTO Items { get; set; }
    }

    /// <summary>
    /// 内部挂账统计表
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoDebtDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 内部挂账统计表【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverTodayStatisticsInfoDebtItemDTO Items { get; set; }
    }

    /// <summary>
    /// 退单退菜统计
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoRefundDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 退单退菜统计【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverTodayStatisticsInfoRefundItemDTO Items { get; set; }
    }

    /// <summary>
    /// 非营业(收入项目)
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoNonoperatingIncomeDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 非营业(收入项目)【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverTodayStatisticsInfoNonoperatingIncomeItemDTO Items { get; set; }
    }

    /// <summary>
    /// 非营业(支出项目)
    /// </summary>
    [DataContract]
    public class RespondHandOverTodayStatisticsInfoNonoperatingExpendDTO
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 非营业(支出项目)【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverTodayStatisticsInfoNonoperatingExpendItemDTO Items { get; set; }
    }

    /// <summary>
    /// 营业流水结
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationConfluenceDTO
    {
        /// <summary>
        /// 营业流水结【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverLogsInformationConfluenceItemsDTO Items { get; set; }
    }

    /// <summary>
    /// 前厅业务统计
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationFrontBusinessDTO
    {
        /// <summary>
        /// 前厅业务统计【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverLogsInformationFrontBusinessItemsDTO Items { get; set; }
    }

    /// <summary>
    /// 会员卡充值
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationMemberRechargeDTO
    {
        /// <summary>
        /// 会员卡充值【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverLogsInformationMemberRechargeItemsDTO Items { get; set; }
    }

    /// <summary>
    /// 押金收支
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationDepositDTO
    {
        /// <summary>
        /// 押金收支【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverLogsInformationDepositItemsDTO Items { get; set; }
    }

    /// <summary>
    /// 押金分离
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationDepositUnsubscribeDTO
    {
        /// <summary>
        /// 押金分离【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverLogsInformationDepositUnsubscribeItemsDTO Items { get; set; }
    }

    /// <summary>
    /// 内部挂账统计表
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationDebtDTO
    {
        /// <summary>
        /// 内部挂账统计表【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverLogsInformationDebtItemsDTO Items { get; set; }
    }

    /// <summary>
    /// 退单退菜统计
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationRefundDTO
    {
        /// <summary>
        /// 退单退菜统计【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverLogsInformationRefundItemsDTO Items { get; set; }
    }

    /// <summary>
    /// 非营业(收入项目)
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationNonoperatingIncomeDTO
    {
        /// <summary>
        /// 非营业(收入项目)【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverLogsInformationNonoperatingIncomeItemsDTO Items { get; set; }
    }

    /// <summary>
    /// 非营业(支出项目)
    /// </summary>
    [DataContract]
    public class RespondHandOverLogsInformationNonoperatingExpendDTO
    {
        /// <summary>
        /// 非营业(支出项目)【详细内容】
        /// </summary>
        [DataMember(Name = "items")]
        public RespondHandOverLogsInformationNonoperatingExpendItemsDTO Items { get; set; }
    }
}
