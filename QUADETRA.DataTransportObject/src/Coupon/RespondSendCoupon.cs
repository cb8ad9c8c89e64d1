/*
 * Data contracts for a voucher-sending reply, a red-bag reply and a staff list.
 * RespondSendCouponDTO receives voucher and member-level id/name lists from JSON. It also carries
 * fields marked IgnoreDataMember, which serialization skips, so they hold only values set in code.
 * RespondSendRedBagDTO and StaffResultDTO share a result/data/msg shape: a success flag, a list of
 * items and a message. Each red-bag item nests an order, a staff member and a print record.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Collections.Generic;
namespace LorveZo.DataTransportObject.Coupon
{
   
   [DataContract]
    public class RespondSendCouponDTO
    {
        /// <summary>
        /// Voucher choices and member levels share one id/name element type, so both lists
        /// deserialize the same way.
        /// </summary>
        [DataMember(Name = "voucher_list")]
        public List<RespondSendCouponElementDTO> VoucherArray { get; set; }
        [DataMember(Name = "member_level_list")]
        public List<RespondSendCouponElementDTO> MemberLevelArray { get; set; }
        /// <summary>
        /// From here on, the members are excluded from the contract: they hold values set in code
        /// and are never read from or written to JSON.
        /// </summary>
        [IgnoreDataMember]
        public string VoucherID { get; set; }
        [IgnoreDataMember]
        public string MobileNos { get; set; }
        [IgnoreDataMember]
        public string ToMemberLevel { get; set; }
        [IgnoreDataMember]
        public string AllMemberLevel { get; set; }
        [IgnoreDataMember]
        public string Offday { get; set; }
        [IgnoreDataMember]
        public bool ToMember { get; set; }
        [IgnoreDataMember]
        public string VipNum { get; set; }
        [IgnoreDataMember]
        public bool SendType { get; set; }
        [IgnoreDataMember]
        public bool Model1 { get; set; }
        [IgnoreDataMember]
        public bool Model2 { get; set; }
        [IgnoreDataMember]
        public bool Model3 { get; set; }

    }
    [DataContract]
    public class RespondSendCouponElementDTO
    {
        [DataMember(Name = "id")]
        public string ID { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }
     [DataContract]
    public class RespondSendRedBagDTO
    {
         [DataMember(Name = "result")]
         public bool Result { get; set; }
        /// <summary>
        /// Each "data" entry is one red-bag record made up of its order, staff and print parts.
        /// </summary>
        [DataMember(Name = "data")]
        public List<RedBagInfoDTO> DataItems { get; set; }
         [DataMember(Name = "msg")]
         public string Msg { get; set; }
    }
     [DataContract]
     public class RedBagInfoDTO
     {
         [DataMember(Name = "CRedBagOrder")]
         public CRedBagOrderDTO CRedBagOrder { get; set; }
         /// <summary>
         /// Only the staff name is mapped from the "CStaff" object.
         /// </summary>
         [DataMember(Name = "CStaff")]
         public CStaffDTO  CStaff { get; set; }
         [DataMember(Name = "Print")]
         public RedBagPrintDTO Print { get; set; }
     }
      [DataContract]
     public class CRedBagOrderDTO
     {
          [DataMember(Name = "id")]
          public string Id { get; set; }
          [DataMember(Name = "mobile")]
          public string Mobile { get; set; }
          [DataMember(Name = "discern_code")]
          public string DiscernCode { get; set; }
          [DataMember(Name = "active")]
          public string Active { get; set; }
          [DataMember(Name = "send_time")]
          public string SendTime { get; set; }
          [DataMember(Name = "visited_num")]
          public string VisitedNum { get; set; }
          [DataMember(Name = "voucher_number")]
          public string VoucherNumber { get; set; }
          [DataMember(Name = "new_member_num")]
          public string NewMemberNum { get; set; }
          [DataMember(Name = "qr_code")]
          public string QrCode { get; set; }
          [DataMember(Name = "company_qr_code")]
          public string CompanyQrCode { get; set; }
          /// <summary>
          /// TotalPrice and Pages are the only int fields of the order; the rest are kept as
          /// strings.
          /// </summary>
          [DataMember(Name = "total_price")]
          public int TotalPrice { get; set; }
          [DataMember(Name = "staff_name")]
          public string StaffName { get; set; }

          [DataMember(Name = "pages")]
          public int Pages { get; set; }

     }
      [DataContract]
     public class CStaffDTO
     {
         [DataMember(Name = "name")]
         public string Name { get; set; }
     }
      [DataContract]
     public class RedBagPrintDTO
     {
         [DataMember(Name = "id")]
         public string Id { get; set; }
     }
      [DataContract]
      public class StaffDTO
      {
          [DataMember(Name = "worker_num")]
          public string Worker_Num { get; set; }
          [DataMember(Name = "name")]
          public string Name { get; set; }
          [DataMember(Name = "id")]
          public string Id { get; set; }
      }
      [DataContract]
      public class StaffResultDTO
      {
          [DataMember(Name = "result")]
          public bool  Result { get; set; }
          /// <summary>
          /// Staff come back as an ObservableCollection, unlike the List in the red-bag reply, so
          /// views bound to it see added or removed entries.
          /// </summary>
          [DataMember(Name = "data")]
          public ObservableCollection<StaffDTO> DataItem { get; set; }
          [DataMember(Name = "msg")]
          public string Msg { get; set; }
          /// <summary>
          /// Action is the one field beyond the shared result/data/msg shape.
          /// </summary>
          [DataMember(Name = "action")]
          public string Action { get; set; }

      }
}
