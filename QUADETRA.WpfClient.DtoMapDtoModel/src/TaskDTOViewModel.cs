/*
 * Holds the fields of one task: an integer Id, an Ip string, Content, PrintType, JiacuFlag, Font,
 * IsQR, X, Height, Width, Times, PrinterBrand and FailureMsg. Each setter stores its field and
 * raises a change notification under the property name, with no check for an unchanged value. The
 * constructor sets only ViewTag, so integers start at 0, flags at false and strings at null. Its
 * Id is an int while RequestCPrintersTaskBackTaskDTOViewModel.Id is a string, so passing one to
 * the other requires conversion.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class TaskDTOViewModel : NotifyObject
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
        public TaskDTOViewModel()
        {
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
        
        private  string ip;
        public string Ip
        {
            get { return ip; }
            set 
            { 
                ip = value; 
                RaisePropertyChangedEvent("Ip"); 
            }
        }
        
        private  string content;
        public string Content
        {
            get { return content; }
            set 
            { 
                content = value; 
                RaisePropertyChangedEvent("Content"); 
            }
        }
        
        /// <summary>
        /// PrintType and Font are plain ints with no range check, and this class gives no meaning
        /// to particular values.
        /// </summary>
        private  int printtype;
        public int PrintType
        {
            get { return printtype; }
            set 
            { 
                printtype = value; 
                RaisePropertyChangedEvent("PrintType"); 
            }
        }
        
        private  bool jiacuflag;
        public bool JiacuFlag
        {
            get { return jiacuflag; }
            set 
            { 
                jiacuflag = value; 
                RaisePropertyChangedEvent("JiacuFlag"); 
            }
        }
        
        private  int font;
        public int Font
        {
            get { return font; }
            set 
            { 
                font = value; 
                RaisePropertyChangedEvent("Font"); 
            }
        }
        
        /// <summary>
        /// IsQR and JiacuFlag are bools that default to false and are set independently of Content.
        /// </summary>
        private  bool isqr;
        public bool IsQR
        {
            get { return isqr; }
            set 
            { 
                isqr = value; 
                RaisePropertyChangedEvent("IsQR"); 
            }
        }
        
        /// <summary>
        /// X, Height and Width are ints with no bounds, so negative values are accepted.
        /// </summary>
        private  int x;
        public int X
        {
            get { return x; }
            set 
            { 
                x = value; 
                RaisePropertyChangedEvent("X"); 
            }
        }
        
        private  int height;
        public int Height
        {
            get { return height; }
            set 
            { 
                height = value; 
                RaisePropertyChangedEvent("Height"); 
            }
        }
        
        private  int width;
        public int Width
        {
            get { return width; }
            set 
            { 
                width = value; 
                RaisePropertyChangedEvent("Width"); 
            }
        }
        
        /// <summary>
        /// Times defaults to 0 when never assigned, and the class places no lower or upper limit on
        /// it.
        /// </summary>
        private  int times;
        public int Times
        {
            get { return times; }
            set 
            { 
                times = value; 
                RaisePropertyChangedEvent("Times"); 
            }
        }
        
        private  string printerbrand;
        public string PrinterBrand
        {
            get { return printerbrand; }
            set 
            { 
                printerbrand = value; 
                RaisePropertyChangedEvent("PrinterBrand"); 
            }
        }
        
        /// <summary>
        /// FailureMsg is independent of the other members; nothing here sets or clears it.
        /// </summary>
        private  string failuremsg;
        public string FailureMsg
        {
            get { return failuremsg; }
            set 
            { 
                failuremsg = value; 
                RaisePropertyChangedEvent("FailureMsg"); 
            }
        }
    }
}
