/*
 * Maps queue payloads. RespondQueueAreaByArrangingDTO wraps the queue entries found under list,
 * and RespondQueueAreaByArrangingResultDTO pairs a queue (CQueueClientDTO) with a queue item
 * (CQueueItemClientDTO). Because every class here is a DataContract, only members marked
 * DataMember travel over the wire.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
namespace LorveZo.DataTransportObject.QueueAreaModel
{
    [DataContract]
    public class RespondQueueAreaByArrangingElementDTO
    {
        [DataMember(Name = "id")]
        public int ID { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "alias_prefix")]
        public string AliasPrefix { get; set; }
        [DataMember(Name = "pass")]
        public int Pass { get; set; }
        [DataMember(Name = "unpass")]
        public int UnPass { get; set; }
        [DataMember(Name = "number_range")]
        public string NumberRange { get; set; }
        [IgnoreDataMember]
        public bool IsChecked { get; set; }
        [IgnoreDataMember]
        public bool KeyboardIsOpen { get; set; }
        /// <summary>
        /// ReCallNumberEnabled has neither DataMember nor IgnoreDataMember. Inside a DataContract
        /// type that still leaves it out of DataContractSerializer output and input, so, like
        /// IsChecked and KeyboardIsOpen, it is local state only.
        /// </summary>
        public bool ReCallNumberEnabled { get; set; }
    }
    [DataContract]
    public class RespondQueueAreaByArrangingDTO
    {
        [DataMember(Name = "list")]
        public ObservableCollection<RespondQueueAreaByArrangingElementDTO> InitDatas { get; set; }
    }
    [DataContract]
    public class RespondQueueAreaByArrangingResultDTO
    {
        /// <summary>
        /// DataMember Name sets the literal key, so these two members are read from CQueue and
        /// CQueueItem exactly, not from the snake_case keys used elsewhere.
        /// </summary>
        [DataMember(Name = "CQueue")]
        public CQueueClientDTO CQueue { get; set; }
        [DataMember(Name = "CQueueItem")]
        public CQueueItemClientDTO CQueueItem { get; set; }
       
    }
    [DataContract]
    public class CQueueClientDTO
    {
        [DataMember(Name="id")]
        public int ID { get; set; }        
        [DataMember(Name = "name")]
        public string Name { get; set; }        
        [DataMember(Name = "vcode")]
        public string VCode { get; set; }
        [DataMember(Name = "alias_prefix")]
        public string AliasPrefix { get; set; }
        [DataMember(Name = "pass")]
        public int Pass { get; set; }
        [DataMember(Name = "unpass")]
        public int UnPass { get; set; }
    }

    [DataContract]
    public class CQueueItemClientDTO
    {
        [DataMember(Name = "id")]
        public int ID { get; set; }
        /// <summary>
        /// Index is an int here, while RequestQueueAreaInfoDTO reads its index key as a string.
        /// </summary>
        [DataMember(Name = "index")]
        public int Index { get; set; }
        [DataMember(Name = "queue_id")]
        public int QueueID { get; set; }
        [DataMember(Name = "is_pass")]
        public bool IsPass { get; set; }
        [DataMember(Name = "created")]
        public string Created { get; set; }
        [DataMember(Name = "vcode")]
        public string VCode { get; set; }
        [DataMember(Name = "notice_time")]
        public string NoticeTime { get; set; }
        [DataMember(Name = "queue_web_id")]
        public string QueueWebID { get; set; }
        [DataMember(Name = "tel")]
        public string Tel { get; set; }
    }
}
