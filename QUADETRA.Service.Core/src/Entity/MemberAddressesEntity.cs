/*
 * Holds one member address row as ten plain get/set properties over private fields, with no
 * validation, formatting or change notification. The location is kept as separate text parts
 * (province, city, district and address) rather than ids, so it does not point at DistrictEntity
 * records. Member_id ties the address to a member by number only.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// c_member_addresses表：会员地址
    /// </summary>
    public class MemberAddressesEntity
    {
        private int _id;
        private int _member_id;
        private string _name;
        /// <summary>
        /// Mobile is kept as a string, so leading zeros and symbols survive, and no format is
        /// enforced.
        /// </summary>
        private string _mobile;
        private string _province;
        private string _city;
        private string _district;
        private string _address;
        /// <summary>
        /// Is_default is an int with no range check, and nothing here ensures that only one address
        /// per member is marked as default.
        /// </summary>
        private int _is_default;
        /// <summary>
        /// Sex is free text, not an enum, so any string, including null, is accepted.
        /// </summary>
        private string _sex;

        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 会员ID
        /// </summary>
        public int Member_id
        {
            get { return _member_id; }
            set { _member_id = value; }
        }

        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }

        /// <summary>
        /// 省份
        /// </summary>
        public string Province
        {
            get { return _province; }
            set { _province = value; }
        }

        /// <summary>
        /// 城市
        /// </summary>
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        /// <summary>
        /// 区县
        /// </summary>
        public string District
        {
            get { return _district; }
            set { _district = value; }
        }

        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// 是否默认地址
        /// </summary>
        public int Is_default
        {
            get { return _is_default; }
            set { _is_default = value; }
        }

        /// <summary>
        /// 性别
        /// </summary>
        public string Sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
    }
}
