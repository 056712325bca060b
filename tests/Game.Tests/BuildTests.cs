using Xunit;

// The engine stand-in's loop and the Lua state are static, as in Unity: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
