/*
 * Holds one district row as plain get/set properties. City_id links it to a city only by number,
 * and nothing here checks that the city exists.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// district表：区县
    /// </summary>
    public class DistrictEntity
    {
        private int _id;
        private string _name;
        private int _city_id;

        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 区县名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 对应城市ID
        /// </summary>
        public int City_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }
    }
}
