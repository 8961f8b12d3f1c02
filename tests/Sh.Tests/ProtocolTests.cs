using Xunit;

namespace Sh.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void Placeholder() { }
    }
}
