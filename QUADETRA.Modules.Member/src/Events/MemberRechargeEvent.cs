/*
 * Prism event type with no members of its own, carrying a bool payload.
 */
using Microsoft.Practices.Prism.Events;

namespace WpfClient.Modules.Member.Events
{
    public class MemberRechargeEvent : CompositePresentationEvent<bool>
    {
    }
}
