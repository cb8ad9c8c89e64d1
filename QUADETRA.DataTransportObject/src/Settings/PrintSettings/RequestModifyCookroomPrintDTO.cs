/*
 * Edit request that carries the printer's id under "id" plus the full add-request body as
 * ModifyValue, whose tag has no key string.
 */
using System.ComponentModel.DataAnnotations;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    public class RequestModifyCookroomPrintDTO
    {        
        [SerializerJosn("id", true)]
        public string ID { get; set; }
        [SerializerJosn(true)]
        public RequestAddNewCookroomPrintDTO ModifyValue { get; set; }


    }
}
