/*
 * Holds one feature setting for a group: Feature_id and Group_id identify the pair, Data carries
 * free text and Open is an int flag. Every property is a plain get/set with no checks, so unset
 * ints read 0 and Data reads null.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 集团多分店使用功能查看
    /// </summary>
    public class GroupFeaturesEntity
    {
        private int _id;
        private int _feature_id;
        private int _group_id;
        private string _data;
        private int _open;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public int Feature_id
        {
            get { return _feature_id; }
            set { _feature_id = value; }
        }
        public int Group_id
        {
            get { return _group_id; }
            set { _group_id = value; }
        }
        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }
        public int Open
        {
            get { return _open; }
            set { _open = value; }
        }

    }
}
