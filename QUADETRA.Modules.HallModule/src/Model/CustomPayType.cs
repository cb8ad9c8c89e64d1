/*
 * Declares an empty public class with no members or behaviour.
 */
#region using...

#endregion

namespace WpfClient.Modules.HallModule.Model
{
    public class CustomPayType
    {
    }
}
