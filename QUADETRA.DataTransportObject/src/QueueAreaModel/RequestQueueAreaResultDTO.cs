/*
 * Maps a paged queue listing: DataContract serialization fills DataItems from the list key and
 * pageInfo from paging, and each RequestQueueAreaInfoDTO item reads its fields from snake_case
 * keys. DataItems is an ObservableCollection, so a bound view sees adds and removes. Members
 * marked IgnoreDataMember are never read from or written to the payload and hold only local
 * display state.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.Hall;

namespace LorveZo.DataTransportObject.QueueAreaModel
{
    [DataContract]
    public class RequestQueueAreaResultDTO
    {
        [DataMember(Name = "list")]
        public System.Collections.ObjectModel.ObservableCollection<RequestQueueAreaInfoDTO> DataItems { get; set; }
        [DataMember(Name = "paging")]
        public RollBackPagingDTO pageInfo { get; set; }     
    }
    [DataContract]
    public class RequestQueueAreaInfoDTO
    {
        [DataMember(Name = "id")]
        public int ID { get; set; }
        [DataMember(Name = "index")]
        public string Index { get; set; }
        [DataMember(Name = "person_number")]
        public int PersonNumber { get; set; }
        [DataMember(Name = "wait_time")]
        public string WaitTime { get; set; }
        [DataMember(Name = "tel")]
        public string Tel { get; set; }
        [DataMember(Name = "from")]
        public string From { get; set; }
        [DataMember(Name = "from_arr")]
        public string FromArr { get; set; }
        [DataMember(Name = "active")]
        public int Active { get; set; }
        [DataMember(Name = "active_arr")]
        public string ActiveArr { get; set; }
        [DataMember(Name = "is_order")]
        public bool IsOrder { get; set; }
        [DataMember(Name = "call_number")]
        public int CallNumber { get; set; }
        /// <summary>
        /// isDetail, isHistory, IntRow and SetBackground have no wire key, so they stay false, 0 or
        /// null until local code sets them.
        /// </summary>
        [IgnoreDataMember]
        public bool isDetail { get; set; }

        [IgnoreDataMember]
        public bool isHistory { get; set; }
        [IgnoreDataMember]
        public int IntRow { get; set; }
        [IgnoreDataMember]
        public string SetBackground { get; set; }

    }
}
