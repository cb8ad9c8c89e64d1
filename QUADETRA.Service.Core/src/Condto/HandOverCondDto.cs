/*
 * Describes a hand-over record as a paged DataContract condition. It names a ServerId, UserId and
 * CashierId, a span given by the ints StartTime and EndTime, and a free-text Body.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class HandOverCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  ServerId
            {get;set;}
            /// <summary>
            /// Vcode is a long, so it holds values up to 9223372036854775807, beyond the int range
            /// of the other ids here.
            /// </summary>
            [DataMember]						
            public  long  Vcode
            {get;set;}
            [DataMember]						
            public  int  UserId
            {get;set;}
            [DataMember]						
            public  int  CashierId
            {get;set;}
            [DataMember]						
            public  int  StartTime
            {get;set;}
            [DataMember]						
            public  int  EndTime
            {get;set;}
            [DataMember]						
            public  string  CashierName
            {get;set;}
            [DataMember]						
            public  string  DeviceId
            {get;set;}
            [DataMember]						
            public  sbyte  IsHandOver
            {get;set;}
            [DataMember]						
            public  string  Body
            {get;set;}
            
    
    }
}
