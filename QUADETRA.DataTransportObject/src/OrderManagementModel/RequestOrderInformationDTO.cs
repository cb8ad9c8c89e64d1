/*
 * Request parameters for fetching one order's information: an active-state string, the order ID
 * and an integer print flag.
 */
namespace LorveZo.DataTransportObject.OrderManagementModel
{
    public class RequestOrderInformationDTO
    {
        [SerializerJosn("active_arr", true)]
        public string ActiveArr { get; set; }

        [SerializerJosn("id", true)]
        public string ID { get; set; }

        [SerializerJosn("is_print", true)]
		 public int IsPrint { get; set; }
    }

}
