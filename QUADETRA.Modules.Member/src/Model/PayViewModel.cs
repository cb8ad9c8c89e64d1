/*
 * Holds one payment option's id, image, name and enabled state as bindable properties, each
 * raising a change notification only when the new value differs.
 */
using System.Windows.Media;

using System.Windows.Input;
using LorveZo.Tool.DataTool;

namespace WpfClient.Modules.Member.Model
{
    public class PayViewModel : BindableBase
    {
        /// <summary>
        /// PayCmd is a plain auto-property, so replacing it raises no change notification.
        /// </summary>
        public ICommand PayCmd { get; set; }

        private int _customId;
        public int CustomId
        {
            get { return _customId; }
            set
            {
                if (_customId != value)
                {
                    _customId = value;
                    OnPropertyChanged("CustomId");
                }
            }
        }
        private ImageSource _imageUrl;

        public ImageSource ImageUrl
        {
            get { return _imageUrl; }
            set
            {
                // ImageSource defines no value equality, so != compares references: a new object
                // holding the same picture still notifies.
                if (_imageUrl != value)
                {
                    _imageUrl = value;
                    OnPropertyChanged("ImageUrl");
                }
            }
        }

        private string _payName;

        public string PayName
        {
            get { return _payName; }
            set
            {
                if (_payName != value)
                {
                    _payName = value;
                    OnPropertyChanged("PayName");
                }
            }
        }
        /// <summary>
        /// IsEnabled starts true, unlike a bool default, so an option stays enabled until something
        /// sets it false.
        /// </summary>
        private bool _isEnabled=true;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

    }
}
