/*
 * Holds one member level definition: the owner User_id, a Level number and Name, Rebate and
 * Point_rate, and int flags or values for the default level, Tongyi, Sort order,
 * Prev_open_card_default and Is_pay. Each member is a plain get/set pair with no checks. Nothing
 * enforces one default level per User_id or distinct Sort values.
 */
namespace LorveZo.Service.Core.Entity
{
    public class MemberLevelIdEntity
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _user_id;

        public int User_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        private int _level;

        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Rebate is an int here, while LevelCategoryEntity.Rebate is a float, so moving a value
        /// such as 0.85 from there into this field needs a conversion that drops the fraction.
        /// </summary>
        private int _rebate;

        public int Rebate
        {
            get { return _rebate; }
            set { _rebate = value; }
        }
        private int _point_rate;

        public int Point_rate
        {
            get { return _point_rate; }
            set { _point_rate = value; }
        }
        private int _is_default;

        public int Is_default
        {
            get { return _is_default; }
            set { _is_default = value; }
        }
        private int _tongyi;

        public int Tongyi
        {
            get { return _tongyi; }
            set { _tongyi = value; }
        }
        private int _sort;

        public int Sort
        {
            get { return _sort; }
            set { _sort = value; }
        }
        private int _prev_open_card_default;

        public int Prev_open_card_default
        {
            get { return _prev_open_card_default; }
            set { _prev_open_card_default = value; }
        }
        private int _is_pay;

        public int Is_pay
        {
            get { return _is_pay; }
            set { _is_pay = value; }
        }
    }
}
