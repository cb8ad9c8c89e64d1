using Xunit;

namespace QUADETRA.Tests.KitchenWin
{
    /// <summary>The kitchen store path and server port are process-wide, so these tests run one at a time.</summary>
    [CollectionDefinition("KitchenStore", DisableParallelization = true)]
    public class KitchenCollection { }
}
