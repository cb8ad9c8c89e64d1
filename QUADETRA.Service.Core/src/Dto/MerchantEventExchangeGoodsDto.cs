/*
 * Ties a goods item to an event by Event_id and Goods_id, with an integer Value and separate Total
 * and Number counts.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
     [DataContract]
    public class MerchantEventExchangeGoodsDto
    {
         [DataMember]
         public int Id { get; set; }
         [DataMember]
         public int Event_id { get; set; }
         [DataMember]
         public int Goods_id { get; set; }
         [DataMember]
         public int  Value { get; set; }
         /// <summary>
         /// Total and Number are kept separately; the class does not keep Number within Total.
         /// </summary>
         [DataMember]
         public int Total { get; set; }
         [DataMember]
         public int Number { get; set; }
    }
}
