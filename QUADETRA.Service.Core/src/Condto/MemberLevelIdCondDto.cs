/*
 * Describes a member level as a paged DataContract condition, keyed by Id and UserId, with its
 * Level, Name, Rebate, PointRate, Sort and sbyte default flags.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class MemberLevelIdCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  UserId
            {get;set;}
            [DataMember]						
            public  int  Level
            {get;set;}
            [DataMember]						
            public  string  Name
            {get;set;}
            /// <summary>
            /// Rebate and PointRate are ints and hold whole numbers only, while
            /// LevelCategoryCondDto keeps its Rebate as a float.
            /// </summary>
            [DataMember]						
            public  int  Rebate
            {get;set;}
            [DataMember]						
            public  int  PointRate
            {get;set;}
            [DataMember]						
            public  sbyte  IsDefault
            {get;set;}
            [DataMember]						
            public  int  Tongyi
            {get;set;}
            [DataMember]						
            public  int  Sort
            {get;set;}
            [DataMember]						
            public  sbyte  PrevOpenCardDefault
            {get;set;}
            
    
    }
}
