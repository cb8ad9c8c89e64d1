/*
 * Gives the UI a list-based view of hand-over log information. The base type keeps the confluence
 * section as its own object. The derived type adds the other eight sections, each as a flat list
 * of hand-over elements instead of a typed items object. Neither type carries serialization
 * attributes.
 */
namespace LorveZo.DataTransportObject.HandOver
{
    using System.Collections.Generic;

    public class RespondUIHandOverLogsInformationDTO
    {
        public RespondHandOverLogsInformationConfluenceDTO Confluence { get; set; }
    }

    public class RespondUIHandOverLogsInformationTempDTO : RespondUIHandOverLogsInformationDTO
    {
        public List<RespondHandOverElementDTO> FrontBusiness { get; set; }
        public List<RespondHandOverElementDTO> MemberRecharge { get; set; }
        public List<RespondHandOverElementDTO> Deposit { get; set; }
        public List<RespondHandOverElementDTO> DepositUnsubscribe { get; set; }
        public List<RespondHandOverElementDTO> Debt { get; set; }
        public List<RespondHandOverElementDTO> Refund { get; set; }
        public List<RespondHandOverElementDTO> NonoperatingIncome { get; set; }
        public List<RespondHandOverElementDTO> NonoperatingExpend { get; set; }
    }
}
