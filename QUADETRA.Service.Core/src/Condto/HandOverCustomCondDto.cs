/*
 * Attaches a decimal Value and a string Type to a CustomId and a CHandOverId in a paged
 * DataContract condition; decimal keeps base-ten amounts exact.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class HandOverCustomCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  CustomId
            {get;set;}
            [DataMember]						
            public  int  CHandOverId
            {get;set;}
            [DataMember]						
            public  decimal  Value
            {get;set;}
            [DataMember]						
            public  string  Type
            {get;set;}
            
    
    }
}
