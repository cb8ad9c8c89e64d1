using System.ComponentModel.DataAnnotations;

namespace LorveZo.DataTransportObject.PredetermineModel
{
   /// <summary>
   /// Four separate flags, one per booking-time choice. Nothing here stops more than one of them
   /// being true at once.
   /// </summary>
   public class PredetermineInfoUIDTO
    {
       /// <summary>
       /// 现在
       /// </summary>
        public bool Style1 { get; set; }
        /// <summary>
        /// 稍晚
        /// </summary>
        public bool Style2 { get; set; }
        /// <summary>
        /// 今晚
        /// </summary>
        public bool Style3 { get; set; }
        /// <summary>
        /// 选择时间
        /// </summary>
        public bool Style4 { get; set; }
    }
}
