/*
 * Carries an id, a name and a Pinyin string for one province; the three properties pass straight
 * through to private fields with no checks.
 */
namespace LorveZo.Service.Core.Entity
{
    public class ProvincesEntity
    {
        private int _id;
        private string _name;
        private string _pinyin;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        public string Pinyin
        {
            set { _pinyin = value; }
            get { return _pinyin; }
        }
    }
}
