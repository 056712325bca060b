using Xunit;

namespace Game.Tests
{
    public class BuildTests
    {
        [Fact]
        public void ExampleRunsFrames()
        {
            Assert.Equal(0, Example.Program.Main(new string[0]));
        }
    }
}
