/*
 * Maps the template editor response: two tag lists, the template text and five flags carried as
 * strings, under the same keys the save request sends back.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsForTemplateDTO
    {
        [DataMember(Name = "tags")]
        public List<string> Tags { get; set; }
        [DataMember(Name = "common_tags")]
        public List<string> CommonTags { get; set; }
        [DataMember(Name = "template")]
        public string Template { get; set; }
        [DataMember(Name = "is_package")]
        public string Is_Package { get; set; }

        [DataMember(Name = "is_remark")]
        public string Is_Remark { get; set; }


        [DataMember(Name = "is_subtotal")]
        public string Is_Subtotal { get; set; }


        [DataMember(Name = "is_del")]
        public string Is_Del { get; set; }

        /// <summary>
        /// Mixed-case key, unlike its snake_case neighbours; it must stay spelled exactly like the
        /// save request's key.
        /// </summary>
        [DataMember(Name = "Is_ShowPrivilegeName")]
        public string Is_ShowPrivilegeName { get; set; }

        /// <summary>
        /// Both binding strings are skipped by the serializer and hold only what local code
        /// assigns; nothing here derives them from Tags or CommonTags.
        /// </summary>
        [IgnoreDataMember]
        public string BindingTags { get; set; }
        [IgnoreDataMember]
        public string BindingCommonTags { get; set; }
      
       
    }
}
