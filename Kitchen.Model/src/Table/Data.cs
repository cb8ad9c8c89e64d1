/*
 * Groups three values of one type T as CRoom, CSeat and CGoodsCategory.
 */
namespace Kitchen.Model.Table
{
    public class Data<T>
    {
        public T CRoom { get; set; }
        public T CSeat { get; set; }
        public T CGoodsCategory { get; set; }
    }
}
