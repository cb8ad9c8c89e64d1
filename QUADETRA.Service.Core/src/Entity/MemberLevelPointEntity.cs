/*
 * Holds one points rule for a member level: the level id, a Gain_type string and an int Rate. Each
 * property is a plain get/set pair. Gain_type is not checked against any list, and Rate, being an
 * int, keeps only whole numbers.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 会员等级积分规则
    /// </summary>
    public class MemberLevelPointEntity
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _level_id;

        /// <summary>
        /// 会员等级ID
        /// </summary>
        public int Level_id
        {
            get { return _level_id; }
            set { _level_id = value; }
        }
        private string _gain_type;

        /// <summary>
        /// alipay=支付宝获得积分比率，wechat=微信比率
        /// </summary>
        public string Gain_type
        {
            get { return _gain_type; }
            set { _gain_type = value; }
        }
        private int _rate;

        /// <summary>
        /// 1.2时,每消费1.2元获得1积分
        /// </summary>
        public int Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }
    }
}
