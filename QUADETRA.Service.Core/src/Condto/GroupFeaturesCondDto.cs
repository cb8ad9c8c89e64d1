/*
 * Links a FeatureId to a GroupId in a paged DataContract condition, with Data carried as free
 * text.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class GroupFeaturesCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  FeatureId
            {get;set;}
            [DataMember]						
            public  int  GroupId
            {get;set;}
            [DataMember]						
            public  string  Data
            {get;set;}
            /// <summary>
            /// Open is an int rather than a bool or an sbyte, so any int value deserializes without
            /// a range check.
            /// </summary>
            [DataMember]						
            public  int  Open
            {get;set;}
            
    
    }
}
