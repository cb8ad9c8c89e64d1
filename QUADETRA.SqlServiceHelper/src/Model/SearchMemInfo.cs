/*
 * A member search result with id, name, sid and mobile under DataField keys. It adds no logic
 * beyond NotifyObject.
 */
using DtoMapDtoModel;
using LorveZo.Tool.Common;

namespace LorveZo.SqlServiceHelper.Model
{
    public class SearchMemInfo : NotifyObject
    {
        [DataField("id")]
        public int Id { get; set; }

        [DataField("name")]
        public string Name { get; set; }

        [DataField("sid")]
        public string Sid { get; set; }

        [DataField("mobile")]
        public string Mobile { get; set; }
    }
}
