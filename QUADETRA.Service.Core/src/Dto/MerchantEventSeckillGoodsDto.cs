/*
 * Ties a goods item and its Kinds_id to an event, with a decimal Value and separate Total and
 * Number counts.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
     [DataContract]
    public class MerchantEventSeckillGoodsDto
    {
         [DataMember]
         public int Id { get; set; }
         [DataMember]
         public int Event_id { get; set; }
         [DataMember]
         public int Goods_id { get; set; }
         [DataMember]
         public int  Kinds_id { get; set; }
         /// <summary>
         /// Decimal here, whereas the exchange-event Value is an int.
         /// </summary>
         [DataMember]
         public decimal  Value { get; set; }
         [DataMember]
         public int Total { get; set; }
         [DataMember]
         public int Number { get; set; }
    }


}
