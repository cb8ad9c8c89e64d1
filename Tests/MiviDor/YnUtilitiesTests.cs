using System;
using MiviDor.Common;
using Xunit;

namespace QUADETRA.Tests.MiviDor
{
    /// <summary>The hardware part's conversion helpers.</summary>
    public class YnUtilitiesTests
    {
        /// <summary>A hex string with a character that is not a hex digit fails instead of giving zero-filled bytes.</summary>
        [Fact]
        public void StrToToHexByte_ThrowsOnACharacterThatIsNotHex()
        {
            Assert.Throws<FormatException>(() => YnUtilities.StrToToHexByte("1B 4G 00"));
        }
    }
}
