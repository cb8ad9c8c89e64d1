/*
 * Prism event type whose subscribers receive the RechargeSuccessWinViewModel passed to Publish.
 */
using Microsoft.Practices.Prism.Events;
using WpfClient.Modules.Member.ViewModel;

namespace WpfClient.Modules.Member.Events
{
    public class CloseMemberRechargeWinEvent : CompositePresentationEvent<RechargeSuccessWinViewModel>
    {
    }
}
