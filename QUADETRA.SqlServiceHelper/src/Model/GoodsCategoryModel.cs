/*
 * A goods category row whose fields carry DataField keys, plus a check flag that raises change
 * events.
 */
using DtoMapDtoModel;
using LorveZo.Tool.Common;

namespace LorveZo.SqlServiceHelper.Model
{
    public class GoodsCategoryModel : NotifyObject
    {
        private bool _ischecked;
        [DataField("id")]
        public int Id { get; set; }

        [DataField("name")]
        public string Name { get; set; }

        [DataField("kitchen_sort")]
        public int Kitchen_Sort { get; set; }

        /// <summary>
        /// Raises the event on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsChecked
        {
            get { return _ischecked; }
            set
            {
                _ischecked = value;
                RaisePropertyChangedEvent("IsChecked");
            }
        }
    }
}
