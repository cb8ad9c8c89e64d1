/*
 * Carries a remark for a goods item as a paged DataContract condition, with GoodsId, GroupId and
 * RemarkId as separate int keys next to the Name, Mark and GroupName text.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;
namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public  class GoodsRemarkCondDto:PageCondDto
    {
    		
    		[DataMember]						
            public  int  Id
            {get;set;}
            [DataMember]						
            public  int  GoodsId
            {get;set;}
            [DataMember]						
            public  string  Name
            {get;set;}
            [DataMember]						
            public  string  Mark
            {get;set;}
            [DataMember]						
            public  int  GroupId
            {get;set;}
            [DataMember]						
            public  string  GroupName
            {get;set;}
            /// <summary>
            /// RemarkId is separate from Id, and both are plain ints, so serialization does not
            /// check any link between them.
            /// </summary>
            [DataMember]						
            public  int  RemarkId
            {get;set;}
            
    
    }
}
