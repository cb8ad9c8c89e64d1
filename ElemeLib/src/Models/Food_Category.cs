/*
 * Holds a food category; ElemeCategory_FromLocal repeats the same category fields without the food
 * list. Food_Category owns a list of Food items that its constructor creates empty, so callers can
 * add to FoodInfos at once without a null check, unless null is later assigned through the setter.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


namespace ElemeLib.Models
{
    public class Food_Category
    {
        private string name;
        /// <summary>
        /// Weight is a plain int with no range check.
        /// </summary>
        private int weight;
        private int food_category_id;
        private int is_valid;
        private List<Food> foodInfos;
        private string display_attribute;

        public Food_Category()
        {
            // Because the list exists from the start, a category built and filled in code never
            // throws on FoodInfos.Add. Under Json.NET's default handling, deserialization adds
            // items to this same list rather than replacing it.
            FoodInfos = new List<Food>();
        }

        public List<Food> FoodInfos
        {
            get { return foodInfos; }
            set { foodInfos = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public int Food_category_id
        {
            get { return food_category_id; }
            set { food_category_id = value; }
        }

        public int Is_valid
        {
            get { return is_valid; }
            set { is_valid = value; }
        }

        public string Display_attribute
        {
            get { return display_attribute; }
            set { display_attribute = value; }
        }
    }

    public class ElemeCategory_FromLocal
    {
        private string name;
        private int weight;
        private int food_category_id;
        private int is_valid;
        private string display_attribute;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public int Food_category_id
        {
            get { return food_category_id; }
            set { food_category_id = value; }
        }

        public int Is_valid
        {
            get { return is_valid; }
            set { is_valid = value; }
        }

        public string Display_attribute
        {
            get { return display_attribute; }
            set { display_attribute = value; }
        }
    }
}
