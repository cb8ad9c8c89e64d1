/*
 * Prism event type delivering a MemberInfoDetailViewModel payload from publisher to subscribers.
 */
using Microsoft.Practices.Prism.Events;
using WpfClient.Modules.Member.Model;

namespace WpfClient.Modules.Member.Events
{
   public class MemberDetailEvent:CompositePresentationEvent<MemberInfoDetailViewModel>
    {
    }
}
