/*
 * Describes one member level for a merchant's User_id, with its rank, name, rebate, point rate and
 * several integer flags, all serialized as data members.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class MemberLevelIdDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int User_id { get; set; }
        [DataMember]
        public int Level { get; set; }
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// Rebate and Point_rate are ints, so they hold whole numbers only.
        /// </summary>
        [DataMember]
        public int Rebate { get; set; }
        [DataMember]
        public int Point_rate { get; set; }
        /// <summary>
        /// Is_default, Tongyi, Prev_open_card_default and Is_Pay are int flags, not bool.
        /// </summary>
        [DataMember]
        public int Is_default { get; set; }
        [DataMember]
        public int Tongyi { get; set; }
        [DataMember]
        public int Sort { get; set; }
        [DataMember]
        public int Prev_open_card_default { get; set; }

        [DataMember]
        public int Is_Pay { get; set; }

    }
}
