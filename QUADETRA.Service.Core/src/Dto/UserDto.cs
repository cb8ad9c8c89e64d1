/*
 * Data contract for a user account and session: login credentials and flags, merchant and support
 * contact details, device, domain, IP and client version info. Every member carries DataMember, so
 * Pwd and Token are included whenever a UserDto is serialized.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class UserDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Pwd { get; set; }

        /// <summary>
        /// Login state flags such as Is_remember, Is_autologin, Is_logout and Is_login are ints
        /// rather than bools, and this type does not limit them to 0 and 1.
        /// </summary>
        [DataMember]
        public int Is_remember { get; set; }

        [DataMember]
        public int Is_autologin { get; set; }

        [DataMember]
        public DateTime Last_login_time { get; set; }

        [DataMember]
        public string Device_sid { get; set; }

        [DataMember]
        public string Master_id { get; set; }

        [DataMember]
        public int Engine_id { get; set; }

        [DataMember]
        public int Main_user_id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Support_tel { get; set; }

        [DataMember]
        public string Cmerchant_name { get; set; }

        [DataMember]
        public string Merchant_name { get; set; }

        [DataMember]
        public string Industry_id { get; set; }

        [DataMember]
        public string Token { get; set; }

        [DataMember]
        public string Cmerchant_tel { get; set; }

        [DataMember]
        public int Is_logout { get; set; }

        /// <summary>
        /// User_id is a string here, unlike the int Id and Main_user_id.
        /// </summary>
        [DataMember]
        public string User_id { get; set; }

        [DataMember]
        public string Domain { get; set; }

        /// <summary>
        /// Update_time is a long while Last_login_time is a DateTime, so the two timestamps need
        /// different conversions.
        /// </summary>
        [DataMember]
        public long Update_time { get; set; }

        [DataMember]
        public int Is_login { get; set; }

        [DataMember]
        public string Shop { get; set; }

        [DataMember]
        public int Is_seat_active_change { get; set; }

        [DataMember]
        public string Ip { get; set; }

        [DataMember]
        public int Is_merchant_free { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string Kernel { get; set; }
    }
}
