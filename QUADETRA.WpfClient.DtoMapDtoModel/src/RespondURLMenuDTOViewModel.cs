/*
 * Holds a List of MenuDTOViewModel entries, created empty in the constructor, plus ViewTag.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RespondURLMenuDTOViewModel : NotifyObject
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
        public RespondURLMenuDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
            menus=new List<MenuDTOViewModel>();
		}
        
        /// <summary>
        /// List does not report item adds or removals, so only assigning a whole new list through
        /// Menus raises a change notification; adding to the existing list goes unannounced.
        /// </summary>
        private  List<MenuDTOViewModel> menus;
        public List<MenuDTOViewModel> Menus
        {
            get { return menus; }
            set 
            { 
                menus = value; 
                RaisePropertyChangedEvent("Menus"); 
            }
        }
    }
}
