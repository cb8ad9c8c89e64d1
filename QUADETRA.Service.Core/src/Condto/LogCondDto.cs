/*
 * Holds a Key, a Content text and an int Created in a paged DataContract condition; strings left
 * unset arrive as null, since this class supplies no defaults.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class LogCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  string  Key
            {get;set;}
            [DataMember]						
            public  string  Content
            {get;set;}
            [DataMember]						
            public  int  Created
            {get;set;}
            
    
    }
}
