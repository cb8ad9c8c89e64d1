/*
 * Holds one node of a print-settings tree for binding. Each node carries Name, ID, GoodsID,
 * ParentID, an IsSelect flag and a DataSource collection of child nodes of its own type, so a tree
 * of any depth is built by nesting nodes. Every setter stores the value and then raises a change
 * event named after the property.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class PrintSettingsTreeViewNodeDTOViewModel : NotifyObject
    {
        public PrintSettingsTreeViewNodeDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();
            // The child list starts empty rather than null, so bindings and loops over DataSource
            // work on a leaf node. This line assigns the field directly, so unlike ViewTag above
            // it raises no change event during construction.
            this.datasource = new ObservableCollection<PrintSettingsTreeViewNodeDTOViewModel>();
        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private string name;
        public string Name
        {
            get { return this.name; }
            set { this.name = value; RaisePropertyChangedEvent("Name"); }
        }
        private bool isselect;
        public bool IsSelect
        {
            get { return this.isselect; }
            set { this.isselect = value; RaisePropertyChangedEvent("IsSelect"); }
        }
        private string goodsid;
        public string GoodsID
        {
            get { return this.goodsid; }
            set { this.goodsid = value; RaisePropertyChangedEvent("GoodsID"); }
        }
        /// <summary>
        /// ParentID is a plain string; nothing here checks it against the ID of the node whose
        /// DataSource holds this one.
        /// </summary>
        private string parentid;
        public string ParentID
        {
            get { return this.parentid; }
            set { this.parentid = value; RaisePropertyChangedEvent("ParentID"); }
        }
        private ObservableCollection<PrintSettingsTreeViewNodeDTOViewModel> datasource;
        public ObservableCollection<PrintSettingsTreeViewNodeDTOViewModel> DataSource
        {
            get { return this.datasource; }
            set { this.datasource = value; RaisePropertyChangedEvent("DataSource"); }
        }
        private string id;
        public string ID
        {
            get { return this.id; }
            set { this.id = value; RaisePropertyChangedEvent("ID"); }
        }
    }
}
