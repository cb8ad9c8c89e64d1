/*
 * Holds goods sort settings for binding: an outer object carries a collection of row objects, and
 * each row exposes an ID, a name, a sort value and two flags. Every setter stores its field first
 * and then calls RaisePropertyChangedEvent with the property's own name, without checking whether
 * the value changed.
 */
using System;
using System.Collections.ObjectModel;
using LorveZo.DataTransportObject.GoodsModel;

namespace DtoMapDtoModel
{
    public class GoodSortSettingDTOViewModel : NotifyObject
    {
        private Object viewtag;

        public Object ViewTag
        {
            get { return viewtag; }
            set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }

        private ObservableCollection<GoodSortSettingArrayDTOViewModel> listdatas;

        public ObservableCollection<GoodSortSettingArrayDTOViewModel> ListDatas
        {
            get { return listdatas; }
            set { listdatas = value; RaisePropertyChangedEvent("ListDatas"); }
        }

        public GoodSortSettingDTOViewModel()
        {
            // ViewTag is set through its setter, so it raises the change call, while the list is
            // written to the field directly, so construction announces only ViewTag; a later
            // ListDatas assignment replaces the whole collection and announces it.
            this.ViewTag = new DynamicViewModel();
            this.listdatas = new ObservableCollection<GoodSortSettingArrayDTOViewModel>();
        }
    }

    public class GoodSortSettingArrayDTOViewModel : NotifyObject
    {
        private Object viewtag;

        public Object ViewTag
        {
            get { return viewtag; }
            set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }

        public GoodSortSettingArrayDTOViewModel()
        {
            // Only ViewTag is set here, so ID and Sort start at 0, Name at null, and both flags at
            // false.
            this.ViewTag = new DynamicViewModel();
        }
        private int id;

        public int ID
        {
            get { return id; }
            set { id = value; RaisePropertyChangedEvent("ID"); }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; RaisePropertyChangedEvent("Name"); }
        }
        private int sort;

        public int Sort
        {
            get { return sort; }
            set { sort = value; RaisePropertyChangedEvent("Sort"); }
        }
        private bool bolfirst;

        public bool bolFirst
        {
            get { return bolfirst; }
            set { bolfirst = value; RaisePropertyChangedEvent("bolFirst"); }
        }
        private bool boltair;

        public bool bolTair
        {
            get { return boltair; }
            set { boltair = value; RaisePropertyChangedEvent("bolTair"); }
        }
    }
}
