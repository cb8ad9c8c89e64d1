/*
 * Request body for saving a template: the template text, its type and five flags. All are carried
 * as strings rather than bools, under the same keys RespondPrintSettingsForTemplateDTO reads.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    public class RequestPrintSettingsSaveTemplateDTO
    {       
        [SerializerJosn("type", true)]
        public string Type { get; set; }
        [SerializerJosn("template", true)]
        public string Template { get; set; }
        [SerializerJosn("is_package", true)]
        public string Is_Package { get; set; }

        [SerializerJosn("is_remark", true)]
        public string Is_Remark { get; set; }


        [SerializerJosn("is_subtotal", true)]
        public string Is_Subtotal { get; set; }


        [SerializerJosn("is_del", true)]
        public string Is_Del { get; set; }
        /// <summary>
        /// This key keeps mixed case, unlike its snake_case neighbours, and must stay spelled
        /// exactly like the response key.
        /// </summary>
        [SerializerJosn("Is_ShowPrivilegeName", true)]
        public string Is_ShowPrivilegeName { get; set; }
      
        
      
    }
}
