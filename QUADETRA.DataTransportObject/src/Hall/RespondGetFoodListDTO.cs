/*
 * Represents a food-list response: the list key fills FoodList with FoodDTO entries and paging
 * fills Pages. The constructor starts FoodList as an empty observable collection.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.Hall
{
    [DataContract]
    public class RespondGetFoodListDTO
    {
        public RespondGetFoodListDTO()
        {
            FoodList = new ObservableCollection<FoodDTO>();
        }
        [DataMember(Name="list")]
        public ObservableCollection<FoodDTO> FoodList { get; set; }
       
        [DataMember(Name="paging")]
          public PagingDTO Pages { get; set; }
    }
}
