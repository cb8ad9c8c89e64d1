using System;
using System.IO;
using MiviDor.Common;
using Xunit;

namespace QUADETRA.Tests.MiviDor
{
    /// <summary>The hardware part's text file helper, on a folder of the test.</summary>
    public class FileHelperTests
    {
        /// <summary>A write that the file system refuses reaches the caller instead of passing for saved.</summary>
        [Fact]
        public void Write_ThrowsWhenThePathCannotBeWritten()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The path names a folder, so it cannot be opened as a file.
                Assert.Throws<UnauthorizedAccessException>(() => FileHelper.Write("text", folder));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
