/*
 * Plain record holding a string ID and Name, with no validation or change notification.
 */
namespace Kitchen.Model.ISMode
{
    public class MGood
    {
        private string _ID;

        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

    }
}
