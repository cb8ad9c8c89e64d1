/*
 * Links a LevelId to a GainType string and an int Rate in a paged DataContract condition; GainType
 * is free text, so no set of values is enforced.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class MemberLevelPointCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  LevelId
            {get;set;}
            [DataMember]						
            public  string  GainType
            {get;set;}
            [DataMember]						
            public  int  Rate
            {get;set;}
            
    
    }
}
