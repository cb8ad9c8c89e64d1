/*
 * Stores one per-user setting: an id, the owning User_id, an enabled flag, a base level, a gain
 * type string and a rate. Each is a plain get/set over a private field.
 */
namespace LorveZo.Service.Core.Entity
{
    public class PointSettingEntity
    {
        private int _id;
        private int _user_id;
        /// <summary>
        /// Enabled is an int flag that starts at 0 and accepts any integer.
        /// </summary>
        private int _enabled;
        private int _base_level;
        private string _gain_type;
        /// <summary>
        /// Rate is an int, so it cannot hold a fractional rate, and this class never combines
        /// Base_level and Rate.
        /// </summary>
        private int _rate;

        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// user_id
        /// </summary>
        public int User_id
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        /// <summary>
        /// beenabled
        /// </summary>
        public int Enabled
        {
            set { _enabled = value; }
            get { return _enabled; }
        }
        /// <summary>
        /// 充值基本函数
        /// </summary>
        public int Base_level
        {
            set { _base_level = value; }
            get { return _base_level; }
        }
        /// <summary>
        /// 支付形式 顾客实际支付
        /// </summary>
        public string Gain_type
        {
            set { _gain_type = value; }
            get { return _gain_type; }
        }
        /// <summary>
        /// 可以得到的金额(赠送卡元)
        /// </summary>
        public int Rate
        {
            set { _rate = value; }
            get { return _rate; }
        }

        public PointSettingEntity()
		{
		}
    }
}
