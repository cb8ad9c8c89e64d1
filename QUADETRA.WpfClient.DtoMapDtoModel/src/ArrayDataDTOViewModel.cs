/*
 * Holds one list entry with an integer Id, a Name string and an IsChecked flag. Each property's
 * setter stores the value and then calls RaisePropertyChangedEvent with the property's name.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class ArrayDataDTOViewModel : NotifyObject
    {
        private  object viewtag;
        public object ViewTag
        {
            get { return viewtag; }
            set 
            { 
                viewtag = value; 
                RaisePropertyChangedEvent("ViewTag"); 
            }
        }
        public ArrayDataDTOViewModel()
        {
            // Assigning through the ViewTag property rather than the field means the ViewTag
            // change event is raised during construction, before any other member is set.
            ViewTag=new DynamicViewModel();
		}
        
        private  int id;
        public int Id
        {
            get { return id; }
            set 
            { 
                id = value; 
                RaisePropertyChangedEvent("Id"); 
            }
        }
        
        private  string name;
        public string Name
        {
            get { return name; }
            set 
            { 
                name = value; 
                RaisePropertyChangedEvent("Name"); 
            }
        }
        
        private  bool ischecked;
        public bool IsChecked
        {
            get { return ischecked; }
            set 
            { 
                ischecked = value; 
                RaisePropertyChangedEvent("IsChecked"); 
            }
        }
    }
}
