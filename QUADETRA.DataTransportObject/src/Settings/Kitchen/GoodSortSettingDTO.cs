/*
 * Maps the kitchen sort list. Each entry carries an id, a name and a kitchen_sort order, each read
 * through its DataMember key.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.Kitchen
{
    [DataContract]
    public class GoodSortSettingDTO
    {
        [DataMember(Name = "list")]
        public ObservableCollection<GoodSortSettingArrayDTO> ListDatas { get; set; }
    }
    [DataContract]
    public class GoodSortSettingArrayDTO
    {
        [DataMember(Name = "id")]
        public int ID { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "kitchen_sort")]
        public int Sort { get; set; }
        /// <summary>
        /// bolFirst and bolTair carry only SerializerJosn tags and no DataMember, so a data
        /// contract serializer skips both. They take part only where SerializerJosn is read.
        /// </summary>
        [SerializerJosn("first",true)]
        public bool bolFirst { get; set; }
        [SerializerJosn("tair", true)]
        public bool bolTair { get; set; }

    }
}
