/*
 * Carries the detail view of one food item as plain get/set properties over private fields: its
 * restaurant id and name, rating data, price and stock. Every property is marked DataMember
 * without a Name, so each appears under its property name. Is_gum here is a plain int, unlike the
 * nullable one on Food, so it cannot hold null. Nothing is initialized, so reference members start
 * as null and numeric ones at 0.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ElemeLib.Models
{
   public class FoodDetail
    {
        private string description;
        private int food_id;
        private string food_name;
        private int has_activity;
        private string image_url;
        private int is_featured;
        private int is_gum;
        private int is_new;
        private int is_spicy;
        private int is_valid;
        /// <summary>
        /// Num_ratings is never created here, so it stays null until set. Code that reads it must
        /// check for null before counting or indexing, and this class gives no meaning to each
        /// position.
        /// </summary>
        private List<int> num_ratings;
        private float price;
        private int recent_polularity;
        /// <summary>
        /// Recent_rating is a float while Recent_polularity is an int, so a fractional popularity
        /// value cannot be stored here without conversion.
        /// </summary>
        private float recent_rating;
        private int restaurant_id;
        private string restaurant_name;
        /// <summary>
        /// Stock is a plain int with no lower bound, so negative values are kept as given.
        /// </summary>
        private int stock;
        private int sort_order;
    
        [DataMember]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
    
        [DataMember]
        public int Food_id
        {
            get { return food_id; }
            set { food_id = value; }
        }
    
        [DataMember]
        public string Food_name
        {
            get { return food_name; }
            set { food_name = value; }
        }
    
        [DataMember]
        public int Has_activity
        {
            get { return has_activity; }
            set { has_activity = value; }
        }
    
        [DataMember]
        public string Image_url
        {
            get { return image_url; }
            set { image_url = value; }
        }

        [DataMember]
        public int Is_featured
        {
            get { return is_featured; }
            set { is_featured = value; }
        }

        [DataMember]
        public int Is_gum
        {
            get { return is_gum; }
            set { is_gum = value; }
        }
    
        [DataMember]
        public int Is_new
        {
            get { return is_new; }
            set { is_new = value; }
        }
    
        [DataMember]
        public int Is_spicy
        {
            get { return is_spicy; }
            set { is_spicy = value; }
        }
    
        [DataMember]
        public int Is_valid
        {
            get { return is_valid; }
            set { is_valid = value; }
        }
    
        [DataMember]
        public List<int> Num_ratings
        {
            get { return num_ratings; }
            set { num_ratings = value; }
        }
    
        [DataMember]
        public float Price
        {
            get { return price; }
            set { price = value; }
        }
    
        [DataMember]
        public int Recent_polularity
        {
            get { return recent_polularity; }
            set { recent_polularity = value; }
        }
    
        [DataMember]
        public float Recent_rating
        {
            get { return recent_rating; }
            set { recent_rating = value; }
        }
    
        [DataMember]
        public int Restaurant_id
        {
            get { return restaurant_id; }
            set { restaurant_id = value; }
        }
    
        [DataMember]
        public string Restaurant_name
        {
            get { return restaurant_name; }
            set { restaurant_name = value; }
        }
    
        [DataMember]
        public int Stock
        {
            get { return stock; }
            set { stock = value; }
        }
    
        [DataMember]
        public int Sort_order
        {
            get { return sort_order; }
            set { sort_order = value; }
        }
    }
}
