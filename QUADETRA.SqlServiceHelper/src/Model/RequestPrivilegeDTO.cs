/*
 * Holds privilege data exchanged with a server. Two small request DTOs carry the seat and order
 * identifiers, and RespondPrivilegeDTO wraps the returned list. Each PrivilegeDTO maps the wire
 * fields and also acts as a bindable item whose selection raises change notification, while
 * properties marked IgnoreDataMember stay local to the client.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Microsoft.Practices.Prism.ViewModel;
using LorveZo.DataTransportObject;

namespace LorveZo.SqlServiceHelper.Model
{

    public class RequestPrivilegeDTO
    {
        [SerializerJosn("seat_id", true)]
        public string SeatId { get; set; }

        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }

    }

    public class RequestTakeAwayPrivilegeDTO
    {
        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }
    }

    [DataContract]
    public class RespondPrivilegeDTO
    {
        /// <summary>
        /// DataContract serializers skip constructors, so after deserialization Privileges holds
        /// only what the "list" member supplies.
        /// </summary>
        public RespondPrivilegeDTO()
        {
            Privileges = new List<PrivilegeDTO>();
        }
        [DataMember(Name = "list")]
        public List<PrivilegeDTO> Privileges { get; set; }
    }

    [DataContract]
    public class PrivilegeDTO : NotificationObject
    {
        [DataMember(Name = "enabed_edit")]
        public bool EnabedEdit { get; set; }
        [DataMember(Name = "auth")]
        public bool Auth { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        /// <summary>
        /// The pattern accepts positive numbers only: "8.5" and "0.5" pass, while "0", "08" and
        /// "-1" fail.
        /// </summary>
        [DataMember(Name = "discount")]
        [Required(ErrorMessage = "请输入打折额度")]
        [RegularExpression("^([1-9]\\d*(\\.\\d*)?|0\\.\\d*[1-9]\\d*)$", ErrorMessage = "仅能输入数字类型")]
        public double Discount { get; set; }
        [DataMember(Name = "id")]
        public string Id { get; set; }

        private bool _isSelected;
        [IgnoreDataMember]
        public bool IsSelected
        {
            get { return _isSelected; }
            // Notification is raised on every assignment, even when the value does not change.
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        [IgnoreDataMember]
        public string PriviName1 { get; set; }

        [IgnoreDataMember]
        public string PriviName2 { get; set; }

        [IgnoreDataMember]
        public string PriviName3 { get; set; }
    }
}
