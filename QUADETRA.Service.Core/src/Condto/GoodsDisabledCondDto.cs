/*
 * Pairs a UserId with a GoodsId and an sbyte IsDone flag in a paged DataContract condition;
 * Created and Updated stay default(DateTime) when the sender omits them.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class GoodsDisabledCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  UserId
            {get;set;}
            [DataMember]						
            public  int  GoodsId
            {get;set;}
            [DataMember]						
            public  sbyte  IsDone
            {get;set;}
            [DataMember]						
            public  DateTime  Created
            {get;set;}
            [DataMember]						
            public  DateTime  Updated
            {get;set;}
            
    
    }
}
