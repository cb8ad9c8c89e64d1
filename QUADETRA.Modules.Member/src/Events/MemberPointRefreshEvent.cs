/*
 * Prism event type; the class alone identifies it, with one bool payload.
 */
using Microsoft.Practices.Prism.Events;

namespace WpfClient.Modules.Member.Events
{
    public class MemberPointRefreshEvent : CompositePresentationEvent<bool>
    {
    }
}
