/*
 * Declares the same members as KitchenStatusRecordBackCondDto in a paged DataContract condition: a
 * DishKitchenStatus, the ids it refers to, component ints, a Remark and an int UpdateTime, each
 * serialized under its property name.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class KitchenStatusRecordCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  DishKitchenStatus
            {get;set;}
            [DataMember]						
            public  int  OrderId
            {get;set;}
            [DataMember]						
            public  int  HasComponent
            {get;set;}
            [DataMember]						
            public  int  IsComponent
            {get;set;}
            [DataMember]						
            public  int  GoodsId
            {get;set;}
            [DataMember]						
            public  int  KindsId
            {get;set;}
            [DataMember]						
            public  string  Remark
            {get;set;}
            /// <summary>
            /// COrderGoodsId is the only string id here, so unlike OrderId it is not limited to the
            /// int range.
            /// </summary>
            [DataMember]						
            public  string  COrderGoodsId
            {get;set;}
            [DataMember]						
            public  int  UpdateTime
            {get;set;}
            
    
    }
}
