/*
 * Declares small mapping records whose lowercase property names serve directly as JSON keys.
 * FoodRelation ties one tp_food_id to its FoodElemeBrief entries, and ElemeBriefMap pairs a string
 * LocalId with an int ElemeId.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ElemeLib.Models
{
    public class FoodElemeBrief
    {
        public int restaurant_id { get; set; }
        public int food_id { get; set; }
        public string tp_restaurant_id { get; set; }
    }
    public class FoodIds
    {
        public object food_ids { get; set; }
    }
    public class FoodMappings
    {
        public ElemeBriefMap[] ElemeMappings { get; set; }
    }
    public class ElemeBriefMap
    {
        public string LocalId { get; set; }
        public int ElemeId { get; set; }
    }

    public class FoodRelation
    {
        public string tp_food_id { get; set; }
        public List<FoodElemeBrief> foodElemeBriefs { get; set; }
    }

}
