/*
 * Links a LevelId to a CateId with a Rebate in a paged DataContract condition.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class LevelCategoryCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  LevelId
            {get;set;}
            [DataMember]						
            public  int  CateId
            {get;set;}
            /// <summary>
            /// Rebate is a float here but an int in MemberLevelIdCondDto; a float holds about seven
            /// significant digits, so 0.1 is stored only approximately.
            /// </summary>
            [DataMember]						
            public  float  Rebate
            {get;set;}
            
    
    }
}
