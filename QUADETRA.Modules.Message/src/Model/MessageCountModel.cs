using LorveZo.Tool.Common;

namespace WpfClient.Moudlues.Message.Model
{
    /// <summary>
    /// Filled from a DataRow through DataField names that must match the column aliases in the
    /// count SQL; a renamed alias leaves its property at 0.
    /// </summary>
    public class MessageCountModel
    {
        /// <summary>
        /// 座位
        /// </summary>
        [DataField("seat_num")]
        public int SeatCount { get; set; }
        /// <summary>
        /// 微信
        /// </summary>
        [DataField("we_chat_num")]
        public int WeMessageCount { get; set; }
        /// <summary>
        /// 通话
        /// </summary>
         [DataField("call_num")]
        public int CallMessageCount { get; set; }
        /// <summary>
        /// 系统
        /// </summary>
         [DataField("system_num")]
        public int SystemCount { get; set; }
    }
}
