/*
 * Plain classes for a member lookup result: MemberModel pairs a success flag and message with one
 * level record and one member record. With no serialization attributes, the lowercase property
 * names themselves are the keys a name-matching serializer must find. account_amount is the only
 * numeric property in MemberData; the other amounts and points are strings.
 */
namespace LorveZo.WpfClient.Booter.Shell.Phone
{
    public class MemberModel
    {
        public bool result { get; set; }

        public string msg { get; set; }

        public MemberLevelData memberLevelData { get; set; }

        public MemberData memberData { get; set; }
    }

    public class MemberLevelData
    {
        public string name { get; set; }

        public string rebate { get; set; }

        public string point_rate { get; set; }
    }

    public class MemberData
    {
        public string id { get; set; }

        public string name { get; set; }

        public string mobile { get; set; }

        public string gender { get; set; }

        public string birthday { get; set; }

        public double account_amount { get; set; }

        public string count_amount { get; set; }

        public string count_point { get; set; }

        public string total_point { get; set; }

        public string cid { get; set; }

        public string job { get; set; }

        public string address { get; set; }

        public string mark { get; set; }

        public string created { get; set; }

        public string updated { get; set; }

        public string active { get; set; }

        public string qr_data { get; set; }

        public string sid { get; set; }

        public string password { get; set; }

        /// <summary>
        /// Backing field for open_member_password; it stays false unless the property is set.
        /// </summary>
        private bool _open_member_password = false;

        public bool open_member_password
        {
            get { return _open_member_password; }
            set { _open_member_password = value; }
        }
    }
}
