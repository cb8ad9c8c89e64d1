/*
 * Newtonsoft.Json models for a goods record. GoodInfo gathers the good itself, its category, its
 * image resource, its disabled state and its merchant unit as separate nested objects, each read
 * from a key matching its class name.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.MeiDa.Models;

public class GoodInfo
{
	[JsonProperty("CGood")]
	public CGood CGood { get; set; }

	[JsonProperty("CGoodsCategory")]
	public CGoodsCategory CGoodsCategory { get; set; }

	[JsonProperty("CGoodsResource")]
	public CGoodsResource CGoodsResource { get; set; }

	[JsonProperty("CGoodsDisabled")]
	public CGoodsDisabled CGoodsDisabled { get; set; }

	[JsonProperty("CMerchantUnit")]
	public CMerchantUnit CMerchantUnit { get; set; }

	/// <summary>
	/// Has no JsonProperty attribute, so with default settings it maps to the key ImageHash.
	/// </summary>
	public string ImageHash { get; set; }
}

public class CGood
{
	[JsonProperty("id")]
	public string Id { get; set; }

	[JsonProperty("category_id")]
	public string CategoryId { get; set; }

	[JsonProperty("name")]
	public string Name { get; set; }

	[JsonProperty("sell_price")]
	public string SellPrice { get; set; }

	/// <summary>
	/// Unlike is_recommend below, which is a string, this flag and join_store deserialize as bool.
	/// </summary>
	[JsonProperty("is_retail")]
	public bool IsRetail { get; set; }

	[JsonProperty("total")]
	public string Total { get; set; }

	[JsonProperty("join_store")]
	public bool JoinStore { get; set; }

	[JsonProperty("is_recommend")]
	public string IsRecommend { get; set; }

	[JsonProperty("goods_type")]
	public string GoodsType { get; set; }

	[JsonProperty("retail_total")]
	public string RetailTotal { get; set; }
}

public class CGoodsCategory
{
	[JsonProperty("id")]
	public string Id { get; set; }

	[JsonProperty("name")]
	public string Name { get; set; }
}

public class CGoodsResource
{
	[JsonProperty("url")]
	public string Url { get; set; }
}

public class ImgResult
{
	/// <summary>
	/// Typed object, so Newtonsoft keeps whatever token arrives, either a primitive or a
	/// JObject/JArray, and callers must inspect or convert it.
	/// </summary>
	[JsonProperty("data")]
	public object Data { get; set; }

	[JsonProperty("msg")]
	public string Msg { get; set; }

	[JsonProperty("result")]
	public bool Result { get; set; }
}

public class Data
{
	[JsonProperty("master_id")]
	public string MasterId { get; set; }

	[JsonProperty("goods_list")]
	public object GoodsList { get; set; }
}

public class CGoodsDisabled
{
	/// <summary>
	/// This field and IsDone are typed object for the same reason; only State is fixed to an int.
	/// </summary>
	[JsonProperty("id")]
	public object Id { get; set; }

	[JsonProperty("is_done")]
	public object IsDone { get; set; }

	[JsonProperty("state")]
	public int State { get; set; }
}

public class CMerchantUnit
{
	[JsonProperty("name")]
	public string Name { get; set; }
}
