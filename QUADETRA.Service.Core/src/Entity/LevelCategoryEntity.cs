/*
 * Pairs a Level_id with a Cate_id and a Rebate. Rebate is a float, unlike the int Rebate on
 * MemberLevelIdEntity, so fractional values such as 0.85 fit; no range is enforced.
 */
namespace LorveZo.Service.Core.Entity
{
    public class LevelCategoryEntity
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _level_id;

        public int Level_id
        {
            get { return _level_id; }
            set { _level_id = value; }
        }
        private int _cate_id;

        public int Cate_id
        {
            get { return _cate_id; }
            set { _cate_id = value; }
        }
        private float _rebate;

        public float Rebate
        {
            get { return _rebate; }
            set { _rebate = value; }
        }
    }
}
