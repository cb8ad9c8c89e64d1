/*
 * Describes one print job built on TaskDTO: the order and payment it belongs to, the goods lines
 * to print, its creation and print times, and the flag for the result.
 */
using System;
using System.Collections.Generic;
using LorveZo.DataTransportObject.Hall;

namespace LorveZo.DataTransportObject.Print {
    public class PrintTask : TaskDTO
    {

        /// <summary>
        /// 是否摆台
        /// </summary>
        public bool IsDone { get; set; }
        public string DeviceId { get; set; }
        public int PaymentId { get; set; }
        public string OrderId { get; set; }
        /// <summary>
        /// 打印时间
        /// </summary>
        public DateTime PrintTime { get; set; }
        /// <summary>
        /// 任务生成时间
        /// </summary>
        public DateTime Create { get; set; }

        /// <summary>
        /// 打印结果
        /// </summary>
        public bool IsSuccess { get; set; }

		/// <summary>
		///  是否打印条码
		/// </summary>
        public bool IsPrintCode { get; set; }
        /// <summary>
        /// 打印商品列表
        /// </summary>
        public List<int> OrderGoodsIds { get; set; }

        public string action { get; set;}

        public override string ToString() {
            // Placeholder {2} comes first, so OrderId leads the text even though it is passed
            // last. With OrderId "A1" the result starts "orderId:A1,IP:", followed by Ip, then the
            // print-content label and Content; Ip and Content are inherited from TaskDTO.
            return string.Format("orderId:{2},IP:{0},打印内容:{1}",Ip, Content, OrderId);
        }
    }
}
