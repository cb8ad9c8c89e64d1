/*
 * Ties a GoodsId, KindId and LevelId to a decimal Price in a paged DataContract condition; an
 * omitted id deserializes as 0, which the receiver sees exactly as an explicit 0.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class GoodsLevelPriceCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  GoodsId
            {get;set;}
            [DataMember]						
            public  int  KindId
            {get;set;}
            [DataMember]						
            public  int  LevelId
            {get;set;}
            [DataMember]						
            public  decimal  Price
            {get;set;}
            
    
    }
}
