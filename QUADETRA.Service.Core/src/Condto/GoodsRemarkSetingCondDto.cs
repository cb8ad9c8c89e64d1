/*
 * Holds a named remark setting, with Name, Mark and an int Created, in a paged DataContract
 * condition.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class GoodsRemarkSetingCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  string  Name
            {get;set;}
            [DataMember]						
            public  string  Mark
            {get;set;}
            /// <summary>
            /// Created is an int here, unlike the DateTime Created of GoodsCondDto.
            /// </summary>
            [DataMember]						
            public  int  Created
            {get;set;}
            
    
    }
}
