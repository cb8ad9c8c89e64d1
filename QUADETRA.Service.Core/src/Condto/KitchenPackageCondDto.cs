/*
 * Holds the same COrderGood, CGood and CGoodsKind prefixed members as KitchenPackageBackCondDto in
 * a paged DataContract condition. The wire name of each member is its property name, so the two
 * classes can share field names while keeping distinct default contract names.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class KitchenPackageCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  CGoodId
            {get;set;}
            [DataMember]						
            public  int  CGoodsComponentGoodsId
            {get;set;}
            [DataMember]						
            public  int  COrderGoodDishKitchenStatus
            {get;set;}
            [DataMember]						
            public  int  COrderGoodId
            {get;set;}
            [DataMember]						
            public  DateTime  Created
            {get;set;}
            /// <summary>
            /// COrderGoodWeight is an int and holds whole numbers only.
            /// </summary>
            [DataMember]						
            public  int  COrderGoodWeight
            {get;set;}
            /// <summary>
            /// COrderGoodUpdateTime is an int while Created below is a DateTime, so the two need
            /// their own conversion before they can be compared.
            /// </summary>
            [DataMember]						
            public  int  COrderGoodUpdateTime
            {get;set;}
            [DataMember]						
            public  string  COrderGoodRemark
            {get;set;}
            /// <summary>
            /// COrderGoodGoodsNum is a decimal and can carry a fraction such as 0.5, unlike the int
            /// Num further down.
            /// </summary>
            [DataMember]						
            public  decimal  COrderGoodGoodsNum
            {get;set;}
            [DataMember]						
            public  string  CGoodGoodsType
            {get;set;}
            [DataMember]						
            public  string  CGoodGoodSn
            {get;set;}
            [DataMember]						
            public  string  CGoodName
            {get;set;}
            [DataMember]						
            public  string  CGoodUnit
            {get;set;}
            [DataMember]						
            public  int  CGoodCategoryId
            {get;set;}
            [DataMember]						
            public  string  COrderGoodReminderStatus
            {get;set;}
            [DataMember]						
            public  int  CGoodHasComponent
            {get;set;}
            [DataMember]						
            public  string  CGoodsKindAttrName
            {get;set;}
            /// <summary>
            /// IsDelete is an int, so any value, not only 0 or 1, passes deserialization.
            /// </summary>
            [DataMember]						
            public  int  IsDelete
            {get;set;}
            [DataMember]						
            public  int  COrderId
            {get;set;}
            [DataMember]						
            public  int  Num
            {get;set;}
            [DataMember]						
            public  int  IsChuancai
            {get;set;}
            [DataMember]						
            public  string  Pynumber
            {get;set;}
            
    
    }
}
