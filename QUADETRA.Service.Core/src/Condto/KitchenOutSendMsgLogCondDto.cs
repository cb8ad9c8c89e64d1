/*
 * Holds Ip, Port, Msgs, ErrorInfo and DeviceSid text, the ints IsSuc and SoftType, and a DateTime
 * Created in a paged DataContract condition. Its Back twin declares identical members.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class KitchenOutSendMsgLogCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            /// <summary>
            /// Created is a DateTime, and an omitted one stays default(DateTime);
            /// KitchenOutSoftCondDto has no Created member at all.
            /// </summary>
            [DataMember]						
            public  DateTime  Created
            {get;set;}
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
