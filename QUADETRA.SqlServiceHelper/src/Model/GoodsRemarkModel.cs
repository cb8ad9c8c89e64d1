/*
 * A goods remark row whose fields carry DataField keys, including its group id and name. It adds a
 * selection flag for choosing the remark.
 */
using DtoMapDtoModel;
using LorveZo.Tool.Common;

namespace LorveZo.SqlServiceHelper.Model
{
    public class GoodsRemarkModel : NotifyObject
    {
        [DataField("id")]
        public int Id { get; set; }

        [DataField("goods_id")]
        public int GoodsId { get; set; }

        [DataField("name")]
        public string Name { get; set; }

        [DataField("mark")]
        public string Mark { get; set; }

        [DataField("group_id")]
        public int GroupId { get; set; }

        [DataField("group_name")]
        public string GroupName { get; set; }

        [DataField("remark_id")]
        public int RemarkId { get; set; }


        private bool _isSelected;
        /// <summary>
        /// The only notifying property, it raises the event on every set, unchanged values
        /// included.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { 
                _isSelected = value; RaisePropertyChangedEvent("IsSelected");
            }
        }
    }
}
