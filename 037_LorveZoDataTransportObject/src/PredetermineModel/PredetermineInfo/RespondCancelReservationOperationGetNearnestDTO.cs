using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.PredetermineModel.PredetermineInfo
{
    /// <summary>
    /// This class has no DataContract attribute, so under DataContractSerializer rules its
    /// DataMember attributes are not honoured; a JSON library that reads DataMember names still
    /// maps "list" to Logs.
    /// </summary>
    public class RespondCancelReservationOperationGetNearnestDTO
    {
        [DataMember(Name="list")]
        public List<RespondCancelReservationOperationGetNearnestArrayDTO> Logs { get; set; }

        /// <summary>
        /// 保存选中的item，以取消全部已经选择过的原因
        /// </summary>
        [IgnoreDataMember]
        public string CancelCause { get; set; }
    }

    /// <summary>
    /// Holds a single earlier cancel reason string taken from the "list" array.
    /// </summary>
    public class RespondCancelReservationOperationGetNearnestArrayDTO
    {
        [DataMember(Name = "cancel_reason")]
        public string CancelReason { get; set; }
    }
}
