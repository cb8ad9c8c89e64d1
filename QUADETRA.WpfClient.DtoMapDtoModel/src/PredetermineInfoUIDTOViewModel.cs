/*
 * Holds four independent boolean flags, Style1 to Style4, and a ViewTag object, where every setter
 * stores the value and then calls RaisePropertyChangedEvent with the property name, and setting
 * one flag never changes another.
 */
namespace DtoMapDtoModel
{
    public class PredetermineInfoUIDTOViewModel:NotifyObject
    {
        private object viewtag;
        private bool style1;
        private bool style2;
        private bool style3;
        private bool style4;
        public object ViewTag
        {
            get
            {
                return viewtag;
            }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }
        public PredetermineInfoUIDTOViewModel()
        {
            // ViewTag is assigned through its property, not the field, so the constructor itself
            // makes one RaisePropertyChangedEvent call, and each instance gets its own new
            // DynamicViewModel rather than a shared one.
            ViewTag = new DynamicViewModel();
        }
        public bool Style1
        {
            get
            {
                return style1;
            }
            set
            {
                style1 = value;
                RaisePropertyChangedEvent("Style1");
            }
        }
        public bool Style2
        {
            get
            {
                return style2;
            }
            set
            {
                style2 = value;
                RaisePropertyChangedEvent("Style2");
            }
        }
        public bool Style3
        {
            get
            {
                return style3;
            }
            set
            {
                style3 = value;
                RaisePropertyChangedEvent("Style3");
            }
        }
        public bool Style4
        {
            get
            {
                return style4;
            }
            set
            {
                style4 = value;
                RaisePropertyChangedEvent("Style4");
            }
        }
    }
}
