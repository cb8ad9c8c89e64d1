/*
 * Holds one menu entry as two icon strings, a Menu label and a Url, with a change notification
 * raised after each assignment and ViewTag set to a fresh DynamicViewModel when constructed.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class MenuDTOViewModel : NotifyObject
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
        public MenuDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        /// <summary>
        /// IconUp and IconDown are independent strings, and nothing here checks that both are set,
        /// so either may remain null.
        /// </summary>
        private  string iconup;
        public string IconUp
        {
            get { return iconup; }
            set 
            { 
                iconup = value; 
                RaisePropertyChangedEvent("IconUp"); 
            }
        }
        
        private  string icondown;
        public string IconDown
        {
            get { return icondown; }
            set 
            { 
                icondown = value; 
                RaisePropertyChangedEvent("IconDown"); 
            }
        }
        
        private  string menu;
        public string Menu
        {
            get { return menu; }
            set 
            { 
                menu = value; 
                RaisePropertyChangedEvent("Menu"); 
            }
        }
        
        /// <summary>
        /// Url is stored exactly as given, with no parsing or validation of its form; assigning the
        /// same text again still raises the Url notification.
        /// </summary>
        private  string url;
        public string Url
        {
            get { return url; }
            set 
            { 
                url = value; 
                RaisePropertyChangedEvent("Url"); 
            }
        }
    }
}
