/*
 * Response for the deposit-record search. StoreRecordsReturn holds the page of StoreRecord rows
 * and returns the key type, keyword, time type and time range. It adds KeyType and TimeTypes,
 * which have one string per search key and time field, plus Paging. StoreRecord has two computed
 * read-only properties, show_sn and good_kind_name, and a TakeoutRecords collection. None of the
 * three is marked DataMember, so DataContract serialization neither reads nor writes them.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace LorveZo.DataTransportObject.Member
{
    [DataContract]
    public class StoreRecordsReturn
    {
        /// <summary>
        /// The property name differs from the wire key "list", and DataMember Name maps it.
        /// </summary>
        [DataMember(Name = "list")]
        public StoreRecord[] StoreRecords { get; set; }

        [DataMember(Name = "key_types")]
        public KeyType key_types { get; set; }

        [DataMember(Name = "key_type")]
        public string key_type { get; set; }

        [DataMember(Name = "keywords")]
        public string keywords { get; set; }


        [DataMember(Name = "time_types")]
        public TimeTypes time_types { get; set; }

         [DataMember(Name = "time_type")]
        public string time_type { get; set; }


        [DataMember(Name = "start_time")]
        public string start_time { get; set; }

        [DataMember(Name = "end_time")]
        public string end_time { get; set; }

         [DataMember(Name = "paging")]
         public Paging paging { get; set; }

    }

    [DataContract]
    public class Paging
    {
        [DataMember(Name = "page")]
        public int page { get; set; }

        [DataMember(Name = "limit")]
        public int limit { get; set; }

        /// <summary>
        /// nextPage is a bool here, while ResponseOrderPageDTO.NextPage and PrivacyReturn.next are
        /// strings.
        /// </summary>
        [DataMember(Name = "nextPage")]
        public bool nextPage { get; set; }
    }

    [DataContract]
    public class TimeTypes
    {
        [DataMember(Name = "expire")]
        public string expire { get; set; }

        [DataMember(Name = "create")]
        public string create { get; set; }
    }

    /// <summary>
    /// Has one string member for each key option: all, name, sid, mobile, sn and goods_name. Each
    /// holds whatever text the server sends under that key.
    /// </summary>
    [DataContract]
    public class KeyType
    {
        [DataMember(Name = "all")]
        public string all { get; set; }

        [DataMember(Name = "name")]
        public string name { get; set; }

        [DataMember(Name = "sid")]
        public string sid { get; set; }

        [DataMember(Name = "mobile")]
        public string mobile { get; set; }

        [DataMember(Name = "sn")]
        public string sn { get; set; }

        /// <summary>
        /// 商品名
        /// </summary>
        [DataMember(Name = "goods_name")]
        public string goods_name { get; set; }
    }

    [DataContract]
    public class StoreRecord
    {
        [DataMember(Name = "storage_id")]
        public string storage_id { get; set; }

        [DataMember(Name = "sn")]
        public string sn { get; set; }
        /// <summary>
        /// Builds a display serial: it drops a leading "20" and prefixes "C". For example, sn
        /// "20ABC123" gives "CABC123" and "7731" gives "C7731". Only the first two characters are
        /// checked, so "2020X" becomes "C20X".
        /// </summary>
        public string show_sn
        {
            get {
                string s = sn;
                if (s.StartsWith("20"))
                    s = s.Remove(0, 2);

                return "C" + s;
            }
        }

        [DataMember(Name = "name")]
        public string name { get; set; }

        [DataMember(Name = "mobile")]
        public string mobile { get; set; }

        [DataMember(Name = "total_num")]
        public string total_num { get; set; }

        [DataMember(Name = "s_num")]
        public string s_num { get; set; }

        /// <summary>
        /// expire_time and expire_time_str are separate wire keys, both kept as strings. Nothing
        /// here derives one from the other, and the same holds for created and created_str.
        /// </summary>
        [DataMember(Name = "expire_time")]
        public string expire_time { get; set; }

         [DataMember(Name = "expire_time_str")]
         public string expire_time_str { get; set; }


       [DataMember(Name = "storage_location")]
       public string storage_location { get; set; }

        [DataMember(Name = "created")]
        public string created { get; set; }

        [DataMember(Name = "created_str")]
        public string created_str { get; set; }

        [DataMember(Name = "goods_name")]
        public string goods_name { get; set; }

        [DataMember(Name = "kinds_name")]
        public string kinds_name { get; set; }

        /// <summary>
        /// Joins goods name and kind for display. goods_name "Beer" with kinds_name "Large" gives
        /// "Beer(Large)", and a null or empty kinds_name gives just "Beer". A null goods_name
        /// formats as an empty string.
        /// </summary>
        public string good_kind_name
        {
            get { 
                return string.Format("{0}{1}",goods_name,string.IsNullOrEmpty(kinds_name) ? "":string.Format("({0})",kinds_name)); 
            
            }
        }

        [DataMember(Name = "unit_name")]
        public string unit_name { get; set; }

        [DataMember(Name = "staff_name")]
        public string staff_name { get; set; }

        /// <summary>
        /// 取酒记录
        /// </summary>
        public ObservableCollection<TakeoutRecord> TakeoutRecords { get; set; }

    }
}
