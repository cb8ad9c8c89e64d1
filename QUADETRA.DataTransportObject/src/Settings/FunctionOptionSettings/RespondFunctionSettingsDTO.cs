/*
 * Wraps the server's "list" array in an ObservableCollection, which notifies listeners when
 * entries are added or removed. It stays null unless the key is present.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.FunctionOptionSettings
{
    [DataContract]
    public class RespondFunctionSettingsDTO
    {
        [DataMember(Name = "list")]
        public ObservableCollection<RespondFunctionSettingsArrayDTO> ListDatas { get; set; }

    }
}
