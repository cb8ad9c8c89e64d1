/*
 * Holds one address record for DataContract serialization. Each DataMember gives the snake_case
 * key a serializer reads or writes, and ToString joins the location parts into one line of text.
 */
using System.Runtime.Serialization;

namespace LorveZo.SqlServiceHelper.Model
{
    [DataContract]
    public class AddressItem
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "member_id")]
        public int MemberId { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Typed as object rather than string, so whatever value kind arrives under "mobile" can be
        /// stored.
        /// </summary>
        [DataMember(Name = "mobile")]
        public object Mobile { get; set; }

        [DataMember(Name = "province")]
        public string Province { get; set; }

        [DataMember(Name = "city")]
        public string City { get; set; }

        [DataMember(Name = "district")]
        public string District { get; set; }

        [DataMember(Name = "address")]
        public string Address { get; set; }

        [DataMember(Name = "is_default")]
        public bool IsDefault { get; set; }

        [DataMember(Name = "sex")]
        public string Sex { get; set; }

        [DataMember(Name = "province_id")]
        public int ProvinceId { get; set; }

        [DataMember(Name = "city_id")]
        public int CityId { get; set; }

        [DataMember(Name = "district_id")]
        public int DistrictId { get; set; }

        /// <summary>
        /// Joins with no separators: Province "A", City "B", District "C" and Address "D" give
        /// "ABCD". A null part adds an empty string through string.Format.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}{1}{2}{3}", Province, City, District, Address);
        }
    }
}
