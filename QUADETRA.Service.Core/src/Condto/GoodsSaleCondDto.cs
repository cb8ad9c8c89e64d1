/*
 * Carries counts for one GoodsId in a paged DataContract condition. Number, RemainNumber and
 * BackNum are plain ints, so each may be zero or negative, and this class does not keep them
 * consistent with each other.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class GoodsSaleCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  GoodsId
            {get;set;}
            [DataMember]						
            public  string  SaleType
            {get;set;}
            [DataMember]						
            public  int  Number
            {get;set;}
            [DataMember]						
            public  int  RemainNumber
            {get;set;}
            [DataMember]						
            public  int  Updated
            {get;set;}
            [DataMember]						
            public  int  BackNum
            {get;set;}
            [DataMember]						
            public  int  IsServe
            {get;set;}
            [DataMember]						
            public  int  ServerId
            {get;set;}
            [DataMember]						
            public  int  SynData
            {get;set;}
            /// <summary>
            /// SynTime is a string while Updated is an int, so the two cannot be compared without
            /// parsing.
            /// </summary>
            [DataMember]						
            public  string  SynTime
            {get;set;}
            
    
    }
}
