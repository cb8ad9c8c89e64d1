/*
 * Plain table-type record pairing a string id with a name.
 */
namespace Kitchen.Model.Table
{
    public class MTableType
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
