/*
 * Reply shape for a list of cancel reasons: the outer object holds the list, each element carries
 * one cancel_reason string, and a client-only CancelCause string sits beside the list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.PredetermineModel.PredetermineInfo
{
    /// <summary>
    /// Maps the reply's "list" to Logs.
    /// </summary>
    [DataContract]
    public class RespondCancelReservationOperationGetNearnestDTO
    {
        /// <summary>
        /// Null until something assigns it, because the property has no initializer.
        /// </summary>
        [DataMember(Name="list")]
        public List<RespondCancelReservationOperationGetNearnestArrayDTO> Logs { get; set; }

        /// <summary>
        /// 保存选中的item，以取消全部已经选择过的原因
        /// </summary>
        [IgnoreDataMember]
        public string CancelCause { get; set; }
    }

    [DataContract]
    public class RespondCancelReservationOperationGetNearnestArrayDTO
    {
        [DataMember(Name = "cancel_reason")]
        public string CancelReason { get; set; }
    }
}
