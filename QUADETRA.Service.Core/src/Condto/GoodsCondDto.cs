/*
 * Describes a goods item as a paged condition object. It inherits PageCondDto and uses opt-in
 * DataContract serialization, so only members tagged [DataMember] are serialized. Each one travels
 * under its property name, so renaming a property changes the contract. Under
 * DataContractSerializer, inherited members are written first, and members without an Order are
 * written alphabetically rather than in declaration order. Value-type members such as Id, Total or
 * IsOnSell cannot be null, so an omitted one reads as 0 and looks the same as an explicit 0.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class GoodsCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  CategoryId
            {get;set;}
            /// <summary>
            /// An sbyte holds -128 to 127, so an int value such as IsRecommend needs an explicit
            /// cast to be stored here, while reading this value into an int widens implicitly.
            /// </summary>
            [DataMember]						
            public  sbyte  IsOnSell
            {get;set;}
            [DataMember]						
            public  string  Name
            {get;set;}
            [DataMember]						
            public  int  Total
            {get;set;}
            /// <summary>
            /// Cost is a decimal, which keeps base-ten fractions and their scale exact: 12.30 stays
            /// 12.30, unlike float or double.
            /// </summary>
            [DataMember]						
            public  decimal  Cost
            {get;set;}
            [DataMember]						
            public  decimal  SellPrice
            {get;set;}
            [DataMember]						
            public  DateTime  Created
            {get;set;}
            [DataMember]						
            public  string  Unit
            {get;set;}
            [DataMember]						
            public  string  GoodSn
            {get;set;}
            [DataMember]						
            public  sbyte  AllowTakeOut
            {get;set;}
            [DataMember]						
            public  sbyte  JoinStore
            {get;set;}
            [DataMember]						
            public  string  Pynumber
            {get;set;}
            /// <summary>
            /// Modified is an int while Created above is a DateTime, so code that compares or mixes
            /// the two needs its own conversion.
            /// </summary>
            [DataMember]						
            public  int  Modified
            {get;set;}
            [DataMember]						
            public  int  GoodSort
            {get;set;}
            [DataMember]						
            public  string  Detail
            {get;set;}
            [DataMember]						
            public  sbyte  IsDel
            {get;set;}
            [DataMember]						
            public  sbyte  IsRetail
            {get;set;}
            [DataMember]						
            public  int  RetailTotal
            {get;set;}
            [DataMember]						
            public  int  RetailNumber
            {get;set;}
            [DataMember]						
            public  string  RetailUnit
            {get;set;}
            [DataMember]						
            public  decimal  RetailPrice
            {get;set;}
            [DataMember]						
            public  sbyte  HasComponent
            {get;set;}
            [DataMember]						
            public  int  UnitId
            {get;set;}
            [DataMember]						
            public  string  GoodsType
            {get;set;}
            [DataMember]						
            public  string  MemberPriceType
            {get;set;}
            [DataMember]						
            public  int  IsRecommend
            {get;set;}
            [DataMember]						
            public  string  PicUrl
            {get;set;}
            
    
    }
}
