/*
 * Serializes one remembered login entry, with Order fixing the relative position of the first five
 * members.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.LoginModel
{
    [DataContract]
    public class LastLoginListElement
    {
      [DataMember(Name = "user_id",Order=0)]
        public string UserID { get; set; }
      [DataMember(Name = "email",Order =1)]
        public string Email { get; set; }
      [DataMember(Name = "pwd",Order =2)]
        public string Password { get; set; }
      [DataMember(Name = "is_remember",Order =3)]
        public bool IsRemember { get; set; }
      [DataMember(Name = "is_autologin",Order =4)]
        public bool IsAutoLogin { get; set; }

      /// <summary>
      /// DeviceSid and EngineGroupId set no Order, so DataContract writes them ahead of the ordered
      /// members, as device_sid and then engine_group_id.
      /// </summary>
      [DataMember(Name="device_sid")]
        public string DeviceSid { get; set; }

      [DataMember(Name="engine_group_id")]
      public int EngineGroupId { get; set; }
    }
}
