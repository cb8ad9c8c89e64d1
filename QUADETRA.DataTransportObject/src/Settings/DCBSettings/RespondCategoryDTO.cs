/*
 * Maps a category list response: list holds CategoryInfo entries with id, name, sort order,
 * display flag and dcbid. DcbId is read as a string, while Id is an int.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.DCBSettings
{
    [DataContract]
    public class CategoryInfo
    {
        [DataMember(Name="id")]
        public int Id { get; set; }
        [DataMember(Name="name")]
        public string Name { get; set; }
        [DataMember(Name="sort")]
        public int Sort { get; set; }
        [DataMember(Name="display_flg")]
        public bool DisplayFlg { get; set; }
        [DataMember(Name = "dcbid")]
        public string DcbId { get; set; }
    }

    [DataContract]
    public class RespondCategoryDTO
    {
        [DataMember(Name = "list")]
        public IList<CategoryInfo> List { get; set; }
    }
}
