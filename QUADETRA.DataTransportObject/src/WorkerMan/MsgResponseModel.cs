using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.WorkerMan
{
    /// <summary>
    /// worker man business api response
    /// </summary>
    [DataContract]
    public class MsgResponseModel
    {
        /// <summary>
        /// consumer
        /// </summary>
        [DataMember(Name="from")]
        public From From { set; get; }
        /// <summary>
        /// response message type
        /// </summary>
        [DataMember(Name="message_type")]
        public string MessageType { set; get; }
        /// <summary>
        /// response code
        /// </summary>
        [DataMember(Name="status")]
        public string Status { set; get; }
        /// <summary>
        /// consumer phone alias
        /// </summary>
        [DataMember(Name="client_id")]
        public string ClientId { set; get; }
        /// <summary>
        /// response ref model class
        /// </summary>
        [DataMember(Name="content")]
        public Content Content { set; get; }
        /// <summary>
        /// business api data pack time stamp
        /// </summary>
        [DataMember(Name="timestamp")]
        public int Timestamp { set; get; }

    }
    
    /// <summary>
    /// consumer business api response model class
    /// </summary>
    [DataContract]
    public class From
    {
        /// <summary>
        /// api alias name
        /// </summary>
        [DataMember(Name="alias_name")]
        public string AliasName { set; get; }
        /// <summary>
        /// send users by group name 
        /// </summary>
        [DataMember(Name="group")]
        public IList<string> Group { set; get; }
    }
    /// <summary>
    /// business api response model pack
    /// </summary>
    [DataContract]
    public class Content
    {
        /// <summary>
        /// business code no
        /// </summary>
        [DataMember(Name="action")]
        public string Action { set; get; }
        /// <summary>
        /// business describe
        /// </summary>
        [DataMember(Name="describe")]
        public string Describe { set; get; }
    }
    
   
}
