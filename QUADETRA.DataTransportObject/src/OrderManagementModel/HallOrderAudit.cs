using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using LorveZo.DataTransportObject;
namespace LorveZo.DataTransportObject.OrderManagementModel
{
}
