/*
 * Prism event type; subscribers receive the bool passed to Publish, nothing more.
 */
using Microsoft.Practices.Prism.Events;

namespace WpfClient.Modules.Member.Events
{
    public class EditMemberWinEvent : CompositePresentationEvent<bool>
    {
    }
}
