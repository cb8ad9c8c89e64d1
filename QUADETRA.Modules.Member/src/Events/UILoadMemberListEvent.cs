/*
 * Prism event type whose subscribers are handed the bool given to Publish.
 */
using Microsoft.Practices.Prism.Events;

namespace WpfClient.Modules.Member.Events
{
   public class UILoadMemberListEvent :CompositePresentationEvent<bool>
    {
    }
}
