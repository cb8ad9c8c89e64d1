/*
 * Plain UI holder for a list of strings and two selected strings; nothing here keeps either
 * selection among that list's entries.
 */
using System.Collections.Generic;

namespace LorveZo.DataTransportObject.Settings.Other
{
    public class OtherSettinsUIDTO
    {
        public List<string> LocalComList { get; set; }
        public string SelectCustomerCom { get; set; }
        public string SelectPhoneCom { get; set; }
    }
}
