/*
 * Has the same member names and types as KitchenOutSendMsgLogCondDto but is a separate class.
 * Under DataContractSerializer its default contract name, and so its root element, differs, and
 * one cannot be read as the other.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class KitchenOutSendMsgLogBackCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  DateTime  Created
            {get;set;}
            /// <summary>
            /// Ip and Port are both strings, so deserialization checks no address or number format.
            /// </summary>
            [DataMember]						
            public  string  Ip
            {get;set;}
            [DataMember]						
            public  string  Port
            {get;set;}
            [DataMember]						
            public  string  Msgs
            {get;set;}
            [DataMember]						
            public  string  ErrorInfo
            {get;set;}
            [DataMember]						
            public  string  DeviceSid
            {get;set;}
            [DataMember]						
            public  int  IsSuc
            {get;set;}
            [DataMember]						
            public  int  SoftType
            {get;set;}
            
    
    }
}
