/*
 * Models a paged list of shift hand-over logs. The page wrapper holds the records and the paging
 * data. Each record sits under a "CHandOver" key and carries the shift's start and end times,
 * cashier, id, and its balance, down-cash and up-cash figures.
 */
namespace LorveZo.DataTransportObject.HandOver
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using LorveZo.DataTransportObject.PagingModel;

    [DataContract]
    public class RespondHandOverLogsDTO
    {
        [DataMember(Name = "list")]
        public ObservableCollection<HandOverLogs> List { get; set; }

        [DataMember(Name = "paging")]
        public PagingDTO Paging { get; set; }

        /// <summary>
        /// This property and LastPageEnabled have no DataMember attribute, so the data contract
        /// serializer neither reads nor writes them; after deserialization they stay false until
        /// local code sets them.
        /// </summary>
        public bool FirstPageEnabled { get; set; }

        public bool LastPageEnabled { get; set; }
    }

    [DataContract]
    public class HandOverLogs
    {
        [DataMember(Name = "CHandOver")]
        public RespondHandOverLogsArrayDTO CHandOver { get; set; }
    }

    [DataContract]
    public class RespondHandOverLogsArrayDTO
    {
        /// <summary>
        /// Start and end times stay as the raw strings from the payload, and nothing here parses
        /// them, so callers must convert them before comparing or formatting.
        /// </summary>
        [DataMember(Name = "start_time")]
        public string StartTime { get; set; }

        [DataMember(Name = "end_time")]
        public string EndTime { get; set; }

        [DataMember(Name = "cashier_name")]
        public string CashierName { get; set; }

        [DataMember(Name = "id")]
        public string ID { get; set; }

        [DataMember(Name = "balance")]
        public RespondHandOverLogsBalanceDTO Balance { get; set; }

        [DataMember(Name = "down_cash")]
        public RespondHandOverLogsDownCashDTO DownCash { get; set; }

        [DataMember(Name = "up_cash")]
        public RespondHandOverLogsUpCashDTO UpCash { get; set; }
    }
}
