using WpfClient.Modules.Member.Model;
using Xunit;

namespace QUADETRA.Tests.Member
{
    /// <summary>
    /// The pager of the member's points and recharge record tabs: the tab sets page 1, then the
    /// page count from the member cloud's reply; the buttons move within the pages and ask the tab
    /// to reload. (The tabs themselves derive from a WPF view-model base that Mono cannot load.)
    /// </summary>
    public class MemberRecordPagerTests
    {
        [Fact]
        public void ThePagerMovesWithinThePagesAndAsksForAReloadOnEveryMove()
        {
            var pager = new PageViewModel();
            int reloads = 0;
            pager.OnNextPageCmdHandler += (s, e) => reloads++;
            pager.OnUpPageCmdHandler += (s, e) => reloads++;

            pager.PageIndex = 1;
            Assert.False(pager.UpEnable);
            Assert.False(pager.NextEnable);
            pager.PageCount = 3;
            Assert.True(pager.NextEnable);
            Assert.False(pager.UpEnable);

            pager.UpPageCommand.Execute(null);
            Assert.Equal(1, pager.PageIndex);
            Assert.Equal(0, reloads);

            pager.NextPageCommand.Execute(null);
            Assert.Equal(2, pager.PageIndex);
            Assert.True(pager.UpEnable);
            Assert.True(pager.NextEnable);
            pager.NextPageCommand.Execute(null);
            Assert.Equal(3, pager.PageIndex);
            Assert.False(pager.NextEnable);
            pager.NextPageCommand.Execute(null);
            Assert.Equal(3, pager.PageIndex);
            Assert.Equal(2, reloads);

            pager.UpPageCommand.Execute(null);
            Assert.Equal(2, pager.PageIndex);
            Assert.Equal(3, reloads);
        }
    }
}
