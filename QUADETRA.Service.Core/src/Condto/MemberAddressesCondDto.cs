/*
 * Holds one address of a MemberId, split into Province, City, District and Address strings with a
 * Name, Mobile and Sex, as a paged DataContract condition.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class MemberAddressesCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  MemberId
            {get;set;}
            [DataMember]						
            public  string  Name
            {get;set;}
            [DataMember]						
            public  string  Mobile
            {get;set;}
            [DataMember]						
            public  string  Province
            {get;set;}
            [DataMember]						
            public  string  City
            {get;set;}
            [DataMember]						
            public  string  District
            {get;set;}
            [DataMember]						
            public  string  Address
            {get;set;}
            /// <summary>
            /// IsDefault is an sbyte, and this class does not stop several addresses of one member
            /// from carrying the same value.
            /// </summary>
            [DataMember]						
            public  sbyte  IsDefault
            {get;set;}
            [DataMember]						
            public  string  Sex
            {get;set;}
            
    
    }
}
