/*
 * Holds an int OrderId and a string Code as a paged DataContract condition; both travel under
 * their property names.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class GoodsWeimodCodeCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  OrderId
            {get;set;}
            [DataMember]						
            public  string  Code
            {get;set;}
            
    
    }
}
