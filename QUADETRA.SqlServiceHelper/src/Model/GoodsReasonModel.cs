/*
 * A plain reason record with integer ids, a code and text, and no serialization attributes.
 */
namespace LorveZo.SqlServiceHelper.Model
{
    public class GoodsReasonModel
    {
        public int Id { get; set; }

        public int ReasonTypeId { get; set; }

        public int Code { get; set; }

        public string Reason { get; set; }
    }
}
