/*
 * Carries a client's privilege entry: client id, category id and name, discount, name, and open
 * and edit flags, as DataContract members.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class PrivilegeCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int ClientId { get; set; }

        [DataMember]
        public string CategoryId { get; set; }

        [DataMember]
        public string Discount { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string CategoryName { get; set; }

        /// <summary>
        /// Id is a string here, unlike the int Id of the other types in this namespace that have
        /// one; CategoryId and Discount are strings too.
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public sbyte IsOpen { get; set; }

        [DataMember]
        public sbyte EnabedEdit { get; set; }
        
        #endregion
    }
}
