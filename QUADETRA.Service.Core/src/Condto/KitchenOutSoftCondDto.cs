/*
 * Declares the members of KitchenOutSendMsgLogCondDto except Created, in a different order. Under
 * DataContractSerializer, members without an Order are written alphabetically, so this declaration
 * order does not change the wire layout.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class KitchenOutSoftCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  string  DeviceSid
            {get;set;}
            [DataMember]						
            public  string  Ip
            {get;set;}
            /// <summary>
            /// IsSuc is an int, so any value, not just 0 or 1, deserializes unchanged.
            /// </summary>
            [DataMember]						
            public  int  IsSuc
            {get;set;}
            [DataMember]						
            public  string  Msgs
            {get;set;}
            [DataMember]						
            public  string  Port
            {get;set;}
            [DataMember]						
            public  string  ErrorInfo
            {get;set;}
            [DataMember]						
            public  int  SoftType
            {get;set;}
            
    
    }
}
