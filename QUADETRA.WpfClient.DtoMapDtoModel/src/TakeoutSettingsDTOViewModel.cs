/*
 * Holds one takeout settings record: int Id and Restaurant_Id, string Tp_restaurant_id,
 * Consumer_key, Consumer_secret, UpdateTime and Inner_Id, and a Phone that carries validation
 * attributes. Each setter raises a change event named after its property.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class TakeoutSettingsDTOViewModel : NotifyObject
    {
        public TakeoutSettingsDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();

        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        /// <summary>
        /// Id and Restaurant_Id are ints and read 0 until assigned, while the string ids read null.
        /// </summary>
        private int id;
        public int Id
        {
            get { return this.id; }
            set { this.id = value; RaisePropertyChangedEvent("Id"); }
        }
        private int restaurant_id;
        public int Restaurant_Id
        {
            get { return this.restaurant_id; }
            set { this.restaurant_id = value; RaisePropertyChangedEvent("Restaurant_Id"); }
        }
        private string tp_restaurant_id;
        public string Tp_restaurant_id
        {
            get { return this.tp_restaurant_id; }
            set { this.tp_restaurant_id = value; RaisePropertyChangedEvent("Tp_restaurant_id"); }
        }
        private string consumer_key;
        public string Consumer_key
        {
            get { return this.consumer_key; }
            set { this.consumer_key = value; RaisePropertyChangedEvent("Consumer_key"); }
        }
        private string consumer_secret;
        public string Consumer_secret
        {
            get { return this.consumer_secret; }
            set { this.consumer_secret = value; RaisePropertyChangedEvent("Consumer_secret"); }
        }
        private string updatetime;
        public string UpdateTime
        {
            get { return this.updatetime; }
            set { this.updatetime = value; RaisePropertyChangedEvent("UpdateTime"); }
        }
        private string inner_id;
        public string Inner_Id
        {
            get { return this.inner_id; }
            set { this.inner_id = value; RaisePropertyChangedEvent("Inner_Id"); }
        }
        private string phone;
        /// <summary>
        /// These attributes take effect only when a validator runs over this object; the setter
        /// itself stores any value. Required rejects null, empty and whitespace-only text.
        /// RegularExpression requires the whole string to match, so 12345678901 (a 1 followed by
        /// ten digits) passes, but 123456789012 fails because the 11-character match doesn't cover
        /// all 12 characters.
        /// </summary>
        [Required(ErrorMessage = "")]
        [RegularExpression(@"^1\d{10}", ErrorMessage = "手机号错误")]
        public string Phone
        {
            get { return this.phone; }
            set { this.phone = value; RaisePropertyChangedEvent("Phone"); }
        }
    }
}
