/*
 * Holds a DishKitchenStatus with its OrderId, GoodsId and KindsId, the ints HasComponent and
 * IsComponent, a Remark and an int UpdateTime in a paged DataContract condition.
 * KitchenStatusRecordCondDto declares the same members under its own class and default contract
 * name.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class KitchenStatusRecordBackCondDto:PageCondDto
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
            /// COrderGoodsId is a string while every other id here is an int, so it can carry text
            /// that is not a single number.
            /// </summary>
            [DataMember]						
            public  string  COrderGoodsId
            {get;set;}
            [DataMember]						
            public  int  UpdateTime
            {get;set;}
            
    
    }
}
