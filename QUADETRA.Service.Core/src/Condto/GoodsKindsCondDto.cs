/*
 * Describes one kind of a goods item, keyed by GoodsId, as a paged DataContract condition whose
 * members travel under their property names.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class GoodsKindsCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  GoodsId
            {get;set;}
            [DataMember]						
            public  string  SubCode
            {get;set;}
            /// <summary>
            /// Price is a string here, not a decimal as in GoodsLevelPriceCondDto, so
            /// deserialization does no numeric check or conversion on it.
            /// </summary>
            [DataMember]						
            public  string  Price
            {get;set;}
            [DataMember]						
            public  int  Number
            {get;set;}
            [DataMember]						
            public  string  AttrName
            {get;set;}
            [DataMember]						
            public  int  Modified
            {get;set;}
            [DataMember]						
            public  string  MemberPriceType
            {get;set;}
            
    
    }
}
