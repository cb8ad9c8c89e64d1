/*
 * SKU update body for Newtonsoft.Json. The availableTimes key is sent as a string, while
 * AvailableTimesObj has no attribute and so is written under its own property name with default
 * settings.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.MeiDa.Models;
 
public class FoodUpdateSku
{
	[JsonProperty("skuId")]
	public int SkuId { get; set; }

	[JsonProperty("spec")]
	public string Spec { get; set; }

	[JsonProperty("upc")]
	public string Upc { get; set; }

	[JsonProperty("stock")]
	public string Stock { get; set; }

	[JsonProperty("price")]
	public string Price { get; set; }

	[JsonProperty("boxNum")]
	public int BoxNum { get; set; }

	[JsonProperty("boxPrice")]
	public float BoxPrice { get; set; }

	[JsonProperty("availableTimes")]
	public string AvailableTimesStr { get; set; }

	public AvailableTimes AvailableTimesObj { get; set; }

	[JsonProperty("locationCode")]
	public string LocationCode { get; set; }
}
