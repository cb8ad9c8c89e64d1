/*
 * Describes a network printer by Ip, with a Category_id, a Times count, an Active flag, a
 * Server_id and a Print_type.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
     [DataContract]
    public class NetPrinterDto
    {
         [DataMember]
         public int Id { get; set; }
         [DataMember]
         public string Ip { get; set; }
         /// <summary>
         /// Category_id is a string, while Id and Server_id are ints.
         /// </summary>
         [DataMember]
         public string Category_id { get; set; }
         [DataMember]
         public int Times { get; set; }
         [DataMember]
         public int  Active { get; set; }
         [DataMember]
         public int Server_id { get; set; }
         [DataMember]
         public string Print_type { get; set; }
       
    }
}
