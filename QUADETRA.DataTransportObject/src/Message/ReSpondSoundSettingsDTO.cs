/*
 * Response listing sound settings, each with a key, a display name and an is_open flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Message
{
    [DataContract]
    public class RespondSoundSettingsDTO
    {
        /// <summary>
        /// Datas maps the "list" key. When the payload has no such key, it stays null rather than
        /// empty.
        /// </summary>
        [DataMember(Name = "list")]
        public List<RespondSoundSettingsElementDTO> Datas { set; get; }
    }
    [DataContract]
    public class RespondSoundSettingsElementDTO
    {
        [DataMember(Name = "key")]
        public string Key { set; get; }
        [DataMember(Name = "name")]
        public string Name { set; get; }
        [DataMember(Name = "is_open")]
        public bool IsOpen { set; get; }
    }
}
