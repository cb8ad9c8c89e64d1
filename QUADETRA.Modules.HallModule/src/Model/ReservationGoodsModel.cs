/*
 * A plain data record for one reserved goods line, with each property tagged by the key given in
 * its DataField attribute. It raises no change notifications, so bound views do not see later
 * edits.
 */
using LorveZo.Tool.Common;

namespace WpfClient.Modules.HallModule.Model
{
    public class ReservationGoodsModel
    {
        /// <summary>
        /// Price, Number and Weight are strings here, so any arithmetic on them needs parsing
        /// first.
        /// </summary>
        [DataField("goods_id")]
        public string GoodsId { get; set; }

        [DataField("price")]
        public string Price { get; set; }

        [DataField("number")]
        public string Number { get; set; }

        [DataField("mark")]
        public string Mark { get; set; }

        [DataField("is_give")]
        public bool IsGive { get; set; }

        [DataField("goods_type")]
        public string GoodsType { get; set; }

        /// <summary>
        /// The key is "good_sn" while the property is GoodsSn.
        /// </summary>
        [DataField("good_sn")]
        public string GoodsSn { get; set; }

        [DataField("is_huacai")]
        public bool IsHuacai { get; set; }

        [DataField("kinds_id")]
        public string KindsId { get; set; }

        [DataField("goods_name")]
        public string GoodsName { get; set; }

        [DataField("unit")]
        public string Unit { get; set; }

        [DataField("weight")]
        public string Weight { get; set; }

        [DataField("has_component")]
        public int HasComponent { get; set; }

        /// <summary>
        /// The key "id" maps to ReservationProductId, not to GoodsId.
        /// </summary>
        [DataField("id")]
        public int ReservationProductId { get; set; }

    }
}
