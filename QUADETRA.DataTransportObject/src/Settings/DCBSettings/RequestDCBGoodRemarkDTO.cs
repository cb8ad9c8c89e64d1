/*
 * Pairs a list of RequestDCBGoodRemarkInfoDTO items, read from the "list" key, with the paging
 * block from "paging". Either property stays null when its key is absent.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.DCBSettings
{
    [DataContract]
    public class RequestDCBGoodRemarkDTO
    {
        [DataMember(Name = "list")]
        public IList<RequestDCBGoodRemarkInfoDTO> RemarkInfo{ get; set; }

        [DataMember(Name = "paging")]
        public Paging Paging { get; set; }
    }
}
