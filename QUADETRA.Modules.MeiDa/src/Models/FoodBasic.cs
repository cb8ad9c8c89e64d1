/*
 * Newtonsoft.Json data shapes for a dish catalogue at two depths: ShopFoodBasic wraps a list of
 * FoodBasicDatum entries, each holding dish identifiers and a list of WaiMaiDishSkuBas variants,
 * while ShopFoodDetail wraps FoodDatum entries whose Skus carry stock, spec and per-weekday
 * AvailableTimes. Each property's wire key comes from its JsonProperty attribute. Renaming a C#
 * property leaves the JSON unchanged, but editing an attribute string changes what is read and
 * written.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WpfClient.Modules.MeiDa.Models;

public class FoodBasicDatum
{
	[JsonProperty("categoryName")]
	public string CategoryName { get; set; }

	[JsonProperty("dishId")]
	public long DishId { get; set; }

	[JsonProperty("dishName")]
	public string DishName { get; set; }

	[JsonProperty("eDishCode")]
	public string EDishCode { get; set; }

	/// <summary>
	/// One entry per sellable variant; when the key is absent the list stays null rather than
	/// empty.
	/// </summary>
	[JsonProperty("waiMaiDishSkuBases")]
	public IList<WaiMaiDishSkuBas> WaiMaiDishSkuBases { get; set; }
}

public class ShopFoodBasic
{
	[JsonProperty("data")]
	public IList<FoodBasicDatum> Data { get; set; }
}

public class WaiMaiDishSkuBas
{
	[JsonProperty("dishSkuId")]
	public long DishSkuId { get; set; }

	[JsonProperty("dishSkuName")]
	public string DishSkuName { get; set; }

	[JsonProperty("eDishSkuCode")]
	public string EDishSkuCode { get; set; }

	[JsonProperty("spec")]
	public string Spec { get; set; }

	[JsonProperty("description")]
	public string Description { get; set; }

	/// <summary>
	/// Numeric here as float, whereas Sku.Price below is a string, so code moving prices between
	/// the basic and detailed shapes has to convert between them.
	/// </summary>
	[JsonProperty("price")]
	public float Price { get; set; }

	[JsonProperty("boxPrice")]
	public float BoxPrice { get; set; }
}

public class AvailableTimes
{
	[JsonProperty("friday")]
	public string Friday { get; set; }

	[JsonProperty("monday")]
	public string Monday { get; set; }

	[JsonProperty("saturday")]
	public string Saturday { get; set; }

	[JsonProperty("sunday")]
	public string Sunday { get; set; }

	[JsonProperty("thursday")]
	public string Thursday { get; set; }

	[JsonProperty("tuesday")]
	public string Tuesday { get; set; }

	[JsonProperty("wednesday")]
	public string Wednesday { get; set; }
}

public class FoodDatum
{
	[JsonProperty("boxNum")]
	public float BoxNum { get; set; }

	[JsonProperty("boxPrice")]
	public float BoxPrice { get; set; }

	[JsonProperty("categoryName")]
	public string CategoryName { get; set; }

	[JsonProperty("description")]
	public string Description { get; set; }

	[JsonProperty("dishName")]
	public string DishName { get; set; }

	/// <summary>
	/// The key is spelled with an upper-case E, and EpoiId below likewise, unlike the lower-case
	/// eDishCode key in FoodBasicDatum.
	/// </summary>
	[JsonProperty("EDishCode")]
	public string EDishCode { get; set; }

	[JsonProperty("EpoiId")]
	public string EpoiId { get; set; }

	/// <summary>
	/// Typed as an int rather than a bool, so checks on it compare a number.
	/// </summary>
	[JsonProperty("isSoldOut")]
	public int IsSoldOut { get; set; }

	[JsonProperty("minOrderCount")]
	public int MinOrderCount { get; set; }

	[JsonProperty("picture")]
	public string Picture { get; set; }

	[JsonProperty("price")]
	public float Price { get; set; }

	[JsonProperty("sequence")]
	public int Sequence { get; set; }

	[JsonProperty("skus")]
	public IList<Sku> Skus { get; set; }

	[JsonProperty("unit")]
	public string Unit { get; set; }
}

public class ShopFoodDetail
{
	[JsonProperty("data")]
	public IList<FoodDatum> Data { get; set; }
}

public class Sku
{
	/// <summary>
	/// A nested object keyed by weekday, with each day's window kept as an unparsed string.
	/// </summary>
	[JsonProperty("availableTimes")]
	public AvailableTimes AvailableTimesObj { get; set; }

	[JsonProperty("locationCode")]
	public string LocationCode { get; set; }

	[JsonProperty("price")]
	public string Price { get; set; }

	[JsonProperty("skuId")]
	public string SkuId { get; set; }

	[JsonProperty("spec")]
	public string Spec { get; set; }

	[JsonProperty("stock")]
	public string Stock { get; set; }

	[JsonProperty("upc")]
	public string Upc { get; set; }

	[JsonProperty("boxNum")]
	public float BoxNum { get; set; }

	[JsonProperty("boxPrice")]
	public float BoxPrice { get; set; }
}
