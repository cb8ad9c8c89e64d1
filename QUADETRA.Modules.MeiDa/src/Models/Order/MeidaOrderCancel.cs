/*
 * Order cancellation payload for JSON: the order id, a reason code and free reason text.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.MeiDa.Models.Order;

public class MeidaOrderCancel
{
	[JsonProperty("orderId")]
	public long OrderId { get; set; }

	[JsonProperty("reasonCode")]
	public string ReasonCode { get; set; }

	[JsonProperty("reason")]
	public string Reason { get; set; }
}
