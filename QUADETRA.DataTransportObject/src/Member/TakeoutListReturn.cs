/*
 * A page of take-out records, using the Paging type declared with StoreRecordsReturn.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Member
{
    [DataContract]
    public class TakeoutListReturn
    {
        [DataMember(Name = "list")]
        public TakeoutRecord[] list { get; set; }

        [DataMember(Name = "paging")]
        public Paging paging { get; set; }
    }

    [DataContract]
    public class TakeoutRecord
    {
        [DataMember(Name = "sn")]
        public string sn { get; set; }
        /// <summary>
        /// Uses the same rule as StoreRecord.show_sn but with the prefix "Q". For example, "20XY9"
        /// becomes "QXY9" and "5XY9" becomes "Q5XY9". It is not a DataMember, so it never goes on
        /// the wire.
        /// </summary>
        public string show_sn
        {
            get
            {
                string s = sn;
                if (s.StartsWith("20"))
                    s = s.Remove(0, 2);

                return "Q" + s;
            }
        }

        [DataMember(Name = "remark")]
        public string remark { get; set; }

        [DataMember(Name = "num")]
        public string num { get; set; }

        [DataMember(Name = "s_num")]
        public string s_num { get; set; }

        [DataMember(Name = "staff_name")]
        public string staff_name { get; set; }

        [DataMember(Name = "created")]
        public string created { get; set; }

        [DataMember(Name = "created_str")]
        public string created_str { get; set; }
    }
}
