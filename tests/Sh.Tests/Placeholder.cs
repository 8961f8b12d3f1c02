using Xunit;

namespace Sh.Tests
{
    public class Placeholder
    {
        [Fact]
        public void Builds() { }
    }
}
