/*
 * Holds a custom payment type for recharges, read through its DataMember names. It also holds a
 * CustomPayTypeCheck flag that is not part of the contract and that raises PropertyChanged for
 * bound views.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace LorveZo.DataTransportObject.Hall.Hall
{
    [DataContract]
    public class CustomRecharPayType : INotifyPropertyChanged
    {
        /// <summary>
        /// This is the backing field for CustomPayTypeCheck. It has no DataMember, so it is never
        /// read from or written to the JSON.
        /// </summary>
        private bool customPayTypeCheck;

        [DataMember(Name = "custom_id")]
        public string CustomId
        {
            get;
            set;
        }

        [DataMember(Name = "name")]
        public string Name
        {
            get;
            set;
        }

        [DataMember(Name = "allow_recharge")]
        public int AllowRecharge
        {
            get;
            set;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool CustomPayTypeCheck
        {
            get
            {
                return customPayTypeCheck;
            }
            set
            {
                // The field is set before the event fires, so handlers read the new value. The
                // event fires on every set, even when the value is unchanged.
                customPayTypeCheck = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CustomPayTypeCheck"));
            }
        }
    }
}
