/*
 * Has no members, so deserializing into it ignores every JSON key.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.Baidu.Model
{
    public class MobileOrderType
    {
    }
}
