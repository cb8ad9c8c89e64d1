/*
 * Plain category record. Category_sort is an int, unlike the string DT_Sort.
 */
namespace Kitchen.Model.Table
{
    public class MDishesType
    {
        public string id { get; set; }
        public string name { get; set; }
        public int Category_sort { get; set; }
    }
}
