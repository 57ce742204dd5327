using Xunit;
using Selvadex.Core.Utils;

namespace Security.Tests.Core
{
    public class ScratchTests
    {
        [Fact]
        public void Smoke()
        {
            Assert.Equal("ab", StringUtils.TrimEndToMaxLength("abc", 2, false));
        }
    }
}
