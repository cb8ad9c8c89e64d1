/*
 * Holds one reservation record whose properties are tagged with DataField names. Most values are
 * stored as given, while the two time properties keep the raw text and reformat it on every read,
 * parsing the stored string each time with the current culture.
 */
using System;
using LorveZo.Tool.Common;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// 预订记录模型
    /// </summary>
    public class ReserveRecordModel
    {

        /// <summary>
        /// 预约id
        /// </summary>
        [DataField("id")]
        public string ReservationId { get; set; }

        /// <summary>
        /// 席位id
        /// </summary>
        [DataField("seat_id")]
        public string SeatId { get; set; }
        /// <summary>
        /// 预约人
        /// </summary>
        [DataField("name")]
        public string ReservationName { get; set; }
        /// <summary>
        /// 预约时间
        /// </summary>
        private string _onTime;
        [DataField("ontime")]
        public string Ontime
        {
            // Convert.ToDateTime returns DateTime.MinValue for null, so an unset time reads as
            // "0001-01-01 00:00". Text that cannot be parsed throws FormatException on read, not
            // on assignment.
            get
            {
                return Convert.ToDateTime(_onTime).ToString("yyyy-MM-dd HH:mm");
            }
            set
            {
                _onTime = value;
            }
        }
        /// <summary>
        /// 联系电话
        /// </summary>
        [DataField("mobile")]
        public string Mobile { get; set; }
        /// <summary>
        /// 预约人数
        /// </summary>
        [DataField("number")]
        public string PersonNumber { get; set; }
        /// <summary>
        /// 预约席位名称
        /// </summary>
        [DataField("seat_name")]
        public string SeatName { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        private string _created;
        [DataField("created")]
        public string Created
        {
            // This follows the same parse-on-read rule as Ontime, but the output keeps seconds.
            get
            {
                return Convert.ToDateTime(_created).ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                _created = value;
            }
        }
        /// <summary>
        /// 定金
        /// </summary>
        [DataField("earnest")]
        public decimal Earnest { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [DataField("mark")]
        public string Mark { get; set; }
        /// <summary>
        /// 是否使用 0：未使用 1：已使用 2、 转入
        /// </summary>
        [DataField("use")]
        public string Use { get; set; }
    }
}
