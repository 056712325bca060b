using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

// The engine stand-in's loop and the Lua state are static, as in Unity: tests run one at a time,
// their classes in the order of their names, so a run repeats the last one exactly (xunit's own
// order of the classes changes from run to run).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Game.Tests.ClassesByName", "Game.Tests")]

namespace Game.Tests
{
    public class ClassesByName : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName, StringComparer.Ordinal);
        }
    }

    public class BuildTests
    {
        [Fact]
        public void ExampleRunsFrames()
        {
            Assert.Equal(0, Example.Program.Main(new string[0]));
        }
    }
}
