/*
 * Bundles one dish (CGood) with its kind list (CGoodsKind), and the constructor starts that list
 * empty. CategroyId has no DataMember, so it stays outside the payload.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;

namespace LorveZo.DataTransportObject.Hall
{
    [DataContract]
    public class FoodDTO
    {

        public FoodDTO()
        {
            CGoodsKindList = new List<FoodCGoodsKindDTO>();
        }
        public string CategroyId { get; set; }
        [DataMember(Name="CGood")] 
        public FoodCGoodDTO CGood { get; set; }

        [DataMember(Name="CGoodsKind")] 
        public List<FoodCGoodsKindDTO> CGoodsKindList { get; set; }
    
    }
}
