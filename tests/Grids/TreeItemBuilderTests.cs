using System.Collections.Generic;
using Xunit;

namespace Tests.Grids
{
    public class TreeItemBuilderTests
    {
        // Flat data with no name path has nothing to group by and gives an empty tree instead of throwing.
        [Fact]
        public void FlatTreeWithoutNamePathIsEmpty()
        {
            var source = new List<KeyValuePair<string, double>> { new KeyValuePair<string, double>("East", 5) };

            Assert.Empty(TreeItemBuilder.BuildTree(source, "Value", null, null));
        }
    }
}
