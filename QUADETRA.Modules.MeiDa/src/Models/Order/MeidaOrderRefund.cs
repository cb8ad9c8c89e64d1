/*
 * Order refund payload for JSON: the order id, a notify type string and reason text.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.MeiDa.Models.Order;

public class MeidaOrderRefund
{
	[JsonProperty("orderId")]
	public long OrderId { get; set; }

	[JsonProperty("notifyType")]
	public string NotifyType { get; set; }

	[JsonProperty("reason")]
	public string Reason { get; set; }
}
