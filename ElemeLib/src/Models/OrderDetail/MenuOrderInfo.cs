/*
 * Models the detail of an order. Detail holds the order's extras, its groups and an
 * abandoned-extra payload; each Group lists ordered items with their garnishes and specs; Extra
 * and Garnish describe single priced lines. Lowercase property names match the JSON keys directly,
 * while OrderGroupsList is written under its own name. Abandoned_extra and Basket declare no
 * members, so deserializing into them keeps no data.
 */
using System.Collections.Generic;

namespace ElemeLib.Models.OrderDetail
{
    public class Abandoned_extra
    {
    }

    public class Basket
    {
    }

    public class Detail
    {
        /// <summary>
        /// abandoned_extra is typed object, so whatever JSON arrives under that key is held as raw
        /// data.
        /// </summary>
        private object _abandoned_extra;
        /// <summary>
        /// group holds its entries as plain objects, while OrderGroupsList holds typed Group
        /// arrays. Nothing here converts between the two, so filling one leaves the other
        /// unchanged, null by default.
        /// </summary>
        private object[] _group;
        private Extra[] _extra;
        private List<Group[]> orderGroupsList;

        public object abandoned_extra
        {
            get { return _abandoned_extra; }
            set { _abandoned_extra = value; }
        }
        public object[] group
        {
            get { return _group; }
            set { _group = value; }
        }
        public Extra[] extra
        {
            get { return _extra; }
            set { _extra = value; }
        }
        public List<Group[]> OrderGroupsList
        {
            get { return orderGroupsList; }
            set { orderGroupsList = value; }
        }


    }
    public class Extra
    {
        private string _name;
        private float _price;
        private string _description;
        /// <summary>
        /// Extra.id is a long while Garnish.id and Group.id are ints, so an id taken from an Extra
        /// may not fit into the other two types.
        /// </summary>
        private long _id;
        private int _category_id;
        private int _type;
        /// <summary>
        /// stats_quantity and quantity are separate counters with no rule linking them.
        /// </summary>
        private int _stats_quantity;
        private int _quantity;

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public float price
        {
            get { return _price; }
            set { _price = value; }
        }

        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        public long id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int category_id
        {
            get { return _category_id; }
            set { _category_id = value; }
        }

        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        public int stats_quantity
        {
            get { return _stats_quantity; }
            set { _stats_quantity = value; }
        }
        public int quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }
    }

    public class Garnish
    {
        private int _category_id;
        private string _name;
        private float _price;
        private int _id;
        private int _quantity;
        /// <summary>
        /// Garnish.tp_food_id is an int while Group.tp_food_id is a string, so matching a garnish
        /// to a group by this id needs a conversion, for example 12 to "12".
        /// </summary>
        private int _tp_food_id;

        public int category_id
        {
            get { return _category_id; }
            set { _category_id = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public float price
        {
            get { return _price; }
            set { _price = value; }
        }

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        public int tp_food_id
        {
            get { return _tp_food_id; }
            set { _tp_food_id = value; }
        }
    }

    public class Group
    {
        private int _category_id;
        private string _name;
        private float _price;
        /// <summary>
        /// garnish and specs are arrays left null until set, so code that iterates them must check
        /// for null first.
        /// </summary>
        private Garnish[] _garnish;
        private int _id;
        private int _quantity;
        private string _tp_food_id;
        private string[] _specs;

        public int category_id
        {
            get { return _category_id; }
            set { _category_id = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public float price
        {
            get { return _price; }
            set { _price = value; }
        }

        public Garnish[] garnish
        {
            get { return _garnish; }
            set { _garnish = value; }
        }

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        public string tp_food_id
        {
            get { return _tp_food_id; }
            set { _tp_food_id = value; }
        }

        public string[] specs
        {
            get { return _specs; }
            set { _specs = value; }
        }
    }


}
