/*
 * Maps one goods group: a category object under "CGoodsCategory" and its goods list under "CGood".
 * The list stays null when its key is absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsGoodDTO
    {
       
        [DataMember(Name = "CGoodsCategory")]
        public RespondPrintSettingsCGoodsCategoryDTO CGoodsCategory { get; set; }
        [DataMember(Name = "CGood")]
        public List<RespondPrintSettingsCGoodDTO> CGood { get; set; }
    }
}
